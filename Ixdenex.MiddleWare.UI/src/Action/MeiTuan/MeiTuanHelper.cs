/*
 * Switches one platform integration (platform code '6') on and off and stores its sync settings in
 * the SQL Server database. One shared instance sits behind a static property, and Reload swaps in
 * a new one. Close clears the platform's service flags, GetDatabaseInfo reads the auto-sync flag
 * and interval, and SaveSetting rewrites both along with the platform rows. The data methods catch
 * their own exceptions and report failure as a false return plus the ref message; product type
 * decides which statements run, or whether a method refuses to run.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
using System.Windows.Forms;

using System.Data.SqlClient;
using System.Data;
using System.Security.Cryptography;

using Newtonsoft.Json.Linq;

using AopSdk;

using Ixdenex.MiddleWare.Business;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    class MeiTuanHelper
    {
        #region instance
        /// <summary>
        /// Stored as object and cast on every read of the property below; the cast cannot fail
        /// because only MeiTuanHelper instances are ever assigned.
        /// </summary>
        static object meiTuanHelper = new MeiTuanHelper();
        public static MeiTuanHelper _MeiTuanHelper
        {
            get { return (MeiTuanHelper)meiTuanHelper; }
        }
        public static void Reload()
        {
            // Callers that kept the old instance keep using it; only later reads of the property
            // see the new one.
            meiTuanHelper = new MeiTuanHelper();
        }
        #endregion

        #region 关闭服务
        /// <summary>
        ///  关闭服务
        /// </summary>
        /// <returns></returns>
        public bool Close(ref string message)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                // The statements are appended with no separator other than trailing spaces, and
                // SQL Server accepts them as one batch in a single ExecuteNonQuery call.
                if ((Tiger.Utility.Product.ProductType)(GlobalHelper._Global._MiddleWareArgs.Product.ProductType) == Tiger.Utility.Product.ProductType.CANGQIONGSHOUJIMENDIAN)
                {
                    strSql.Append("update InterfacePara set F_Value = '0' where F_Name = 'PlatForm' and F_Value = '2' ");
                    strSql.Append("update H_IS_Platform set Is_Serv = 0 where Platform = '2' ");
                }
                else if ((Tiger.Utility.Product.ProductType)(GlobalHelper._Global._MiddleWareArgs.Product.ProductType) == Tiger.Utility.Product.ProductType.TUIYITUANGOUVERSION)
                {
                    // This product type has nothing to switch off, so it reports success without
                    // running SQL and leaves message unchanged.
                    return true;
                }
                else
                {
                    strSql.Append("update InterfacePara set F_Value = '0' where F_Name = 'PlatForm' and F_Value = '6'   ");
                    strSql.Append("update H_IS_Platform set Is_Serv = 0 where Platform = '6'  ");

                    // No WHERE clause, so every shop row is updated, not just one.
                    strSql.Append("update H_MT_Shop set Shop_Property = 1 ");
                }

                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(strSql.ToString(), null);

                message = "成功关闭服务！";
                return true;
            }
            catch (Exception ex)
            {
                // Any database error becomes a false return carrying the full exception text;
                // earlier statements in the batch may already have run.
                message = ex.ToString();
                return false;
            }
        }

        #endregion

        #region 获取配置信息
        /// <summary>
        ///  获取配置信息
        /// </summary>
        /// <returns></returns>
        public bool GetDatabaseInfo(ref bool auto_sync, ref Int32 sync_time, ref string message)
        {
            try
            {
                String strSql = "";
                if ((Tiger.Utility.Product.ProductType)(GlobalHelper._Global._MiddleWareArgs.Product.ProductType) == Tiger.Utility.Product.ProductType.CANGQIONGSHOUJIMENDIAN)
                    throw new Exception("菜穹不支持美团直连操作");
                strSql = "select * from IS_MeiTuan_Config where Platform = '6'  ";
                // Rows with other keys are ignored; keys are trimmed but matched case-sensitively.
                foreach (DataRow item in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(strSql, null).Tables[0].Rows)
                {
                    string platformConfigKey = item["F_Key"].ToString().Trim();
                    if (platformConfigKey == "AUTO_Sync")
                    {
                        // Only the exact value "1" means on; any other value, including an empty
                        // one, means off.
                        auto_sync = item["F_Value"].ToString() == "1" ? true : false;
                    }
                    else if (platformConfigKey == "SYNC_Time")
                    {
                        // A non-numeric value throws here and lands in the catch, and auto_sync
                        // may already have been changed by an earlier row.
                        sync_time = int.Parse(item["F_Value"].ToString());
                    }

                }
                // If a key has no row, the matching ref argument keeps whatever value the caller
                // passed in.
                return true;
            }
            catch (Exception ex)
            {
                message = Business.GlobalHelper.WriterErrorLogToDataBase("（眉太厂）", "获取配置信息失败" + ex.ToString());
                return false;
            }
        }

        #endregion

        #region 保存设置
        /// <summary>
        /// 保存设置
        /// </summary>
        /// <returns></returns>
        public bool SaveSetting(bool auto_sync, Int32 sync_time, ref string message)
        {
            Tiger.Utility.DbAccess.MSSqlDbExecutor dbExecutor = (Tiger.Utility.DbAccess.MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction localTrans = null;
            IDbConnection localConnection = null;
            try
            {
                StringBuilder strSql = new StringBuilder();
                if ((Tiger.Utility.Product.ProductType)(GlobalHelper._Global._MiddleWareArgs.Product.ProductType) == Tiger.Utility.Product.ProductType.CANGQIONGSHOUJIMENDIAN)
                    throw new Exception("菜穹不支持美团直连操作");

                // Each setting is saved as a delete followed by an insert, so a retry leaves at
                // most one row per key. All four pairs go in one batch so they commit or roll
                // back together.
                strSql.Append("\r\n      delete H_IS_Platform where Platform ='6'");
                strSql.Append("\r\n");
                // Every field except Platform is written empty and Is_Serv is 0, so saving
                // settings also leaves the service marked off.
                strSql.Append(string.Format("INSERT INTO [H_IS_Platform] ([Platform],[Is_url],[Key],[Token],[Url_type],[AutoSend],[MustSend],[OutletId],[Is_Serv]) VALUES ('{0}','','','','','','','',0)", "6"));

                strSql.Append("\r\n    delete InterfacePara where F_Name = 'PlatForm' and F_Value = '6'");
                strSql.Append("\r\n");
                // The auto-sync choice is stored twice: in F_Used here and as the AUTO_Sync key
                // below.
                strSql.Append(string.Format("INSERT INTO InterfacePara (F_Name, F_Value, F_Used, F_Type) VALUES ('PlatForm', '6', '{0}', '2') ", auto_sync ? "1" : "0"));

                strSql.Append("\r\n    delete IS_MeiTuan_Config where Platform = '6' and F_Key = 'SYNC_Time'");
                strSql.Append("\r\n");
                strSql.Append(string.Format("INSERT INTO IS_MeiTuan_Config (Platform, F_Key, F_Value) VALUES ('6', 'SYNC_Time', '{0}') ", sync_time));

                strSql.Append("\r\n    delete IS_MeiTuan_Config where Platform = '6' and F_Key = 'AUTO_Sync'");
                strSql.Append("\r\n");
                strSql.Append(string.Format("INSERT INTO IS_MeiTuan_Config (Platform, F_Key, F_Value) VALUES ('6', 'AUTO_Sync', '{0}') ", auto_sync ? "1" : "0"));

                // The transaction is opened only after the SQL is built, so a failure while
                // building needs no rollback.
                localTrans = dbExecutor.GetTransaction();
                // Kept separately because a committed or rolled-back transaction no longer reports
                // its connection, and the finally block still needs it.
                localConnection = localTrans.Connection;

                dbExecutor.ExecuteNonQuery(localTrans, strSql.ToString(), null);
                // Set before Commit; if Commit throws, the catch overwrites it with the logged
                // error.
                message = "修改成功";
                localTrans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    // Rollback errors are swallowed so that the original exception is the one
                    // logged and returned.
                    if (localTrans != null) localTrans.Rollback();
                }
                catch
                { }
                message = Business.GlobalHelper.WriterErrorLogToDataBase("（眉太厂）", "保存设置失败\r\n" + ex.ToString());
                return false;
            }
            finally
            {
                Business.GlobalHelper.DestroyTrans(localConnection, localTrans);
            }
        }
        #endregion
    }
}
