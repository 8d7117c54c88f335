/*
 * Keeps one process-wide SQL Server executor in a static field. SetSqlConnection swaps in a new
 * executor only after its connection test passes. GetSqlHandler returns whatever is held, which is
 * null before the first success. GetTemporarySqlHandler builds a separate executor that is never
 * stored.
 */
using System;
using Tiger.Utility.DbAccess;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ixdenex.MobileReport.Console.DBAccessHelper
{
    public class MSSQLHandler
    {
        static MSSqlDbExecutor _SqlHandler;
        public static bool SetSqlConnection(string connectionString, ref string message)
        {
            try
            {
                MSSqlDbExecutor dbhelper = new MSSqlDbExecutor(connectionString);
                if (!dbhelper.TestConnection())
                {
                    // A failed test leaves the held executor untouched; only the new executor's
                    // connection is disposed, and the caller gets false with a message.
                    dbhelper.GetConnection().Dispose();
                    message = "连接不到数据库！请检查配置是否正确！";
                    return false;
                }
                if (_SqlHandler != null)
                {
                    // The swap happens only after a passing test, so GetSqlHandler never returns
                    // an executor whose test failed; the old executor's connection is closed
                    // first.
                    _SqlHandler.GetConnection().Close();
                }
                _SqlHandler = dbhelper;
                return true;
            }
            catch (Exception e)
            {
                message = "初始化SqlServer连接发生异常，错误信息：" + e.ToString();
                return false;
            }
        }

        public static MSSqlDbExecutor GetSqlHandler()
        {
            return _SqlHandler;
        }
        /// <summary>
        /// Unlike the others this is an instance method; state reports success, and message is set
        /// and null returned only on failure.
        /// </summary>
        public MSSqlDbExecutor GetTemporarySqlHandler(string sqlconnectionString, ref bool state, ref string message)
        {
            try
            {
                state = true;
                return new MSSqlDbExecutor(sqlconnectionString);
            }
            catch (Exception e)
            {
                state = false;
                message = "初始化mssql临时访问链接发生异常，错误信息：" + e.ToString();
                return null;
            }
        }
    }
}
