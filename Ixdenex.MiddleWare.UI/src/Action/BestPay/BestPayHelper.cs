/*
 * Stores and reads the settings of one payment tool as key/value rows in the OpenTool table, with
 * every row tagged Type 4. GetDatabaseSettingInfo builds a BestPaySettingInfo by first taking
 * system-option values and then letting the Type 4 rows override them. SaveSetting writes the
 * object back as one delete-then-insert pair per key inside a single transaction, and calls
 * BranchOpen first when the branch flag is set. Close clears the open state in a way that depends
 * on the product type, and GetVersion reads the highest download version for the product. Errors
 * raised inside the try blocks come back as false plus a message, or as an empty version string.
 */
using Aop.Api;
using Aop.Api.Domain;
using Aop.Api.Request;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace Ixdenex.MiddleWare.UI.Action.BestPay
{
    /// <summary>
    ///  BestPayHelper 的摘要说明
    /// </summary>
    class BestPayHelper
    {
        /// <summary>
        /// The Type value that separates this tool's rows in OpenTool. Several SQL strings below
        /// write the literal '4' instead of this constant, so both must be changed together.
        /// </summary>
        private const int BestPayToolType = 4;
        /// <summary>
        /// Process-wide instance created when the class is first used. Callers reach it through
        /// _BestPayHelper, and the object holds no settings state of its own.
        /// </summary>
        private static BestPayHelper _bestPayHelper = new BestPayHelper();
        /// <summary>
        /// Swaps in a fresh instance. Any caller that kept a reference to the old object keeps
        /// using that old object.
        /// </summary>
        public static void Reload()
        {
            _bestPayHelper = new BestPayHelper();
        }
        /// <summary>
        /// Returns whatever instance the last Reload (or the static initializer) left in place.
        /// </summary>
        public static BestPayHelper _BestPayHelper
        {
            get
            {
                return (BestPayHelper)_bestPayHelper;
            }
        }
        private object bestpay = null;
        public BestPayHelper()
        {
        }

        #region 启用与关闭
        /// <summary>
        /// 启用，成功返回true，失败返回false
        /// </summary>
        /// <param name="message">失败时为失败原因</param>
        /// <returns></returns>
        public bool BranchOpen(string url, ref string message)
        {
            // Taken outside the try block, so a failed cast here reaches the caller as an
            // exception instead of a false result.
            MSSqlDbExecutor sqlExecutor = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                // NOCOUNT keeps the row counts of the DELETE and INSERT out of the batch result,
                // so only the command's own outcome comes back.
                sb.Append("SET NOCOUNT ON ");
                // Deleting before inserting leaves exactly one BranchMiddleWareUrl row for Type 4,
                // even if several existed before.
                sb.Append(string.Format("DELETE FROM OpenTool WHERE [Key] = 'BranchMiddleWareUrl' AND Type = '" + BestPayToolType + "'"));
                sb.Append(" ");
                sb.Append("INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('" + BestPayToolType + "','BranchMiddleWareUrl',@Url)");

                // The connection is read from the transaction before Commit so that the finally
                // block still has it to release.
                trans = sqlExecutor.GetTransaction();
                conn = trans.Connection;
                // A null url is stored as an empty string, so the Value column for this key is
                // never NULL after this call.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(trans, sb.ToString(), new IDbDataParameter[] { new SqlParameter("@Url", (object)url ?? string.Empty) });
                trans.Commit();

                return true;
            }
            catch (Exception ex)
            {
                // A failed rollback is swallowed so the original exception is still logged and
                // returned through message.
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                }
                catch { }
                // The text returned by the error logger becomes the caller's failure message.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("BestPayHelper", "【启用退款功能】发生错误：" + ex.ToString());
                return false;
            }
            finally
            {
                // Runs on success and on failure alike, after Commit or Rollback, and releases
                // both the connection and the transaction.
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }

        /// <summary>
        /// 停用，成功返回true，失败返回false
        /// </summary>
        /// <param name="message">失败时为失败原因</param>
        /// <returns></returns>
        public bool Close(ref string message)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                string outTradeNo = null;
                // The product type picks which row ID is captured and which statements go into the
                // batch. Branch products skip all database work.
                ProductType product = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;

                object id;
                if (product == ProductType.Shop)
                {
                    // Captures the ID of the branch URL row before the batch runs. If no such row
                    // exists, the ID becomes an empty string and the final UPDATE matches nothing.
                    id = GlobalHelper._Global.GetDBHelper().ExecuteScalar("SELECT TOP 1 ID FROM OpenTool WHERE Type = '4' AND [Key] = 'BranchMiddleWareUrl'");
                    outTradeNo = id != null ? id.ToString() : "";
                    sb.Append("\r\n");
                    // Shop products turn off IsOpenBranch, drop the MiddleWareUrl row, and then
                    // blank the Value of the branch URL row instead of deleting it.
                    sb.Append(string.Format("UPDATE OpenTool SET [Value] = '0' WHERE Type = '" + BestPayToolType + "'"));
                    sb.Append(" AND [Key] = 'IsOpenBranch'");
                    sb.Append(";");
                    sb.Append(" ");
                    sb.Append("\r\n");
                    sb.Append(string.Format("DELETE FROM OpenTool WHERE [Key] = 'MiddleWareUrl' AND Type = '" + BestPayToolType + "'"));
                    sb.Append("\r\n");
                    sb.Append("UPDATE OpenTool SET [Value] = '' WHERE ID = @ID AND Type = '" + BestPayToolType + "'");
                }
                else if (product == ProductType.Branch)
                {
                    // Returns success without touching the database, and leaves message as the
                    // caller passed it.
                    return true;
                }
                else
                {
                    // For products other than Shop and Branch, the captured ID belongs to the
                    // IsOpenBranch row. The last UPDATE in this branch therefore overwrites the
                    // '0' written just before it, leaving that row's Value as an empty string.
                    id = GlobalHelper._Global.GetDBHelper().ExecuteScalar("SELECT TOP 1 ID FROM OpenTool WHERE Type = '4' AND [Key] = 'IsOpenBranch'");
                    outTradeNo = id != null ? id.ToString() : "";
                    sb.Append(" ");
                    sb.Append(string.Format("DELETE FROM OpenTool WHERE [Key] = 'BranchMiddleWareUrl' AND Type = '" + BestPayToolType + "'"));
                    sb.Append(" UPDATE OpenTool SET [Value] = '0'");
                    sb.Append(" WHERE [Key] = 'IsOpenBranch' AND Type = '4'");
                    sb.Append(";");
                    sb.Append(" ");
                    sb.Append(string.Format("DELETE FROM OpenTool WHERE Type = '" + BestPayToolType + "' AND [Key] = 'MiddleWareUrl'"));
                    sb.Append(" ");
                    sb.Append("UPDATE OpenTool SET [Value] = '' WHERE ID = @ID AND Type = '" + BestPayToolType + "'");
                }
                // The same @ID parameter serves both batch variants, because each one ends with an
                // UPDATE keyed on it.
                parameters.Add(new SqlParameter("@ID", outTradeNo));

                // Runs without an explicit transaction. A statement that fails partway through can
                // leave the earlier statements of the batch applied.
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sb.ToString(), parameters.ToArray());
                message = "停用成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, the failure here is not written to the error log. The
                // raw exception text goes straight into message.
                message = ex.ToString();
                return false;
            }
        }
        #endregion

        #region 读取
        /// <summary>
        /// 从数据库读取 成功返回true，失败返回false
        /// </summary>
        /// <param name="message">失败时为失败原因</param>
        /// <returns></returns>
        public bool GetDatabaseSettingInfo(out BestPaySettingInfo bestPay, ref string message)
        {
            // bestPay is assigned before the try block, so the caller receives an object even on
            // failure. It may then be partly filled.
            bestPay = new BestPaySettingInfo();
            try
            {
                // System-option values act as defaults. Any Type 4 row with the same key, read
                // below, replaces them.
                bestPay.MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("MiddleWareUrl", "");
                // Removes every occurrence of MiddleWareForBranch from the option value. For
                // example, a value ending in /MiddleWareForBranch becomes the text before that
                // segment, with the slash kept.
                bestPay.BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("BranchMiddleWareUrl", "").Replace("MiddleWareForBranch", "");

                string strSql = "";
                strSql = "SELECT * FROM OpenTool WHERE Type = '4'";

                // Rows are applied in the order the query returns them, so if a key appears twice,
                // the last row wins.
                foreach (DataRow currentRow in GlobalHelper._Global.GetDBHelper().ExecuteDataSet(strSql).Tables[0].Rows)
                {
                    string key = null;
                    // Keys are trimmed before matching, so a stored key with surrounding spaces is
                    // still recognized. Matching is case-sensitive.
                    key = currentRow["Key"].ToString().Trim();
                    switch (key)
                    {
                        case "IsOpenBranch"://启用状态
                            // Only the exact trimmed value "1" enables the flag. "0", "", "true"
                            // and every other value give false.
                            bestPay.IsOpenBranch = currentRow["Value"].ToString().Trim() == "1";
                            break;
                        case "MiddleWareUrl"://中间件URL
                            bestPay.MiddleWareUrl = currentRow["Value"].ToString().Trim().Replace("\r", "").Replace("\n", "");
                            break;
                        case "BranchMiddleWareUrl"://分公司中间件URL
                            bestPay.BranchMiddleWareUrl = currentRow["Value"].ToString().Trim().Replace("\r", "").Replace("\n", "");
                            break;
                        case "Channel"://通道
                            bestPay.Channel = currentRow["Value"].ToString().Trim();
                            break;
                        case "MerchantId"://商户号
                            bestPay.MerchantId = currentRow["Value"].ToString().Trim();
                            break;
                        case "SubMerchantId"://渠道商户号
                            bestPay.SubMerchantId = currentRow["Value"].ToString().Trim();
                            break;
                        case "Key"://公钥
                            bestPay.Key = currentRow["Value"].ToString().Trim();
                            break;
                        case "DataKey"://密钥
                            bestPay.DataKey = currentRow["Value"].ToString().Trim();
                            break;
                        case "SubmitOrderPayUrl"://下单网关URL
                            bestPay.SubmitOrderPayUrl = currentRow["Value"].ToString().Trim();
                            break;
                        case "QueryOrderUrl"://查询订单URL
                            bestPay.QueryOrderUrl = currentRow["Value"].ToString().Trim();
                            break;
                        case "RefundOrderUrl"://退款订单URL
                            bestPay.RefundOrderUrl = currentRow["Value"].ToString().Trim();
                            break;
                        case "ReverseOrderUrl"://撤销URL
                            bestPay.ReverseOrderUrl = currentRow["Value"].ToString().Trim();
                            break;
                        case "BusiType"://业务类型
                            bestPay.BusiType = currentRow["Value"].ToString().Trim();
                            break;
                        case "Encoding"://字符编码
                            // An encoding name that .NET does not know throws here. The catch
                            // block then returns false, and the fields read so far stay set.
                            bestPay.Encoding = System.Text.Encoding.GetEncoding(currentRow["Value"].ToString().Trim());
                            break;
                        case "LedgerDetail"://商品明细
                            bestPay.LedgerDetail = currentRow["Value"].ToString().Trim();
                            break;
                        // Keys that are not handled above, such as IsOpen, are ignored.
                        default:
                            break;
                    }

                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors are logged to the database, and the logger's returned text becomes the
                // failure message.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("BestPayHelper", "【从数据库读取支付宝设置】发生错误：" + ex.ToString());
                return false;
            }
        }
        #endregion

        #region 保存配置文件到数据库
        /// <summary>
        /// 保存配置文件到数据库  成功返回true，失败返回false
        /// </summary>
        /// <param name="message">失败时为失败原因</param>
        /// <returns></returns>
        public bool SaveSetting(BestPaySettingInfo bestPay, ref string message)
        {
            MSSqlDbExecutor sqlExecutor = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();

            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                // BranchOpen commits in its own transaction before this batch starts, so its write
                // is not undone if the main transaction below rolls back.
                if (bestPay.IsOpenBranch && !BranchOpen(bestPay.BranchMiddleWareUrl, ref message))
                {
                    return false;
                }

                StringBuilder sb = new StringBuilder();
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                // With XACT_ABORT ON, a runtime error in any statement aborts the batch and rolls
                // back the whole transaction on the server.
                sb.Append("SET XACT_ABORT ON ");

                // Each key is deleted and then reinserted, which leaves exactly one row per key. A
                // null property is stored as an empty string.
                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'MiddleWareUrl'");//中间件URL
                sb.Append(";");
                sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','MiddleWareUrl',@MiddleWareUrl)");
                parameters.Add(new SqlParameter("@MiddleWareUrl", (object)bestPay.MiddleWareUrl ?? string.Empty));

                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'MerchantId'");//商户号
                sb.Append(";");
                sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','MerchantId',@MerchantId)");
                parameters.Add(new SqlParameter("@MerchantId", (object)bestPay.MerchantId ?? string.Empty));

                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'Encoding'");//字符编码
                sb.Append(";");
                sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','Encoding',@Encoding)");
                // bestPay.Encoding is dereferenced here. A null encoding throws before the
                // transaction is opened and ends in the catch block.
                parameters.Add(new SqlParameter("@Encoding", (object)bestPay.Encoding.BodyName ?? string.Empty));

                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'SubMerchantId'");//渠道商户号
                sb.Append(";");
                sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','SubMerchantId',@SubMerchantId)");
                parameters.Add(new SqlParameter("@SubMerchantId", (object)bestPay.SubMerchantId ?? string.Empty));

                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'Key'");//公钥
                sb.Append(";");
                sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','Key',@Key)");
                parameters.Add(new SqlParameter("@Key", (object)bestPay.Key ?? string.Empty));

                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'DataKey'");//密钥
                sb.Append(";");
                sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','DataKey',@DataKey)");
                parameters.Add(new SqlParameter("@DataKey", (object)bestPay.DataKey ?? string.Empty));

                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'SubmitOrderPayUrl'");//下单网关URL
                sb.Append(";");
                sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','SubmitOrderPayUrl',@SubmitOrderPayUrl)");
                parameters.Add(new SqlParameter("@SubmitOrderPayUrl", (object)bestPay.SubmitOrderPayUrl ?? string.Empty));

                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'QueryOrderUrl'");//查询订单URL
                sb.Append(";");
                sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','QueryOrderUrl',@QueryOrderUrl)");
                parameters.Add(new SqlParameter("@QueryOrderUrl", (object)bestPay.QueryOrderUrl ?? string.Empty));

                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'RefundOrderUrl'");//退款订单URL
                sb.Append(";");
                sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','RefundOrderUrl',@RefundOrderUrl)");
                parameters.Add(new SqlParameter("@RefundOrderUrl", (object)bestPay.RefundOrderUrl ?? string.Empty));

                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'ReverseOrderUrl'");//撤销URL
                sb.Append(";");
                sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','ReverseOrderUrl',@ReverseOrderUrl)");
                parameters.Add(new SqlParameter("@ReverseOrderUrl", (object)bestPay.ReverseOrderUrl ?? string.Empty));

                // IsOpen is not a property of BestPaySettingInfo. Every save writes it as '1'.
                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'IsOpen'");
                sb.Append(";");
                sb.Append(string.Format(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','IsOpen','1')"));

                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'Channel'");//默认通道
                sb.Append(";");
                sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','Channel',@Channel)");
                parameters.Add(new SqlParameter("@Channel", (object)bestPay.Channel ?? string.Empty));

                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'BusiType'");//业务类型
                sb.Append(";");
                sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','BusiType',@BusiType)");
                parameters.Add(new SqlParameter("@BusiType", (object)bestPay.BusiType ?? string.Empty));

                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'LedgerDetail'");//商品明细
                sb.Append(";");
                sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','LedgerDetail',@LedgerDetail)");
                parameters.Add(new SqlParameter("@LedgerDetail", (object)bestPay.LedgerDetail ?? string.Empty));

                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'IsOpenBranch'");//启用状态
                sb.Append(";");
                sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','IsOpenBranch',@IsOpenBranch)");
                // The flag is stored as "1" or "0", which matches the comparison in
                // GetDatabaseSettingInfo.
                parameters.Add(new SqlParameter("@IsOpenBranch", bestPay.IsOpenBranch ? "1" : "0"));

                // The branch URL row is always deleted, and it is reinserted only when the flag is
                // on. Saving with the flag off therefore removes the stored branch URL.
                sb.Append(" DELETE FROM OpenTool WHERE Type = '4' AND [Key] = 'BranchMiddleWareUrl'");//分公司中间件URL
                if (bestPay.IsOpenBranch)
                {
                    sb.Append(";");
                    sb.Append(" INSERT INTO OpenTool(Type,[Key],[Value]) VALUES('4','BranchMiddleWareUrl',@BranchMiddleWareUrl)");
                    parameters.Add(new SqlParameter("@BranchMiddleWareUrl", (object)bestPay.BranchMiddleWareUrl ?? string.Empty));
                }

                // Cleanup pass: any NULL Value for Type 4 becomes an empty string, and rows whose
                // key is NULL or empty are removed.
                sb.Append(" UPDATE ");
                sb.Append("OpenTool");
                sb.Append(" SET ");
                sb.Append("[Value] = '' WHERE [Value] IS NULL AND Type = '4'");
                sb.Append("\r\n");
                sb.Append(" DELETE FROM ");
                sb.Append("OpenTool");
                sb.Append(" WHERE ISNULL([Key], '') = '' AND Type = '4'");
                sb.Append(";");
                sb.Append("\r\n");

                // The transaction is opened only after the whole batch and its parameter list have
                // been built, so errors during building never leave a transaction open.
                trans = sqlExecutor.GetTransaction();
                conn = trans.Connection;
                sqlExecutor.ExecuteNonQuery(trans, sb.ToString(), parameters.ToArray());

                // message is set before Commit. If Commit throws, the catch block replaces this
                // text with the logged error.
                message = "保存配置成功！";
                trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failed rollback is swallowed so that the logging and the false return still
                // happen.
                try
                {
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                }
                catch { }
                message = Business.GlobalHelper.WriterErrorLogToDataBase("BestPayHelper", "【保存支付宝设置到数据库】发生错误：" + ex.ToString());
                return false;
            }
            finally
            {
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }
        #endregion

        #region 返回版本
        /// <summary>
        /// 返回当前版本，出错返回""
        /// </summary>
        /// <returns></returns>
        public static string GetVersion()
        {
            string result;
            try
            {
                object versionValue;
                string sql="";
                // The product type only selects the TypeID filter. Branch products and every other
                // non-Shop product use the same TypeID.
                ProductType product = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                if (product == ProductType.Shop)//如果门店版产品
                {
                    sql = "SELECT MAX([Version]) as [Version] from OpenDownload where TypeID='10100'";
                }
                else if (product == ProductType.Branch)//如果分公司版产品
                {
                    sql = "SELECT MAX([Version]) as [Version] from OpenDownload where TypeID='10400'";
                }
                else
                {
                    sql = "SELECT MAX([Version]) as [Version] from OpenDownload where TypeID='10400'";
                }

                // MAX over no matching rows yields NULL. Whether that arrives as null or as
                // DBNull, the result becomes an empty string, because DBNull.ToString returns "".
                versionValue = GlobalHelper._Global.GetDBHelper().ExecuteScalar(sql);
                if (versionValue != null)
                {
                    result = versionValue.ToString();
                }
                else
                {
                    result = "";
                }
            }
            catch (Exception)
            {
                // Any failure, including a database error, gives the same empty string as the case
                // where no version exists.
                result = "";
            }
            return result;
        }
        #endregion
    }
}
