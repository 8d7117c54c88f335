/*
 * Reads, saves and closes the recharge-payment settings, which are stored as name/value rows in
 * the t_option table, through one shared LQBHelper instance. GetDatabaseLQBInfo builds an
 * LQBSettingInfo from those rows. SaveLQBSetting writes one back by deleting and reinserting rows
 * inside a transaction. When branch mode is on, it then calls BranchOpenLQB, which stores the
 * branch URL and merchant identifier in a second transaction. CloseLQB rewrites the open flag and
 * deletes the related rows, with the statements chosen by product type. Each public method returns
 * success as a bool and passes status or error text back through the ref message argument.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI.Action.LQB
{
    internal class LQBHelper
    {
        /// <summary>
        /// The shared instance is created by the static constructor and replaced by Reload. It is
        /// typed as object, so _LqbHelper casts it back on every read.
        /// </summary>
        static object _lqbHelper;
        /// <summary>
        /// Replaces the shared instance with a new one; callers that kept the old reference still
        /// hold the previous object.
        /// </summary>
        public static void Reload()
        {
            _lqbHelper = new LQBHelper();
        }
        public static LQBHelper _LqbHelper
        {
            get { return (LQBHelper)_lqbHelper; }
        }
        static LQBHelper()
        {
            _lqbHelper = new LQBHelper();
        }
        object _Lqb;
        public LQBHelper()
        {

        }
        /// <summary>
        /// 获取数据库话费支付设置
        /// </summary>
        /// <param name="lqb"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool GetDatabaseLQBInfo(out LQBSettingInfo lqb, ref string message)
        {
            // lqb is assigned before the try so the out parameter is set even when reading fails;
            // on failure the caller gets whatever fields were filled before the exception.
            lqb = new LQBSettingInfo();
            try
            {
                lqb.MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("MiddleWareUrl", "");
                // The default branch address is the same system option with the submit path
                // removed, so a value ending in api/MiddleWare/Submit keeps only the part before
                // it. A tyopen_lqb_apiurl row read below overrides it.
                lqb.BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("MiddleWareUrl", "").Replace("api/MiddleWare/Submit", "");
                string sql = "";
                var productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                sql = @"SELECT * FROM t_option where name in('tyopen_lqb_isopen','tyopen_lqb_apiurl','tyopen_lqb_LessAmount','tyopen_lqb_InitAmount',
                'tyopen_lqb_PayMode','tyopen_lqb_AllowRepeatReward','tyopen_lqb_MaxPayAmount','tyopen_lqb_StartRewardAmount','tyopen_lqb_AllowRewardAmount')";

                // Names with no row keep the defaults set above or those of LQBSettingInfo; if one
                // name occurs in two rows, the later row wins.
                var ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql);
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    var name = item["name"].ToString().Trim();
                    switch (name)
                    {
                        case "tyopen_lqb_isopen":
                            // A flag counts as true only for the exact trimmed text "1"; "true",
                            // "0" or empty text all give false.
                            lqb.IsOpenBranch = item["value"].ToString().Trim() == "1" ? true : false;
                            break;
                        case "RechargeOpenLQB_URL":
                            lqb.MiddleWareUrl = item["value"].ToString().Trim().Replace("api/Branch/Submit", "").Replace("api/MiddleWare/Submit", "");
                            break;
                        case "tyopen_lqb_apiurl":
                            // Both known submit suffixes are stripped, so the stored value comes
                            // back as the base address whichever endpoint was saved.
                            lqb.BranchMiddleWareUrl = item["value"].ToString().Trim().Replace("api/Branch/Submit", "").Replace("api/MiddleWare/Submit", "");
                            break;
                        case "tyopen_lqb_LessAmount":
                            // decimal.Parse throws on empty or non-numeric text, which lands in
                            // the catch and fails the whole read, not just this field.
                            lqb.LessAmount = decimal.Parse(item["value"].ToString());
                            break;
                        case "tyopen_lqb_InitAmount":
                            lqb.InitAmount = decimal.Parse(item["value"].ToString());
                            break;
                        case "tyopen_lqb_PayMode":
                            lqb.PayMode = item["value"].ToString().Trim() == "1" ? true : false;
                            break;
                        case "tyopen_lqb_MaxPayAmount":
                            lqb.MaxPayAmount = decimal.Parse(item["value"].ToString());
                            break;
                        case "tyopen_lqb_StartRewardAmount":
                            lqb.StartRewardAmount = decimal.Parse(item["value"].ToString().Trim());
                            break;
                        case "tyopen_lqb_AllowRewardAmount":
                            lqb.AllowRewardAmount = decimal.Parse(item["value"].ToString().Trim());
                            break;
                        case "tyopen_lqb_AllowRepeatReward":
                            lqb.AllowRepeatReward = item["value"].ToString().Trim() == "1" ? true : false;
                            break;
                        default:
                            break;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // The error is written to the database log, and the text that call returns becomes
                // message.
                message = Business.GlobalHelper.WriterErrorLogToDataBase("LQBHelper", "获取数据库话费支付设置出错:" + ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool CloseLQB(ref string message)
        {
            try
            {
                StringBuilder insertSql = new StringBuilder();
                var productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // The statements are chosen per product type and sent as one semicolon-joined
                // batch without a transaction. ProductType.泰锢连锁版 returns true at once, changing
                // nothing and leaving message as the caller passed it.
                switch (productType)
                {
                    case ProductType.泰锢单机版:
                        insertSql.Append("DELETE FROM t_option where name='tyopen_lqb_isopen'");
                        insertSql.Append(";INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_isopen','0','rechargePaymentGiveawaySetting.xml','true')");
                        insertSql.Append(";DELETE FROM t_option where name  like 'tyopen_lqb_%'");
                        break;
                    case ProductType.泰锢连锁版:
                        return true;
                    default:
                        insertSql.Append("DELETE FROM t_option where name='RechargeOpenLQB'");
                        insertSql.Append(";INSERT INTO t_option (name,value,remark,isservervalue) values('RechargeOpenLQB','0','rechargePaymentGiveawaySetting.xml','true')");
                        insertSql.Append(";DELETE FROM t_option where name  like 'RechargeOpenLQB_%'");
                        break;
                }
                GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(insertSql.ToString(), null);
                message = "关闭成功";
                return true;
            }
            catch (Exception ex)
            {
                // Here the exception text goes straight into message and is not written to the
                // error log.
                message = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 分店开启话费支付
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool BranchOpenLQB(List<string> sqls, string url, ref string message)
        {
            MSSqlDbExecutor dbO = GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                var productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                // The two updates are appended to the caller's list, so that list is changed and
                // its own statements run first, in order. A null url becomes empty text, and
                // single quotes are doubled so the value stays inside the SQL literal. An UPDATE
                // only changes existing rows, so a missing RechargeOpenLQB_URL row gets nothing
                // written and raises no error.
                sqls.Add(string.Format("update t_option set value='{0}',remark='rechargePaymentGiveawaySetting.xml'  where name='RechargeOpenLQB_URL' ", (url ?? "").Replace("'", "''")));
                //获取诺诺alipay_merchant_id作为UUID
                var UUID = GlobalHelper._Global.GetDBHelper().ExecuteScalar("select value from t_option where name ='NoNo_Merchant_ID'");
                // The merchant id is read outside the transaction; a missing row gives null, which
                // is stored as empty text. When called from SaveLQBSetting, this update replaces
                // the 'RechargeOpenLQB'+@UUID value written there with the bare id.
                var UUIDTemp = UUID == null ? "" : UUID.ToString();
                sqls.Add(string.Format("update t_option set value='{0}',remark='rechargePaymentGiveawaySetting.xml'  where name='tyopen_uuid' ", UUIDTemp.Replace("'", "''")));

                // conn is captured right after the transaction opens so the finally block can
                // release both objects even if a statement or Commit throws. If GetTransaction
                // itself throws, both are still null when DestroyTrans runs.
                trans = dbO.GetTransaction();
                conn = trans.Connection;
                foreach (var item in sqls)
                {
                    dbO.ExecuteNonQuery(trans, item);
                }
                trans.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so that message reports the original exception,
                // not the rollback failure.
                try { if (trans != null) trans.Rollback(); }
                catch { }
                message = "话费支付设置保存失败" + ex.ToString();
                return false;
            }
            finally
            {
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }


        /// <summary>
        /// 保存话费支付到数据库
        /// </summary>
        /// <param name="lqb"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool SaveLQBSetting(LQBSettingInfo lqb, ref string message)
        {
            MSSqlDbExecutor dbO = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                // insertSql is one semicolon-joined batch that runs first. Each entry in sqls then
                // runs as its own command afterwards, and all of them share one transaction.
                List<string> sqls = new List<string>();
                StringBuilder insertSql = new StringBuilder();
                // Clearing every tyopen_lqb_ row first turns the following inserts into a full
                // rewrite, so no value from an earlier save remains beside the new one.
                insertSql.Append("DELETE FROM t_option where name like 'tyopen_lqb_%'");
                // Quotes in the address are doubled to keep it inside the SQL literal; the decimal
                // and flag values below are formatted straight into the text.
                insertSql.Append(string.Format(";INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_apiurl','{0}','rechargePaymentGiveawaySetting.xml','1')", (lqb.MiddleWareUrl ?? "").Replace("'", "''")));
                sqls.Add(string.Format("INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_LessAmount','{0}','rechargePaymentGiveawaySetting.xml','1')", lqb.LessAmount));
                sqls.Add(string.Format("INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_InitAmount','{0}','rechargePaymentGiveawaySetting.xml','1')", lqb.InitAmount));
                sqls.Add(string.Format("INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_PayMode','{0}','rechargePaymentGiveawaySetting.xml','1')", lqb.PayMode ? "1" : "0"));
                sqls.Add(string.Format("INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_MaxPayAmount','{0}','rechargePaymentGiveawaySetting.xml','1')", lqb.MaxPayAmount));
                sqls.Add(string.Format("INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_StartRewardAmount','{0}','rechargePaymentGiveawaySetting.xml','1')", lqb.StartRewardAmount));
                sqls.Add(string.Format("INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_AllowRewardAmount','{0}','rechargePaymentGiveawaySetting.xml','1')", lqb.AllowRewardAmount));
                // IsOpenBranch is written as 1 or 0, matching the "1" test that GetDatabaseLQBInfo
                // uses to read it back.
                insertSql.Append(string.Format(";INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_isopen','{0}','rechargePaymentGiveawaySetting.xml','1')", lqb.IsOpenBranch ? 1 : 0));
                // Adds a RechargeOpenLQB switch row with '0' only when none exists, so an existing
                // value is kept.
                insertSql.Append(";DECLARE @count int;SELECT @count=COUNT(1) FROM t_option where name='RechargeOpenLQB';IF(@count=0)INSERT INTO t_option (name,value,remark,isservervalue) values('RechargeOpenLQB','0','rechargePaymentGiveawaySetting.xml','true')");
                // Sets tyopen_uuid to 'RechargeOpenLQB' followed by the NoNo_Merchant_ID value.
                // With no such row, @UUID stays NULL, and under SQL Server's default null
                // concatenation the update writes NULL. A missing tyopen_uuid row is not created.
                insertSql.Append(";DECLARE @UUID NVARCHAR(250);SELECT @UUID=value FROM t_option WHERE name ='NoNo_Merchant_ID';UPDATE t_option SET value='RechargeOpenLQB'+@UUID where name='tyopen_uuid'");
                // In branch mode the branch service address replaces the
                // 'tyopen_lqb_apiurl' row.
                if (lqb.IsOpenBranch)
                {
                    insertSql.Append(string.Format(";DELETE FROM t_option where name='tyopen_lqb_apiurl';INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_apiurl','{0}','rechargePaymentGiveawaySetting.xml','1')", (lqb.BranchMiddleWareUrl ?? "").Replace("'", "''")));
                }
                sqls.Add(string.Format("INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_AllowRepeatReward','{0}','rechargePaymentGiveawaySetting.xml','1')", lqb.AllowRepeatReward ? 1 : 0));

                // The LIKE pattern requires at least one character after the name, so the
                // RechargeOpenLQB switch row itself is not deleted.
                insertSql.Append(";DELETE FROM t_option where name like 'RechargeOpenLQB_%'");
                // @countL has its own name because it shares a batch with the @count declared
                // earlier, and T-SQL rejects declaring the same variable twice in one batch. The
                // entries in sqls each run separately, which is why they can all reuse @count.
                insertSql.Append(";DECLARE @countL INT;SELECT @countL=COUNT(1) FROM t_option where name='RechargeOpenLQB';IF(@countL=0)INSERT INTO t_option (name,value,remark,isservervalue) values('RechargeOpenLQB','0','rechargePaymentGiveawaySetting.xml','true')");

                var productType = GlobalHelper._Global._MiddleWareArgs.Product.ProductType;
                switch (productType)
                {
                    case ProductType.天谕SaaS:
                    case ProductType.天谕SaaS远程:
                    case ProductType.掌上泰锢:
                    case ProductType.泰锢佳食云:
                    case ProductType.天谕SaaS测试版:
                        // For these product types, the earlier DELETE removed every
                        // RechargeOpenLQB_ row in this same transaction. Each check below
                        // therefore finds none and inserts its zero or empty default. The first
                        // check is the exception: it finds the switch row the batch already
                        // ensured.
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='RechargeOpenLQB';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('RechargeOpenLQB','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='RechargeOpenLQB_URL';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('RechargeOpenLQB_URL','','rechargePaymentGiveawaySetting.xml','false') end ");
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='RechargeOpenLQB_LessAmount';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('RechargeOpenLQB_LessAmount','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='RechargeOpenLQB_InitAmount';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('RechargeOpenLQB_InitAmount','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='RechargeOpenLQB_PayMode';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('RechargeOpenLQB_PayMode','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='RechargeOpenLQB_StartRewardAmount';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('RechargeOpenLQB_StartRewardAmount','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='RechargeOpenLQB_AllowRewardAmount';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('RechargeOpenLQB_AllowRewardAmount','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='RechargeOpenLQB_AllowRepeatReward';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('RechargeOpenLQB_AllowRepeatReward','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        break;
                    default:
                        // Each check adds a default row only if its name is missing. The inserts
                        // above already wrote every one of these names in this transaction, so
                        // when those inserts succeed these checks add nothing.
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='tyopen_lqb_isopen';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_isopen','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='tyopen_lqb_apiurl';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_apiurl','','rechargePaymentGiveawaySetting.xml','false') end ");
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='tyopen_lqb_LessAmount';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_LessAmount','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='tyopen_lqb_InitAmount';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_InitAmount','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='tyopen_lqb_PayMode';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_PayMode','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='tyopen_lqb_StartRewardAmount';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_StartRewardAmount','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='tyopen_lqb_AllowRewardAmount';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_AllowRewardAmount','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='tyopen_lqb_AllowRepeatReward';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_AllowRepeatReward','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        // Inside the default branch the product type is checked again, so only
                        // ProductType.泰锢标准版 also gets the MaxPayAmount check.
                        if (GlobalHelper._Global._MiddleWareArgs.Product.ProductType == ProductType.泰锢标准版)
                        {
                            sqls.Add("declare @count int; select @count=count(*)  from t_option where  name='tyopen_lqb_MaxPayAmount';if @count=0 begin INSERT INTO t_option (name,value,remark,isservervalue) values('tyopen_lqb_MaxPayAmount','0','rechargePaymentGiveawaySetting.xml','false') end ");
                        }
                        break;
                }
                // The batch must run before the list. It clears the tyopen_lqb_ rows that the list
                // then reinserts; in the other order, its DELETE would remove them again.
                trans = dbO.GetTransaction();
                conn = trans.Connection;
                dbO.ExecuteNonQuery(trans, insertSql.ToString());
                foreach (var sql in sqls)
                {
                    dbO.ExecuteNonQuery(trans, sql);
                }
                // message is set before Commit; if Commit throws, the catch overwrites it with the
                // logged error.
                message = "保存成功";
                trans.Commit();
                // Branch registration runs only after the local commit, and gets an empty list so it
                // runs only its own two updates, not the inserts committed above. If it fails this
                // method returns false while the saved settings stay committed, and message holds
                // the branch error instead of the success text.
                if (lqb.IsOpenBranch && !BranchOpenLQB(new List<string>(), lqb.BranchMiddleWareUrl, ref message))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                try { if (trans != null) trans.Rollback(); }
                catch { }
                message = Business.GlobalHelper.WriterErrorLogToDataBase("LQBHelper", "话费支付设置保存失败" + ex.ToString());
                return false;
            }
            finally
            {
                Business.GlobalHelper.DestroyTrans(conn, trans);
            }
        }
    }
}
