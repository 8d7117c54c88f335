/*
 * Describes an invocable method: its parameter names and declared types, its return type, the
 * request and response size tiers, and optional real types that replace the declared ones for
 * serialization. Type lookups prefer the applied real types, ParseParametersJson turns a JSON
 * argument string into an argument array using those types, and CollectReturnType reports an
 * applied real return type as text. LocalMethodCache adds the invoker for a local instance and a
 * flag that restricts the method to JSON calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace GalriDex.Models
{
    class MethodCache
    {
        private string[] srcArgNames;
        private Type[] srcArgTypes;
        private Type[] realTypes;
        private Type srcReturnType;
        private Type realReturnType;

        public MethodCache(string name, bool isAsync, string[] argNames, Type[] argTypes, Type returnType,ContentSize requestSize,ContentSize responseSize)
        {
            Name = name;
            srcArgNames = argNames;
            srcArgTypes = argTypes;
            srcReturnType = returnType;
            RequestSize = requestSize;
            ResponseSize = responseSize;
            IsAsync = isAsync;
        }

        /// <summary>
        /// 获取方法名称
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// 获取 方法是否异步
        /// </summary>
        public bool IsAsync { get; private set; }

        /// <summary>
        /// 获取参数类型
        /// </summary>
        public Type GetArgType(int i)
        {
            // Before ApplyRealTypes runs the declared types are used; afterwards a null entry in
            // the real array falls back to the declared type at that position.
            if (realTypes == null)
            {
                return srcArgTypes[i];
            }
            return realTypes[i] ?? srcArgTypes[i];
        }

        /// <summary>
        /// 获取  参数个数
        /// </summary>
        public int ArgsCount => (realTypes ?? srcArgTypes).Length;

        /// <summary>
        /// 获取 返回值类型
        /// </summary>
        public Type ReturnType => realReturnType ?? srcReturnType;

        /// <summary>
        /// 获取 原始返回值类型
        /// </summary>
        public Type SourceReturnType => srcReturnType;

        /// <summary>
        /// 请求大小包类型
        /// </summary>
        public ContentSize RequestSize { get; }

        /// <summary>
        /// 响应大小包类型
        /// </summary>
        public ContentSize ResponseSize { get; }

        public bool CompressRequest { get; set; }

        public bool CompressResponse { get; set; }

        /// <summary>
        /// 设置实参和返回值类型
        /// </summary>
        public void ApplyRealTypes(Type[] types, Type returnType)
        {
            realTypes = types;
            realReturnType = returnType;
        }

        /// <summary>
        /// 从json解析参数
        /// </summary>
        public void ParseParametersJson(string json,out object[] args)
        {
            // A method without parameters gets a null array rather than an empty one; a null json
            // leaves every argument null.
            if (ArgsCount == 0)
            {
                args = null;
                return;
            }
            args = new object[ArgsCount];
            if (json == null)
            {
                return;
            }
            JObject argsObject = null;
            // Text that is not a JSON object leaves argsObject null and falls through to treating
            // the whole string as the first argument.
            try
            {
                argsObject = JObject.Parse(json);
            }
            catch
            {
            }

            if (argsObject != null)
            {
                int missing = 0;
                for (int i = 0; i < ArgsCount; i++)
                {
                    string key = srcArgNames[i];
                    // Parameter names match property names ignoring case; a JProperty's first
                    // child is its value, converted to the parameter's current type.
                    var prop = argsObject.Property(key, StringComparison.OrdinalIgnoreCase);
                    if (prop == null)
                    {
                        missing++;
                    }
                    else
                    {
                        var type = GetArgType(i);
                        args[i] = prop.Children().First().ToObject(type);
                    }
                }
                // If at least one parameter was found the arguments are taken from properties and
                // missing ones stay null; for example with parameters a and b and json {"A":1}, a
                // becomes 1 and b null.
                if (missing != ArgsCount)
                {
                    return;
                }
            }
            // When no parameter name matched, the whole json is deserialized as the first
            // argument, so a one-parameter method can receive its object unwrapped, like {"x":1}
            // for a parameter named p.
            args[0] = JsonConvert.DeserializeObject(json, GetArgType(0));
        }

        /// <summary>
        /// 收集真实类型
        /// </summary>
        public KeyValuePair<string, string>? CollectReturnType()
        {
            if (realReturnType == null)
            {
                return null;
            }
            // The value joins the assembly full name and the type full name with a semicolon.
            return new KeyValuePair<string, string>(Name, realReturnType.Assembly.FullName + ";" + realReturnType.FullName);
        }
    }

    /// <summary>
    /// 实例方法缓存
    /// </summary>
    class LocalMethodCache : MethodCache
    {
        private bool isJsonInvokeOnly;
        private bool isReturnTypeLoaded = true;
        public LocalMethodCache(string name, bool isAsync, bool jsonInvokeOnly, string[] argNames, Type[] argTypes, Type returnType, Ixdenex.Abstracts.Reflection.FastMethodInvoker.IMethodInvoker invoker, ContentSize requestSize,ContentSize responseSize) : base(name, isAsync, argNames, argTypes, returnType,requestSize,responseSize)
        {
            this.isJsonInvokeOnly = jsonInvokeOnly;
            Invoker = invoker;
        }

        /// <summary>
        /// 是否只仅允许json调用
        /// </summary>
        public bool IsJsonInvokeOnly => isJsonInvokeOnly || !isReturnTypeLoaded;

        /// <summary>
        /// 方法调用器
        /// </summary>
        public Ixdenex.Abstracts.Reflection.FastMethodInvoker.IMethodInvoker Invoker { get; private set; }

        /// <summary>
        /// 将返回值设置为本地加载失败
        /// </summary>
        public void SetReturnTypeUnload()
        {
            // Once called, IsJsonInvokeOnly reports true even if the method was not declared
            // JSON-only.
            isReturnTypeLoaded = false;
        }
    }


    class _RealInstance
    {
        public string Name { get; set; }
        public List<KeyValuePair<string, string>> Methods { get; set; }
        public string[] AllMethods { get; set; }
    }
}
