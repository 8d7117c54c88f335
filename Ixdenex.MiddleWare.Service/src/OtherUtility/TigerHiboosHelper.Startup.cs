/*
 * Runs an endless polling loop that first waits until UpdateDb succeeds, then either keeps a
 * database listener running or walks a step machine of config load, item sync, per-branch price
 * sync and per-branch inventory and cost sync, and then cycles back. Progress is kept in the
 * shared static fields cache, CurrentStep and dbUpdatedFlag, so each pass of the loop resumes at
 * whatever step the last pass left. GetOrder serves one order, reading its stored JSON from a
 * local table or fetching it from the headquarters service, then maps it to item rows.
 * RunOrderSyncTask is the background thread body started from the config step.
 */
using Dapper;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;
using Newtonsoft.Json;
using Ixdenex.TOBPService.Client.Abstracts;
using System.Linq.Expressions;
using System.Threading;
using System.Management;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    static public partial class TigerHiboosHelper
    {
        /// <summary>
        /// Blocks the calling thread; the only exits are the two returns in the GetConfig step,
        /// when sync is disabled or there is nothing to sync.
        /// </summary>
        static public void Start()
        {
            while (true)
            {
                // Exceptions from UpdateDb are swallowed, so a throw counts the same as a false
                // result and the attempt is repeated.
                while (!dbUpdatedFlag)
                {
                    try
                    {
                        dbUpdatedFlag = UpdateDb();
                    }
                    catch { }
                    if (!dbUpdatedFlag)
                    {
                        // Waits QueryInterval minutes between attempts, e.g. QueryInterval 5 gives
                        // 5 * 1000 * 60 = 300000 ms.
                        System.Threading.Thread.Sleep(cache.Config.QueryInterval * 1000 * 60);
                    }
                }
                // Sleeps 1200000 ms (20 minutes) once, then carries on with the rest of the pass
                // without rechecking InitFinished.
                if (cache != null && cache.InitFinished == false)
                {
                    //没有完成初始化，继续等待
                    System.Threading.Thread.Sleep(1200000);
                }
                if (cache != null)
                {
                    // While HIBOOS_LISTEN is set, the pass only makes sure the listener is running
                    // and rechecks every 10 seconds; the step machine below is skipped entirely.
                    if (GetConfigFlag("HIBOOS_LISTEN"))
                    {
                        if (!cache.Config.Listening)
                        {
                            //监听数据库操作
                            ListenDbUpdate(cache.Config, true);
                            slog.WriteLog_Trace("HIBOOS", "RESET", "RESTART LISTEN");
                        }
                        System.Threading.Thread.Sleep(10000);
                        continue;
                    }
                    // The flag has been cleared while a listener is still active, so it is stopped
                    // and polling resumes in the same pass.
                    if (cache.Config.Listening)
                    {
                        slog.WriteLog_Trace("HIBOOS", "NOT CACHE FLAG", "STOP LISTEN");
                        ListenDbUpdate(cache.Config, false);
                    }
                }
                // ok decides whether to wait QueryInterval minutes at the end of the pass; steps
                // that finish cleanly set it false so the next step runs at once, while failures
                // leave it true and retry the same step after the wait.
                bool ok = true;
                try
                {
                    switch (CurrentStep)
                    {
                        case Step.GetConfig:
                            // A failed load keeps CurrentStep at GetConfig, so it is retried after
                            // the interval.
                            if (!LoadConfig())
                            {
                                break;
                            }
                            slog.WriteLog_Trace("HIBOOS", "GET CONFIG END", "OK");
                            if (!cache.Config.Enabled)
                            {
                                return;
                            }
                            // Without item sync and without branches there is no work, and the
                            // loop ends for good.
                            if (!cache.SyncItem && cache.Config.BranchNos.Length == 0)
                            {
                                return;
                            }
                            CurrentStep = cache.SyncItem ? Step.SyncItem : Step.SyncPrice;
                            // The order sync thread is started on each successful pass through
                            // GetConfig; as a background thread it does not keep the process
                            // alive.
                            if (cache.Config.BranchNos != null && cache.Config.BranchNos.Length != 0)
                            {
                                Thread orderThread = new Thread(new ThreadStart(RunOrderSyncTask));
                                orderThread.IsBackground = true;
                                orderThread.Start();
                            }
                            ok = false;
                            break;
                        case Step.SyncItem:
                            // The resync flag forces a full item sync even when a previous sync
                            // time exists.
                            bool resync = GetConfigFlag("HIBOOS_RESYNC_ITEM");
                            if (!resync && cache.Config.PrevSyncTime_Items.HasValue)
                            {
                                slog.WriteLog_Trace("HIBOOS", "SYNC ITEM", string.Format("INCREMENTAL FROM {0}", cache.Config.PrevSyncTime_Items));
                                if (!ItemIncrementalUpdate(cache.Config.PrevSyncTime_Items))
                                {
                                    break;
                                }
                                slog.WriteLog_Trace("HIBOOS", "SYNC ITEM", "INCREMENTAL END");
                            }
                            else
                            {
                                slog.WriteLog_Trace("HIBOOS", "SYNC ITEM", "FULL" + (resync ? " RESYNC" : ""));
                                // Passing null asks ItemIncrementalUpdate for a full sync instead
                                // of changes since a time.
                                if (!ItemIncrementalUpdate(null))
                                {
                                    break;
                                }
                                if (resync)
                                {
                                    // Clearing the flag makes the next item pass incremental
                                    // again.
                                    GlobalHelper._Global.SetSysOptionValue(AppendPrefix("HIBOOS_RESYNC_ITEM"), "0");
                                }
                                GlobalHelper._Global.SetSysOptionValue(AppendPrefix("HIBOOS_ITEM_SYNC_TIME"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                                slog.WriteLog_Trace("HIBOOS", "SYNC ITEM", "FULL END");
                            }
                            // With no branches, ok stays true and CurrentStep stays SyncItem, so
                            // item sync repeats every interval.
                            if (cache.Config.BranchNos.Length == 0)
                            {
                                break;
                            }
                            CurrentStep = Step.SyncPrice;
                            ok = false;
                            break;
                        case Step.SyncPrice:
                            // b is both the resync request passed to PriceUpdate and the only
                            // thing the log's SUCCESS or ERROR text reflects.
                            bool b = GetConfigFlag("HIBOOS_RESYNC_PRICE");
                            slog.WriteLog_Trace("HIBOOS", "SKIP PRICE", b ? "SUCCESS" : "ERROR");
                            int noChange = 0;
                            string[] branchNos = cache.Config.BranchNos;
                            for (int i = 0; i < branchNos.Length; i++)
                            {
                                string branchNo = branchNos[i];
                                // A false result from PriceUpdate is counted as no change for that
                                // branch.
                                if (!PriceUpdate(branchNo, b))
                                {
                                    noChange++;
                                    continue;
                                }
                                slog.WriteLog_Trace("HIBOOS", string.Format("PRICE {0}", branchNo), "SYNCED");
                            }
                            // Only when every branch reported no change is the step skipped with a
                            // wait, e.g. 3 branches all false gives noChange 3, equal to Length 3.
                            if (noChange == cache.Config.BranchNos.Length)
                            {
                                CurrentStep = cache.SyncItem ? Step.SyncItem : Step.SyncInventoryAndCost;
                                break;
                            }
                            // The resync flag is cleared and the time recorded only if a resync
                            // was asked for and at least one branch changed.
                            if (b)
                            {
                                GlobalHelper._Global.SetSysOptionValue(AppendPrefix("HIBOOS_PRICE_SYNC_TIME"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                                GlobalHelper._Global.SetSysOptionValue(AppendPrefix("HIBOOS_RESYNC_PRICE"), "0");
                            }
                            CurrentStep = Step.SyncInventoryAndCost;
                            ok = false;
                            break;
                        case Step.SyncInventoryAndCost:
                            bool f = GetConfigFlag("HIBOOS_RESYNC_INVENTORY");
                            slog.WriteLog_Trace("HIBOOS", "SKIP INVENTORY", f ? "SUCCESS" : "ERROR");
                            int unchanged = 0;
                            string[] bnos = cache.Config.BranchNos;
                            for (int i = 0; i < bnos.Length; i++)
                            {
                                string no = bnos[i];
                                if (!syncInventoryAndCost(no, f))
                                {
                                    unchanged++;
                                }
                                else
                                {
                                    slog.WriteLog_Trace("HIBOOS", string.Format("INVENTORY {0}", no), f ? "RESYNC" : "SYNC");
                                }
                                // The trigger is written for every branch, whether or not its sync
                                // reported a change.
                                if (cache.Config.UseBranchTrigger)
                                {
                                    WriteBranchTrigger(no);
                                }
                            }
                            // E.g. 2 branches with 1 unchanged gives 1 != 2, so with a requested
                            // resync the time is recorded and the flag cleared.
                            if (unchanged != cache.Config.BranchNos.Length && f)
                            {
                                GlobalHelper._Global.SetSysOptionValue(AppendPrefix("HIBOOS_INVENTORY_SYNC_TIME"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                                GlobalHelper._Global.SetSysOptionValue(AppendPrefix("HIBOOS_RESYNC_INVENTORY"), "0");
                            }
                            // ok is left true here, so a full cycle always ends with one
                            // QueryInterval wait.
                            CurrentStep = cache.SyncItem ? Step.SyncItem : Step.SyncPrice;
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // An exception leaves ok true, so the loop waits and retries from the current
                    // CurrentStep.
                    slog.WriteLog_Error("HIBOOS", ex);
                }
                if (ok)
                {
                    System.Threading.Thread.Sleep(cache.Config.QueryInterval * 1000 * 60);
                }
            }
        }

        /// <summary>
        /// 查询订货信息
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="transaction_id"></param>
        /// <returns></returns>
        static public object GetOrder(string branch_no, string transaction_id)
        {
            // Returns an anonymous object with Result and Message, plus data on success; order
            // JSON is looked up in the SetUP_Value column keyed by branch and transaction.
            hiboosOrder d = null;
            AjaxResult<string> f = default(AjaxResult<string>);
            object result = null;
            string sql = @"select r.SetUP_Value from lf_study_interlockingConfigure r where r.branch_no=@branch_no and r.transaction_id=@transaction_id";
            try
            {
                using (var conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    OrderItemMapper hc = new OrderItemMapper();
                    GlobalHelper.OpenDatabase(conn);
                    string value = conn.Query<string>(sql, new { branch_no, transaction_id }).FirstOrDefault();
                    // An empty or missing stored value means the order has to be fetched from the
                    // headquarters service.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        string serialNo = CheckRegister._MainSerialNo;
                        // Placeholders: {0} transaction id, {1} serial number, {2} branch number,
                        // {3} region code, {4} "1" or "0" from UseABCFlag, {5} end date.
                        string strPara = string.Format(@"<para>
					<DataSyncTransactionNo Deliver='{1}'>IF-TO-POS-ZZ016</DataSyncTransactionNo>
					<Body>
						<TO_POS>
							<TORA_NO>{2}</TORA_NO>
							<SYORI_KBN><![CDATA[ORDER]]></SYORI_KBN>
							<ABC_KBN>{4}</ABC_KBN>
                            <O_NO>{0}</O_NO>
						</TO_POS>
						<KUB_CODE>{3}</KUB_CODE>
						<END_DATE>{5}</END_DATE>
					</Body>
				</para>", transaction_id, serialNo, branch_no, cache.Config.Region_Code, cache.Config.UseABCFlag ? "1" : "0", cache.Config.End_Date);
                        try
                        {
                            // The reply is expected to be JSON of AjaxResult<string> whose Data
                            // holds the order itself as a JSON string.
                            string res = CallHqService("DataSyncService", strPara, GetHqServiceUrl(), Convert.ToString(GlobalHelper._Global._MiddleWareArgs), "GetMACStoreOrder");
                            if (string.IsNullOrWhiteSpace(res))
                            {
                                slog.WriteLog_Trace("HIBOOS", "GET ORDER", "NO RESPONSE " + strPara);
                                return new { Result = false, Message = "获取HIBOOS订货单无回复" };
                            }
                            f = JsonConvert.DeserializeObject<AjaxResult<string>>(res);
                            if (f.Succed == false)
                            {
                                return new { Result = false, Message = "获取HIBOOS订货单回复：" + f.Message };
                            }
                            value = f.Data;
                            if (string.IsNullOrWhiteSpace(value))
                            {
                                return new { Result = false, Message = "HIBOOS订单不存在，订单号：" + transaction_id };
                            }
                            d = JsonConvert.DeserializeObject<hiboosOrder>(value);
                            if (d == null)
                            {
                                return new { Result = false, Message = "HIBOOS订单内容无效，订单号：" + transaction_id + "。" };
                            }
                            // The parsed order and its raw JSON are handed to BulkInsertOrder on
                            // the same open connection before the order is mapped.
                            BulkInsertOrder(conn, d, value, false);
                        }
                        catch (Exception ex)
                        {
                            slog.WriteLog_Error("HIBOOS", ex);
                            return new { Result = false, Message = "订单转换IS-POS格式错误：" + Log.ConvertExceptionToPrompt(ex) };
                        }
                    }
                    else
                    {
                        d = JsonConvert.DeserializeObject<hiboosOrder>(value);
                    }
                    // Orders from either branch above go through the same conversion; its ErrorMsg
                    // becomes the returned Message on failure.
                    var outRs = ShowOrderToIspos(conn, d);
                    if (outRs.Succed == false)
                    {
                        return new { Result = false, Message = outRs.ErrorMsg };
                    }
                    // The item dictionary must be set on the mapper before ToOrderItem runs over
                    // each sheet detail.
                    hc.dic = outRs.ItemDic;
                    var bd = outRs.Sheet.SheetDetails.Select(hc.ToOrderItem).ToArray();
                    result = new { Result = true, Message = "获取HIBOOS订商品货单成功", data = bd };
                }
            }
            catch (Exception ex)
            {
                // Catches failures from opening the connection, the query and the conversion,
                // which the inner catch does not cover.
                slog.WriteLog_Error("HIBOOS", ex);
                result = new { Result = false, Message = Log.ConvertExceptionToPrompt(ex) };
            }
            return result;
        }

        /// <summary>
        /// Retries Order_S_OrderHelper.Start every 10 seconds after each exception and ends the
        /// thread once Start returns without throwing.
        /// </summary>
        private static void RunOrderSyncTask()
        {
            while (true)
            {
                try
                {
                    Order_S_OrderHelper.Start();
                }
                catch (Exception ex)
                {
                    slog.WriteLog_Error("ORDER SYNC", ex);
                    System.Threading.Thread.Sleep(10000);
                    continue;
                }
                break;
            }

        }
    }
}
