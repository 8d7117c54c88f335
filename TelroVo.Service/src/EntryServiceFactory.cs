/*
 * Public entry point that lets outside code set up the database and register or look up services
 * without touching DbFactory or ServiceLocator directly. Each method only forwards to one of those
 * two, so an instance carries nothing but a disposed flag. Database setup lands in DbFactory's
 * static fields, so it applies equally to the shared Instance and to objects from CreateNew.
 * InitDatabase must run before TestConnection can succeed, and IsReady reports whether it has.
 */
using System;

namespace TelroVo.Service
{
    /// <summary>
    /// 服务定位器 - 供外部调用 Service 层
    /// </summary>
    public class EntryServiceFactory : IDisposable
    {
        /// <summary>
        /// Created on the first read of Instance and never cleared by this class.
        /// </summary>
        private static EntryServiceFactory _instance;
        private static readonly object _lockObj = new object();
        private bool _disposed;

        /// <summary>
        /// 获取工厂实例
        /// </summary>
        public static EntryServiceFactory Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists; the inner check under
                // the lock stops two threads that both saw null from each creating an object.
                if (_instance == null)
                {
                    lock (_lockObj)
                    {
                        if (_instance == null)
                            _instance = new EntryServiceFactory();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 创建新实例
        /// </summary>
        public static EntryServiceFactory CreateNew()
        {
            // Bypasses the shared instance, yet sees the same database configuration because
            // InitDatabase writes static DbFactory state.
            return new EntryServiceFactory();
        }

        private EntryServiceFactory()
        {
        }

        /// <summary>
        /// 外部初始化数据库
        /// </summary>
        /// <param name="config">数据库配置</param>
        public void InitDatabase(DbConfig config)
        {
            // Validation exceptions from DbFactory, such as a null config or an empty connection
            // string, pass straight to the caller.
            DbFactory.Initialize(config);
        }

        /// <summary>
        /// 外部使用连接字符串初始化
        /// </summary>
        /// <param name="connectionString">连接字符串</param>
        public void InitDatabase(string connectionString)
        {
            DbFactory.Initialize(connectionString);
        }

        /// <summary>
        /// 测试数据库连接
        /// </summary>
        public bool TestConnection(out string error)
        {
            // Returns false with the error text rather than throwing, including when the database
            // has not been initialized.
            return DbFactory.TestConnection(out error);
        }

        /// <summary>
        /// 检查是否已初始化
        /// </summary>
        public bool IsReady()
        {
            // True once any InitDatabase call, or a direct DbFactory.Initialize, has succeeded.
            return DbFactory.IsInitialized;
        }

        #region 服务注册与获取

        /// <summary>
        /// 注册服务实例
        /// </summary>
        public void RegisterService<TInterface>(TInterface instance) where TInterface : class
        {
            ServiceLocator.Current.Register<TInterface>(instance);
        }

        /// <summary>
        /// 注册工厂方法
        /// </summary>
        public void RegisterService<TInterface>(Func<TInterface> factory) where TInterface : class
        {
            ServiceLocator.Current.Register<TInterface>(factory);
        }

        /// <summary>
        /// 获取服务实例
        /// </summary>
        public TInterface GetService<TInterface>() where TInterface : class
        {
            return ServiceLocator.Current.Get<TInterface>();
        }

        /// <summary>
        /// 重置服务
        /// </summary>
        public void ResetService<TInterface>()
        {
            ServiceLocator.Current.Reset<TInterface>();
        }

        /// <summary>
        /// 重置所有服务
        /// </summary>
        public void ResetAllServices()
        {
            ServiceLocator.Current.ResetAll();
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only marks the instance disposed; the database configuration lives in DbFactory's
            // static state and is not released here.
            if (!_disposed)
            {
                _disposed = true;
            }
        }

        #endregion
    }
}
