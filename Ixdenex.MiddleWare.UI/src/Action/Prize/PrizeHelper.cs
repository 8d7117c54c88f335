/*
 * Turns a prize pool on and off through a shared singleton helper. ClosePrize sets one key in
 * sysPrizeConfigure to 0 inside a transaction. SavePrizeSetting sets a fixed batch of switch rows
 * in sysPrizeConfigure and sysPrizeConfigureSingle, stores the given URL, and can call BranchOpen
 * to set a key to 1 in another database. GetDatabasePrizeInfo reads the addresses back from system
 * options. Each write method gets its executor from GlobalHelper._Global, opens its own
 * transaction, reports through a bool result and the ref message, and hands conn and tran to
 * DestroyTrans in finally.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.DbAccess;
using System.Collections.Generic;

namespace Ixdenex.MiddleWare.UI.Action.Prize
{
    class PrizeHelper
    {
        /// <summary>
        /// Held as Object and cast back in _prizeHelper. The shown code only ever stores a
        /// PrizeHelper here, so the as-cast returns that instance.
        /// </summary>
        private static Object _PrizeHelper = new PrizeHelper();
        private Object _Prize;

        /// <summary>
        /// Reload
        /// </summary>
        public static void Reload()
        {
            // Replaces the shared instance, but callers that kept the old reference go on using
            // it.
            _PrizeHelper = new PrizeHelper();
        }

        public static PrizeHelper _prizeHelper
        {
            get
            {
                return _PrizeHelper as PrizeHelper;
            }
        }

        /// <summary>
        /// 关闭奖池
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool ClosePrize(ref string message)
        {
            MSSqlDbExecutor db = null;
            IDbTransaction tran = null;
            IDbConnection conn = null;

            // This cast sits outside the try, so an executor of another type throws
            // InvalidCastException to the caller without setting message.
            db = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();

            try
            {

                StringBuilder sql = new StringBuilder();
                // Switches the batch to accp_manages_live, so the update runs there whatever the
                // connection's default database is.
                sql.Append("use accp_manages_live;");
                // The key list is concatenated in, so the filter reads "keystr in ('24')"; Format
                // has no placeholders here.
                sql.Append(string.Format("Update sysPrizeConfigure set value=0 where keystr in ('" + 24 + "')"));

                tran = db.GetTransaction();
                // conn is captured so the finally block can release it together with the
                // transaction.
                conn = tran.Connection;
                db.ExecuteNonQuery(tran, sql.ToString());
                tran.Commit();
                // This call runs only after the update commits and is not part of the transaction.
                GlobalHelper._Global.SetSysOptionValue("数据库奖池总开关", "关");

                message = "关闭成功";
                return true;
            }
            catch (Exception ex)
            {
                // Rollback failures are swallowed so that the original exception text still
                // reaches message.
                try
                {
                    if (tran != null)
                    {
                        tran.Rollback();
                    }
                }
                catch { }

                // Here message holds the raw exception text, while GetDatabasePrizeInfo and
                // SavePrizeSetting return the result of WriterErrorLogToDataBase.
                message = ex.ToString();
                return false;
            }
            finally
            {
                //销毁 conn/tran
                Business.GlobalHelper.DestroyTrans(conn, tran);
            }
        }


        /// <summary>
        /// 获取系统奖池信息
        /// </summary>
        /// <param name="url"></param>
        /// <param name="branch_url"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool GetDatabasePrizeInfo(ref string url, ref string branch_url, ref string message)
        {
            try
            {
                // Read first so it can stand in for an empty branch-open address.
                string flag_url = GlobalHelper._Global.GetSysOptionValue("BlackSys:Api", "");

                url = GlobalHelper._Global.GetSysOptionValue("BlackSys:AddPrizeBranchOpen", "").Replace("?step_number_next=200", "").Replace("8080", "");
                if (string.IsNullOrEmpty(url))
                {
                    url = flag_url;
                }

                branch_url = GlobalHelper._Global.GetSysOptionValue("BlackSys:Api", "").Replace("Sys_HttpServer/api/Home/AddPrizeBlackList", "");
                return true;
            }
            catch (Exception ex)
            {
                message = Business.GlobalHelper.WriterErrorLogToDataBase("PrizeHelper", "异常：" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 保存数据库奖池设置
        /// </summary>
        /// <param name="url"></param>
        /// <param name="branch_open"></param>
        /// <param name="branch_url"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool SavePrizeSetting(string url, bool branch_open, string branch_url, ref string message)
        {
            MSSqlDbExecutor db = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction tran = null;
            IDbConnection conn = null;

            try
            {
                StringBuilder sql = new StringBuilder();
                // All statements form one batch. The first twelve set value=1 for three
                // sysPrizeConfigure keys and one sysPrizeConfigureSingle key, and set value=0 for
                // eight sysPrizeConfigureSingle keys.
                sql.Append("Update sysPrizeConfigure set value=1 where keystr='BASE.PRIZE_RAND_OPEN';");
                sql.Append("Update sysPrizeConfigure set value=1 where keystr='BASE.PRIZE_STATE';");
                sql.Append("Update sysPrizeConfigure set value=1 where keystr='BASE.PRIZE_SWITCH';");
                sql.Append("Update sysPrizeConfigureSingle set value=1 where keystr='PRIZE.ENABLELEVELONECLEAR1';");
                sql.Append("Update sysPrizeConfigureSingle set value=0 where keystr='即算开关';");
                sql.Append("Update sysPrizeConfigureSingle set value=0 where keystr='a-固定概率开关';");
                sql.Append("Update sysPrizeConfigureSingle set value=0 where keystr='b-固定概率开关';");
                sql.Append("Update sysPrizeConfigureSingle set value=0 where keystr='c-固定概率开关';");
                sql.Append("Update sysPrizeConfigureSingle set value=0 where keystr='d-固定概率开关';");
                sql.Append("Update sysPrizeConfigureSingle set value=0 where keystr='双柱开关';");
                sql.Append("Update sysPrizeConfigureSingle set value=0 where keystr='宝藏开关';");
                sql.Append("Update sysPrizeConfigureSingle set value=0 where keystr='送灯开关';");
                sql.Append("Update sysPrizeConfigure set value=@url where keystr='黑名单管理地址';");

                // The URL is bound as @url rather than spliced into the text, and a null url is
                // stored as DBNull.
                IDbDataParameter[] parameters = new IDbDataParameter[] { new SqlParameter("@url", (object)url ?? DBNull.Value) };

                // This option is written before the transaction is opened and is not part of it.
                GlobalHelper._Global.SetSysOptionValue("数据库奖池总开关", "开");

                tran = db.GetTransaction();
                conn = tran.Connection;
                ((MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteNonQuery(tran, sql.ToString(), parameters);
                if (branch_open) //分线打开
                {
                    // BranchOpen opens and commits its own transaction while this one is still
                    // open. If it returns false, its message is passed up and this method returns
                    // before Commit.
                    if (!BranchOpen(ref message))
                    {
                        return false;
                    }
                    // The branch address is kept where GetDatabasePrizeInfo reads it back.
                    GlobalHelper._Global.SetSysOptionValue("BlackSys:Api", branch_url);
                }

                message = "保存成功";
                // Commit comes after the branch step, so an exception from the option write above
                // still reaches the catch and rolls the batch back.
                tran.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tran != null)
                {
                    try
                    {
                        tran.Rollback();
                    }
                    catch { }
                }

                message = Business.GlobalHelper.WriterErrorLogToDataBase("PrizeHelper", "异常：" + ex.ToString());
                return false;
            }
            finally
            {
                //销毁 conn/tran
                Business.GlobalHelper.DestroyTrans(conn, tran);
            }
        }

        public bool BranchOpen(ref string message)
        {
            MSSqlDbExecutor db = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction tran = null;
            IDbConnection conn = null;

            try
            {
                List<string> detail = new List<string>();
                // One database name is listed. Each entry names a database whose
                // dbo.sysPrizeConfigure is updated, and any ".dbo" in the name is removed before
                // formatting.
                detail.Add(string.Format("edu_manage_server"));

                tran = db.GetTransaction();
                conn = tran.Connection;

                foreach (string conn_ in detail)
                {
                    // For edu_manage_server this gives "UPDATE
                    // edu_manage_server.dbo.sysPrizeConfigure SET value = 1 where keystr in
                    // ('24')". That is the same keystr ClosePrize sets to 0, but in another
                    // database.
                    db.ExecuteNonQuery(tran, string.Format("UPDATE {0}.dbo.sysPrizeConfigure SET value = 1 where keystr in ('" + 24 + "')", conn_.Replace(".dbo", "")));
                }

                tran.Commit();
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    if (tran != null)
                    {
                        tran.Rollback();
                    }
                }
                catch { }

                // Unlike SavePrizeSetting, no log entry is written; the caller receives the
                // prefixed exception text.
                message = "异常：" + ex.ToString();
                return false;
            }
            finally
            {
                //销毁 conn/tran
                Business.GlobalHelper.DestroyTrans(conn, tran);
            }
        }
    }
}
