/*
 * Reads, saves, opens and closes the WeChat settings that live as key/value rows in the sys_para
 * table, choosing different SQL for each product type taken from the global middleware arguments.
 * One shared instance is reached through _WechatHelper and can be replaced by Reload.
 * GetDatabaseWechatInfo turns sys_para rows into a WechatSettingInfo and caches it.
 * SaveWechatSetting takes such an object back, calls BranchOpenWechat first when branch mode is
 * on, and then rewrites each of its keys as delete-then-insert pairs. CloseWechat resets the
 * branch keys, and GetBranchList supplies the branch choices. SQL values go through AddParameter,
 * which numbers parameters by their position in the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.UI.Action.Wechat
{
    /// <summary>
    /// Its only instance state is _Wechat. Every database call goes through
    /// GlobalHelper._Global.GetDBHelper(). Exceptions raised inside each method's try block are
    /// reported through the bool result and the message ref parameter rather than propagated.
    /// </summary>
    internal class WechatHelper
    {
        /// <summary>
        /// Replaces the shared instance with a fresh one, which discards the settings cached in
        /// _Wechat by the previous instance. Later reads of _WechatHelper return the new object.
        /// </summary>
        public static void Reload()
        {
            _wechatHelper = new WechatHelper();
        }
        /// <summary>
        /// Backing store for the shared instance, typed as object and cast back on every read of
        /// _WechatHelper. It is created when the type is first initialized.
        /// </summary>
        private static object _wechatHelper = new WechatHelper();
        public static WechatHelper _WechatHelper => (WechatHelper)_wechatHelper;

        /// <summary>
        /// Holds the last WechatSettingInfo that GetDatabaseWechatInfo read without error. It is
        /// written only there, so it stays null until that call first succeeds.
        /// </summary>
        private object _Wechat;

        private static string AddParameter(List<IDbDataParameter> parameters, object value)
        {
            string name = "@p" + parameters.Count;
            parameters.Add(new SqlParameter(name, value ?? string.Empty));
            return name;
        }

        #region 中间件的操作
        /// <summary>
        /// 分店打开
        /// </summary>
        public bool BranchOpenWechat(string url, ref string message)
        {
            // The executor is fetched and cast before the try block, so an exception here is not
            // caught by this method. It is used only to open the transaction below.
            var helper = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                object _siteValue;
                string _siteId;
                // Each product type builds its own batch. ONLINE_APPOINT_FEN has no branch keys to
                // set here and returns success without touching the database.
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.MANA_CU_BU_ORDER:
                        // The site id is read from the Web_Option_Wx_Site_ID row outside any
                        // transaction. A missing row gives null, which becomes an empty site id.
                        _siteValue = ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteScalar("select value from sys_para where [key] = 'Web_Option_Wx_Site_ID'", new IDbDataParameter[0]);
                        _siteId = _siteValue == null ? string.Empty : _siteValue.ToString();
                        sb.Append("\r\n");
                        // Each of these updates only touches rows whose PARAM_TYPE is '2';
                        // concatenating the number 2 yields that literal. The string.Format call
                        // has no placeholders, so it returns the text unchanged.
                        sb.Append(string.Format("update sys_para set value = 'Y', user_enable = 'Y' where [key] = 'Web_Option_Wx_Branch_Use_Base_Url' and PARAM_TYPE = '" + 2 + "'"));
                        sb.Append("\r\n");
                        // The url becomes @p0 because it is the first parameter added. In the last
                        // statement of this case the site id becomes @p1.
                        sb.Append(string.Format("update sys_para set value = {0} where [key] = 'Web_Option_Wx_Branch_WebApi_Url' and PARAM_TYPE = '" + 2 + "'", AddParameter(parameters, url)));
                        sb.Append("\r\n");
                        sb.Append(string.Format("update sys_para set value = 'WECHAT' where [key] = 'Web_Option_Wx_Branch_Use_MiddleWay_Code' and PARAM_TYPE = '" + 2 + "'"));
                        sb.Append("\r\n");
                        // Concatenating the parameter name gives the same statement shape as the
                        // Format calls, for example value = @p1.
                        sb.Append("update sys_para set value = " + AddParameter(parameters, _siteId) + " where [key] = 'Web_Option_Wx_Branch_Use_MiddleWay_Siteid' and PARAM_TYPE = '" + 2 + "'");
                        break;
                    case Tiger.Utility.Product.ProductType.ONLINE_APPOINT_FEN:
                        return true;
                    default:
                        // Outside MANA_CU_BU_ORDER the site id comes from the
                        // Web_Option_Wx_Administrator_ID row instead. The four updates that follow
                        // match the case above.
                        _siteValue = ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteScalar("select value from sys_para where [key] = 'Web_Option_Wx_Administrator_ID'", new IDbDataParameter[0]);
                        _siteId = _siteValue == null ? string.Empty : _siteValue.ToString();
                        sb.Append("\r\n");
                        sb.Append(string.Format("update sys_para set value = 'Y', user_enable = 'Y' where [key] = 'Web_Option_Wx_Branch_Use_Base_Url' and PARAM_TYPE = '" + 2 + "'"));
                        sb.Append("\r\n");
                        sb.Append(string.Format("update sys_para set value = {0} where [key] = 'Web_Option_Wx_Branch_WebApi_Url' and PARAM_TYPE = '" + 2 + "'", AddParameter(parameters, url)));
                        sb.Append("\r\n");
                        sb.Append(string.Format("update sys_para set value = 'WECHAT' where [key] = 'Web_Option_Wx_Branch_Use_MiddleWay_Code' and PARAM_TYPE = '" + 2 + "'"));
                        sb.Append("\r\n");
                        sb.Append(string.Format("update sys_para set value = {0} where [key] = 'Web_Option_Wx_Branch_Use_MiddleWay_Siteid' and PARAM_TYPE = '" + 2 + "'", AddParameter(parameters, _siteId)));
                        break;
                }
                // The transaction is opened only after the batch text is complete, so the scalar
                // read and any exception while building happen before it exists. Its connection is
                // kept so finally can pass it on for cleanup.
                trans = helper.GetTransaction();
                conn = trans.Connection;
                ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteNonQuery(trans, sb.ToString(), parameters.ToArray());
                // Commit is reached only if the batch ran without throwing. Returning true then
                // tells the caller that the branch keys were written.
                trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so that the original exception is the one logged.
                // trans is still null when the failure came before GetTransaction.
                try { if (trans != null) trans.Rollback(); } catch { }
                // The text returned by the logging helper is handed back to the caller through
                // message.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("提示", "分店打开微信错误：" + ex.ToString());
                return false;
            }
            finally
            {
                // Runs on success and on failure alike, with conn and trans still null if the
                // transaction was never opened.
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }

        /// <summary>
        /// 关闭微信
        /// </summary>
        public bool CloseWechat(ref string message)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Unlike BranchOpenWechat, these updates are not limited to PARAM_TYPE '2', and
                // they run without an explicit transaction or parameters.
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.MANA_CU_BU_ORDER:
                        sb.Append("\r\n");
                        // Switches the base-url flag off on every row with that key, whatever its
                        // site.
                        sb.Append(string.Format("update sys_para set value = 'N', user_enable = 'N' where [key] = 'Web_Option_Wx_Branch_Use_Base_Url'"));
                        // Each of these three updates copies a value from the row belonging to the
                        // site whose site table id is 1. If that source row is missing, the
                        // derived table is empty and the target rows keep their old value.
                        sb.Append("\r\nupdate sys_para set value = tmp.value from ( " +
            "select value from sys_para where [key] = 'dispensary_use_base_url' " +
            "and site_id = (select site_id from site where id = 1)) tmp where [key] = 'Web_Option_Wx_Branch_WebApi_Url'");
                        // This update and the next both copy the same source key,
                        // dispensary_use_middle_current_clinic, so the code key and the site id
                        // key receive the same value.
                        sb.Append("\r\nupdate sys_para set value = tmp.value from ( " +
            "select value from sys_para where [key] = 'dispensary_use_middle_current_clinic' " +
            "and site_id = (select site_id from site where id = 1)) tmp where [key] = 'Web_Option_Wx_Branch_Use_MiddleWay_Code'");
                        sb.Append("\r\nupdate sys_para set value = tmp.value from ( " +
            "select value from sys_para where [key] = 'dispensary_use_middle_current_clinic' " +
            "and site_id = (select site_id from site where id = 1)) tmp where [key] = 'Web_Option_Wx_Branch_Use_MiddleWay_Siteid'");
                        break;
                    case Tiger.Utility.Product.ProductType.ONLINE_APPOINT_FEN:
                        return true;
                    default:
                        // Other products switch the flag off and simply blank the three branch
                        // keys.
                        sb.Append("\r\n");
                        sb.Append(string.Format("update sys_para set value = 'N', user_enable = 'N' where [key] = 'Web_Option_Wx_Branch_Use_Base_Url'"));
                        sb.Append("\r\nupdate sys_para set value = '' where [key] = 'Web_Option_Wx_Branch_WebApi_Url'");
                        sb.Append("\r\nupdate sys_para set value = '' where [key] = 'Web_Option_Wx_Branch_Use_MiddleWay_Code'");
                        sb.Append("\r\nupdate sys_para set value = '' where [key] = 'Web_Option_Wx_Branch_Use_MiddleWay_Siteid'");
                        break;
                }
                ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteNonQuery(sb.ToString(), null);
                // The success text is set only after the batch has returned without an exception.
                message = "关闭微信成功";
                return true;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, the failure text is returned as it is, without being
                // written to the error log.
                message = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 从数据读取微信设置
        /// </summary>
        public bool GetDatabaseWechatInfo(out Models.OpenToolInfo.WechatSettingInfo wechat, ref string message)
        {
            // The out value is assigned before the try block, so the caller always receives an
            // object, which is empty when the read fails.
            wechat = new Models.OpenToolInfo.WechatSettingInfo();
            try
            {
                // These two values are defaults, used only when the matching sys_para rows below
                // are absent. Replace removes every occurrence of _master, so a stored value of
                // abc_master becomes abc.
                wechat.MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("web_api_url", "");
                wechat.BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("Web_Option_Wx_Branch_WebApi_Url", "").Replace("_master", "");

                string sql = "";
                Tiger.Utility.Product.ProductType type = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // For MANA_CU_BU_ORDER only the rows of the site whose site table id is 1 are
                // read. Other products read the whole table.
                if (type == Tiger.Utility.Product.ProductType.MANA_CU_BU_ORDER)
                {
                    sql = "select [key], value from sys_para where site_id = (select site_id from site where id = 1)";
                }
                else
                {
                    sql = "select [key], value from sys_para";
                }

                // Rows are handled in the order returned. When a key handled by the switch appears
                // more than once, the last row wins.
                using (IEnumerator<DataRow> itr = ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteDataSet(sql, null).Tables[0].Rows.Cast<DataRow>().GetEnumerator())
                {
                    while (itr.MoveNext())
                    {
                        DataRow row = itr.Current;
                        // Keys containing _Wx_Branch_Cid are per-branch entries, and the text left
                        // after removing the suffix becomes the dictionary key. For example,
                        // 12_Wx_Branch_Cid maps branch 12 to the row value. Dictionary.Add throws
                        // on a repeated branch key, which sends control to the catch block.
                        if (row["key"].ToString().Trim().Contains("_Wx_Branch_Cid"))
                        {
                            if (wechat.BranchWechats == null)
                                wechat.BranchWechats = new Dictionary<string, string>();
                            wechat.BranchWechats.Add(row["key"].ToString().Trim().Replace("_Wx_Branch_Cid", ""), row["value"].ToString().Trim());
                            continue;
                        }
                        // Matching is exact and case-sensitive after trimming, and keys not listed
                        // are ignored.
                        switch (row["key"].ToString().Trim())
                        {
                            case "Web_Option_Wx_Wx_WebApi_Url":
                                // Line breaks are stripped from the two URL values in addition to
                                // trimming.
                                wechat.MiddleWareUrl = row["value"].ToString().Trim().Replace("\r", "").Replace("\n", "");
                                break;
                            case "Web_Option_Wx_Wechat_APP_ID":
                                wechat.WechatAppID = row["value"].ToString().Trim();
                                break;
                            case "Web_Option_Wx_Wechat_APP_SECRET":
                                wechat.WechatAPPSecret = row["value"].ToString().Trim();
                                break;
                            case "Web_Option_Wx_WECHAT_NOTIFY_URL":
                                wechat.NotifyUrl = row["value"].ToString().Trim();
                                break;
                            case "Web_Option_Wx_Is_Branch_Open_Middle_Wechat":
                                // Only the exact text 1 counts as open, matching the 1 or 0 that
                                // SaveWechatSetting writes for this key.
                                wechat.IsOpenBranch = row["value"].ToString().Trim() == "1";
                                break;
                            case "Web_Option_Wx_Branch_Use_Middle_Wechat_Url":
                                wechat.BranchMiddleWareUrl = row["value"].ToString().Trim().Replace("\r", "").Replace("\n", "");
                                break;
                            case "Web_Option_Wx_WECHAT_ANTIP":
                                // The IP value is kept untrimmed, unlike the other values.
                                wechat.IP = row["value"].ToString();
                                break;
                            case "Web_Option_Wx_WECHAT_PROXY":
                                wechat.ProxyUrl = row["value"].ToString().Trim();
                                break;
                            case "Web_Option_Wx_WECHAT_MCHID":
                                wechat.MchID = row["value"].ToString().Trim();
                                break;
                            case "Web_Option_Wx_WECHAT_MCHKEY":
                                wechat.MchKey = row["value"].ToString().Trim();
                                break;
                            case "Web_Option_Wx_WECHAT_FEE_TYPE":
                                wechat.FeeType = row["value"].ToString().Trim();
                                break;
                            case "Web_Option_Wx_Sslcert_Path":
                                wechat.SslcertPath = row["value"].ToString().Trim();
                                break;
                            case "Web_Option_Wx_Sslcert_Key":
                                wechat.SslcertKey = row["value"].ToString().Trim();
                                break;
                            case "Web_Option_Is_Upload_Item":
                                // NoUploadItem is true only for the value Y, matching the Y or N
                                // written by SaveWechatSetting.
                                wechat.NoUploadItem = row["value"].ToString().Trim() == "Y";
                                break;
                        }
                    }
                }
                // The settings are cached only after the whole result set has been read without
                // error.
                _Wechat = wechat;
                return true;
            }
            catch (Exception ex)
            {
                message = Business.GlobalHelper.WriterErrorLogToDataBase("提示", "服务器打开微信时连接数据库失败，请看错误日志文本信息：" + ex.ToString());
                // A partly filled object is replaced, so the caller never receives half-read
                // settings.
                wechat = new Models.OpenToolInfo.WechatSettingInfo();
                return false;
            }
        }

        /// <summary>
        /// 加载所有的分店
        /// </summary>
        public bool GetBranchList(ref List<Models.ListSource> branchs, ref string message)
        {
            // The caller's list is replaced at the start, so on failure it may hold nothing or
            // only the leading 全部 entry.
            branchs = new List<Models.ListSource>();
            try
            {
                string sql = "";
                // MANA_CU_BU_ORDER and the default case run the same site query, while
                // ONLINE_APPOINT_FEN lists active Dispensary rows. Every query aliases its columns
                // to id and name for the loop below.
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.MANA_CU_BU_ORDER:
                        sql = "select site_id id, site_name name from site";
                        break;
                    case Tiger.Utility.Product.ProductType.ONLINE_APPOINT_FEN:
                        sql = "SELECT p.dispensaryId id,p.name FROM Dispensary p WHERE p.isActive = '1'";
                        break;
                    default:
                        sql = "select site_id id, site_name name from site";
                        break;
                }
                DataSet ds = ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteDataSet(sql, null);
                // The 全部 entry, with value 0, always comes first.
                branchs.Add(new Models.ListSource { Name = "全部", Value = "0" });
                // With fewer than two rows only that entry is returned. One site gives a one-item
                // list, while three sites give four items.
                if (ds.Tables[0].Rows.Count < 2) { return true; }
                foreach (DataRow itr in ds.Tables[0].Rows)
                {
                    branchs.Add(new Models.ListSource { Name = itr["name"].ToString().Trim(), Value = itr["id"].ToString().Trim() });
                }
                return true;
            }
            catch (Exception ex)
            {
                message = "加载所有的分店失败" + ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 保存微信设置
        /// </summary>
        public bool SaveWechatSetting(Models.OpenToolInfo.WechatSettingInfo wechat, ref string message)
        {
            // As in BranchOpenWechat, the executor is fetched before the try block and serves only
            // to open the transaction.
            var helper = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                // In branch mode BranchOpenWechat runs first and commits in its own transaction,
                // so its updates remain even if the batch below fails. If it returns false, the
                // save stops and its message is passed through.
                if (wechat.IsOpenBranch)
                {
                    if (!BranchOpenWechat(wechat.BranchMiddleWareUrl, ref message)) { return false; }
                }
                StringBuilder sb = new StringBuilder();
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                // Each case rewrites the settings as delete-then-insert pairs, so a key ends with
                // one row in its scope whether or not it existed before. MANA_CU_BU_ORDER ties
                // rows to the site_id of the site whose id is 1; if no such site exists, the
                // deletes and inserts match no rows. The other cases write rows without a site_id.
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.MANA_CU_BU_ORDER:
                        // set nocount on stops SQL Server from returning a row count for each of
                        // the many statements in this batch.
                        sb.Append("set nocount on");
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Use_Wx' and site_id = (select site_id from site where id = 1)");
                        sb.Append("\r\ninsert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Wx_Use_Wx', 'Y' from site where id = 1");
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Wx_WebApi_Url' and site_id = (select site_id from site where id = 1)");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Wx_Wx_WebApi_Url', {0} from site where id = 1", AddParameter(parameters, wechat.MiddleWareUrl)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_MCHID' and site_id = (select site_id from site where id = 1)");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Wx_WECHAT_MCHID', {0} from site where id = 1", AddParameter(parameters, wechat.MchID)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Wechat_APP_ID' and site_id = (select site_id from site where id = 1)");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Wx_Wechat_APP_ID', {0} from site where id = 1", AddParameter(parameters, wechat.WechatAppID)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Wechat_APP_SECRET' and site_id = (select site_id from site where id = 1)");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Wx_Wechat_APP_SECRET', {0} from site where id = 1", AddParameter(parameters, wechat.WechatAPPSecret)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_MCHKEY' and site_id = (select site_id from site where id = 1)");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Wx_WECHAT_MCHKEY', {0} from site where id = 1", AddParameter(parameters, wechat.MchKey)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Sslcert_Path' and site_id = (select site_id from site where id = 1)");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Wx_Sslcert_Path', {0} from site where id = 1", AddParameter(parameters, wechat.SslcertPath)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Sslcert_Key' and site_id = (select site_id from site where id = 1)");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Wx_Sslcert_Key', {0} from site where id = 1", AddParameter(parameters, wechat.SslcertKey)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_NOTIFY_URL' and site_id = (select site_id from site where id = 1)");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Wx_WECHAT_NOTIFY_URL', {0} from site where id = 1", AddParameter(parameters, wechat.NotifyUrl)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Is_Branch_Open_Middle_Wechat' and site_id = (select site_id from site where id = 1)");
                        sb.Append("\r\n");
                        // The flag is passed as the integer 1 or 0, which GetDatabaseWechatInfo
                        // reads back by comparing it with 1.
                        sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Wx_Is_Branch_Open_Middle_Wechat', {0} from site where id = 1", AddParameter(parameters, wechat.IsOpenBranch ? 1 : 0)));
                        // The branch URL row is always deleted but is reinserted only in branch
                        // mode, so turning branch mode off removes it.
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Branch_Use_Middle_Wechat_Url' and site_id = (select site_id from site where id = 1)");
                        if (wechat.IsOpenBranch)
                        {
                            sb.Append("\r\n");
                            sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Wx_Branch_Use_Middle_Wechat_Url', {0} from site where id = 1", AddParameter(parameters, wechat.BranchMiddleWareUrl)));
                        }
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_ANTIP' and site_id = (select site_id from site where id = 1)");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Wx_WECHAT_ANTIP', {0} from site where id = 1", AddParameter(parameters, wechat.IP)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_PROXY' and site_id = (select site_id from site where id = 1)");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Wx_WECHAT_PROXY', {0} from site where id = 1", AddParameter(parameters, wechat.ProxyUrl)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_FEE_TYPE' and site_id = (select site_id from site where id = 1)");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Wx_WECHAT_FEE_TYPE', {0} from site where id = 1", AddParameter(parameters, wechat.FeeType)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Is_Upload_Item' and site_id = (select site_id from site where id = 1)");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, 'Web_Option_Is_Upload_Item', {0} from site where id = 1", AddParameter(parameters, wechat.NoUploadItem ? "Y" : "N")));
                        // In LIKE, a bare underscore matches any character, so [_] makes each
                        // underscore literal. Every stored per-branch row is removed before the
                        // dictionary entries are inserted again.
                        sb.Append("\r\ndelete from sys_para where [key] like '%[_]Wx[_]Branch[_]Cid' and site_id = (select site_id from site where id = 1)");
                        // Both the key and the value of each entry become parameters, with the key
                        // added first. With branch mode on and two entries, the batch uses 13
                        // fixed values, 1 branch URL and 4 entry values, named @p0 through @p17.
                        foreach (var itr in wechat.BranchWechats?.Keys ?? Enumerable.Empty<string>())
                        {
                            sb.Append("\r\n");
                            sb.Append(string.Format("insert into sys_para(site_id, [key], value) select site_id, " + AddParameter(parameters, itr + "_Wx_Branch_Cid") + ", {0} from site where id = 1", AddParameter(parameters, wechat.BranchWechats[itr])));
                        }
                        break;
                    case Tiger.Utility.Product.ProductType.ONLINE_APPOINT_FEN:
                        // Besides the settings shared with the other cases, this product writes
                        // the Use_MiddleWay_Code key as WECHAT and the branch base-url flag as N,
                        // both as fixed literals.
                        sb.Append("set nocount on");
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Use_Wx'");
                        sb.Append("\r\ninsert into sys_para([key], value) values('Web_Option_Wx_Use_Wx', 'Y')");
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Use_MiddleWay_Code'");
                        sb.Append("\r\ninsert into sys_para([key], value) values('Web_Option_Wx_Use_MiddleWay_Code', 'WECHAT')");
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Branch_Use_Base_Url'");
                        sb.Append("\r\ninsert into sys_para([key], value) values('Web_Option_Wx_Branch_Use_Base_Url', 'N')");
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Wx_WebApi_Url'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_Wx_WebApi_Url', {0})", AddParameter(parameters, wechat.MiddleWareUrl)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Wechat_APP_ID'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_Wechat_APP_ID', {0})", AddParameter(parameters, wechat.WechatAppID)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_MCHID'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_WECHAT_MCHID', {0})", AddParameter(parameters, wechat.MchID)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_MCHKEY'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_WECHAT_MCHKEY', {0})", AddParameter(parameters, wechat.MchKey)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Wechat_APP_SECRET'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_Wechat_APP_SECRET', {0})", AddParameter(parameters, wechat.WechatAPPSecret)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Sslcert_Path'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_Sslcert_Path', {0})", AddParameter(parameters, wechat.SslcertPath)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Sslcert_Key'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_Sslcert_Key', {0})", AddParameter(parameters, wechat.SslcertKey)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_NOTIFY_URL'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_WECHAT_NOTIFY_URL', {0})", AddParameter(parameters, wechat.NotifyUrl)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Is_Branch_Open_Middle_Wechat'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_Is_Branch_Open_Middle_Wechat', {0})", AddParameter(parameters, wechat.IsOpenBranch ? 1 : 0)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Branch_Use_Middle_Wechat_Url'");
                        // As in the case above, the branch URL row is reinserted only in branch
                        // mode.
                        if (wechat.IsOpenBranch)
                        {
                            sb.Append("\r\n");
                            sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_Branch_Use_Middle_Wechat_Url', {0})", AddParameter(parameters, wechat.BranchMiddleWareUrl)));
                        }
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_ANTIP'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_WECHAT_ANTIP', {0})", AddParameter(parameters, wechat.IP)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_PROXY'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_WECHAT_PROXY', {0})", AddParameter(parameters, wechat.ProxyUrl)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_FEE_TYPE'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_WECHAT_FEE_TYPE', {0})", AddParameter(parameters, wechat.FeeType)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Is_Upload_Item'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Is_Upload_Item', {0})", AddParameter(parameters, wechat.NoUploadItem ? "Y" : "N")));
                        sb.Append("\r\ndelete from sys_para where [key] like '%[_]Wx[_]Branch[_]Cid'");
                        // Same per-branch reinsertion as above, but without a site_id column.
                        foreach (var itr in wechat.BranchWechats?.Keys ?? Enumerable.Empty<string>())
                        {
                            sb.Append("\r\n");
                            sb.Append(string.Format("insert into sys_para([key], value) values(" + AddParameter(parameters, itr + "_Wx_Branch_Cid") + ", {0})", AddParameter(parameters, wechat.BranchWechats[itr])));
                        }
                        break;
                    default:
                        // The default case writes the same settings as ONLINE_APPOINT_FEN, without
                        // its two fixed keys.
                        sb.Append("set nocount on");
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Use_Wx'");
                        sb.Append("\r\ninsert into sys_para([key], value) values('Web_Option_Wx_Use_Wx', 'Y')");
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Wx_WebApi_Url'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_Wx_WebApi_Url', {0})", AddParameter(parameters, wechat.MiddleWareUrl)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_MCHID'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_WECHAT_MCHID', {0})", AddParameter(parameters, wechat.MchID)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Wechat_APP_ID'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_Wechat_APP_ID', {0})", AddParameter(parameters, wechat.WechatAppID)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Wechat_APP_SECRET'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_Wechat_APP_SECRET', {0})", AddParameter(parameters, wechat.WechatAPPSecret)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_MCHKEY'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_WECHAT_MCHKEY', {0})", AddParameter(parameters, wechat.MchKey)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Sslcert_Path'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_Sslcert_Path', {0})", AddParameter(parameters, wechat.SslcertPath)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Sslcert_Key'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_Sslcert_Key', {0})", AddParameter(parameters, wechat.SslcertKey)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_NOTIFY_URL'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_WECHAT_NOTIFY_URL', {0})", AddParameter(parameters, wechat.NotifyUrl)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Is_Branch_Open_Middle_Wechat'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_Is_Branch_Open_Middle_Wechat', {0})", AddParameter(parameters, wechat.IsOpenBranch ? 1 : 0)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_Branch_Use_Middle_Wechat_Url'");
                        if (wechat.IsOpenBranch)
                        {
                            sb.Append("\r\n");
                            sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_Branch_Use_Middle_Wechat_Url', {0})", AddParameter(parameters, wechat.BranchMiddleWareUrl)));
                        }
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_ANTIP'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_WECHAT_ANTIP', {0})", AddParameter(parameters, wechat.IP)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_PROXY'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_WECHAT_PROXY', {0})", AddParameter(parameters, wechat.ProxyUrl)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Wx_WECHAT_FEE_TYPE'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Wx_WECHAT_FEE_TYPE', {0})", AddParameter(parameters, wechat.FeeType)));
                        sb.Append("\r\ndelete from sys_para where [key] = 'Web_Option_Is_Upload_Item'");
                        sb.Append("\r\n");
                        sb.Append(string.Format("insert into sys_para([key], value) values('Web_Option_Is_Upload_Item', {0})", AddParameter(parameters, wechat.NoUploadItem ? "Y" : "N")));
                        sb.Append("\r\ndelete from sys_para where [key] like '%[_]Wx[_]Branch[_]Cid'");
                        // Here a null or empty dictionary is checked explicitly, which has the
                        // same effect as the null-coalescing loops in the other cases.
                        if (wechat.BranchWechats != null && wechat.BranchWechats.Count > 0)
                        {
                            foreach (var itr in wechat.BranchWechats.Keys)
                            {
                                sb.Append("\r\n");
                                sb.Append(string.Format("insert into sys_para([key], value) values(" + AddParameter(parameters, itr + "_Wx_Branch_Cid") + ", {0})", AddParameter(parameters, wechat.BranchWechats[itr])));
                            }
                        }
                        break;
                }
                // The transaction is opened only once the batch is fully built, after any
                // BranchOpenWechat commit has already happened.
                trans = helper.GetTransaction();
                conn = trans.Connection;
                ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteNonQuery(trans, sb.ToString(), parameters.ToArray());
                message = "保存成功";
                // message is set before Commit, so if Commit throws, the catch block overwrites it
                // with the logged error text.
                trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The failure text is written to the database error log, and the text returned by
                // that call reaches the caller. The transaction is left to the finally block.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("提示", "保存微信设置错误异常：" + ex.ToString());
                return false;
            }
            finally
            {
                // Called on every exit, including the early return after a failed
                // BranchOpenWechat, when both arguments are still null.
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }
        #endregion
    }
}
