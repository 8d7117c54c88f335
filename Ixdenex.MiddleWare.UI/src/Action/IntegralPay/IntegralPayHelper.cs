/*
 * Reads and writes the integral-pay options that are stored as ItemName/ItemValue rows in the
 * SysOption table, choosing statements by the current product type. GetDatabaseIntegralPayInfo
 * loads those rows into an IntegralPaySettingInfo. SaveIntegralPaySetting writes one back inside a
 * transaction, and CloseIntegralPay turns the open flag off with a single batch. When a save still
 * has IsOpenBranch set after its product-specific step, BranchOpenIntegralPay runs next in a
 * second transaction, replaying the same statement list with two more statements appended. The
 * public methods report failure by returning false with error text in their ref message instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action.IntegralPay
{
    /// <summary>
    /// Shared through the static instance in _integralPayHelper. None of the methods read or write
    /// instance fields, so the instance carries no state from one call to the next.
    /// </summary>
    class IntegralPayHelper
    {
        /// <summary>
        /// Stored as object and cast back on each read of _IntegralPayHelper; Reload swaps in a
        /// fresh instance.
        /// </summary>
        private static object _integralPayHelper = new IntegralPayHelper();

        /// <summary>
        /// 重加载
        /// </summary>
        public static void Reload()
        {
            // Replaces the shared instance; any caller already holding the old reference keeps
            // using that one.
            _integralPayHelper = new IntegralPayHelper();
        }
        /// <summary>
        /// The cast cannot fail, because only new IntegralPayHelper instances are ever assigned to
        /// the backing field.
        /// </summary>
        public static IntegralPayHelper _IntegralPayHelper { get { return (IntegralPayHelper)_integralPayHelper; } }

        private object _IntegralPay;

        /// <summary>
        /// 分店同步保存设置
        /// </summary>
        /// <param name="sqls">要保存的sql</param>
        /// <param name="url">移动商城访问地址</param>
        /// <param name="message">异常消息</param>
        /// <returns>bool</returns>
        public bool BranchOpenIntegralPay(List<string> sqls, string url, ref string message)
        {
            // Cast to MSSqlDbExecutor only to open the transaction; the statements below run
            // through a separate GetDBHelper call bound to that transaction.
            MSSqlDbExecutor sqlHelper = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            // Declared outside the try so the catch can roll back and finally can release them,
            // even when the failure comes before the transaction exists.
            IDbTransaction sqlTrans = null;
            IDbConnection sqlConn = null;
            try
            {

                ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                //更新移动商城
                sqls.Add(string.Format("update SysOption set ItemValue = '{0}'  where ItemName = 'MiddleWareUrl'", EscapeSqlValue(url)));

                //删除积分规格
                object stuffIdValue = ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteScalar("select StuffID from Stuffinfo where StuffName = '积分' and StuffType = '保留'");
                // When the reserved stuff row is missing, ExecuteScalar yields null; it becomes an
                // empty id here so the delete below can still be built.
                string stuffid = stuffIdValue == null ? "" : stuffIdValue.ToString();
                // Appended to the caller's list, so the list passed in grows by two statements on
                // every call.
                sqls.Add(string.Format("delete from StuffAttributesValues where StuffID = '{0}'", EscapeSqlValue(stuffid)));

                // Opened only after every statement is built, so the StuffID lookup above runs
                // outside the transaction.
                sqlTrans = sqlHelper.GetTransaction();
                sqlConn = sqlTrans.Connection;
                // Runs in list order: the caller's statements first, then the MiddleWareUrl update
                // and the attribute delete added above. Each statement is prefixed with
                // declarations of @tableName and @cMax so statements that use those variables run
                // as their own batch.
                foreach (string sql in sqls)
                {
                    ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteNonQuery(sqlTrans, string.Format(@"
DECLARE @tableName Nvarchar(80),@cMax VARCHAR(255);
{0}", sql.Replace("set @tableName = @cMax;", "{1} set @tableName = @cMax;")), null);
                }
                // Reached only if every statement succeeded; any exception jumps to the catch
                // before the commit.
                sqlTrans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so the message reports the original exception
                // instead of the rollback failure.
                try
                {
                    if(sqlTrans!=null)
                    {
                        sqlTrans.Rollback();
                    }
                }
                catch { }
                // The SaveIntegralPaySetting prefix matches the caller, which reaches this method
                // after its own commit.
                message = "SaveIntegralPaySetting:" + ex.ToString();
                return false;
            }
            finally
            {
                // Runs on success and on failure, including when the transaction was never opened
                // and both values are still null.
                Business.GlobalHelper.DestroyTrans(sqlConn, sqlTrans);
            }
        }
      
        /// <summary>
        /// 关闭积分的处理
        /// </summary>
        /// <param name="message">异常信息</param>
        /// <returns>bool</returns>
        public bool CloseIntegralPay(ref string message)
        {
            try
            {
                StringBuilder sbSql = new StringBuilder();
                ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // For V_81_21 the flag is cleared only where it is not already 0, so running this
                // again changes no rows.
                if (productType == ProductType.V_81_21)
                {
                    sbSql.Append(" update SysOption set ItemValue = 0 where ItemName = 'IsOpenIntegralPay' and ItemValue <> 0 ");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                }
                else
                {
                    // Spliced into the update below to form
                    // SUBSTRING(SysUserName,6,LEN(SysUserName)) followed by the not-like filters,
                    // so rows whose SysUserName matches any listed pattern keep their flag.
                    string excludeUsers = ",LEN(SysUserName)) not like N'%示例客户%' and SysUserName not like N'平板测试%' and SysUserName not like N'%样例门店%'";
                    sbSql.Append("");
                    sbSql.Append(string.Format("update SysOption set ItemValue = 0 where ItemName = 'IsOpenIntegralPay' and ItemValue <> 0 and SUBSTRING(SysUserName," + 6 + excludeUsers));
                    sbSql.Append("");
                    sbSql.Append(string.Format("" + 6 + excludeUsers));
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                }

                ((MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteNonQuery(sbSql.ToString(), null);
                // Set on the success path as well, so callers receive this text even when true is
                // returned.
                message = "不能修改：示例品牌不允许关闭积分";
                return true;
            }
            catch(Exception ex)
            {
                // Raw exception text, returned without the database logging the other methods use.
                message = ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// 获取数据库中的设置
        /// </summary>
        /// <param name="lqb">数据库中设置好的</param>
        /// <param name="message">异常消息</param>
        /// <returns>bool</returns>
        public bool GetDatabaseIntegralPayInfo(out IntegralPaySettingInfo lqb, ref string message)
        {
            // Created before the try so the out value is always assigned, even when parsing fails
            // part way and false is returned.
            lqb = new IntegralPaySettingInfo();
            try
            {
                // These defaults are read first; any matching row from the query below overwrites
                // them.
                lqb.MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("MiddleWareUrl", "");
                lqb.BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("BranchMiddleWareUrl", "").Replace("MiddleWare/", "");
                string isOpen = "";
                ProductType pt = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // For V_81_21 the open flag is stored under a different ItemName.
                if (pt == ProductType.V_81_21)
                {
                    isOpen = "IsOpenStoreIntegral";
                }
                else
                {
                    isOpen = "IsOpenIntegralPay";
                }
                
                // The CASE renames the product's open-flag row to IsOpenIntegralPay so one loop
                // branch handles both products. For example, under V_81_21 a row
                // IsOpenStoreIntegral with value 1 arrives as IsOpenIntegralPay and sets
                // IsOpenBranch to true.
                DataTable dt = ((MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteDataSet(string.Format("select case when ItemName = '{0}' then 'IsOpenIntegralPay' else ItemName end as ItemName, ItemValue from SysOption where ItemName in ('BranchMiddleWareUrl','MiddleWareUrl','IntegralAmountRate','AllowUseMinAmount','IntegralOnceMaxUseAmount','IntegralPayMode','{0}')", isOpen), null).Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    string sysName = dr["ItemName"].ToString().Trim();
                    if (sysName == "BranchMiddleWareUrl")
                    {
                        // Both spellings of the segment are stripped here, whereas the default
                        // read above strips only "MiddleWare/".
                        lqb.BranchMiddleWareUrl = dr["ItemValue"].ToString().Trim().Replace("MiddleWare/", "").Replace("middleware/", "");
                    }
                    else if (sysName == "MiddleWareUrl")
                    {
                        lqb.MiddleWareUrl = dr["ItemValue"].ToString().Trim().Replace("MiddleWare/", "").Replace("middleware/", "");
                    }
                    else if (sysName == "IntegralAmountRate")
                    {
                        // decimal.Parse throws on a non-numeric value; the catch then logs the
                        // error and returns false, leaving lqb with only the fields set so far.
                        lqb.Integral = decimal.Parse(dr["ItemValue"].ToString());
                    }
                    else if (sysName == "AllowUseMinAmount")
                    {
                        lqb.AllowUseMinAmount = decimal.Parse(dr["ItemValue"].ToString());
                    }
                    else if (sysName == "IntegralOnceMaxUseAmount")
                    {
                        lqb.IntegralAllowUse = decimal.Parse(dr["ItemValue"].ToString());
                    }
                    else if (sysName == "IntegralPayMode")
                    {
                        lqb.OrderAmountRate = decimal.Parse(dr["ItemValue"].ToString());
                    }
                    else if (sysName == "IsOpenIntegralPay")
                    {
                        // Any value other than "1" after trimming, such as "0", counts as closed.
                        lqb.IsOpenBranch = dr["ItemValue"].ToString().Trim() == "1";
                    }else
                    {
                        continue;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // The message handed back is whatever the logging helper returns.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("IntegralPayHelper", "获取积分支持设置信息异常：" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 保存积分支付设置
        /// </summary>
        /// <param name="IntegralPay">要保存的设置</param>
        /// <param name="message">异常消息</param>
        /// <returns>bool</returns>
        public bool SaveIntegralPaySetting(IntegralPaySettingInfo IntegralPay, ref string message)
        {
            MSSqlDbExecutor sqlHelper = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            // Declared outside the try so rollback and the finally block can reach them.
            IDbTransaction sqlTrans = null;
            IDbConnection sqlConn = null;
            try
            {
                // The batch in sbSql runs first as one command, then each entry of sqls runs on
                // its own; all of them share one transaction.
                List<string> sqls = new List<string>();
                StringBuilder sbSql = new StringBuilder();
                ProductType productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                if (productType == ProductType.V_81_21)
                {
                    sqls.Add(string.Format(""));
                    sqls.Add(string.Format(""));
                    // Numeric settings are formatted straight into the statement; only URL values
                    // go through EscapeSqlValue.
                    sqls.Add(string.Format("update SysOption set ItemValue = '{0}'  where ItemName = 'AllowUseMinAmount'", IntegralPay.AllowUseMinAmount));
                    sqls.Add(string.Format("update SysOption set ItemValue = '{0}'  where ItemName = 'IntegralOnceMaxUseAmount'", IntegralPay.IntegralAllowUse));
                    sbSql.Append(string.Format(" update SysOption set ItemValue = '{0}'  where ItemName = 'MiddleWareUrl'", EscapeSqlValue(IntegralPay.MiddleWareUrl)));
                    sqls.Add(string.Format("update SysOption set ItemValue = '{0}'  where ItemName = 'IntegralAmountRate'", IntegralPay.Integral));
                    sqls.Add(string.Format("update SysOption set ItemValue = '{0}'  where ItemName = 'IntegralPayMode'", IntegralPay.OrderAmountRate));
                    // The flag is written as an unquoted 1 or 0.
                    sbSql.Append(string.Format(" update SysOption set ItemValue = {0} where ItemName = 'IsOpenStoreIntegral'", IntegralPay.IsOpenBranch ? 1 : 0));
                    sbSql.Append("");
                    // The branch URL is written only when opening; closing leaves the stored URL
                    // unchanged.
                    if (IntegralPay.IsOpenBranch)
                    {
                        sbSql.Append(string.Format(" update SysOption set ItemValue = '{0}'  where ItemName = 'BranchMiddleWareUrl'", EscapeSqlValue(IntegralPay.BranchMiddleWareUrl)));
                    }
                    // Clearing the flag here means the BranchOpenIntegralPay step after commit
                    // never runs for V_81_21. The caller's settings object is changed as well.
                    IntegralPay.IsOpenBranch = false;
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                }
                else
                {
                    sqls.Add(string.Format(""));
                    sqls.Add(string.Format(""));
                    sqls.Add(string.Format("update SysOption set ItemValue = '{0}'  where ItemName = 'AllowUseMinAmount'", IntegralPay.AllowUseMinAmount));
                    sqls.Add(string.Format("update SysOption set ItemValue = '{0}'  where ItemName = 'IntegralOnceMaxUseAmount'", IntegralPay.IntegralAllowUse));
                    sbSql.Append(string.Format(" update SysOption set ItemValue = '{0}'  where ItemName = 'MiddleWareUrl'", EscapeSqlValue(IntegralPay.MiddleWareUrl)));
                    sqls.Add(string.Format("update SysOption set ItemValue = '{0}'  where ItemName = 'IntegralAmountRate'", IntegralPay.Integral));
                    sqls.Add(string.Format("update SysOption set ItemValue = '{0}'  where ItemName = 'IntegralPayMode'", IntegralPay.OrderAmountRate));
                    // Same writes as the V_81_21 branch, but the flag goes to IsOpenIntegralPay
                    // and IsOpenBranch is kept, so the branch step can follow the commit.
                    sbSql.Append(string.Format(" update SysOption set ItemValue = {0} where ItemName = 'IsOpenIntegralPay'", IntegralPay.IsOpenBranch ? 1 : 0));
                    sbSql.Append("");
                    if (IntegralPay.IsOpenBranch)
                    {
                        sbSql.Append(string.Format(" update SysOption set ItemValue = '{0}'  where ItemName = 'BranchMiddleWareUrl'", EscapeSqlValue(IntegralPay.BranchMiddleWareUrl)));
                    }
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                    sbSql.Append("");
                }
                // Read again to decide whether the sample stuff rows must be removed; only the
                // five listed types take this path.
                productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                switch (productType)
                {
                    case ProductType.V_81_11:
                    case ProductType.V_81_12:
                    case ProductType.V_81_15:
                    case ProductType.V_81_52:
                    case ProductType.V_81_100:
                        // The dependent tables are cleared before stuffinfo, because their
                        // subqueries find the target ids by name in Stuffinfo; deleting stuffinfo
                        // first would leave those subqueries matching nothing.
                        sqls.Add(@"delete from StuffAttributesValues 
where StuffID in
(select StuffID from Stuffinfo where StuffName in ('咖啡','果冻') and StuffType in ('水吧','西餐') and ParentID in (select StuffID from Stuffinfo where StuffName ='冷饮'))");
                        sqls.Add(" delete from StuffImages where StuffID in (select StuffID from Stuffinfo where StuffName in ('咖啡','果冻'))");
                        sqls.Add(" delete from StuffSetInfo where StuffID in (select StuffID from Stuffinfo where StuffName in ('咖啡','果冻')) or PackageID in (select StuffID from Stuffinfo where StuffName in ('咖啡','果冻'))");
                        sqls.Add(" delete from stuffsetrelation where BoundID in (select StuffID from Stuffinfo where StuffName in ('咖啡','果冻'))");
                        sqls.Add(" delete from stuffinfo where StuffName in ('咖啡','果冻') and StuffType in ('水吧','西餐') and ParentID in (select StuffID from Stuffinfo where StuffName ='冷饮')");
                        sqls.Add("");
                        break;
                }

                // Opened only after all statements are built, so a failure while building never
                // leaves an open transaction.
                sqlTrans = sqlHelper.GetTransaction();
                sqlConn = sqlTrans.Connection;
                // The sbSql batch runs before the list entries, so the flag and URL updates come
                // first.
                sqlHelper.ExecuteNonQuery(sqlTrans, sbSql.ToString(), null);
                foreach (string sql in sqls)
                {
                    sqlHelper.ExecuteNonQuery(sqlTrans, sql, null);
                }
                // Cleared before commit so a successful save returns an empty message unless the
                // branch step writes one.
                message = "";
                sqlTrans.Commit();
                // Runs after the first commit, in its own transaction, replaying this same list,
                // which it extends. If it fails, the first transaction's changes stay committed
                // and false is returned with its message.
                if (IntegralPay.IsOpenBranch && !BranchOpenIntegralPay(sqls, IntegralPay.BranchMiddleWareUrl, ref message))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so the original exception is the one logged.
                try
                {
                    if (sqlTrans != null)
                    {
                        sqlTrans.Rollback();
                    }
                }
                catch { }
                // The error is logged through WriterErrorLogToDataBase, and its return value
                // becomes the message.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("IntegralPayHelper", "SaveIntegralPaySetting:" + ex.ToString());
                return false;
            }
            finally
            {
                // Releases the connection and transaction on every path, including after the
                // branch step has run.
                Business.GlobalHelper.DestroyTrans(sqlConn, sqlTrans);
            }
        }

        /// <summary>
        /// Doubles each single quote, so a'b becomes a''b inside a quoted SQL literal. A null input
        /// stays null, and string.Format renders it as empty text.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
