/*
 * Keeps one process-wide SQL Server executor and its connection string in static fields, which
 * SetSqlConnection fills and GetSqlHandler and ConnectionString read. Until a call succeeds, both
 * getters return null. SetSqlConnection builds an executor and tests it, and it replaces both
 * fields only when that test passes. On failure it appends a reason to the caller's message and
 * returns false. GetTemporarySqlHandler builds a separate executor that is neither tested nor
 * stored.
 */
using System;
using System.Linq;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.Business.DBAccessHelper
{
    /// <summary>
    /// Sql数据库操作
    /// </summary>
    public class MSSQLHandler
    {
        /// <summary>
        /// Sql数据库处理操作实例
        /// </summary>
        private static MSSqlDbExecutor _SqlHandler;

        static string cnstr = null;

        /// <summary>
        /// Sql数据库连接
        /// </summary>
        public static string ConnectionString
        {
            get { return cnstr; }
        }

        /// <summary>
        /// 设置连接sql数据库
        /// </summary>
        /// <param name="connectionString">连接串,数据源</param>
        /// <param name="message">设置执行结果</param>
        /// <returns>返回成功(true)或失败(false)</returns>
        public static bool SetSqlConnection(string connectionString,ref Message message)
        {
            try
            {
                var sqlHandler = new MSSqlDbExecutor(connectionString);
                if (sqlHandler.TestConnection())
                {
                    // Both fields are set together and only after the test passes, so a failed
                    // attempt leaves the earlier working executor and string in place.
                    cnstr = connectionString;
                    _SqlHandler = sqlHandler;
                    return true;
                }
                else
                {
                    message.Append("设置数据库连接失败,请检查SQL配置");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() adds the exception type, message and stack trace to the text.
                message.Append("数据库连接失败,错误异常如下:" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 获取数据库Sql处理操作实例
        /// </summary>
        /// <returns></returns>
        public static MSSqlDbExecutor GetSqlHandler()
        {
            return _SqlHandler;
        }

        /// <summary>
        /// 获取临时数据库Sql处理操作实例
        /// </summary>
        /// <returns></returns>
        public MSSqlDbExecutor GetTemporarySqlHandler(string sqlconnectionString,ref bool state,ref string message)
        {
            try
            {
                // state is set before the constructor runs, and the catch sets it back to false if
                // the constructor throws.
                state = true;
                // No connection test is made here, so true only means the constructor did not
                // throw.
                return new MSSqlDbExecutor(sqlconnectionString);
            }
            catch (Exception ex)
            {
                state = false;
                message = "数据库连接失败,错误异常如下:" + ex.ToString();
                return null;
            }
            
        }
    }
}
