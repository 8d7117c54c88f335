/*
 * Holds a SQL Server connection string together with a database type and timeout settings. It
 * builds the string either from a ready-made value or from server, database and credential parts
 * via SqlConnectionStringBuilder. Both factories go through the parameterless constructor, so
 * DbType and both timeouts keep its defaults.
 */
using System.Data;
using System.Data.SqlClient;
using TelroVo.Service.Attributes;

namespace TelroVo.Service
{
    /// <summary>
    /// 数据库连接配置
    /// </summary>
    public class DbConfig
    {
        /// <summary>
        /// 连接字符串
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// 数据库类型（默认 SQLServer）
        /// </summary>
        public string DbType { get; set; }

        /// <summary>
        /// 连接超时时间（秒）
        /// </summary>
        public int ConnectionTimeout { get; set; }

        /// <summary>
        /// 命令超时时间（秒）
        /// </summary>
        public int CommandTimeout { get; set; }

        public DbConfig()
        {
            DbType = "SqlServer";
            ConnectionTimeout = 30;
            CommandTimeout = 30;
        }

        /// <summary>
        /// 从连接字符串构建
        /// </summary>
        public static DbConfig FromConnectionString(string connectionString)
        {
            return new DbConfig
            {
                ConnectionString = connectionString
            };
        }

        /// <summary>
        /// 从参数构建连接字符串
        /// </summary>
        public static DbConfig FromParameters(
            string server,
            string database,
            string userId,
            string password,
            int port = 1433,
            bool integratedSecurity = false)
        {
            // Port 1433 is left out of DataSource; any other port is appended after a comma, so
            // ('db1', 1500) gives 'db1,1500'. ConnectTimeout in the string is fixed at 30,
            // independent of the ConnectionTimeout property.
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = port == 1433 ? server : $"{server},{port}",
                InitialCatalog = database,
                IntegratedSecurity = integratedSecurity,
                ConnectTimeout = 30
            };

            // With integrated security the Windows identity is used, so userId and password are
            // not written.
            if (!integratedSecurity)
            {
                builder.UserID = userId;
                builder.Password = password;
            }

            return new DbConfig
            {
                ConnectionString = builder.ConnectionString
            };
        }
    }
}
