/*
 * Reads, saves and clears the OkPay payment-channel settings, which are kept as key/value rows in
 * the database, and logs branch-opening and channel-closing events. OkPayHelper is reached through
 * a replaceable static instance. GetDatabaseSettingInfo starts an OkpaySettingInfo from system
 * options and then overrides its values with rows of Tiger_CR_Gateway_OKPay, keyed by ChannelCode
 * with the value held in Enable. SaveSetting writes the same keys back in one transaction. When
 * branch opening is requested it first calls BranchOpen, which commits its own log entry, so that
 * entry stays even if the settings update then fails. Close picks its table by product type,
 * blanks the stored OkPay notify URL and logs the value it had before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Tiger.Utility.DbAccess;
using System.Data;
using Ixdenex.MiddleWare.Business;
using System.Data.SqlClient;
using System.Windows.Forms;
using Tiger.Utility;
using Ixdenex.MiddleWare.Models;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using System.Security.Cryptography;

namespace Ixdenex.MiddleWare.UI.Action.OkPay
{
    /// <summary>
    /// Holds no per-call state, so every operation works only on the database reached through
    /// GlobalHelper._Global.GetDBHelper().
    /// </summary>
    internal  class  OkPayHelper
    {
       
        /// <summary>
        /// Typed as Object, so the _OkPayHelper property has to cast it back on each read.
        /// </summary>
        private static Object _okayHelper = new OkPayHelper();
        private Object okay;

        #region 重置OkayHelper信息
        /// <summary>
        /// 重置OkayHelper信息
        /// </summary>
        public static void Reload()
        {
            // Swaps in a fresh instance; callers that kept the earlier reference go on using the
            // old one.
            _okayHelper = new OkPayHelper();
        } 

        #endregion

        #region 单例的静态属性
        /// <summary>
        /// 单例的静态属性
        /// </summary>
        public static OkPayHelper _OkPayHelper
        {
            get
            {
                return ((OkPayHelper)_okayHelper);
            }
        } 
        #endregion

        #region 构造方法
        public OkPayHelper()
        {

        } 
        #endregion


        #region 开通分店
        /// <summary>
        /// Inserts one 'BranchOpenInform' log row holding the given url, inside its own
        /// transaction; a null url is stored as an empty string. Returns false and fills message
        /// only on failure, and leaves message untouched on success.
        /// </summary>
        public  Boolean BranchOpen( string url,ref string message)
        {
            MSSqlDbExecutor dbExecutor =(MSSqlDbExecutor) GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            { 

                StringBuilder sbSql = new StringBuilder();

                sbSql.Append("INSERT INTO Tiger_MiddleWare_Limited_Log");
                sbSql.Append("(LogType,LogContent,CreateTime)");
                sbSql.Append("VALUES('BranchOpenInform',@LogContent,GETDATE())");

                // The connection is taken from the transaction so that DestroyTrans in the finally
                // block can release both, whichever path is taken.
                trans = dbExecutor.GetTransaction();
                conn = trans.Connection;
                //插入日志
                dbExecutor.ExecuteNonQuery(trans, sbSql.ToString(), new IDbDataParameter[] { new SqlParameter("@LogContent", url ?? "") });

                //提交事务
                trans.Commit();
                
                return true;
            }
            catch (Exception ex)
            {
                // A rollback error is swallowed so that the original exception is still the one
                // logged and reported.
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                }
                catch { }

                // The message handed back is whatever WriterErrorLogToDataBase returns for this
                // error text.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("OkPayBranchOpen", "创建支付宝服务商户异常" + ex.ToString());
                return false;
            }
            finally
            {
                Business.GlobalHelper.DestroyTrans(conn,trans);
            }
        }
        #endregion

        #region 关闭OkPay商户
        /// <summary>
        /// 关闭OkPay商户
        /// </summary>
        public Boolean Close(ref string message)
        {
             try
            {
                StringBuilder sbSql = new StringBuilder();
                object urlValue;
                string url;
                // The product type decides which notify-URL table is cleared; MOS returns at once
                // with no database access and message unchanged.
                Tiger.Utility.Product.ProductType type = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;

                switch (type)
                {
                    case Tiger.Utility.Product.ProductType.TORMENEX:
                        // ExecuteScalar gives null when no 'OkPay' row exists, and that case falls
                        // back to an empty string; a DBNull value also becomes empty through
                        // ToString.
                        urlValue = GlobalHelper._Global.GetDBHelper().ExecuteScalar("SELECT InformUrl FROM Tiger_CR_TORMENEX_Pay_NotifyUrl WHERE Channel='OkPay'");
                        url = urlValue == null ? "" : urlValue.ToString();

                        // The UPDATE and the INSERT are sent as one batch, so the URL that was
                        // just read is logged in the same call that blanks it.
                        sbSql.Append(" UPDATE Tiger_CR_TORMENEX_Pay_NotifyUrl SET InformUrl=''");
                        sbSql.Append(" WHERE Channel='OkPay'");
                        sbSql.Append("INSERT INTO Tiger_MiddleWare_Limited_Log");
                        sbSql.Append("(LogType,LogContent,CreateTime)");
                        sbSql.Append("VALUES('CloseSigleChannelOpenInform',@LogContent,GETDATE())");
                         break;
                    case Tiger.Utility.Product.ProductType.MOS:
                        return true;
                    default:
                        urlValue = GlobalHelper._Global.GetDBHelper().ExecuteScalar("SELECT InformUrl FROM Tiger_CR_NBowl_Pay_NotifyUrl WHERE Channel='OkPay'");
                        url = urlValue == null ? "" : urlValue.ToString();

                        sbSql.Append(" UPDATE Tiger_CR_NBowl_Pay_NotifyUrl SET InformUrl=''");
                        sbSql.Append(" WHERE Channel='OkPay'");
                        sbSql.Append("INSERT INTO Tiger_MiddleWare_Limited_Log");
                        sbSql.Append("(LogType,LogContent,CreateTime)");
                        sbSql.Append("VALUES('CloseSigleChannelOpenInform',@LogContent,GETDATE())");
                        break;
                }
                // url is always assigned at this point, because every branch that reaches here
                // sets it in its switch case.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sbSql.ToString(), new IDbDataParameter[] { new SqlParameter("@LogContent", url) });

                // The success path also returns this fixed text in message.
                message = "支付有限版无此功能";
                return true;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this one returns the raw exception text and does not
                // write it to the error log.
                message = ex.ToString();
                return false;
            }
        }
        #endregion

        #region 获取OkPay数据库配置
        /// <summary>
        /// 获取OkPay数据库配置
        /// </summary>
        public Boolean GetDatabaseSettingInfo(out  OkpaySettingInfo okay, ref string message)
       {
            // okay is assigned before the try block, so callers get a non-null object even when
            // false is returned.
            okay = new OkpaySettingInfo();

            #region 初始化数据
            try
            {
                /*系统配置*/

                okay.MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("GATEWAYMIDDLEWAREURL", "");        //当前银商地址
                okay.BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("CR_PAY_GATEWAY_URL", "").Replace("?isForeignCurrency=1","");   //总部银商地址


                string strSql = "";
                Tiger.Utility.Product.ProductType type = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
              
                  // Only the ChannelCode and Enable columns of the result are read below; each row
                  // is one setting, named by ChannelCode with its value in Enable.
                  strSql =
@"
SELECT ChannelCode,Enable,PayMethod,InterceptGoods
,InformUrl,MOS_Channel,ClientId,ClientKey,NotifyUrl,ResultDisplayUrl,AppToken
,LedgerDetail
FROM Tiger_CR_Gateway_OKPay 
";
                 


                // If ChannelCode repeats, the later row wins. Unknown codes are ignored, and an
                // empty table leaves the values taken from the system options.
                System.Collections.IEnumerator rowsEnum =
                    GlobalHelper._Global.GetDBHelper().ExecuteDataSet(strSql, null).Tables[0].Rows.GetEnumerator();

                while (rowsEnum.MoveNext())
                {

                    DataRow dataRowTemp = (DataRow)rowsEnum.Current;
                    string pkCode = dataRowTemp["ChannelCode"].ToString().Trim();
                    switch (pkCode)
                    {
                        case "NotifyUrl":
                            // A stored NotifyUrl overrides the system option, with either currency
                            // suffix removed.
                            okay.MiddleWareUrl = dataRowTemp["Enable"].ToString().Trim().Replace("?isForeignCurrency=1","").Replace("?isForeignCurrency=0","");
                            break;
                        case "MerchantId":
                            okay.MerchantId= dataRowTemp["Enable"].ToString().Trim();
                            break;
                        case "ClientKey":
                            okay.ClientKey = dataRowTemp["Enable"].ToString().Trim();
                            break;
                        case "ClientNo":
                            okay.ClientNo = dataRowTemp["Enable"].ToString().Trim();
                            break;
                        case "PayMainUrl":
                            okay.PayMainUrl = dataRowTemp["Enable"].ToString().Trim();
                            break;
                        case "Channel":
                            okay.Channel = dataRowTemp["Enable"].ToString().Trim();
                            break;
                        case "BusiType":
                            okay.BusiType = dataRowTemp["Enable"].ToString().Trim();
                            break;
                        case "IsOpenBranch":

                            // Only the exact trimmed text "1" turns the flag on; "0", "true" or an
                            // empty value all give false. This matches the '1'/'0' that
                            // SaveSetting writes.
                            okay.IsOpenBranch= (dataRowTemp["Enable"].ToString().Trim() == "1") ? true : false;
                            break;
                        case "BranchMiddleWareUrl":
                            okay.BranchMiddleWareUrl = dataRowTemp["Enable"].ToString().Trim().Replace("?isForeignCurrency=1","").Replace("?isForeignCurrency=0","");
                            break;
                        case "LedgerDetail":
                            okay.LedgerDetail = dataRowTemp["Enable"].ToString().Trim();
                            break;
                    }
                }

                return true;
            }  
            #endregion      
            #region 错误响应
            catch (Exception ex)
            {
                // Any failure while reading is logged to the database, and the text returned from
                // that logging call becomes the message.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("OkPay", "获取支付宝配置异常" + ex.ToString());

                return false;
            }
            #endregion

        }
        #endregion

        #region OkPay保存设置
        public Boolean SaveSetting(OkpaySettingInfo OKPay,ref string message)
        {
           MSSqlDbExecutor dbExecutor =(MSSqlDbExecutor) GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                // BranchOpen runs and commits before the main transaction starts. If it fails, its
                // message is passed on and nothing is updated.
                if (OKPay.IsOpenBranch && !BranchOpen(OKPay.BranchMiddleWareUrl,ref message)) return false;
              
                #region 拼接sql

                StringBuilder sbSql = new StringBuilder();

                /*系统配置*/
                sbSql.Append("UPDATE Tiger_CR_Gateway_OKPay ");
                sbSql.Append("SET ");
                sbSql.Append("Enable=@MiddleWareUrl ");
                sbSql.Append("WHERE ChannelCode='NotifyUrl' ");

                sbSql.Append("UPDATE Tiger_CR_Gateway_OKPay ");
                sbSql.Append("SET ");                                  
                sbSql.Append("Enable=@MerchantId ");
                sbSql.Append("WHERE ChannelCode='MerchantId' ");

                sbSql.Append("UPDATE Tiger_CR_Gateway_OKPay ");
                sbSql.Append("SET ");
                sbSql.Append("Enable=@ClientKey ");
                sbSql.Append("WHERE ChannelCode='ClientKey' ");

                sbSql.Append("UPDATE Tiger_CR_Gateway_OKPay ");
                sbSql.Append("SET ");
                sbSql.Append("Enable=@ClientNo ");
                sbSql.Append("WHERE ChannelCode='ClientNo' ");

                sbSql.Append("UPDATE Tiger_CR_Gateway_OKPay ");
                sbSql.Append("SET ");
                sbSql.Append("Enable=@PayMainUrl ");
                sbSql.Append("WHERE ChannelCode='PayMainUrl' ");

                sbSql.Append("UPDATE Tiger_CR_Gateway_OKPay ");
                sbSql.Append("SET ");
                sbSql.Append("Enable=@Channel ");
                sbSql.Append("WHERE ChannelCode='Channel' ");

                sbSql.Append("UPDATE Tiger_CR_Gateway_OKPay ");
                sbSql.Append("SET ");
                sbSql.Append("Enable=@BusiType ");
                sbSql.Append("WHERE ChannelCode='BusiType' ");

                sbSql.Append("UPDATE Tiger_CR_Gateway_OKPay ");
                sbSql.Append("SET ");
                // The flag is written straight into the SQL as '1' or '0' rather than as a
                // parameter, so GetDatabaseSettingInfo reads it back correctly.
                sbSql.Append(string.Format("Enable='{0}'", (OKPay.IsOpenBranch?1:0)));
                sbSql.Append("WHERE ChannelCode='IsOpenBranch' ");

                sbSql.Append("UPDATE Tiger_CR_Gateway_OKPay ");
                sbSql.Append("SET ");
                sbSql.Append("Enable=@BranchMiddleWareUrl ");
                sbSql.Append("WHERE ChannelCode='BranchMiddleWareUrl' ");

                sbSql.Append("UPDATE Tiger_CR_Gateway_OKPay ");
                sbSql.Append("SET ");
                sbSql.Append("Enable=@LedgerDetail ");
                sbSql.Append("WHERE ChannelCode='LedgerDetail' ");

                // Null properties are sent as empty strings, so saving an unset value blanks its
                // row instead of writing NULL.
                IDbDataParameter[] parameters = new IDbDataParameter[]
                {
                    new SqlParameter("@MiddleWareUrl", OKPay.MiddleWareUrl ?? ""),
                    new SqlParameter("@MerchantId", OKPay.MerchantId ?? ""),
                    new SqlParameter("@ClientKey", OKPay.ClientKey ?? ""),
                    new SqlParameter("@ClientNo", OKPay.ClientNo ?? ""),
                    new SqlParameter("@PayMainUrl", OKPay.PayMainUrl ?? ""),
                    new SqlParameter("@Channel", OKPay.Channel ?? ""),
                    new SqlParameter("@BusiType", OKPay.BusiType ?? ""),
                    new SqlParameter("@BranchMiddleWareUrl", OKPay.BranchMiddleWareUrl ?? ""),
                    new SqlParameter("@LedgerDetail", OKPay.LedgerDetail ?? "")
                };

                #endregion

                // All ten UPDATE statements run as a single batch in this one transaction, so
                // either all of them are applied or none are.
                trans = dbExecutor.GetTransaction();
                conn = trans.Connection;
                
                //插入数据至数据库
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, sbSql.ToString(), parameters);

                // The success message is set before Commit; if Commit throws, the catch block
                // replaces it with the error text.
                message = "支付宝设置保存成功";
                //提交事务
                trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are ignored so that the original exception is the one logged.
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                }
                catch { }
                message = Business.GlobalHelper.WriterErrorLogToDataBase("OkPay", "支付宝保存设置异常" + ex.ToString());
                return false;
            }
            finally
            {
                // Runs after both commit and rollback to release the connection and the
                // transaction.
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }

        }
        #endregion

      
    }
}
