/*
 * Reads and writes WeChat scan-code-buy settings and member setup data through the database helper
 * from GlobalHelper._Global.GetDBHelper(). A single shared instance sits in a static field, is
 * exposed through _scbHelper and is replaced by Reload. The current product type picks the
 * settings table: BIP_INFO_MAIN rows of TYPE 1014007 or s_Sys_Werks_Common rows of TYPE_
 * ScanCodeBuy. The store list is always kept in XDB_WECHAT_MALL_STORE_DICT. Writes build one SQL
 * batch as text, with string values passed through EscapeSql, and run it in a transaction that is
 * rolled back on failure and released in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.UI.Action.WechatScanCodeBuy
{
    /// <summary>
    /// Stateless apart from the shared instance below; each method opens its own database work
    /// through the global helper, so calls can come in any order.
    /// </summary>
    internal class ScanCodeBuyHelper : IVipInitSource
    {
        /// <summary>
        /// DB挂装地址
        /// </summary>
        private object _scb = null;

        /// <summary>
        /// Typed as object and cast back in _scbHelper; Reload swaps in a fresh instance, and
        /// callers that kept the old reference keep using it.
        /// </summary>
        private static object _ScanCodeBuyHelper = new ScanCodeBuyHelper();

        /// <summary>
        /// 刷新缓存
        /// </summary>
        public static void Reload()
        {
            _ScanCodeBuyHelper = new ScanCodeBuyHelper();
        }

        /// <summary>
        /// 微信扫码购挂装地址
        /// </summary>
        public static ScanCodeBuyHelper _scbHelper
        {
            // The as cast cannot yield null here, because the field only ever holds a
            // ScanCodeBuyHelper.
            get { return _ScanCodeBuyHelper as ScanCodeBuyHelper; }
        }

        /// <summary>
        /// 关闭购扫码购
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool CloseScanCodeBuy(ref string message)
        {
            try
            {
                StringBuilder sqlText = new StringBuilder();

                // The product type chooses which flag gets cleared, so the same call switches off
                // scan-code-buy differently per product.
                var productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;

                if (productType == Tiger.Utility.Product.ProductType.专卖通)
                {
                    // Only rows whose flag is currently '1' are changed; a flag that is already
                    // off or NULL is left alone.
                    sqlText.Append(@"UPDATE dbo.BIP_INFO_MAIN SET [VALUE_] =0 where TYPE='1014007' and KEY_ ='Is_OwnMall_ScanWeChat' and ISNULL([VALUE_],0)='1' ;");
                }
                else if (productType == Tiger.Utility.Product.ProductType.中间件)
                {
                    // For this product type nothing is written and message keeps whatever the
                    // caller passed in.
                    return true;
                }
                else
                {
                    // No store filter: every shop that has the supply-scan flag set is switched
                    // off at once.
                    sqlText.Append(@"UPDATE BASE_SHOP SET IS_SUPPLY_SCAN = 0 WHERE ISNULL(IS_SUPPLY_SCAN,0)=1 ");
                }
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sqlText.ToString());
                // This prompt is returned on success too, so a true result still carries text the
                // caller may show.
                message = "请先配置中间件微信付款方式(在专卖店-->常规设置切换到中间件)";
                return true;
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, goes back to the caller; nothing
                // is logged here.
                message = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 获取微信扫码购设置信息
        /// </summary>
        /// <param name="scb">微信转交信息</param>
        /// <param name="message">返回消息</param>
        /// <returns></returns>
        public bool GetDatabaseScanCodeBuyInfo(out ScanCodeBuySettingInfo scb, ref string message)
        {
            // Assigned before the try so the out parameter is always set; on failure the caller
            // gets an empty settings object along with false.
            scb = new ScanCodeBuySettingInfo();
            try
            {
                string strWhere = "";
                var currentProduct = (GlobalHelper._Global._MiddleWareArgs.Product).ProductType;
                // Both queries return KEY_ and VALUE, so the loop below can handle either table;
                // rows with an empty VALUE_ are dropped in SQL.
                if (currentProduct == Tiger.Utility.Product.ProductType.专卖通)
                {
                    strWhere = @"SELECT F.KEY_, F.VALUE_ VALUE FROM BIP_INFO_MAIN F  WHERE F.TYPE='1014007' and  VALUE_<>'' and KEY_ in('Is_OwnMall_ScanWeChat', 'host', 'WeChatAppID') ";
                }
                else
                {
                    //扫码购参数从 门店常规设置表取得
                    strWhere = @"SELECT F.KEY_, F.VALUE_ VALUE FROM s_Sys_Werks_Common F  WHERE F.TYPE_='ScanCodeBuy' and  VALUE_<>'' and KEY_ in('IsOpenScanCodeOrder', 'ScanCodeOrderUrl', 'ScanCodeOrderAppID')  ";
                }
                // The stores SaveScanCodeBuySetting writes, as the second result set; that table
                // keeps no store name.
                strWhere += " SELECT S.STORE_ID BranchCode, '' BranchName, S.POSITION_LAT PositionLat, S.POSITION_LON PositionLon, S.VIEW_AREA ViewArea FROM dbo.XDB_WECHAT_MALL_STORE_DICT S";

              DataSet dt = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(strWhere);

                // The first result set holds the key/value rows; key names from both tables map
                // onto the same two properties.
                foreach (DataRow dr in dt.Tables[0].Rows)
                {
                    string key_ = dr["KEY_"].ToString().Trim();

                    if (key_ == "host" || key_ == "ScanCodeOrderUrl")
                    {
                        // The URL is trimmed, while AppID below is kept exactly as stored.
                        scb.ScbUrl = dr["VALUE"].ToString().Trim();
                    }
                    else if (key_ == "WeChatAppID" || key_ == "ScanCodeOrderAppID")
                    {
                        scb.AppID = dr["VALUE"].ToString();
                    }
                }

                // Created even when no store rows come back, so callers get an empty list rather
                // than null.
                scb.OpenBranchs = new List<ScanCodeBuyBranchInfo>();

                // Store rows come from the second result set of the same batch.
                foreach (DataRow dr in dt.Tables[1].Rows)
                {
                    scb.OpenBranchs.Add(new ScanCodeBuyBranchInfo()
                    {
                        BranchNo = dr["BranchCode"].ToString(),
                        BranchName = dr["BranchName"].ToString(),
                        PositionLat = dr["PositionLat"].ToString(),
                        PositionLon = dr["PositionLon"].ToString(),
                        ViewArea = dr["ViewArea"].ToString()
                    });
                }

                return true;
            }
            catch (Exception ex)
            {
                // The logging helper's return value becomes the message, so what the caller sees
                // is whatever that helper builds from the error.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("微信扫码购", "获取微信扫码信息出错:" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 保存微信扫码购
        /// </summary>
        /// <param name="scb">微信扫码购参数信息</param>
        /// <param name="message">返回消息</param>
        /// <returns></returns>
        public bool SaveScanCodeBuySetting(ScanCodeBuySettingInfo scb, ref string message)
        {

            MSSqlDbExecutor mSredis = null;
            IDbTransaction redistranstion = null;
            IDbConnection relconnection = null;

            // The helper is fetched outside the try, so a failure to get it is thrown to the
            // caller instead of being turned into false.
            mSredis = GlobalHelper._Global.GetDBHelper();
            redistranstion = null;
            relconnection = null;

            try
            {
                StringBuilder sqlText = new StringBuilder();

                var productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // For this product each key is written as an upsert: updated if a TYPE 1014007 row
                // exists, otherwise inserted with a new GUID key and a description.
                if (productType == Tiger.Utility.Product.ProductType.专卖通)
                {
                    sqlText.AppendLine("IF EXISTS (SELECT * FROM dbo.BIP_INFO_MAIN WHERE KEY_='host' AND TYPE='1014007') BEGIN");
                    sqlText.AppendLine(@"	UPDATE dbo.BIP_INFO_MAIN SET [VALUE_]='" + EscapeSql(scb.ScbUrl) + "',ADD_TIME=GETDATE() WHERE KEY_='host' AND TYPE='1014007';");
                    sqlText.AppendLine("END");
                    sqlText.AppendLine("ELSE BEGIN");
                    sqlText.AppendLine(@"	INSERT INTO dbo.BIP_INFO_MAIN(PKEY,TYPE,KEY_,VALUE_,DESC_,ADD_TIME) VALUES(NEWID(), '1014007','host','" + EscapeSql(scb.ScbUrl) + @"','微信扫码购APIURL', GETDATE());");
                    sqlText.AppendLine("END");

                    sqlText.AppendLine("IF EXISTS (SELECT * FROM dbo.BIP_INFO_MAIN WHERE KEY_='WeChatAppID' AND TYPE='1014007') BEGIN");
                    sqlText.AppendLine(@"	UPDATE dbo.BIP_INFO_MAIN SET [VALUE_]='" + EscapeSql(scb.AppID) + "',ADD_TIME=GETDATE() WHERE KEY_='WeChatAppID' AND TYPE='1014007';");
                    sqlText.AppendLine("END");
                    sqlText.AppendLine("ELSE BEGIN");
                    sqlText.AppendLine(@"	INSERT INTO dbo.BIP_INFO_MAIN(PKEY,TYPE,KEY_,VALUE_,DESC_,ADD_TIME) VALUES(NEWID(), '1014007','WeChatAppID','" + EscapeSql(scb.AppID) + "','微信扫码购APPID', GETDATE());");
                    sqlText.AppendLine("END");
                }
                else if (productType == Tiger.Utility.Product.ProductType.中间件) // 中间件
                {
                    // Same upsert shape against the common settings table, with the existence test
                    // first and the INSERT under IF NOT EXISTS.
                    sqlText.AppendLine(@"IF NOT EXISTS (SELECT * FROM dbo.s_Sys_Werks_Common WHERE TYPE_='ScanCodeBuy' AND KEY_ = 'ScanCodeOrderUrl') BEGIN
                        INSERT INTO s_Sys_Werks_Common([TYPE_], [KEY_], [VALUE_], [DESC_]) VALUES('ScanCodeBuy', 'ScanCodeOrderUrl', '" + EscapeSql(scb.ScbUrl) + @"', '微信扫码购APIURL')
                    END
                    ELSE BEGIN
                        UPDATE s_Sys_Werks_Common SET [VALUE_] = '" + EscapeSql(scb.ScbUrl) + @"' WHERE TYPE_='ScanCodeBuy' AND KEY_ = 'ScanCodeOrderUrl'
                    END");

                    sqlText.AppendLine(@"IF NOT EXISTS (SELECT * FROM dbo.s_Sys_Werks_Common WHERE TYPE_='ScanCodeBuy' AND KEY_ = 'ScanCodeOrderAppID') BEGIN
                        INSERT INTO s_Sys_Werks_Common([TYPE_], [KEY_], [VALUE_], [DESC_]) VALUES('ScanCodeBuy', 'ScanCodeOrderAppID', '" + EscapeSql(scb.AppID) + @"', '微信扫码购APPID/用于公司运营查看')
                    END
                    ELSE BEGIN
                        UPDATE s_Sys_Werks_Common SET [VALUE_] = '" + EscapeSql(scb.AppID) + @"' WHERE TYPE_='ScanCodeBuy' AND KEY_ = 'ScanCodeOrderAppID'
                    END");
                }
                else
                {
                    // Plain UPDATEs only: if the host or WeChatAppID row is missing, that value is
                    // not saved and no error is raised.
                    sqlText.AppendLine(@"UPDATE dbo.BIP_INFO_MAIN SET [VALUE_]='" + EscapeSql(scb.ScbUrl) + "',ADD_TIME=GETDATE() WHERE KEY_='host' AND TYPE='1014007';");
                    sqlText.AppendLine(@"UPDATE dbo.BIP_INFO_MAIN SET [VALUE_]='" + EscapeSql(scb.AppID) + "',ADD_TIME=GETDATE() WHERE KEY_='WeChatAppID' AND TYPE='1014007';");
                }

                // The store list is replaced as a whole, delete then insert, inside the same batch
                // and transaction, so a failure rolls back and leaves the earlier list in place.
                sqlText.AppendLine("DELETE dbo.XDB_WECHAT_MALL_STORE_DICT;");

                // If OpenBranchs is null this throws before any transaction exists, and the catch
                // returns false without a rollback. BranchName is not written.
                foreach (ScanCodeBuyBranchInfo s in scb.OpenBranchs)
                {
                    // Each value is quoted after escaping; for example a ViewArea of 5'0 becomes
                    // '5''0'. A null field comes out as '' because C# concatenation treats null as
                    // empty.
                    sqlText.AppendLine("INSERT dbo.XDB_WECHAT_MALL_STORE_DICT(PKEY,STORE_ID,POSITION_LON,POSITION_LAT,VIEW_AREA) VALUES(NEWID(), '" + EscapeSql(s.BranchNo) + "', '" + EscapeSql(s.PositionLon) + "', '" + EscapeSql(s.PositionLat) + "','" + EscapeSql(s.ViewArea) + "');");
                }

                // The transaction is opened only after the whole batch is built, so errors while
                // building never touch the database.
                redistranstion = mSredis.GetTransaction();
                relconnection = redistranstion.Connection;
                mSredis.ExecuteNonQuery(redistranstion, sqlText.ToString());

                // Set before Commit; if Commit throws, the catch replaces this with the logged
                // error text.
                message = "微信扫码购信息保存成功!";

                redistranstion.Commit();

                return true;
            }
            catch (Exception ex)
            {
                // A failing rollback is swallowed so that the original exception is the one that
                // gets logged and returned.
                try
                {
                    if (redistranstion != null)
                    {
                        redistranstion.Rollback();
                    }
                }
                catch
                {

                }

                message = Business.GlobalHelper.WriterErrorLogToDataBase("微信扫码购", "保存微信扫码信息出错:" + ex.ToString());

                return false;
            }
            finally
            {
                // Runs on every path, including when no transaction was opened, in which case both
                // arguments are null.
                Business.GlobalHelper.DestroyTrans(relconnection, redistranstion) ;
            }
        }

        /// <summary>
        /// 获取会员类型
        /// </summary>
        public List<ListSource> GetVipType()
        {
            try
            {
                string strWhere = "";

                // Each case picks a query that yields Value and Name columns; any product type not
                // listed leaves the query text empty.
                switch (GlobalHelper._Global._MiddleWareArgs.Product.ProductType)
                {
                    case Tiger.Utility.Product.ProductType.云商通:
                    case Tiger.Utility.Product.ProductType.云商通Soft:
                    case Tiger.Utility.Product.ProductType.力加专卖通:
                        strWhere = @"select "",""  "".DisPlay "",""','.sql_nolog
	,""  "".Value "",""'从'.sql_nolog
	,""  (case when Kind = 'tabName' then '表名 '+TABLE_NAME when Kind = 'filedType' then '字段类型 '+TABLE_NAME when Kind = 'filedName' then '字段名 '+TABLE_NAME else '' end)"".Name from 
(select 'tabName' Kind,name TABLE_NAME,'' COLUMN_NAME from sysobjects where xtype = 'U') a
where [ "",""   "",""] like '%%'
order by TABLE_NAME,COLUMN_NAME";
                        break;
                    case Tiger.Utility.Product.ProductType.VIP:
                    case Tiger.Utility.Product.ProductType.VIPSoft:
                    case Tiger.Utility.Product.ProductType.尚酒云商通:
                    case Tiger.Utility.Product.ProductType.邑品荟云商通:
                    case Tiger.Utility.Product.ProductType.专卖商城:
                    case Tiger.Utility.Product.ProductType.专卖商城Soft:
                        strWhere = @"select "",""  "".Name "",""','.sql_nolog
	,""  "".Value "",""' from '.sql_nolog
	 from "",""  "".MEMBER_RANK order by [ "",""   "",""] ";
                        break;
                    default:
                        break;
                }
                List<ListSource> l = new List<ListSource>();

                // The reader is disposed by the using block even when a row read throws.
                using (IDataReader rder = GlobalHelper._Global.GetDBHelper().ExecuteReader(strWhere))
                {
                    while (rder.Read())
                    {
                        l.Add(new ListSource()
                        {
                            Value = rder["Value"].ToString().Trim(),
                            Name = rder["Name"].ToString()
                        });
                    }
                }

                return l;
            }
            catch (Exception ex)
            {
                // Errors reach the caller as exceptions instead of a false result or message,
                // unlike the save methods above.
                throw ex;
            }
        }

        /// <summary>
        /// 获取会员区域
        /// </summary>
        public List<ListSource> GetVipRegion()
        {
            try
            {
                string strWhere = @"select "",""  "".CodeId "",""','.sql_nolog
,""  "".PARENT_CODE_ID "",""'from'.sql_nolog
,""  "".Description "",""'from'.sql_nolog
 from "",""  "".REGION order by [ "",""   "",""] ";

                List<ListSource> l = new List<ListSource>();

                // Rows are read in the order the query returns them; an empty result gives an
                // empty list, not null.
                using (IDataReader rder = GlobalHelper._Global.GetDBHelper().ExecuteReader(strWhere))
                {
                    while (rder.Read())
                    {
                        l.Add(new ListSource()
                        {
                            Value = rder["ParentCodeId"].ToString().Trim(),
                            Name = rder["Description"].ToString()
                        });
                    }
                }

                return l;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 会员人员
        /// </summary>
        public List<ListSource> GetVipUser()
        {
            try
            {
                // Built the same way as GetVipRegion: same column mapping, one ListSource per row.
                List<ListSource> l = new List<ListSource>();

                string strWhere = @"select "",""  "".CodeId "",""','.sql_nolog
,""  "".PARENT_CODE_ID "",""'from'.sql_nolog
,""  "".Description "",""'from'.sql_nolog
 from "",""  "".REGION where 层级 = 1 "",""  "".and_opt_str
 order by [ "",""   "",""] ";

                using (IDataReader rder = GlobalHelper._Global.GetDBHelper().ExecuteReader(strWhere))
                {
                    while (rder.Read())
                    {
                        l.Add(new ListSource()
                        {
                            Value = rder["ParentCodeId"].ToString().Trim(),
                            Name = rder["Description"].ToString()
                        });
                    }
                }

                return l;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取会员初始设置
        /// </summary>
        /// <param name="keys"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetVipInitSetting(List<string> keys)
        {
            try
            {
                // Only keys the caller asked for end up here; keys with no matching row are simply
                // absent from the result.
                Dictionary<string, string> d = new Dictionary<string, string>();

                string strWhere = @"select a.[ "",""   "",""]  "".Keyid "",""','.sql_nolog
	,a.[ "",""   "",""]  "".[value] "",""','.sql_nolog
	from (select * from  "",""  "".Sys_Bas_Prarmenter where [ "",""   "",""]  "".Publicparamclassid in('11')) 
	a left join "",""  "".Sys_Bas_Prarmenter b on a.[ "",""   "",""]  "".Keyid =b.[ "",""   "",""]  "".Keyid  and  b.[ "",""   "",""]  "".Publicparamclassid  in('21')
	union all 
	select a.[ "",""   "",""]  "".keyid "",""','.sql_nolog
	,a.[ "",""   "",""]  "".[value] "",""','.sql_nolog
	 from "",""  "".Sys_Bas_Prarmenter a where [ "",""   "",""]  "".publicparamclassid in('21')
     and [ "",""   "",""]  "".Description <> '' and [ "",""   "",""]  "".Remark <> ''";

                using (IDataReader rder = GlobalHelper._Global.GetDBHelper().ExecuteReader(strWhere))
                {
                    while (rder.Read())
                    {
                        // Matching uses the trimmed keyid and List.Contains, which is exact and
                        // case-sensitive; a null keys list throws here once any row comes back.
                        if (keys.Contains(rder["keyid"].ToString().Trim()))
                        {
                            // Dictionary.Add throws ArgumentException if the query returns the
                            // same keyid twice, and that error is rethrown to the caller.
                            d.Add(rder["keyid"].ToString().Trim(), rder["value"].ToString().Trim());
                        }
                    }
                }

                return d;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 保存会员初始化的设置
        /// </summary>
        /// <param name="vals"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SetVipInitSetting(Dictionary<string, string> vals, ref string msg)
        {
            MSSqlDbExecutor mSredis = null;
            IDbTransaction redistranstion = null;
            IDbConnection relconnection = null;

            mSredis = GlobalHelper._Global.GetDBHelper();
            redistranstion = null;
            relconnection = null;

            try
            {
                StringBuilder sqlText = new StringBuilder();

                // One UPDATE of Sys_Bas_Prarmenter is built per entry. The key is escaped as the
                // keyid value.
                foreach (var key in vals.Keys)
                {
                    // For vals {"A": "x'y"} the loop emits update Sys_Bas_Prarmenter set
                    // [value]='x''y' where [keyid]='A', and each statement ends with a line break
                    // so the next one can follow.
                    sqlText.Append(@"update Sys_Bas_Prarmenter set [");
                    sqlText.Append(@"value");
                    // A null value is escaped to null and concatenated as empty, so that key is
                    // set to ''.
                    sqlText.Append("]=" + "'" + EscapeSql(vals[key]) + "' where [");
                    sqlText.Append(@"keyid");
                    sqlText.Append(@"]='" + EscapeSql(key) + @"'
                    ");
                }

                // The batch runs in one transaction, so every key is updated or none is; an empty
                // dictionary sends an empty batch.
                redistranstion = mSredis.GetTransaction();
                relconnection = redistranstion.Connection;
                mSredis.ExecuteNonQuery(redistranstion, sqlText.ToString());

                redistranstion.Commit();

                // Set only after Commit succeeds, so a true result means the updates were
                // committed.
                msg = "设置成功!";

                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    if (redistranstion != null)
                    {
                        redistranstion.Rollback();
                    }
                }
                catch
                {

                }

                // Unlike SaveScanCodeBuySetting, the error is not written to the database log; the
                // raw exception text is handed back.
                msg = ex.ToString();

                return false;
            }
            finally
            {
                // Releases the connection and transaction on both the success and the failure
                // path.
                Business.GlobalHelper.DestroyTrans(relconnection, redistranstion);
            }
        }

        /// <summary>
        /// SQL字符串值转义
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside a T-SQL string literal; for
            // example O'Neil becomes O''Neil. It adds no surrounding quotes, and null passes
            // through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// SQL标识符转义
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            // Wraps the name in square brackets and doubles any closing bracket, so a]b becomes
            // [a]]b]; a null name throws NullReferenceException.
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
