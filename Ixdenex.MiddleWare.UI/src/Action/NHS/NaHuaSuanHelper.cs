/*
 * Reads, saves and switches off NaHuaSuan middleware settings stored as AppSetting rows, and for
 * one product type as OtherVariableExten rows. One shared instance, which Reload can replace,
 * caches the settings object that GetBestPayInfo loads lazily through GetDatabaseSettingInfo.
 * SaveSetting calls BranchOpen first when the branch flag is set, then rewrites every
 * NaHuaSuan-prefixed row in a second transaction. Close resets the Have_cash_dep_change flag
 * according to the product type. The write paths build T-SQL batches as text with values escaped
 * by SqlText, and BranchOpen, Close, GetDatabaseSettingInfo and SaveSetting catch exceptions and
 * report failure through a bool result and a ref message.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action.NHS
{
    /// <summary>
    /// 纳华算帮助类
    /// </summary>
    public class NaHuaSuanHelper
    {
        /// <summary>
        /// Created when the type is initialised; Reload swaps in a fresh instance, so callers that
        /// kept the old reference keep its cached settings.
        /// </summary>
        private static NaHuaSuanHelper _naHuaSuanHelper = new NaHuaSuanHelper();
        /// <summary>
        /// Settings cache, assigned only by GetBestPayInfo; SaveSetting never clears it, so the
        /// instance must be replaced through Reload before GetBestPayInfo can reflect newly saved
        /// values.
        /// </summary>
        private NaHuaSuanSettingInfo bestpay;

        public static NaHuaSuanHelper _NaHuaSuanHelper
	    {
		    get { return NaHuaSuanHelper._naHuaSuanHelper; }
        }

        public static void Reload()
        {
         // The new instance starts with a null cache, so the next GetBestPayInfo call on it reads
         // the database again.
         _naHuaSuanHelper = new NaHuaSuanHelper();
        }

        /// <summary>
        /// 转义写入 SQL 文本中的值。
        /// </summary>
        private static string SqlText(object value)
        {
            // Doubling single quotes keeps a value inside a quoted SQL literal, e.g. a'b becomes
            // a''b; null stays null, and string.Format then inserts it as an empty string, so
            // N'{0}' becomes N''.
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        #region Command

        /// <summary>
        /// 分店开启。
        /// </summary>
        /// <param name="url">分店中间件地址</param>
        /// <param name="message">失败后返回错误消息。</param>
        public bool BranchOpen(string url, ref string message)
        {
            // The executor only supplies the transaction here; the batch below runs on it as one
            // unit.
            DbExecutor executor = GlobalHelper._Global.GetDBHelper();
             IDbTransaction trans = null;
            IDbConnection con = null;

            try
            {
                StringBuilder sql = new StringBuilder();

                // The batch clears the Have_cash_dep_change rows and then inserts a single one
                // with the literal value 5 and AcctID admin.
                sql.Append("DELETE AppSetting Where Name = 'Have_cash_dep_change'" + Environment.NewLine);
                sql.Append(string.Format("DELETE AppSetting WHERE Name = 'Have_cash_dep_change' AND Value = '" + 5 + "'"));
                sql.Append(Environment.NewLine);
                // The setting value is written to the shared IxdenexNaHuaSuanSetting row. The
                // UPDATE changes nothing if that row does not exist yet; SaveSetting creates it.
                sql.Append(string.Format("INSERT INTO AppSetting(Name, Value, AcctID)VALUES('Have_cash_dep_change', '" + 5 + "', 'admin') UPDATE AppSetting SET Value = '{0}' WHERE Name = 'IxdenexNaHuaSuanSetting'", SqlText(url)));

                // The transaction is opened only after the SQL text is complete, so a failure
                // while building the text leaves trans and con null.
                trans = executor.GetTransaction();
                con = trans.Connection;
                executor.ExecuteNonQuery(trans, sql.ToString(), null);

                // Commits on its own; when SaveSetting calls this method, these changes are
                // already committed before SaveSetting's own transaction begins, and a later
                // failure there does not undo them.
                trans.Commit();

                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    // The rollback is wrapped so that an error during rollback does not hide the
                    // original exception, which is the one logged below.
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                }
                catch
                {

                }
                // The caller's message becomes whatever the logging helper returns for this entry,
                // not the raw exception text.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("PayUIHelper.doOpenBSBestPay", "分店开启纳华算支付中间件失败：" + ex.ToString());
                return false;
            }
            finally
            {
                // Runs on success and failure alike, including when the failure happened before a
                // connection existed.
                Business.GlobalHelper.DestroyTrans(con, trans);
            }
        }

        /// <summary>
        /// 获取支付中间件的配置信息。
        /// </summary>
        /// <returns><see cref="NaHuaSuanSettingInfo"/></returns>
        public NaHuaSuanSettingInfo GetBestPayInfo()
        {
            // A null check is the only guard; once set, the object is returned unchanged until the
            // instance is replaced.
            if (bestpay == null)
            {
                string message = "";
                // The out parameter is assigned before GetDatabaseSettingInfo's try block, so even
                // a failed read caches a non-null object holding whatever fields were filled; the
                // message is discarded.
                GetDatabaseSettingInfo(out bestpay, ref message);
            }

            return bestpay;
        }

        /// <summary>
        /// 关闭所有中间件服务。
        /// </summary>
        /// <param name="message">失败后返回错误消息。</param>
        /// <returns></returns>
        public bool Close(ref string message)
        {
            try
            {
                StringBuilder sql = new StringBuilder();

                // The product type picks which table holds the flag; PrimeJNCloud changes nothing.
                ProductType type = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                if (type == ProductType.PrimeJiNonKe)
                {
                    // The current AcctID is read before the rows are deleted so it can be written
                    // back afterwards; with no row, ExecuteScalar gives null and the empty string
                    // is restored instead.
                    object value = GlobalHelper._Global.GetDBHelper().ExecuteScalar("SELECT TOP 1 AcctID FROM OtherVariableExten WHERE Name = 'Have_cash_dep_change' AND Duty='TobSystem' AND Type='EntInfo'", new IDbDataParameter[0]);
                    string acctId = value == null ? "" : value.ToString();

                    sql.Append(Environment.NewLine);
                    // Deletes every matching row and inserts a fresh one with value 1 and AcctID
                    // 001, which the final UPDATE then overwrites with the saved AcctID.
                    sql.Append(string.Format("DELETE FROM OtherVariableExten WHERE Name = 'Have_cash_dep_change' AND Duty='TobSystem' AND Type='EntInfo' AND Value = '" + 5 + "'"));
                    sql.Append(" DELETE FROM OtherVariableExten WHERE Name = 'Have_cash_dep_change' AND Duty='TobSystem' AND Type='EntInfo'");
                    sql.Append(" INSERT OtherVariableExten(Type, Duty, Name, Value, AcctID, Operater)");
                    sql.Append("VALUES('EntInfo', 'TobSystem', 'Have_cash_dep_change', '1', '001', '')");
                    sql.Append(Environment.NewLine);
                    sql.Append(string.Format("DELETE FROM AppSetting WHERE Name = 'Have_cash_dep_change' AND Value = '" + 5 + "'"));
                    sql.Append(Environment.NewLine);
                    sql.Append("UPDATE OtherVariableExten SET AcctID = '" + SqlText(acctId) + "' WHERE Name = 'Have_cash_dep_change' AND Duty='TobSystem' AND Type='EntInfo' AND Value <> '" + 5 + "'");
                }
                else if (type == ProductType.PrimeJNCloud)
                {
                    // Returns success without touching the database and without setting message.
                    return true;
                }
                else
                {
                    // Same save-and-restore of AcctID as above, but against AppSetting, where the
                    // inserted row starts with AcctID admin.
                    object value = GlobalHelper._Global.GetDBHelper().ExecuteScalar("SELECT TOP 1 AcctID FROM AppSetting WHERE Name = 'Have_cash_dep_change'", new IDbDataParameter[0]);
                    string acctId = value == null ? "" : value.ToString();

                    sql.Append(Environment.NewLine);
                    sql.Append(string.Format("DELETE AppSetting WHERE Name = 'Have_cash_dep_change' AND Value = '" + 5 + "'"));
                    sql.Append(" DELETE AppSetting WHERE Name = 'Have_cash_dep_change'");
                    sql.Append(" INSERT INTO AppSetting(Name, Value, AcctID)VALUES('Have_cash_dep_change', '1', 'admin')");
                    sql.Append(" ");
                    sql.Append(Environment.NewLine);
                    // ISNULL treats a NULL Value as empty, so that row is compared as '' and its
                    // Value is blanked unless it holds the literal 5.
                    sql.Append(string.Format("UPDATE AppSetting SET Value = '' WHERE Name = 'IxdenexNaHuaSuanSetting' AND ISNULL(Value, '') <> '" + 5 + "'"));
                    sql.Append(Environment.NewLine);
                    sql.Append(string.Format("UPDATE AppSetting SET AcctID = '{0}' WHERE Name = 'Have_cash_dep_change' AND Value <> '" + 5 + "'", SqlText(acctId)));
                }

                // Runs outside any transaction, so if one statement fails, the statements before
                // it in the batch may already have taken effect.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql.ToString(), null);

                message = "关闭成功！";
                return true;
            }
            catch (Exception ex)
            {
                message = ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// 获取设置信息。
        /// </summary>
        /// <param name="nahusauan">纳华算的配置信息。</param>
        /// <param name="message">失败后返回错误消息。</param>
        /// <returns></returns>
        public bool GetDatabaseSettingInfo(out NaHuaSuanSettingInfo nahusauan, ref string message)
        {
            // A new object replaces whatever the caller passed, and it is built before the try
            // block so the out value is set even when an exception is caught.
            nahusauan = new NaHuaSuanSettingInfo();
            try
            {
                // Both URLs default to the IxdenexNaHuaSuanUrl system option; matching rows below
                // override them.
                nahusauan.MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("IxdenexNaHuaSuanUrl", "");
                // The branch default is the same option with the /Ixdenex.NaHuaSuan/master/
                // segment removed wherever it occurs.
                nahusauan.BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("IxdenexNaHuaSuanUrl", "").Replace("/Ixdenex.NaHuaSuan/master/", "");
                string sql = "";
                sql = "SELECT Name,Value FROM dbo.AppSetting WHERE Name LIKE 'NaHuaSuan%'";
                // Rows are applied in the order the query returns them, so if a name repeats, the
                // last row wins; names not listed in the switch are ignored.
                foreach (DataRow dr in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql, null).Tables[0].Rows)
                {
                     string name = dr["Name"].ToString().Trim();
                     switch (name)
                     {
                         case "NaHuaSuanOpen":
                       // Only the exact text 1 enables the flag; SaveSetting writes 1 or 0.
                       nahusauan.IsOpenBranch = dr["Value"].ToString().Trim() == "1";
                             break;
                         case "NaHuaSuanMiddleWareUrl":
                       // Line breaks are stripped from both URLs, so a value pasted with a
                       // trailing newline still yields a single-line address.
                       nahusauan.MiddleWareUrl = dr["Value"].ToString().Trim().Replace("\r", "").Replace("\n", "");
                             break;
                         case "NaHuaSuanBranchUrl":
                       nahusauan.BranchMiddleWareUrl = dr["Value"].ToString().Trim().Replace("\r", "").Replace("\n", "");
                             break;
                         case "NaHuaSuanUrl":
                       nahusauan.MerchantId = dr["Value"].ToString().Trim();
                             break;
                         case "NaHuaSuanKey":
                       nahusauan.Key = dr["Value"].ToString().Trim();
                             break;
                         case "NaHuaSuanSyncUrl":
                       nahusauan.SyncUrl = dr["Value"].ToString().Trim();
                             break;
                         case "NaHuaSuanMainUrl":
                       nahusauan.MainUrl = dr["Value"].ToString().Trim();
                             break;
                         case "NaHuaSuanVersion":
                       nahusauan.Version = dr["Value"].ToString().Trim();
                             break;
                         case "NaHuaSuanShopID":
                       nahusauan.ShopID = dr["Value"].ToString().Trim();
                             break;
                         case "NaHuaSuanCommonShopName":
                       nahusauan.ShopName = dr["Value"].ToString().Trim();
                             break;
                         case "NaHuaSuanShopKey":
                       nahusauan.ShopKey = dr["Value"].ToString().Trim();
                             break;
                         case "NaHuaSuanEncoding":
                       // Encoding.GetEncoding throws on an unknown name; the catch below then
                       // returns false, and the fields set so far stay in place.
                       nahusauan.Encoding = Encoding.GetEncoding(dr["Value"].ToString().Trim());
                             break;
                        default:
                         break;
                     }
                }

                return true;
            }
            catch (Exception ex)
            {
                message = Business.GlobalHelper.WriterErrorLogToDataBase("PayUIHelper.doOpenBSBestPay", "获取纳华算配置信息失败：" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 保存。
        /// </summary>
        /// <param name="nahusauan">纳华算配置信息</param>
        /// <param name="message">失败后返回错误信息。</param>
        /// <returns></returns>
        public bool SaveSetting(NaHuaSuanSettingInfo nahusauan, ref string message)
        {
            DbExecutor executor = GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection con = null;

            try
            {
                 // 1、分店开启。
                if (nahusauan.IsOpenBranch && !BranchOpen(nahusauan.BranchMiddleWareUrl, ref message))
                 {
                     return false;
                 }

                StringBuilder sql = new StringBuilder();

                // Deleting every NaHuaSuan-prefixed row before inserting makes the save a full
                // replacement, so no duplicate names are left for GetDatabaseSettingInfo to
                // resolve.
                sql.Append("DELETE FROM dbo.AppSetting WHERE Name LIKE 'NaHuaSuan%'");
                sql.Append(Environment.NewLine);
                sql.Append(string.Format("INSERT INTO dbo.AppSetting ( Name ,Value , AcctID) VALUES  (N'NaHuaSuanMiddleWareUrl' , N'{0}' , N'001')", SqlText(nahusauan.MiddleWareUrl)));
                sql.Append("--商家appid");
                sql.Append(Environment.NewLine);
                sql.Append(string.Format("INSERT INTO dbo.AppSetting ( Name ,Value , AcctID) VALUES  (N'NaHuaSuanUrl' , N'{0}' , N'001')", SqlText(nahusauan.MerchantId)));
                sql.Append("--编码");
                sql.Append(Environment.NewLine);
                // The encoding is stored by its BodyName and read back through
                // Encoding.GetEncoding, so the name has to round-trip. A null Encoding throws
                // here, before any transaction exists.
                sql.Append(string.Format("INSERT INTO dbo.AppSetting ( Name ,Value , AcctID) VALUES  (N'NaHuaSuanEncoding' , N'{0}' , N'001')", SqlText(nahusauan.Encoding.BodyName)));
                sql.Append("--商家密钥");
                sql.Append(Environment.NewLine);
                sql.Append(string.Format("INSERT INTO dbo.AppSetting ( Name ,Value , AcctID) VALUES  (N'NaHuaSuanKey' , N'{0}' , N'001')", SqlText(nahusauan.Key)));
                sql.Append("--协议版本");
                sql.Append(Environment.NewLine);
                sql.Append(string.Format("INSERT INTO dbo.AppSetting ( Name ,Value , AcctID) VALUES  (N'NaHuaSuanVersion' , N'{0}' , N'001')", SqlText(nahusauan.Version)));
                sql.Append("--系统接口的相对路径");
                sql.Append(Environment.NewLine);
                sql.Append(string.Format("INSERT INTO dbo.AppSetting ( Name ,Value , AcctID) VALUES  (N'NaHuaSuanMainUrl' , N'{0}' , N'001')", SqlText(nahusauan.MainUrl)));
                sql.Append("--支付结果通知url");
                sql.Append(Environment.NewLine);
                sql.Append(string.Format("INSERT INTO dbo.AppSetting ( Name ,Value , AcctID) VALUES  (N'NaHuaSuanSyncUrl' , N'{0}' , N'001')", SqlText(nahusauan.SyncUrl)));
                sql.Append("--门店号");
                sql.Append(Environment.NewLine);
                sql.Append(string.Format("INSERT INTO dbo.AppSetting ( Name ,Value , AcctID) VALUES  (N'NaHuaSuanShopID' , N'{0}' , N'001')", SqlText(nahusauan.ShopID)));
                sql.Append("--门店名称");
                sql.Append(Environment.NewLine);
                sql.Append(string.Format("INSERT INTO dbo.AppSetting ( Name ,Value , AcctID) VALUES  (N'NaHuaSuanCommonShopName' , N'{0}' , N'001')", SqlText(nahusauan.ShopName)));
                sql.Append("--门店密钥");
                sql.Append(Environment.NewLine);
                sql.Append(string.Format("INSERT INTO dbo.AppSetting ( Name ,Value , AcctID) VALUES  (N'NaHuaSuanShopKey' , N'{0}' , N'001')", SqlText(nahusauan.ShopKey)));
                sql.Append("--中间件开启");
                sql.Append(Environment.NewLine);
                // The flag is stored as 1 or 0, which is the form GetDatabaseSettingInfo compares
                // against.
                sql.Append(string.Format("INSERT INTO dbo.AppSetting ( Name ,Value , AcctID) VALUES  (N'NaHuaSuanOpen' , N'{0}' , N'001')", nahusauan.IsOpenBranch ? 1 : 0));
                sql.Append("--分店中间件地址");
                sql.Append(Environment.NewLine);
                sql.Append(string.Format("INSERT INTO dbo.AppSetting ( Name ,Value , AcctID) VALUES  (N'NaHuaSuanBranchUrl' , N'{0}' , N'001')", SqlText(nahusauan.BranchMiddleWareUrl)));
                // The IxdenexNaHuaSuanSetting row is not matched by the NaHuaSuan% delete, so it
                // is created only when absent; otherwise only its AcctID is reset and any stored
                // Value is kept.
                sql.Append(" IF NOT EXISTS(SELECT 1 FROM dbo.AppSetting WHERE Name = 'IxdenexNaHuaSuanSetting')");
                sql.Append(" BEGIN ");
                sql.Append("INSERT INTO dbo.AppSetting ( Name ,Value , AcctID)");
                sql.Append(" VALUES  (N'IxdenexNaHuaSuanSetting' , N'' , N'001')");
                sql.Append(" END ");
                sql.Append("ELSE");
                sql.Append(" BEGIN ");
                sql.Append("UPDATE dbo.AppSetting SET AcctID = N'001' WHERE Name = 'IxdenexNaHuaSuanSetting'");
                sql.Append(" ");
                sql.Append(" END ");

                // As in BranchOpen, the transaction is opened only once the whole batch text has
                // been built.
                trans = executor.GetTransaction();
                con = trans.Connection;
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, sql.ToString(), null);

                // The message is set before Commit; if Commit throws, the catch overwrites it with
                // the logged error.
                message = "保存成功！";
                trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                try
                { if (trans != null) { trans.Rollback(); } }
                catch { }
                // The failure is logged under the same tag that BranchOpen and
                // GetDatabaseSettingInfo use, and the caller receives the helper's return value.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("PayUIHelper.doOpenBSBestPay", "保存纳华算配置信息失败：" + ex.ToString());
                return false;
            }
            finally
            {
                // Releases the connection and transaction on every path, with both still null when
                // the failure came before GetTransaction.
                Business.GlobalHelper.DestroyTrans(con, trans);
            }
        }
        #endregion
    }
}
