/*
 * A single shared instance reads and writes the JD_WebAPI rows of t_Config through the database
 * helper from GlobalHelper._Global, picking SQL by the product edition. Close sets JD_WebAPI to
 * 'false'. GetDatabaseInfo reads the auto-sync flag and interval into ref arguments. SaveSetting
 * writes those two values and sets JD_WebAPI to 'true' in one transaction. Each method reports
 * failure through a false return and the ref message instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;
namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    class Helper
    {
        #region 1获取单态
        /// <summary>
        /// Stored as object, so the _Helper getter casts it back on every read.
        /// </summary>
        static object helper;
        static Helper()
        {
            helper = new Helper();
        }
        /// <summary>
        /// Replaces the shared instance. A caller that kept the earlier reference still holds the
        /// old object.
        /// </summary>
        public static void Reload()
        {
            helper = new Helper();
        }
        public static Helper _Helper
        {
            get
            {
                return (Helper)helper;
            }
        }
        #endregion

        #region 2WebAPI逻辑及其数据库的开启与关闭
        /// <summary>
        /// 关闭JD_WebAPI逻辑及其数据库
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool Close(ref string message)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                // The edition picks the statement. Enterprise targets the RalriTix database
                // by full name, and the other editions hit t_Config on the current connection.
                ProductType t = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                if (t == ProductType.Enterprise)
                {
                    sql.Append("UPDATE RalriTix.dbo.t_Config SET Value='false' WHERE [KEY]='JD_WebAPI'");
                }
                else if (t == ProductType.IxdenexPay2)
                {
                    // IxdenexPay2 returns success without touching the database, and message
                    // stays unchanged.
                    return true;
                }
                else
                {
                    sql.Append("update t_Config set Value='false' where [Key]='JD_WebAPI'");
                }
                // Runs outside any transaction as a single UPDATE, so a missing JD_WebAPI row
                // makes this succeed without changing anything.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql.ToString());
                message = "关闭成功!";
                return true;
            }
            catch (Exception e)
            {
                // Unlike the two sync methods, this error is not written to the error log. The
                // caller gets the raw exception text.
                message = e.ToString();
                return false;
            }
        }
        #endregion

        #region 3WebAPI的数据同步设置
        /// <summary>
        /// WebAPI的数据同步获取
        /// </summary>
        /// <param name="auto_sync"></param>
        /// <param name="sync_time"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool GetDatabaseInfo(ref bool auto_sync, ref int sync_time, ref string message)
        {
            try
            {
                string sql = "";
                ProductType type = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // Throwing inside the try sends Enterprise into the catch, so the caller gets
                // false and a logged message rather than an exception.
                if (type == ProductType.Enterprise)
                    throw new Exception("该功能是基础库客户专用!");
                sql = "select [Key],Value from t_Config where [Key] in ('JD_WebAPI_AutoSync','JD_WebAPI_AutoSyncTime')";
                // Only rows that exist update the ref values. If a key is absent, the caller's
                // incoming value is left unchanged, so callers should pre-set defaults.
                foreach (DataRow row in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql).Tables[0].Rows)
                {
                    string key = row["Key"].ToString().Trim();
                    //是否自动同步：Boolean
                    if (key == "JD_WebAPI_AutoSync")
                    {
                        // This is an exact, case-sensitive match on "True", the spelling
                        // SaveSetting writes. Text such as "true" or an empty string gives false.
                        auto_sync = row["Value"].ToString() == "True";
                    }
                    //自动同步的时间间隔：Int
                    else if (key == "JD_WebAPI_AutoSyncTime")
                    {
                        // int.Parse throws on empty or non-numeric text, which ends in the catch
                        // with false. If the flag row came first, auto_sync may already have been
                        // changed.
                        sync_time = int.Parse(row["Value"].ToString());

                    }
                }
                return true;
            }
            catch (Exception e)
            {
                message = Business.GlobalHelper.WriterErrorLogToDataBase("WebAPI的数据同步设置", "[" + "获取失败!" + e.ToString()); ;
                return false;
            }
        }
        /// <summary>
        /// WebAPI的数据同步设置
        /// </summary>
        /// <param name="auto_sync"></param>
        /// <param name="sync_time"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool SaveSetting(bool auto_sync, int sync_time, ref string message)
        {
            MSSqlDbExecutor executor = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                StringBuilder sql = new StringBuilder();
                ProductType type = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                if (type == ProductType.Enterprise)
                    throw new Exception("该功能是基础库客户专用!");
                // Each key uses insert-if-missing followed by an update, so the batch works
                // whether or not the row exists. Saving also turns JD_WebAPI back on after Close
                // has set it to 'false'.
                sql.Append("IF NOT EXISTS(SELECT NULL FROM dbo.t_Config WHERE [Key]='JD_WebAPI') INSERT INTO dbo.t_Config([Key],Value) VALUES ('JD_WebAPI','');");
                sql.Append("\r\n");
                sql.AppendFormat("UPDATE t_Config SET Value='{0}' WHERE [Key]='JD_WebAPI';", "true");
                sql.Append("IF NOT EXISTS(SELECT NULL FROM dbo.t_Config WHERE [Key]='JD_WebAPI_AutoSync') INSERT INTO dbo.t_Config([Key],Value) VALUES ('JD_WebAPI_AutoSync','');");
                sql.Append("\r\n");
                sql.AppendFormat("UPDATE t_Config SET Value='{0}' WHERE [Key]='JD_WebAPI_AutoSync';", auto_sync ? "True" : "False");
                sql.Append("IF NOT EXISTS(SELECT NULL FROM dbo.t_Config WHERE [Key]='JD_WebAPI_AutoSyncTime') INSERT INTO dbo.t_Config([Key],Value) VALUES ('JD_WebAPI_AutoSyncTime','');");
                sql.Append("\r\n");
                // The interval is stored as plain decimal text, for example 30 becomes '30', which
                // GetDatabaseInfo reads back with int.Parse.
                sql.AppendFormat("UPDATE t_Config SET Value='{0}' WHERE [Key]='JD_WebAPI_AutoSyncTime';", sync_time);
                // The transaction is only opened after the SQL is built. If the Enterprise check
                // throws, trans and conn stay null and the rollback is skipped.
                trans = (IDbTransaction)executor.GetTransaction();
                conn = trans.Connection;

                executor.ExecuteNonQuery(trans, sql.ToString());

                // The success text is set before Commit. If Commit throws, the catch replaces it
                // with the logged error.
                message = "保存成功!";
                trans.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Rollback failures are swallowed so that the message still reflects the original
                // exception.
                try
                {
                    if (trans != null)
                        trans.Rollback();
                }
                catch
                {
                }
                message = Business.GlobalHelper.WriterErrorLogToDataBase("WebAPI的数据同步设置", "[" + "保存失败!" + e.ToString()); ;
                return false;

            }
            finally
            {
                // This runs on both the success and failure paths. conn and trans are null if the
                // transaction was never obtained.
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }

        #endregion
    }
}
