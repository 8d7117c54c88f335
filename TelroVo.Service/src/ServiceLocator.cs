/*
 * Keeps one process-wide container that maps interface types to service instances. On first use it
 * scans this assembly for classes marked ServiceInstance and registers a factory per interface.
 * Get then returns a cached instance or runs the factory once and caches the result, so each
 * interface acts as a singleton until Reset, ResetAll or Dispose clears the cache. All registry
 * and cache access goes through one lock, and Register can replace a scanned factory or supply a
 * ready instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TelroVo.Service.Attributes;

namespace TelroVo.Service
{
    /// <summary>
    /// 服务管理器，负责Service的注册和获取
    /// </summary>
    internal sealed class ServiceLocator : IDisposable
    {
        private static ServiceLocator _instance;
        private static readonly object _lockObj = new object();

        /// <summary>
        /// 获取服务管理器的单例实例
        /// </summary>
        public static ServiceLocator Current
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from each building one.
                if (_instance == null)
                {
                    lock (_lockObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new ServiceLocator();
                        }
                    }
                }
                return _instance;
            }
        }

        #region 容器（实例缓存）

        /// <summary>
        /// Instances handed out by Get or given to Register; these are the objects Dispose
        /// releases.
        /// </summary>
        private readonly Dictionary<Type, object> _singletonCache = new Dictionary<Type, object>();
        /// <summary>
        /// Factories from the assembly scan or Register, kept after their instance is cached so
        /// Reset can rebuild it.
        /// </summary>
        private readonly Dictionary<Type, Func<object>> _factoryRegistry = new Dictionary<Type, Func<object>>();
        private readonly object _registryLock = new object();
        private bool _disposed;

        /// <summary>
        /// 私有构造函数
        /// </summary>
        private ServiceLocator()
        {
            // 扫描并注册所有标记了ServiceInstance特性的类型
            RegisterDefaultFactories();
        }

        /// <summary>
        /// 注册默认工厂（扫描并注册所有Service实现类）
        /// </summary>
        private void RegisterDefaultFactories()
        {
            // GetTypes covers only the assembly that contains ServiceLocator, and the attribute
            // lookup ignores inherited attributes.
            var serviceTypes = Assembly.GetExecutingAssembly()
                .GetTypes()
                .Where(type => type.IsClass &&
                       type.GetCustomAttributes(typeof(ServiceInstanceAttribute), false).Length > 0);

            foreach (var implType in serviceTypes)
            {
                var attribute = (ServiceInstanceAttribute)implType
                    .GetCustomAttributes(typeof(ServiceInstanceAttribute), false)[0];

                // Activator.CreateInstance needs a public parameterless constructor; when two
                // classes name the same InstanceType, the one enumerated later overwrites the
                // earlier.
                _factoryRegistry[attribute.InstanceType] = () => Activator.CreateInstance(implType);
            }
        }

        #endregion

        #region 注册方法

        /// <summary>
        /// 注册服务实例（直接注册）
        /// </summary>
        /// <typeparam name="TInterface">服务接口类型</typeparam>
        /// <param name="instance">服务实例</param>
        public void Register<TInterface>(TInterface instance) where TInterface : class
        {
            if (instance == null)
                throw new ArgumentNullException(nameof(instance));

            Type interfaceType = typeof(TInterface);

            lock (_registryLock)
            {
                // Overwrites any cached instance but keeps a registered factory, so after Reset
                // the factory's object replaces this one.
                _singletonCache[interfaceType] = instance;
            }
        }

        /// <summary>
        /// 注册服务工厂
        /// </summary>
        /// <typeparam name="TInterface">服务接口类型</typeparam>
        /// <param name="factory">创建服务实例的工厂方法</param>
        public void Register<TInterface>(Func<TInterface> factory) where TInterface : class
        {
            if (factory == null)
                throw new ArgumentNullException(nameof(factory));

            Type interfaceType = typeof(TInterface);

            lock (_registryLock)
            {
                // Drops the cached instance so the next Get runs the new factory instead of
                // returning the old object.
                if (_singletonCache.ContainsKey(interfaceType))
                {
                    _singletonCache.Remove(interfaceType);
                }

                _factoryRegistry[interfaceType] = () => factory();
            }
        }

        /// <summary>
        /// 获取服务实例
        /// </summary>
        /// <typeparam name="TInterface">服务接口类型</typeparam>
        /// <returns>服务实例</returns>
        public TInterface Get<TInterface>() where TInterface : class
        {
            Type interfaceType = typeof(TInterface);

            lock (_registryLock)
            {
                // 1. 优先返回缓存中的实例（实现单例）
                if (_singletonCache.TryGetValue(interfaceType, out var cachedInstance))
                {
                    return (TInterface)cachedInstance;
                }

                // 2. 调用预先定义好的工厂方法来构造服务
                if (_factoryRegistry.TryGetValue(interfaceType, out var factory))
                {
                    // The factory runs while the lock is held: other threads wait, while the same
                    // thread may still call Get from inside it because C# locks are re-entrant. If
                    // the factory throws, nothing is cached and the next Get tries again.
                    var newInstance = (TInterface)factory();
                    _singletonCache[interfaceType] = newInstance; // 缓存实例，实现单例的效果
                    return newInstance;
                }
            }
            // Reached when neither the cache nor the registry knows the type, which after Dispose
            // holds for every type.
            throw new InvalidOperationException(
                $"未注册类型 '{interfaceType.FullName}' 的服务实现。请先调用 Register<{interfaceType.FullName}>() 进行注册。");
        }

        /// <summary>
        /// 尝试获取服务实例（不抛异常）
        /// </summary>
        /// <typeparam name="TInterface">服务接口类型</typeparam>
        /// <param name="instance">服务实例</param>
        /// <returns>是否获取成功</returns>
        public bool TryGet<TInterface>(out TInterface instance) where TInterface : class
        {
            instance = null;

            try
            {
                // The catch also swallows exceptions thrown by a factory or constructor, so false
                // does not always mean unregistered.
                instance = Get<TInterface>();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 检查服务是否已注册
        /// </summary>
        /// <typeparam name="TInterface">服务接口类型</typeparam>
        /// <returns>是否已注册</returns>
        public bool IsRegistered<TInterface>()
        {
            Type interfaceType = typeof(TInterface);

            lock (_registryLock)
            {
                return _factoryRegistry.ContainsKey(interfaceType) ||
                       _singletonCache.ContainsKey(interfaceType);
            }
        }

        /// <summary>
        /// 重置对象（清除缓存实例）
        /// </summary>
        /// <typeparam name="TInterface">服务接口类型</typeparam>
        public void Reset<TInterface>()
        {
            Type interfaceType = typeof(TInterface);

            lock (_registryLock)
            {
                // Only the cached instance is removed, without disposing it; the factory stays, so
                // the next Get builds a fresh object, while a type registered only by instance
                // becomes unregistered.
                if (_singletonCache.ContainsKey(interfaceType))
                {
                    _singletonCache.Remove(interfaceType);
                }
            }
        }

        /// <summary>
        /// 重置所有对象（清除所有缓存实例）
        /// </summary>
        public void ResetAll()
        {
            lock (_registryLock)
            {
                // Cached instances are dropped without calling Dispose on them.
                _singletonCache.Clear();
            }
        }

        /// <summary>
        /// 释放所有资源
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                // Disposes every cached IDisposable, including instances handed in through
                // Register, then empties both maps; the _disposed flag makes repeat calls do
                // nothing.
                lock (_registryLock)
                {
                    // 释放所有IDisposable实例
                    foreach (var instance in _singletonCache.Values)
                    {
                        if (instance is IDisposable disposable)
                        {
                            disposable.Dispose();
                        }
                    }

                    _singletonCache.Clear();
                    _factoryRegistry.Clear();
                }

                _disposed = true;
            }
        }

        #endregion
    }
}
