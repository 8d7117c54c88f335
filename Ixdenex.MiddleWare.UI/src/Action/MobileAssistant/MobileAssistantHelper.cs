/*
 * Reads, writes and clears the mobile assistant setting, kept as a Name/value row named
 * MobileAssistant in date_tiger_MobileAssistant, and picks its SQL by the current product type.
 * The value packs a URL and a webservice flag as "url^flag": SaveAnalysisSetting writes that form
 * and GetDatabaseMobileAssistantInfo splits it back. One shared instance is reached through
 * _MobileAssistantHelper, and Reload swaps in a new one, dropping the _MobileAssistant cached by
 * the last save. CheckSqlUpgrade checks two system options to tell whether the local database was
 * upgraded.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Tiger.Utility.DbAccess;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI.Action.MobileAssistant
{
    class MobileAssistantHelper
    {
        /// <summary>
        /// Created eagerly; every caller of _MobileAssistantHelper shares it until Reload replaces
        /// it.
        /// </summary>
        private static MobileAssistantHelper _mobileAssistantHelper = new MobileAssistantHelper();

        /// <summary>
        /// 调用Reload以重新创建实例
        /// </summary>
        public static void Reload()
        {
            _mobileAssistantHelper = new MobileAssistantHelper();
        }

        public static MobileAssistantHelper _MobileAssistantHelper
        {
            get { return (MobileAssistantHelper)_mobileAssistantHelper; }
        }

        /// <summary>
        /// Set to the saved info only after a successful commit in SaveAnalysisSetting; null until
        /// then.
        /// </summary>
        public object _MobileAssistant = null;

        /// <summary>
        /// 关闭应用工具
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool CloseMobileAssistant(ref string message)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                MiddleWareArgs middleWareArgs = GlobalHelper._Global._MiddleWareArgs;
                ProductType currentProductType = middleWareArgs.Product.ProductType;

                // For KYD_Client the name is redefined as a view yielding one row with empty Name
                // and value, which SaveAnalysisSetting drops before inserting again.
                if (currentProductType == ProductType.KYD_Client)
                {
                    sb.Append("CREATE OR REPLACE VIEW date_tiger_MobileAssistant AS SELECT '' as Name, '' as value;");
                }
                else if (currentProductType == ProductType.KYD_Service)
                {
                    // KYD_Service leaves the database untouched and reports success without
                    // setting message.
                    return true;
                }
                else
                {
                    // Other products upsert the MobileAssistant row with an empty value, which
                    // GetDatabaseMobileAssistantInfo reads back as an empty URL and a false flag.
                    sb.Append(" INSERT INTO date_tiger_MobileAssistant (`Name`, `value`) VALUES ('MobileAssistant', '') ON CONFLICT (`Name`) DO UPDATE SET  Name = 'MobileAssistant',value='';");
                }
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sb.ToString(), null);
                message = "关闭成功!";
                return true;
            }
            catch (Exception e)
            {
                message = e.ToString();
                return false;
            }
        }

        /// <summary>
        /// 读取应用工具配置
        /// </summary>
        /// <param name="supplier"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool GetDatabaseMobileAssistantInfo(out TigerMobileAssistantInfo supplier, ref string message)
        {
            // Created before the try so the out value is a non-null, empty object even when
            // reading fails.
            supplier = new TigerMobileAssistantInfo() { };
            try
            {
                string sql = "";

                MiddleWareArgs middleWareArgs = GlobalHelper._Global._MiddleWareArgs;
                ProductType currentProductType = middleWareArgs.Product.ProductType;

                if (currentProductType == ProductType.KYD_Client)
                {
                    sql = "select * from date_tiger_MobileAssistant";
                }
                else
                {
                    sql = "select * from date_tiger_MobileAssistant";
                }

                foreach (DataRow r in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql, null).Tables[0].Rows)
                {
                    string name = r["Name"].ToString().Trim();
                    // Rows with other names are ignored; if several MobileAssistant rows exist,
                    // the last one read wins.
                    if (name == "MobileAssistant")
                    {
                        string value = r["value"].ToString().Trim();
                        // Example: "abc^True" gives URL "abc" and webservice true; "abc" gives URL
                        // "abc" and false. A flag part that is neither True nor False makes
                        // bool.Parse throw, which the catch logs.
                        supplier.MobileAssistantUrl = value.Contains("^") ? value.Split('^')[0] : value;
                        supplier.webservice = value.Contains("^") ? bool.Parse(value.Split('^')[1]) : false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // The logging call's return value becomes the message shown to the caller.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("动作报错", "应用工具配置信息出错!" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 插件开启保存配置
        /// </summary>
        /// <param name="supplier"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool SaveAnalysisSetting(TigerMobileAssistantInfo supplier, ref string message)
        {
            // This cast runs outside the try, so a helper of another type throws to the caller
            // instead of being logged.
            MSSqlDbExecutor dbExecutor = (MSSqlDbExecutor)(GlobalHelper._Global.GetDBHelper());
            IDbTransaction transaction = null;
            IDbConnection conn = null;

            try
            {
                StringBuilder sb = new StringBuilder();

                MiddleWareArgs middleWareArgs = GlobalHelper._Global._MiddleWareArgs;
                ProductType currentProductType = middleWareArgs.Product.ProductType;

                // Every product type builds the same statements: drop the view that
                // CloseMobileAssistant may have created for KYD_Client, then upsert the packed
                // value.
                if (currentProductType == ProductType.KYD_Client)
                {
                    sb.Append("DROP VIEW IF EXISTS date_tiger_MobileAssistant;");
                    sb.Append(" INSERT INTO date_tiger_MobileAssistant (`Name`, `value`)");
                    // Single quotes are doubled so the packed text stays one SQL string literal;
                    // for example URL "a'b" with flag false becomes 'a''b^False'.
                    sb.Append(string.Format(" VALUES ('MobileAssistant', '{0}') ON CONFLICT (`Name`) DO UPDATE SET  Name = 'MobileAssistant',value='{0}';", (supplier.MobileAssistantUrl + "^" + supplier.webservice.ToString()).Replace("'", "''")));
                }
                else if (currentProductType == ProductType.KYD_Service)
                {
                    sb.Append("DROP VIEW IF EXISTS date_tiger_MobileAssistant;");
                    sb.Append(" INSERT INTO date_tiger_MobileAssistant (`Name`, `value`)");
                    sb.Append(string.Format(" VALUES ('MobileAssistant', '{0}') ON CONFLICT (`Name`) DO UPDATE SET  Name = 'MobileAssistant',value='{0}';", (supplier.MobileAssistantUrl + "^" + supplier.webservice.ToString()).Replace("'", "''")));
                }
                else
                {
                    sb.Append("DROP VIEW IF EXISTS date_tiger_MobileAssistant;");
                    sb.Append(" INSERT INTO date_tiger_MobileAssistant (`Name`, `value`)");
                    sb.Append(string.Format(" VALUES ('MobileAssistant', '{0}') ON CONFLICT (`Name`) DO UPDATE SET  Name = 'MobileAssistant',value='{0}';", (supplier.MobileAssistantUrl + "^" + supplier.webservice.ToString()).Replace("'", "''")));
                }
                transaction = dbExecutor.GetTransaction();
                conn = transaction.Connection;
                // Both statements run on the transaction that is committed below or rolled back in
                // the catch.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(transaction, sb.ToString(), null);
                // Set before Commit; if Commit throws, the catch replaces it with the logged
                // error.
                message = "保存成功!";
                transaction.Commit();
                _MobileAssistant = supplier;
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so the original exception still reaches the log.
                try { if (transaction != null)transaction.Rollback(); }
                catch { }
                message = Business.GlobalHelper.WriterErrorLogToDataBase("动作报错", "保存设置" + " | " + ex.ToString());
                return false;
            }
            finally
            {
                // conn is taken from the transaction, so both are null here when the failure came
                // before GetTransaction returned.
                Business.GlobalHelper.DestroyTrans(conn, transaction);
            }
        }

        /// <summary>
        /// 检查本地数据库是否已升级
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool CheckSqlUpgrade(ref string message)
        {
            try
            {
                // Missing options default to "0", which passes; a non-numeric value makes
                // int.Parse throw and the method return false with the exception text.
                int version = int.Parse(GlobalHelper._Global.GetSysOptionValue("upgrade_local_sql","0"));
                int upgrade_local_sql_field = int.Parse(GlobalHelper._Global.GetSysOptionValue("upgrade_local_sql_field","0"));
                // Either option holding -1 means not upgraded and fails with the same message.
                if (version == -1)
                {
                    message = "本地数据库没有升级！";
                    return false;
                }
                if (upgrade_local_sql_field == -1)
                {
                    message = "本地数据库没有升级！";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                message = ex.ToString();
                return false;
            }
        }
    }
}
