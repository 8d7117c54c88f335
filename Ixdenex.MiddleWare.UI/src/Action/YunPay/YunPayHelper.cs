/*
 * Reads, saves and clears the payment settings kept in the database, choosing the settings table
 * by the running product type: WRGLXT, TOB or any other type. Settings are stored as key/value
 * rows, with the key in SysNo and the text in value, and are mapped onto a YunPaySettingInfo.
 * SaveYunPaySetting calls BranchOpenYunPay first when branch mode is on, and only then rewrites
 * the whole table in one transaction. Every public method reports failure through its bool result
 * and the ref message rather than by throwing, and all SQL is built as text with values passed
 * through SqlText.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Tiger.Utility.DbAccess;


namespace Ixdenex.MiddleWare.UI.Action.YunPay
{
    /// <summary>
    /// One shared instance is reached through the static property. The static constructor creates
    /// it, and Reload swaps in a fresh one, so any state held by the old instance is dropped.
    /// </summary>
    class YunPayHelper
    {

        /// <summary>
        /// Typed as object and cast back to YunPayHelper by the property getter. Reload assigns it
        /// a new instance, so a caller that stored the old reference keeps the old instance.
        /// </summary>
        static object _yunPayHelper;

        /// <summary>
        /// Holds the settings object from the last successful GetDatabaseYunPayInfo call. It is
        /// assigned only after every row has been read, so it never holds a partly filled result.
        /// </summary>
        private object _YunPay;

        public static YunPayHelper _YunPayHelper
        {
            get
            {
                return (YunPayHelper)_yunPayHelper;
            }
        }

        /// <summary>
        /// Replaces the shared instance with a new one, which discards the settings held in
        /// _YunPay.
        /// </summary>
        public static void Reload()
        {
            _yunPayHelper = new YunPayHelper();
        }

        static YunPayHelper()
        {
            _yunPayHelper = new YunPayHelper();
        }

        public YunPayHelper()
        {
        }

        /// <summary>
        /// Turns any value into text and doubles each apostrophe, so the value stays inside a
        /// single-quoted SQL literal. For example, O'Brien becomes O''Brien. Convert.ToString
        /// returns an empty string for null, so a null field is written as ''.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        #region 包牌微校通

        /// <summary>
        /// Writes url into BranchMiddleWareUrl on the rows of the product's settings table, using
        /// its own transaction that it commits before returning. For TOB it changes nothing and
        /// reports success.
        /// </summary>
        public bool BranchOpenYunPay(string url, ref string message)
        {



            // The cast to MSSqlDbExecutor is needed because GetTransaction is called on this type.
            MSSqlDbExecutor dbHelper = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();

            IDbConnection conn = null;
            IDbTransaction trans = null;
            try
            {
                StringBuilder strSql = new StringBuilder();

                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.WRGLXT:
                        strSql.Append(string.Format("update tbl_WFXPaySetting set BranchMiddleWareUrl='{0}' ", SqlText(url)));
                        // The filter matches rows whose MiddleWareUrl column equals the same url
                        // given as the new value, so only rows already carrying that address are
                        // updated.
                        strSql.Append(string.Format("where MiddleWareUrl='{0}' ", SqlText(url)));
                        break;

                    case Tiger.Utility.Product.ProductType.TOB:
                        return true;

                    default:
                        strSql.Append(string.Format("update tbl_BranchPaySetting set BranchMiddleWareUrl='{0}' ", SqlText(url)));
                        strSql.Append(string.Format("where MiddleWareUrl='{0}' ", SqlText(url)));
                        break;
                }

                // The transaction is opened only after the SQL text is built, so an error while
                // choosing the statement never leaves a transaction open.
                trans = dbHelper.GetTransaction();
                // The connection is captured before execution so the finally block can pass it to
                // DestroyTrans whether the commit succeeds or fails.
                conn = trans.Connection;

                dbHelper.ExecuteNonQuery(trans, strSql.ToString(), null);

                trans.Commit();
                return true;


            }
            catch (Exception ex)
            {
                // Rollback is wrapped so that an error during rollback cannot stop the error from
                // being logged and false from being returned.
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }


                }
                catch { }

                // The message returned to the caller is whatever text WriterErrorLogToDataBase
                // gives back for the logged error, not the exception text itself.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("包牌微校通", "开通包牌失败！" + ex.ToString());


                return false;
            }
            finally
            {
                Business.GlobalHelper.DestroyTrans(conn, trans);

            }
        }

        /// <summary>
        /// Sets BranchMiddleWareUrl to an empty string on every row of the product's settings
        /// table, since the statement has no WHERE clause. It runs without a transaction. For TOB
        /// it changes nothing and reports success.
        /// </summary>
        public bool CloseYunPay(ref string message)
        {

            try
            {
                StringBuilder strSql = new StringBuilder();

                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.WRGLXT:

                        strSql.Append("update tbl_WFXPaySetting set BranchMiddleWareUrl='' ");
                        break;

                    case Tiger.Utility.Product.ProductType.TOB:

                        return true;

                    default:

                        strSql.Append("update tbl_BranchPaySetting  set BranchMiddleWareUrl='' ");


                        break;
                }

                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(strSql.ToString(), null);

                message = "关闭成功！";
                return true;
            }
            catch (Exception ex)
            {

                // On failure the raw exception text goes back to the caller, and nothing is
                // written to the error log, unlike the other methods here.
                message = ex.ToString();
                return false;
            }
        }


        /// <summary>
        /// Builds the settings from two layers: system options supply starting URLs, then each row
        /// of the product's table overwrites the matching field. The out parameter is always
        /// assigned, even on failure.
        /// </summary>
        public bool GetDatabaseYunPayInfo(out YunPaySettingInfo YunPay, ref string message)
        {

            YunPay = new YunPaySettingInfo();

            try
            {

                YunPay.MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("MiddleWareUrl", "");
                // Any occurrence of the text MiddleWareUrl is removed from the option value before
                // it is used as the default branch URL.
                YunPay.BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("BranchMiddleWareUrl", "").Replace("MiddleWareUrl", "");


                string sql = "";

                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.WRGLXT:

                        sql = "select * from tbl_WFXPaySetting ";

                        break;
                    case Tiger.Utility.Product.ProductType.TOB:

                        sql = "select * from tbl_tobpaySetting ";

                        break;

                    default:


                        sql = "select * from tbl_BranchPaySetting ";

                        break;
                }

                // Only the first table of the result is read. If several rows share a SysNo, the
                // last one returned wins, because each row simply overwrites its field.
                foreach (DataRow row in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql, null).Tables[0].Rows)
                {
                    // The key is trimmed so stray padding in SysNo still matches a case label.
                    // Keys that match no label fall to the default branch and are ignored.
                    string key = row["SysNo"].ToString().Trim();


                    switch (key)
                    {
                        case "MiddleWareUrl":
                            YunPay.MiddleWareUrl = row["value"].ToString().Trim();
                            break;
                        case "BranchMiddleWareUrl":
                            YunPay.BranchMiddleWareUrl = row["value"].ToString().Trim();
                            break;
                        case "AccessType":
                            YunPay.AccessType = row["value"].ToString().Trim();
                            break;
                        case "AccInsCode":
                            YunPay.AccInsCode = row["value"].ToString().Trim();
                            break;
                        case "IsOpenBranch":
                            // True only when the trimmed value is exactly 1. For example, the
                            // value "1 " gives true, while "true" or "0" gives false. This matches
                            // the '1'/'0' written by SaveYunPaySetting.
                            YunPay.IsOpenBranch = (row["value"].ToString().Trim() == "1");
                            break;
                        case "MerCatCode":
                            YunPay.MerCatCode = row["value"].ToString().Trim();
                            break;
                        case "MerId":
                            YunPay.MerId = row["value"].ToString().Trim();
                            break;
                        case "MerName":
                            YunPay.MerName = row["value"].ToString().Trim();
                            break;
                        case "SignCertPath":
                            YunPay.SignCertPath = row["value"].ToString().Trim();
                            break;
                        case "SignCertPwd":
                            YunPay.SignCertPwd = row["value"].ToString().Trim();
                            break;
                        case "SubMerAbbr":
                            YunPay.SubMerAbbr = row["value"].ToString().Trim();
                            break;
                        case "SubMerId":
                            YunPay.SubMerId = row["value"].ToString().Trim();
                            break;
                        case "SubMerName":
                            YunPay.SubMerName = row["value"].ToString().Trim();
                            break;
                        case "YunPayUrl":
                            YunPay.YunPayUrl = row["value"].ToString().Trim();
                            break;

                        default:
                            break;
                    }


                }


                // The result is remembered only after the loop has finished, so a failure part way
                // through leaves the previous value in place.
                _YunPay = YunPay;
                return true;
            }
            catch (Exception ex)
            {

                message = Business.GlobalHelper.WriterErrorLogToDataBase("获取包牌信息", "获取包牌信息错误！" + ex.ToString());
                // A new empty object replaces any fields filled before the error, so callers never
                // get a mix of read and default values.
                YunPay = new YunPaySettingInfo();
                return false;
            }
        }
        /// <summary>
        /// Lists one entry per settings row, with the row's SysNo as Name and its MiddleWareUrl
        /// column as Value. The list is replaced before the query runs.
        /// </summary>
        public bool GetBranchList(ref List<ListSource> branchs, ref string message)
        {

            branchs = new List<ListSource>();

            try
            {
                string sql = "";

                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.WRGLXT:

                        sql = "select * from tbl_WFXPaySetting ";

                        break;
                    case Tiger.Utility.Product.ProductType.TOB:

                        sql = "select * from tbl_TOBPaySetting ";

                        break;

                    default:


                        sql = "select * from tbl_BranchPaySetting ";

                        break;

                }
                // The same product-type choice of table as in GetDatabaseYunPayInfo applies. If
                // the query itself fails, the list stays empty; if an error happens while reading
                // rows, the entries added so far remain.
                foreach (DataRow row in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql, null).Tables[0].Rows)
                {

                    branchs.Add(new ListSource() { Name = row["SysNo"].ToString().Trim(), Value = row["MiddleWareUrl"].ToString().Trim() });



                }


                return true;
            }
            catch (Exception ex)
            {

                message = "获取包牌连接地址错误！" + ex.ToString();
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Saves settings by deleting every row of the product's table and inserting one key/value
        /// row per field, all in a single SQL batch run inside one transaction.
        /// </summary>
        public bool SaveYunPaySetting(YunPaySettingInfo tigerpay, ref string message)
        {


            MSSqlDbExecutor dbHelper = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();


            IDbConnection conn = null;
            IDbTransaction trans = null;
            try
            {

                // When branch mode is on, the branch URL update runs and commits in its own
                // transaction before the main batch. A later failure of the main batch rolls back
                // only the batch and leaves that update in place. If the branch step fails, the
                // method stops before building any SQL.
                if (tigerpay.IsOpenBranch)
                {
                    if (!BranchOpenYunPay(tigerpay.BranchMiddleWareUrl, ref message))
                    {
                        return false;
                    }
                }


                StringBuilder strSql = new StringBuilder();

                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.WRGLXT:
                        // Computed once, because WRGLXT rows carry the main URL twice: as the
                        // MiddleWareUrl row's value and in the MiddleWareUrl column of every row,
                        // with M_prve set to 0.
                        string middleWareUrl = SqlText(tigerpay.MiddleWareUrl);
                        // Each appended statement starts with a space, so the pieces join into one
                        // valid batch. The delete runs first so the inserts that follow leave
                        // exactly one row per key.
                        strSql.Append(" delete from tbl_WFXPaySetting ");
                        strSql.Append(string.Format(" insert into tbl_WFXPaySetting (SysNo,value,MiddleWareUrl,M_prve) select 'MiddleWareUrl','{0}','{1}',0", middleWareUrl, middleWareUrl));
                        strSql.Append(string.Format(" insert into tbl_WFXPaySetting (SysNo,value,MiddleWareUrl,M_prve) select 'AccessType','{0}','{1}',0", SqlText(tigerpay.AccessType), middleWareUrl));
                        strSql.Append(string.Format(" insert into tbl_WFXPaySetting (SysNo,value,MiddleWareUrl,M_prve) select 'AccInsCode','{0}','{1}',0", SqlText(tigerpay.AccInsCode), middleWareUrl));
                        strSql.Append(string.Format(" insert into tbl_WFXPaySetting (SysNo,value,MiddleWareUrl,M_prve) select 'MerCatCode' ,'{0}','{1}',0", SqlText(tigerpay.MerCatCode), middleWareUrl));
                        strSql.Append(string.Format(" insert into tbl_WFXPaySetting (SysNo,value,MiddleWareUrl,M_prve) select 'MerId' ,'{0}','{1}',0", SqlText(tigerpay.MerId), middleWareUrl));
                        strSql.Append(string.Format(" insert into tbl_WFXPaySetting (SysNo,value,MiddleWareUrl,M_prve) select 'MerName' ,'{0}','{1}',0", SqlText(tigerpay.MerName), middleWareUrl));
                        strSql.Append(string.Format(" insert into tbl_WFXPaySetting (SysNo,value,MiddleWareUrl,M_prve) select 'SignCertPath' ,'{0}','{1}',0", SqlText(tigerpay.SignCertPath), middleWareUrl));
                        strSql.Append(string.Format(" insert into tbl_WFXPaySetting (SysNo,value,MiddleWareUrl,M_prve) select 'SignCertPwd' ,'{0}','{1}',0", SqlText(tigerpay.SignCertPwd), middleWareUrl));
                        strSql.Append(string.Format(" insert into tbl_WFXPaySetting (SysNo,value,MiddleWareUrl,M_prve) select 'SubMerId' ,'{0}','{1}',0", SqlText(tigerpay.SubMerId), middleWareUrl));
                        strSql.Append(string.Format(" insert into tbl_WFXPaySetting (SysNo,value,MiddleWareUrl,M_prve) select 'SubMerName' ,'{0}','{1}',0", SqlText(tigerpay.SubMerName), middleWareUrl));
                        strSql.Append(string.Format(" insert into tbl_WFXPaySetting (SysNo,value,MiddleWareUrl,M_prve) select 'SubMerAbbr' ,'{0}','{1}',0", SqlText(tigerpay.SubMerAbbr), middleWareUrl));
                        strSql.Append(string.Format(" insert into tbl_WFXPaySetting (SysNo,value,MiddleWareUrl,M_prve) select 'YunPayUrl','{0}','{1}',0", SqlText(tigerpay.YunPayUrl), middleWareUrl));
                        // The flag is written as 1 or 0, which is the form GetDatabaseYunPayInfo
                        // reads back.
                        strSql.Append(string.Format(" insert into tbl_WFXPaySetting (SysNo,value,MiddleWareUrl,M_prve) select 'IsOpenBranch' ,'{0}','{1}',0", (tigerpay.IsOpenBranch ? 1 : 0), middleWareUrl));

                        // The BranchMiddleWareUrl row is inserted only when branch mode is on.
                        // When it is off, that key is simply absent after the delete, and a later
                        // read falls back to the system option default.
                        if (tigerpay.IsOpenBranch)
                        {
                            strSql.Append(string.Format(" insert into tbl_WFXPaySetting (SysNo,value,MiddleWareUrl,M_prve) select 'BranchMiddleWareUrl','{0}','{1}',0", SqlText(tigerpay.BranchMiddleWareUrl), middleWareUrl));
                        }
                        // Marks the IsOpenTigerPay global parameter as Y and resets ClosePayType
                        // on every settings row. These run in the same batch as the inserts, so
                        // they commit or roll back together with them.
                        strSql.Append(" update tbl_Global set ParameterValue='Y' where Parametername='IsOpenTigerPay' ");
                        strSql.Append(" update tbl_WFXPaySetting set ClosePayType='0'");



                        break;

                    case Tiger.Utility.Product.ProductType.TOB:

                        // The TOB rows have only SysNo and value columns, with no per-row URL or
                        // M_prve.
                        strSql.Append(" delete from tbl_tobpaySetting ");
                        strSql.Append(string.Format(" insert into tbl_tobpaySetting (SysNo,value) select 'MiddleWareUrl','{0}'", SqlText(tigerpay.MiddleWareUrl)));
                        strSql.Append(string.Format(" insert into tbl_tobpaySetting (SysNo,value) select 'AccessType','{0}'", SqlText(tigerpay.AccessType)));
                        strSql.Append(string.Format(" insert into tbl_tobpaySetting (SysNo,value) select 'AccInsCode','{0}'", SqlText(tigerpay.AccInsCode)));
                        strSql.Append(string.Format(" insert into tbl_tobpaySetting (SysNo,value) select 'MerCatCode' ,'{0}'", SqlText(tigerpay.MerCatCode)));
                        strSql.Append(string.Format(" insert into tbl_tobpaySetting (SysNo,value) select 'MerId' ,'{0}'", SqlText(tigerpay.MerId)));
                        strSql.Append(string.Format(" insert into tbl_tobpaySetting (SysNo,value) select 'MerName' ,'{0}'", SqlText(tigerpay.MerName)));
                        strSql.Append(string.Format(" insert into tbl_tobpaySetting (SysNo,value) select 'SignCertPath' ,'{0}'", SqlText(tigerpay.SignCertPath)));
                        strSql.Append(string.Format(" insert into tbl_tobpaySetting (SysNo,value) select 'SignCertPwd' ,'{0}'", SqlText(tigerpay.SignCertPwd)));
                        strSql.Append(string.Format(" insert into tbl_tobpaySetting (SysNo,value) select 'SubMerId' ,'{0}'", SqlText(tigerpay.SubMerId)));
                        strSql.Append(string.Format(" insert into tbl_tobpaySetting (SysNo,value) select 'SubMerName' ,'{0}'", SqlText(tigerpay.SubMerName)));
                        strSql.Append(string.Format(" insert into tbl_tobpaySetting (SysNo,value) select 'SubMerAbbr' ,'{0}'", SqlText(tigerpay.SubMerAbbr)));
                        strSql.Append(string.Format(" insert into tbl_tobpaySetting (SysNo,value) select 'YunPayUrl','{0}'", SqlText(tigerpay.YunPayUrl)));
                        strSql.Append(string.Format(" insert into tbl_tobpaySetting (SysNo,value) select 'IsOpenBranch' ,'{0}'", (tigerpay.IsOpenBranch ? 1 : 0)));

                        if (tigerpay.IsOpenBranch)
                        {
                            strSql.Append(string.Format(" insert into tbl_tobpaySetting (SysNo,value) select 'BranchMiddleWareUrl','{0}'", SqlText(tigerpay.BranchMiddleWareUrl)));
                        }
                        strSql.Append(" update tbl_Global set ParameterValue='Y' where Parametername='IsOpenTigerPay' ");
                        strSql.Append(" update tbl_BranchPaySetting set ClosePayType='0'");



                        break;

                    default:


                        // Every other product type uses tbl_BranchPaySetting, with the same
                        // key/value layout as TOB.
                        strSql.Append(" delete from tbl_BranchPaySetting ");
                        strSql.Append(string.Format(" insert into tbl_BranchPaySetting (SysNo,value) select 'MiddleWareUrl','{0}'", SqlText(tigerpay.MiddleWareUrl)));
                        strSql.Append(string.Format(" insert into tbl_BranchPaySetting (SysNo,value) select 'AccessType','{0}'", SqlText(tigerpay.AccessType)));
                        strSql.Append(string.Format(" insert into tbl_BranchPaySetting (SysNo,value) select 'AccInsCode','{0}'", SqlText(tigerpay.AccInsCode)));
                        strSql.Append(string.Format(" insert into tbl_BranchPaySetting (SysNo,value) select 'MerCatCode' ,'{0}'", SqlText(tigerpay.MerCatCode)));
                        strSql.Append(string.Format(" insert into tbl_BranchPaySetting (SysNo,value) select 'MerId' ,'{0}'", SqlText(tigerpay.MerId)));
                        strSql.Append(string.Format(" insert into tbl_BranchPaySetting (SysNo,value) select 'MerName' ,'{0}'", SqlText(tigerpay.MerName)));
                        strSql.Append(string.Format(" insert into tbl_BranchPaySetting (SysNo,value) select 'SignCertPath' ,'{0}'", SqlText(tigerpay.SignCertPath)));
                        strSql.Append(string.Format(" insert into tbl_BranchPaySetting (SysNo,value) select 'SignCertPwd' ,'{0}'", SqlText(tigerpay.SignCertPwd)));
                        strSql.Append(string.Format(" insert into tbl_BranchPaySetting (SysNo,value) select 'SubMerId' ,'{0}'", SqlText(tigerpay.SubMerId)));
                        strSql.Append(string.Format(" insert into tbl_BranchPaySetting (SysNo,value) select 'SubMerName' ,'{0}'", SqlText(tigerpay.SubMerName)));
                        strSql.Append(string.Format(" insert into tbl_BranchPaySetting (SysNo,value) select 'SubMerAbbr' ,'{0}'", SqlText(tigerpay.SubMerAbbr)));
                        strSql.Append(string.Format(" insert into tbl_BranchPaySetting (SysNo,value) select 'YunPayUrl','{0}'", SqlText(tigerpay.YunPayUrl)));
                        strSql.Append(string.Format(" insert into tbl_BranchPaySetting (SysNo,value) select 'IsOpenBranch' ,'{0}'", (tigerpay.IsOpenBranch ? 1 : 0)));

                        if (tigerpay.IsOpenBranch)
                        {
                            strSql.Append(string.Format(" insert into tbl_BranchPaySetting (SysNo,value) select 'BranchMiddleWareUrl','{0}'", SqlText(tigerpay.BranchMiddleWareUrl)));
                        }
                        strSql.Append(" update tbl_Global set ParameterValue='Y' where Parametername='IsOpenTigerPay' ");
                        strSql.Append(" update tbl_BranchPaySetting set ClosePayType='0'");

                        break;
                }



                // The transaction is opened only after the branch step and the SQL building, so
                // neither of them runs inside it.
                trans = dbHelper.GetTransaction();
                conn = trans.Connection;

                // The whole batch is sent in a single ExecuteNonQuery call, so any failing
                // statement sends control to the catch block, which rolls back every statement in
                // the batch.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, strSql.ToString(), null);
                // The success message is set before Commit. If Commit throws, the catch block
                // overwrites it with the logged error text.
                message = "保存支付参数成功！";

                trans.Commit();
                return true;


            }
            catch (Exception ex)
            {
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }


                }
                catch { }

                // The error is logged under the same category text as the read failure in
                // GetDatabaseYunPayInfo, and the text returned by the logger becomes the message.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("获取包牌信息", "保存支付参数失败！" + ex.ToString());


                return false;
            }
            finally
            {
                // Runs on every path, including the early return after a failed branch step, where
                // both conn and trans are still null.
                Business.GlobalHelper.DestroyTrans(conn, trans);

            }
        }


    }
}
