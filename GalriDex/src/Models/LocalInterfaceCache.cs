/*
 * Holds one locally registered service instance with its methods keyed by name, and reports which
 * of those methods carry an applied real return type, optionally together with every method name,
 * as a _RealInstance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriDex.Models
{
    class LocalInterfaceCache
    {
        public LocalInterfaceCache(string name, Type instanceType, object instance)
        {
            Name = name;
            Instance = instance;
            InstanceType = instanceType;
        }

        /// <summary>
        /// 获取或设置 方法名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 获取或设置 实例对象
        /// </summary>
        public object Instance { get; set; }

        /// <summary>
        /// 获取实例类型
        /// </summary>
        public Type InstanceType { get; private set; }

        private Dictionary<string, LocalMethodCache> methods = new Dictionary<string, LocalMethodCache>();

        /// <summary>
        /// 获取  方法缓存
        /// </summary>
        public Dictionary<string, LocalMethodCache> Methods => methods;

        /// <summary>
        /// 收集真实类型
        /// </summary>
        /// <param name="loadAllMethods">是否收集所有方法名称</param>
        public _RealInstance Collect(bool loadAllMethods)
        {
            List<KeyValuePair<string, string>> methodReals = null;
            var allMethodNames = loadAllMethods ? new List<string>() : null;
            foreach (var first in methods.Values)
            {
                // CollectReturnType yields a name and "assembly;type" pair only for methods whose
                // real return type was applied.
                var pair = first.CollectReturnType();
                if (pair != null)
                {
                    if (methodReals == null)
                    {
                        methodReals = new List<KeyValuePair<string, string>>();
                    }
                    methodReals.Add(pair.Value);
                }
                if (loadAllMethods)
                {
                    allMethodNames.Add(first.Name);
                }
            }
            // Returns null only when loadAllMethods is false and no method has a real return type;
            // with loadAllMethods true a result is always built, even for no methods, and its
            // Methods list may still be null.
            if (allMethodNames == null && methodReals == null)
            {
                return null;
            }
            return new _RealInstance()
            {
                Name = Name,
                Methods = methodReals,
                AllMethods = allMethodNames?.ToArray()
            };
        }
    }
}
