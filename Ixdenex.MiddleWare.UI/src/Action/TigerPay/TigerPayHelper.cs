/*
 * Reads and writes payment settings that are kept as key/value rows in the ydjzc table, with the
 * key in jzc and the value in mc, and lists branches from the branch table.
 * GetDatabaseTigerPayInfo turns those rows into a TigerPaySettingInfo and caches it on the
 * instance. SaveTigerPaySetting writes such an object back: when IsOpenBranch is set it first
 * calls BranchOpenTigerPay to store the key "16" URL, then replaces each listed key in one
 * transaction. Each method branches on the current product type, and for Supermarket both
 * BranchOpenTigerPay and CloseTigerPay return true without touching the database. Methods report
 * failure by returning false with text in the ref message rather than by throwing, and callers
 * reach a shared instance through the static _TigerPayHelper property.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using System.Data;
using System.Data.SqlClient;
using Tiger.Utility.Product;
using Tiger.Utility.DbAccess;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI.Action.TigerPay
{
    /// <summary>
    /// 由于TigerPayHelper 是在启动中心被加载，如果引用了商超的东西，当该组件单独被商超包加载时，会由于找不到CreditCardRealTimeHelper类而造成Crash
    /// </summary>
    class TigerPayHelper
    {
        /// <summary>
        /// Shared instance, held as object and cast back to TigerPayHelper by the _TigerPayHelper
        /// getter.
        /// </summary>
        private static object _tigerPayHelper;
        /// <summary>
        /// Holds no setup of its own; the cached settings in _TigerPay start out null.
        /// </summary>
        public TigerPayHelper()
        {

        }

        /// <summary>
        /// Runs once before the first static access, so _TigerPayHelper never returns null unless
        /// Reload is interrupted.
        /// </summary>
        static TigerPayHelper()
        {
            // Both this line and Reload build a fresh instance, so a new instance has no cached
            // settings.
            _tigerPayHelper =  new TigerPayHelper();
        }

        /// <summary>
        /// Swaps the shared instance for a new one, which drops the settings cached by
        /// GetDatabaseTigerPayInfo; references callers already hold still point to the old
        /// instance.
        /// </summary>
        public static void Reload()
        {
            // The assignment is a single reference write, so readers see either the old instance
            // or the new one.
            _tigerPayHelper = new TigerPayHelper();
        }

        /// <summary>
        /// Cast is needed because the backing field is typed object; only TigerPayHelper instances
        /// are ever stored in it here.
        /// </summary>
        public static TigerPayHelper _TigerPayHelper
        {
            get { return (TigerPayHelper) _tigerPayHelper; }
        }

        /// <summary>
        /// Last settings object loaded by GetDatabaseTigerPayInfo on this instance; nothing else in
        /// this class reads it.
        /// </summary>
        private object _TigerPay = null;

        /// <summary>
        /// Stores url as the value of key "16" in ydjzc inside its own transaction, creating the
        /// table first if it is missing. Returns true on success, and also returns true for
        /// Supermarket without writing anything; on failure it returns false and puts the logged
        /// error text into message. SaveTigerPaySetting calls it before its own batch when
        /// IsOpenBranch is set.
        /// </summary>
        public bool BranchOpenTigerPay(string url ,ref string message)
        {           
            // The cast requires the configured helper to be an MSSqlDbExecutor; any other type
            // throws InvalidCastException, which the catch below turns into a false result.
            MSSqlDbExecutor dbHelper=(MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {                            
                StringBuilder strsql = new StringBuilder();
            
                // The POS script names the table with the dbo schema, while the default script
                // uses the bare name; otherwise the two scripts match.
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    // Builds one batch: create ydjzc when it is missing, remove any existing "16"
                    // row, then insert the new one. This keeps at most one "16" row per call.
                    case ProductType.POS:
                        // OBJECT_ID returns NULL only when the table does not exist, so CREATE
                        // TABLE runs only on the first call against a new database.
                        strsql.Append(@"IF OBJECT_ID('dbo.ydjzc') IS NULL ");
                        strsql.Append(@"CREATE TABLE [dbo].[ydjzc] ([badi] [numeric](18, 0) IDENTITY(1,1) NOT NULL,[jzc] [varchar](12) ,[mc] [varchar](32),[yldz][varchar](256) );");      
                        // The key is a fixed number spliced into the text, so it yields the
                        // literal '16'; only the url is sent as a parameter.
                        strsql.Append(@"DELETE  FROM dbo.ydjzc WHERE jzc='" + 16 + "'; ");
                        strsql.Append(@"IF OBJECT_ID('dbo.ydjzc') IS NULL ");
                        strsql.Append(@"CREATE TABLE [dbo].[ydjzc] ([badi] [numeric](18, 0) IDENTITY(1,1) NOT NULL,[jzc] [varchar](12) ,[mc] [varchar](32),[yldz][varchar](256) );");
                        // The URL travels as @url rather than being concatenated, and yldz is
                        // always written as NULL.
                        strsql.Append(@"INSERT INTO dbo.ydjzc (jzc,mc,yldz)VALUES('" + 16 + "',@url,NULL); ");
                        break;
                    // Supermarket returns here before any transaction exists, so the finally block
                    // runs DestroyTrans with both conn and trans still null.
                    case ProductType.Supermarket:
                        // Reports success although nothing is written for this product type.
                        return true;
                    // Every other product type, including any added later, takes this branch.
                    default:
                        strsql.Append(@"IF OBJECT_ID('dbo.ydjzc') IS NULL ");
                        strsql.Append(@"CREATE TABLE [dbo].[ydjzc] ([badi] [numeric](18, 0) IDENTITY(1,1) NOT NULL,[jzc] [varchar](12) ,[mc] [varchar](32),[yldz][varchar](256) );");
                        strsql.Append(@"DELETE  FROM ydjzc WHERE jzc='" + 16 + "'; ");
                        strsql.Append(@"IF OBJECT_ID('dbo.ydjzc') IS NULL ");
                        strsql.Append(@"CREATE TABLE [dbo].[ydjzc] ([badi] [numeric](18, 0) IDENTITY(1,1) NOT NULL,[jzc] [varchar](12) ,[mc] [varchar](32),[yldz][varchar](256) );");
                        strsql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('" + 16 + "',@url,NULL); ");
                        break;
                }                                  
                // The transaction is opened only after the script is built, so a failure while
                // building leaves trans null and the catch skips Rollback.
                trans= dbHelper.GetTransaction();                    
                conn=trans.Connection;                    
                // A null url becomes an empty string, so the row holds '' rather than NULL.
                dbHelper.ExecuteNonQuery(trans, strsql.ToString(), new IDbDataParameter[] { new SqlParameter("@url", (object)url ?? "") });                 
                // Commits the delete and insert together; if any statement fails, neither change
                // persists.
                trans.Commit();
                return true;                
            }
            catch (System.Exception ex)
            {
                // Rollback errors are swallowed so that the original exception is still what gets
                // logged and returned.
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                }
                catch
                {
                }
                                
                // The error is written to the database log, and the text returned by
                // WriterErrorLogToDataBase becomes the caller's message.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("TigerPayHelper" , string.Concat("写建行地址Err" , ex.ToString()));
                
                return false;
            }
            finally
            {
                // Runs on every path, success, failure or the early Supermarket return, to release
                // the connection and transaction.
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }


        /// <summary>
        /// 门店关闭建行前先删除ydjzc表当前保存的数据
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool CloseTigerPay(ref string message)
        {          
            // The statements run directly through the helper without a transaction, so if one
            // statement fails the earlier ones in the batch are not rolled back by this method.
            try
            {                
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();                
                // For POS and the default type, this creates ydjzc if needed, removes the "16" row
                // and then removes every remaining row, leaving the table empty.
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case ProductType.POS:
                        strSql.Append(@"IF OBJECT_ID('dbo.ydjzc') IS NULL ");
                        strSql.Append(@"CREATE TABLE [dbo].[ydjzc] ([badi] [numeric](18, 0) IDENTITY(1,1) NOT NULL,[jzc] [varchar](12) ,[mc] [varchar](32),[yldz][varchar](256) );");
                        // This delete is covered by the unconditional delete that follows; both
                        // run in the same batch.
                        strSql.Append(@"DELETE  FROM dbo.ydjzc WHERE jzc='" + 16 + "'; ");
                        // No WHERE clause, so all settings are removed, including the keyed
                        // entries and the mch rows written by SaveTigerPaySetting.
                        strSql.Append(@"Delete from ydjzc");                        
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(strSql.ToString());
                        break;
                    // Supermarket settings are left untouched, and message is not set on this
                    // path.
                    case ProductType.Supermarket:
                        return true;                       
                    default:
                        strSql.Append(@"IF OBJECT_ID('dbo.ydjzc') IS NULL ");
                        strSql.Append(@"CREATE TABLE [dbo].[ydjzc] ([badi] [numeric](18, 0) IDENTITY(1,1) NOT NULL,[jzc] [varchar](12) ,[mc] [varchar](32),[yldz][varchar](256) );");
                        strSql.Append(@"DELETE  FROM ydjzc WHERE jzc='" + 16 + "'; ");
                        strSql.Append(@"Delete from ydjzc " );
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(strSql.ToString());
                        break;
                }

                // Set only after the batch has run without throwing.
                message = "关闭成功";

                return true;                
            }
            catch (System.Exception ex)
            {
                // Unlike the other write paths, the error is returned as raw exception text and is
                // not written to the database log.
                message = ex.ToString();
                return false;

            }
        }

        /// <summary>
        /// 获取支付参数设置
        /// </summary>
        /// <param name="TigerPay"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool GetDatabaseTigerPayInfo(out TigerPaySettingInfo TigerPay, ref string message)
        {
            // TigerPay is assigned before the try because it is an out parameter, so callers
            // always receive a non-null object, even on failure.
            TigerPay = new TigerPaySettingInfo();
            
            try
            {
                // Both URLs start from the Web_Site option, and rows with keys "11" and "16"
                // override them below.
                TigerPay.MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("Web_Site", "");
                // Removes the service path to leave the site root, e.g.
                // "X/MiddleWare/ClientService.svc" becomes "X/"; every occurrence of that text is
                // removed, not just a trailing one.
                TigerPay.BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("Web_Site", "").Replace("MiddleWare/ClientService.svc", "");
               
                string sql="";
                // Both branches run the same query, so the product type makes no difference to
                // this read.
                switch(GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case ProductType.POS:
                        sql = "select jzc, mc, yldz from ydjzc";
                        break;
                    default:
                        sql ="select jzc, mc, yldz from ydjzc";
                        break;
                }
                
                // Reads every row of ydjzc; Tables[0] assumes the query returned a result table,
                // and any exception falls to the catch.
                foreach (DataRow dr in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql).Tables[0].Rows)
                {
                    // Any key that contains "mch" anywhere goes into the per-branch map and skips
                    // the fixed-key switch.
                    if (dr["jzc"].ToString().Trim().Contains("mch"))
                    {
                        if (TigerPay.ls_branch_machs == null)
                        {
                            TigerPay.ls_branch_machs = new Dictionary<string, string>();
                        }
                        // Replace strips every "mch" in the key, e.g. "mch0001" gives "0001". Two
                        // rows that give the same stripped key make Add throw, and the whole load
                        // then returns false.
                        TigerPay.ls_branch_machs.Add(dr["jzc"].ToString().Trim().Replace("mch", ""), dr["mc"].ToString().Trim());
                        continue;
                    }

                    // Trimmed key text must match exactly; "1" does not match "01", and such rows
                    // fall to default.
                    string key = "";
                    // Keys not listed here are read but ignored.
                    switch (key = dr["jzc"].ToString().Trim())
                    {
                        case "01":
                            TigerPay.ls_mchid = dr["mc"].ToString().Trim();
                            break;
                        case "02":
                            TigerPay.cib_mchid = dr["mc"].ToString().Trim();
                            break;
                        case "03":
                            TigerPay.cib_mchkey = dr["mc"].ToString().Trim();
                            break;
                        case "04":
                            TigerPay.fy_mchid = dr["mc"].ToString().Trim();
                            break;
                        case "05":
                            TigerPay.first_pay = dr["mc"].ToString().Trim();
                           break;
                        case "06":
                            TigerPay.ccb_branchno = dr["mc"].ToString().Trim();
                            break;
                        case "07":
                            TigerPay.ccb_mchid = dr["mc"].ToString().Trim();
                            break;
                        case "08":
                            TigerPay.ccb_posid = dr["mc"].ToString().Trim();
                            break;
                        case "09":
                            TigerPay.ccb_mchkey = dr["mc"].ToString().Trim();
                            break;
                        case "10":
                            // Only the exact text "1" gives true; any other value, including
                            // empty, gives false. Keys "12" below follow the same rule.
                            TigerPay.nouploaditem = dr["mc"].ToString().Trim() == "1";
                            break;
                        case "11":
                            // Line breaks are removed from the stored URL before it replaces the
                            // Web_Site default; key "16" below is cleaned the same way.
                            TigerPay.MiddleWareUrl = dr["mc"].ToString().Trim().Replace("\r", "").Replace("\n", "");
                            break;
                        case "12":
                            // Read here as a flag; SaveTigerPaySetting uses it to decide whether
                            // key "16" is written.
                            TigerPay.IsOpenBranch = dr["mc"].ToString().Trim() == "1";
                            break;
                        case "16":
                            TigerPay.BranchMiddleWareUrl = dr["mc"].ToString().Trim().Replace("\r", "").Replace("\n", "");
                            break;
                        default:
                            break;
                    }

                }

                // Gets the newest datetime of syslog rows with type '1', with ISNULL applied when
                // no such row exists.
                object lastLogTime = GlobalHelper._Global.GetDBHelper().ExecuteScalar("SELECT last_dt=ISNULL((SELECT MAX(datetime) FROM syslog WHERE type='1'),'')");
                // Fills ccb_mchkey from that value only when no row with key "09" supplied one,
                // e.g. when the table has no "09" row or its value is blank.
                if (lastLogTime != null && string.IsNullOrEmpty(TigerPay.ccb_mchkey))
                {
                    TigerPay.ccb_mchkey = lastLogTime.ToString();
                }

                // Caches the loaded settings on this instance; Reload discards them by replacing
                // the shared instance.
                this._TigerPay=TigerPay;

                return true;
            }
            catch (System.Exception ex)
            {
                // The error goes to the database log, and the returned text becomes message.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("TigerPayHelper" , string.Concat("加载参数错误" , ex.ToString()));
                // The partly filled object is replaced, so on failure callers get defaults rather
                // than a mix of loaded and default values.
                TigerPay = new TigerPaySettingInfo();
                return false;
            }
        }

        /// <summary>
        /// 获取门店列表
        /// </summary>
        /// <param name="branchs"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool GetBranchList(ref List<ListSource> branchs, ref string message)
        {

            // A fresh list replaces whatever the caller passed in, even when the query later
            // fails.
            branchs = new List<ListSource>();
            
            try
            {
                string sql = "";
                // All three branches use the same query, so the product type does not change the
                // result.
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case ProductType.POS:
                        sql = @"select branch_no as branchno,branch_chname as branch_name from branch";
                        break;

                    case ProductType.Supermarket:
                        sql = @"select branch_no as branchno,branch_chname as branch_name from branch";
                        break;
                    default:
                        sql = @"select branch_no as branchno,branch_chname as branch_name from branch";
                        break;
                }
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql);

                // "0000" is always the first entry, with the fixed name 主店.
                branchs.Add(new ListSource { Name = "主店", Value = "0000" });
                // With zero or one branch row, only the fixed "0000" entry is returned. For
                // example, one branch row gives a one-item list, and three rows give four items.
                if (dataSet.Tables[0].Rows.Count < 2)
                {
                    return true;
                }
                // Here Name is the branch name and Value is the branch number, the reverse of the
                // two methods that follow.
                foreach (DataRow dr in dataSet.Tables[0].Rows)
                {
                    branchs.Add(new ListSource { Name = dr["branch_name"].ToString().Trim(), Value = dr["branchno"].ToString().Trim() });
                }
                return true;
            }

            catch (System.Exception ex)
            {
                message = string.Concat("获取门店列表错误" , ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 获取所有门店的列表
        /// </summary>
        /// <param name="branchs"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool GetAllBranchList(ref List<ListSource> branchs, ref string message)
        {
            // Unlike GetBranchList, no fixed "0000" entry is added, and a single branch row is
            // still returned.
            branchs = new List<ListSource>();
            try
            {
                string sql = "";
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case ProductType.POS:
                        sql = @"select branch_no as branchno,branch_chname as branch_name from branch";
                        break;

                    case ProductType.Supermarket:
                        sql = @"select branch_no as branchno,branch_chname as branch_name from branch";
                        break;
                    default:
                        sql = @"select branch_no as branchno,branch_chname as branch_name from branch";
                        break;
                }
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql);

                foreach (DataRow dr in dataSet.Tables[0].Rows)
                {
                    // Name holds the branch number and Value holds the branch name, the opposite
                    // of the mapping in GetBranchList.
                    branchs.Add(new ListSource { Name = dr["branchno"].ToString().Trim(), Value = dr["branch_name"].ToString().Trim() });
                }

                return true;
            }
            catch (System.Exception ex)
            {
                message = "获取门店列表错误" + ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 获取门店列表时，要过滤掉langlink表对应的jbr的门店
        /// </summary>
        /// <param name="branchs"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool GetAllBranchListForLogger(ref List<ListSource> branchs, ref string message)
        {            
            branchs = new List<ListSource>();
            try
            {
                // A Cs_SystemType of exactly "pos" selects 4, and any other value, including
                // empty, selects 3.
                int namecolom = GlobalHelper._Global.GetSysOptionValue("Cs_SystemType", "") == "pos" ? 4 : 3;

                string sql = "";
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case ProductType.POS:
                        // The digit is spliced into a LIKE pattern, so a branch is kept when
                        // langle_code contains that digit anywhere, e.g. '%4%' matches "14" and
                        // "4".
                        sql = string.Concat("select branch_no as branchno,branch_chname as branch_name from branch where langle_code like '%", namecolom,"%'");
                        break;

                    case ProductType.Supermarket:
                        sql = string.Concat("select branch_no as branchno,branch_chname as branch_name from branch where langle_code like '%", namecolom, "%'");
                        break;
                    default:
                        sql = string.Concat("select branch_no as branchno,branch_chname as branch_name from branch where langle_code like '%", namecolom, "%'");
                        break;
                }
                DataSet dataSet = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql);

                foreach (DataRow dr in dataSet.Tables[0].Rows)
                {
                    branchs.Add(new ListSource { Name = dr["branchno"].ToString().Trim(), Value = dr["branch_name"].ToString().Trim() });
                }
                return true;
            }
            catch (System.Exception ex)
            {
                message = "获取门店列表错误" +ex.ToString();
                return false;
            }
        }
        #region 根据银行号设置网店
        /// <summary>
        /// 保存信贷的设置参数
        /// </summary>
        /// <param name="tigerpay"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool SaveTigerPaySetting(TigerPaySettingInfo tigerpay, ref string message)
        {            
            // Validates settings by product type, then deletes and re-inserts each fixed key and
            // every mch row in one transaction. Returns false with logged text in message when the
            // key "16" write or the batch fails. This shares the MSSqlDbExecutor cast requirement
            // with BranchOpenTigerPay.
            MSSqlDbExecutor dbHelper = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {                
                
                // When IsOpenBranch is set, the URL is written first in its own committed
                // transaction; a later failure of this method's batch does not undo it.
                if (tigerpay.IsOpenBranch &&  false ==BranchOpenTigerPay(tigerpay.BranchMiddleWareUrl,ref message))
                {
                    //写建行子站地址Error
                    return false;
                }

                //门店设置储存收银参数                                 
                StringBuilder strSql = new StringBuilder();
                // Every fixed key gets a parameter, and null strings become '' so no row stores
                // NULL in mc.
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                // Parameter names end in the key they fill, e.g. @p01 goes into the row with jzc
                // '01'.
                parameters.Add(new SqlParameter("@p01", (object)tigerpay.ls_mchid ?? ""));
                parameters.Add(new SqlParameter("@p02", (object)tigerpay.cib_mchid ?? ""));
                parameters.Add(new SqlParameter("@p03", (object)tigerpay.cib_mchkey ?? ""));
                parameters.Add(new SqlParameter("@p04", (object)tigerpay.fy_mchid ?? ""));
                parameters.Add(new SqlParameter("@p05", (object)tigerpay.first_pay ?? ""));
                parameters.Add(new SqlParameter("@p06", (object)tigerpay.ccb_branchno ?? ""));
                parameters.Add(new SqlParameter("@p07", (object)tigerpay.ccb_mchid ?? ""));
                parameters.Add(new SqlParameter("@p08", (object)tigerpay.ccb_posid ?? ""));
                parameters.Add(new SqlParameter("@p09", (object)tigerpay.ccb_mchkey ?? ""));
                // Flags are stored as "1" or "0", matching the == "1" test used when loading.
                parameters.Add(new SqlParameter("@p10", tigerpay.nouploaditem ? "1" : "0"));
                parameters.Add(new SqlParameter("@p11", (object)tigerpay.MiddleWareUrl ?? ""));
                parameters.Add(new SqlParameter("@p12", tigerpay.IsOpenBranch ? "1" : "0"));
                parameters.Add(new SqlParameter("@p16", (object)tigerpay.BranchMiddleWareUrl ?? ""));
                // Shared counter for the @k/@v parameter names, so each mch row gets a unique
                // pair: @k0/@v0, @k1/@v1 and so on.
                int index = 0;
                // The POS and default scripts write the same rows; Supermarket also clears the
                // whole table first, and the default branch also skips the loop for an empty map.
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    
                    case ProductType.POS:
                        // Each key is deleted before it is inserted, so a save leaves one row per
                        // key no matter how many rows existed before.
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='11' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('11',@p11,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='06' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('06',@p06,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='07' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('07',@p07,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='09' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('09',@p09,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='08' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('08',@p08,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='04' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('04',@p04,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='05' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('05',@p05,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='12' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('12',@p12,NULL) ");
                        // The "16" row is always deleted here, whether or not the branch flag is
                        // set.
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='16' ");
                        // The "16" row is re-inserted only when IsOpenBranch is set, so turning
                        // the flag off removes the stored branch URL.
                        if (tigerpay.IsOpenBranch)
                        {
                            strSql.Append(@"; ");
                            strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('16',@p16,NULL) ");
                        }
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='01' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('01',@p01,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='02' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('02',@p02,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='03' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('03',@p03,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='10' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('10',@p10,NULL) ");
                        // All mch rows are cleared, so any branch not in the map loses its entry.
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc LIKE 'mch%' ");
                        // A null map leaves no mch rows, because the delete above has already run.
                        if (tigerpay.ls_branch_machs != null )
                        {
                            foreach (var key in tigerpay.ls_branch_machs.Keys)
                            {
                                strSql.Append(@"; ");
                                // SQL adds the 'mch' prefix to the key, so map keys are given
                                // without it. For example, key "0001" is stored as "mch0001",
                                // which GetDatabaseTigerPayInfo strips back to "0001".
                                strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('mch'+@k" + index + ",@v" + index + ",NULL) ");
                                //第一个参数传入的Key需要带上“mch”标识
                                parameters.Add(new SqlParameter("@k" + index, key));
                                // A null value is stored as '' to match the handling of the fixed
                                // keys.
                                parameters.Add(new SqlParameter("@v" + index, (object)tigerpay.ls_branch_machs[key] ?? ""));
                                index++;
                            }
                        }
                        break;

                    case ProductType.Supermarket:
                        // Supermarket empties ydjzc first, so rows with keys this method never
                        // writes are also lost.
                        strSql.Append(@"Delete from ydjzc " );
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='11' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('11',@p11,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='06' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('06',@p06,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='07' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('07',@p07,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='09' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('09',@p09,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='08' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('08',@p08,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='04' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('04',@p04,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='05' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('05',@p05,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='12' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('12',@p12,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='16' ");
                        if (tigerpay.IsOpenBranch)
                        {
                            strSql.Append(@"; ");
                            strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('16',@p16,NULL) ");
                        }
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='01' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('01',@p01,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='02' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('02',@p02,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='03' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('03',@p03,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='10' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('10',@p10,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc LIKE 'mch%' ");
                        if (tigerpay.ls_branch_machs != null )
                        {
                            foreach (var key in tigerpay.ls_branch_machs.Keys)
                            {
                                strSql.Append(@"; ");
                                strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('mch'+@k" + index + ",@v" + index + ",NULL) ");
                                //第一个参数传入的Key需要带上“mch”标识
                                parameters.Add(new SqlParameter("@k" + index, key));
                                parameters.Add(new SqlParameter("@v" + index, (object)tigerpay.ls_branch_machs[key] ?? ""));
                                index++;
                            }
                        }
                        break;
                    default:
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='11' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('11',@p11,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='06' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('06',@p06,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='07' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('07',@p07,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='09' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('09',@p09,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='08' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('08',@p08,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='04' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('04',@p04,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='05' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('05',@p05,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='12' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('12',@p12,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='16' ");
                        if (tigerpay.IsOpenBranch)
                        {
                            strSql.Append(@"; ");
                            strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('16',@p16,NULL) ");
                        }
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='01' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('01',@p01,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='02' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('02',@p02,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='03' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('03',@p03,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc='10' ");
                        strSql.Append(@"; ");
                        strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('10',@p10,NULL) ");
                        strSql.Append(@"DELETE FROM ydjzc WHERE jzc LIKE 'mch%' ");
                        // The Count check only skips an empty loop; the mch rows were already
                        // deleted just above.
                        if(tigerpay.ls_branch_machs!=null && tigerpay.ls_branch_machs.Count>0)
                        {
                            foreach (var key in tigerpay.ls_branch_machs.Keys)
                            {
                                strSql.Append(@"; ");
                                strSql.Append(@"INSERT INTO ydjzc (jzc,mc,yldz)VALUES('mch'+@k" + index + ",@v" + index + ",NULL) ");
                                //第一个参数传入的Key需要带上“mch”标识
                                parameters.Add(new SqlParameter("@k" + index, key));
                                parameters.Add(new SqlParameter("@v" + index, (object)tigerpay.ls_branch_machs[key] ?? ""));
                                index++;
                            }
                        }
                        break;
                }

                // The transaction is opened after the whole batch is built, so an error while
                // building leaves trans null and nothing has been written by this batch.
                trans = dbHelper.GetTransaction();
                conn = trans.Connection;

                // The helper is fetched again here instead of using dbHelper, and the statements
                // run on the transaction obtained above.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, strSql.ToString(), parameters.ToArray());

                // Message is set before Commit; if Commit throws, the catch overwrites it with the
                // logged error.
                message = "设置成功， 生效需要1分钟时间，请耐心等待！您也可以通过重启商超系统，尽快生效";                                                                
                // All deletes and inserts persist together, or none do.
                trans.Commit();
                return true;

            }
            catch (System.Exception ex)
            {
                // Rollback errors are ignored so that the original exception is what gets logged.
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                }
                catch 
                {
                    
                }
                // The returned log text becomes message, replacing any text set earlier in this
                // call.
                message = Business.GlobalHelper.WriterErrorLogToDataBase( "TigerPayHelper" , string.Concat("设置信贷参数错误" , ex.ToString()));
                return false;
            }

            finally
            {
                // Releases the connection and transaction on every path, including when trans was
                // never opened.
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }
        #endregion
    }
}
