/*
 * Holds one process-wide SQL Server connection configuration in static fields and hands out
 * SqlConnection objects built from it. Every Initialize overload funnels into the DbConfig
 * overload, which validates the config, stores it under a lock and sets IsInitialized; a later
 * call replaces the earlier config. GetCurrentConfig is the gate that connection creation passes
 * through, so Initialize must run before any connection is made. TestConnection builds on
 * CreateOpenConnection and turns any exception into a false result plus a message.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace TelroVo.Service
{
    /// <summary>
    /// 数据库工厂（支持外部初始化）
    /// </summary>
    internal class DbFactory : IDisposable
    {
        /// <summary>
        /// Guards the write of _config and IsInitialized so both are set inside one locked block.
        /// </summary>
        private static readonly object _lockObj = new object();
        private static DbConfig _config;
        private bool _disposed;

        /// <summary>
        /// 是否已初始化
        /// </summary>
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// 外部初始化数据库连接
        /// </summary>
        /// <param name="config">数据库配置</param>
        public static void Initialize(DbConfig config)
        {
            if (config == null)
                throw new ArgumentNullException(nameof(config));

            // Validation happens before any state changes, so a rejected call leaves a previously
            // stored configuration in place.
            if (string.IsNullOrEmpty(config.ConnectionString))
                throw new ArgumentException("数据库连接字符串不能为空", "config.ConnectionString");

            lock (_lockObj)
            {
                _config = config;
                // Set only after validation passes; nothing in this class ever sets it back to
                // false.
                IsInitialized = true;
            }
        }

        /// <summary>
        /// 使用连接字符串初始化
        /// </summary>
        public static void Initialize(string connectionString)
        {
            Initialize(DbConfig.FromConnectionString(connectionString));
        }

        /// <summary>
        /// 使用主要参数初始化
        /// </summary>
        public static void Initialize(string server, string database, string userId, string password,
            int port = 1433, bool integratedSecurity = false)
        {
            Initialize(DbConfig.FromParameters(server, database, userId, password, port, integratedSecurity));
        }

        /// <summary>
        /// 获取当前配置
        /// </summary>
        public static DbConfig GetCurrentConfig()
        {
            // Throws instead of returning null, so GetConnectionString and CreateConnection fail
            // before initialization rather than building a connection from no settings.
            if (!IsInitialized)
                throw new InvalidOperationException("数据库未初始化，请先调用 Initialize 方法");

            return _config;
        }

        /// <summary>
        /// 获取当前连接字符串
        /// </summary>
        public static string GetConnectionString()
        {
            return GetCurrentConfig().ConnectionString;
        }

        /// <summary>
        /// 创建数据库连接
        /// </summary>
        public static IDbConnection CreateConnection()
        {
            var config = GetCurrentConfig();
            // Returned unopened; the caller owns the connection and must dispose it.
            return new SqlConnection(config.ConnectionString);
        }

        /// <summary>
        /// 打开并返回数据库连接（立即打开）
        /// </summary>
        public static IDbConnection CreateOpenConnection()
        {
            // Checked here as well, so an uninitialized factory reports NotSupportedException from
            // this method rather than the InvalidOperationException from GetCurrentConfig.
            if (!IsInitialized)
                throw new NotSupportedException("数据库未初始化");

            var conn = CreateConnection();
            if (conn.State != ConnectionState.Open)
                conn.Open();
            return conn;
        }

        /// <summary>
        /// 测试数据库连接
        /// </summary>
        public static bool TestConnection(out string errorMessage)
        {
            errorMessage = null;
            try
            {
                // The using block disposes the connection right after the state check, so a
                // successful test leaves no open connection behind.
                using (var conn = CreateOpenConnection())
                {
                    return conn.State == ConnectionState.Open;
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here as false with the exception message, including the
                // not-initialized exception and errors thrown by Open.
                errorMessage = ex.Message;
                return false;
            }
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only flips the flag; instances hold no connections, since every connection comes
            // from the static methods and belongs to its caller.
            if (!_disposed)
            {
                // 无非托管资源需要释放
                _disposed = true;
            }
        }

        #endregion
    }
}
