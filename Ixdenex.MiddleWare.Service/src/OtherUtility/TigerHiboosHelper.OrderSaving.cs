/*
 * Polls the order service for newer orders on each configured channel and stores them in the local
 * database. ProcessOrders runs forever. For each channel it collects the ids of orders already
 * recorded locally and sends them as an exclusion list, together with the last save time and
 * paging settings. It retries the request until it returns, then passes the decoded order JSON
 * strings to SaveOrders. SaveOrders inserts each order through InsertOrder or InsertHiboosOrder,
 * chosen by OrderAutoWriteOff, and adds every successfully inserted id back to the per-channel
 * list it shares with ProcessOrders. The remaining helpers mark or insert HiboosOrders rows and
 * map channel codes to payment names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Dapper;
using Ixdenex.MiddleWare.Business.LogService;
using Tiger.NewHandler;
using Ixdenex.TOBPService.Client;
using Ixdenex.TOBPService.Client.Abstracts;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public static partial class TigerHiboosHelper
    {
        private static void ProcessOrders()
        {
            // Read once before the loop, so every request in this thread's lifetime carries this
            // value.
            var registerNo = BLL.CheckRegister._MainSerialNo;
            // Per-channel id lists that persist across rounds; SaveOrders appends to the same list
            // objects stored here.
            var savedOrders = new Dictionary<string, List<string>>();
            // Each id joins three columns with '-'. Only rows flagged NEO with a positive 券数 for
            // the current channel are picked, and their ids join the exclusion list before the server
            // is asked for newer orders.
            var sql = ("select 交易时间||'-'||卖家备注2||'-'||卖家备注1 as TransactionId from 流水_电子 where TransactionIdFlag = 'NEO' AND 券数 > 0 and 备注1 = @Channel");
            while (true)
            {
                // When the check fails this waits 1,200,000 ms (20 minutes) and then carries on
                // with the round anyway; it does not skip it.
                if (!cache.IsRightPhone)
                {
                    System.Threading.Thread.Sleep(1200000);
                }
                var failed = false;
                // If the config is disabled the body never runs, failed stays false, and the
                // thread waits 10 seconds before checking again.
                while (!cache.Config.Disabled)
                {
                    var subkeyNos = cache.Config.SubKeyNos;
                    for (var subkeyIndex = 0; subkeyIndex < subkeyNos.Length; subkeyIndex++)
                    {
                        var channel = subkeyNos[subkeyIndex];
                        // Creates and registers an empty list the first time a channel is seen, so
                        // later rounds reuse it.
                        if (!savedOrders.TryGetValue(channel, out List<string> orders))
                        {
                            orders = new List<string>();
                            savedOrders[channel] = orders;
                        }
                        string[] orderTimes = null;
                        try
                        {
                            using (var cn = ((Tiger.Utility.DbAccess.DbExecutor)GlobalHelper._Global.GetDBHelper()).GetConnection())
                            {
                                orderTimes = cn.Query<string>(sql, new { Channel = channel }).ToArray();
                            }
                            if (orderTimes != null && orderTimes.Length > 0)
                            {
                                // Except also removes duplicates within the query result, so each
                                // id appears once in the list.
                                orders.AddRange(orderTimes.Except(orders).ToArray());
                            }
                        }
                        catch (Exception exx)
                        {
                            // On a database error the list keeps its previous contents, and the
                            // request still goes out with those.
                            WriteErrorLog("LoadSavedOrders", exx);
                        }
                        //获取服务器在数据库保存后的订单
                        var orderReqUrl = string.Format("registerNo={0}&channel={1}&newerThan={2}&paging={3}&pageSize={4}",
                            registerNo, channel, cache.Config.OrderLastSaveTime, cache.Config.Paging ? "1" : "0", cache.Config.PageSize);
                        if (orders != null && orders.Count > 0)
                        {
                            // For example, ids A and B produce "&excluded=A,B".
                            orderReqUrl = orderReqUrl + "&excluded=" + string.Join(",", orders.ToArray());
                        }
                        string jsonOrders;
                        // Retries without limit, pausing 5 seconds after each exception, so a
                        // channel's pass blocks until the request returns.
                        while (true)
                        {
                            try
                            {
                                jsonOrders = Ixdenex.TOBPService.Client.Helpers.HttpClientHelper.Request("Api/HiboosOrder/GetOrders", orderReqUrl, GlobalHelper.GetUrlByShopNo("TOBPServiceUrl"), GlobalHelper._Global._MiddleWareArgs.ServiceId, "GET");
                                break;
                            }
                            catch (Exception wex)
                            {
                                WriteErrorLog("GetOrdersFromTOBPServer", wex);
                                System.Threading.Thread.Sleep(5000);
                            }
                        }
                        if (string.IsNullOrEmpty(jsonOrders))
                        {
                            Ixdenex.MiddleWare.Business.LogService.Logger.WriteTOBPLog("Debug", "GetOrders from server.", "Empty response: " + orderReqUrl);
                            // The list is not cleared on this path, so its ids are sent again next
                            // round.
                            continue;
                        }
                        // From here the list holds only the ids SaveOrders inserts in this pass;
                        // the next round's database query refills it.
                        orders.Clear();
                        string[] orderJsonsArray;
                        try
                        {
                            var jsonObj = Newtonsoft.Json.JsonConvert.DeserializeObject<AjaxResult<string[]>>(jsonOrders);
                            // An unsuccessful reply ends the whole channel pass: remaining
                            // channels are skipped and the outer loop restarts without the
                            // 10-second wait.
                            if (!jsonObj.Succed)
                            {
                                cache.ConnectingToTOBPService(false);
                                Ixdenex.MiddleWare.Business.LogService.Logger.WriteTOBPLog("Debug", "GetOrdersFromTOBPServer", jsonObj.Message);
                                failed = true;
                                break;
                            }
                            cache.ConnectingToTOBPService(true);
                            orderJsonsArray = jsonObj.Data;
                        }
                        catch (Exception jsonEx)
                        {
                            //反序列化失败
                            WriteErrorLog("GetOrders", jsonEx);
                            // Deserialization failed; the list was already cleared above, and this
                            // channel is retried in the next round.
                            continue;
                        }
                        if (orderJsonsArray == null)
                        {
                            Ixdenex.MiddleWare.Business.LogService.Logger.WriteTOBPLog("Debug", "NoOrdersFromServer", "No orders returned.");
                            continue;
                        }
                        Ixdenex.MiddleWare.Business.LogService.Logger.WriteTOBPLog("Debug", "OrdersFromServer", string.Format("Orders received: {0}", orderJsonsArray.Length));
                        if (orderJsonsArray.Length == 0)
                        {
                            continue;
                        }
                        SaveOrders(orderJsonsArray, orders, false);
                    }
                    if (failed)
                    {
                        break;
                    }
                    // OrderQueryInterval is in minutes; for example, 5 gives 5 × 1000 × 60 =
                    // 300,000 ms between passes.
                    System.Threading.Thread.Sleep(cache.Config.OrderQueryInterval * 1000 * 60);
                }
                // After a failed reply there is no pause here, so the next pass begins at once,
                // after the phone check.
                if (!failed)
                {
                    System.Threading.Thread.Sleep(10000);
                }
            }
        }
        /// <summary>
        /// One connection serves every order in the batch. An order whose JSON cannot be parsed, or
        /// that parses to null, is skipped. Exceptions per order are logged without stopping the
        /// rest of the batch.
        /// </summary>
        private static void SaveOrders(object orderJsonsArray, List<string> savedOrders, bool fromDbFlag)
        {
            if (((Array)orderJsonsArray).Length != 0)
            {
                //处理订单
                using (var cn = ((Tiger.Utility.DbAccess.DbExecutor)GlobalHelper._Global.GetDBHelper()).GetConnection())
                {
                    foreach (string orderJson in (string[])orderJsonsArray)
                    {
                        hiboosOrder order;
                        try
                        {
                            order = Newtonsoft.Json.JsonConvert.DeserializeObject<hiboosOrder>(orderJson);
                        }
                        catch (Exception jsonEx)
                        {
                            WriteErrorLog("DeserializeOrder", jsonEx);
                            continue;
                        }
                        if (order == null)
                        {
                            continue;
                        }
                        try
                        {
                            // With OrderAutoWriteOff on, InsertOrder receives fromDbFlag;
                            // otherwise the raw row is stored with Saved false.
                            var inserted = cache.Config.OrderAutoWriteOff ? InsertOrder(cn, order, orderJson, fromDbFlag) : InsertHiboosOrder(cn, order, orderJson, false);
                            // This log line is written before the result is checked, so it also
                            // appears for orders whose insert returned false.
                            Logger.WriteTOBPLog("Debug", "DownloadOrderComplete", order.transactionId);
                            if (!inserted)
                            {
                                continue;
                            }
                            // Only inserted ids reach the caller's exclusion list; failed ones are
                            // requested again after the next database reload.
                            savedOrders.Add(order.transactionId);
                        }
                        catch (Exception subEx)
                        {
                            WriteErrorLog("SaveOrder", subEx);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets Saved to 1 on the row matching both the transaction id and the branch. Returns
        /// false after logging when the statement throws.
        /// </summary>
        private static bool UpdateHiboosOrderSaved(object cn, object transactionId, object branchNo)
        {
            var sql = ("update HiboosOrders set Saved = 1 where TransactionId = @TransactionId and BranchNo = @BranchNo");
            try
            {
                ((System.Data.IDbConnection)cn).Execute(sql, new { BranchNo = (string)branchNo, TransactionId = (string)transactionId });
                return true;
            }
            catch (Exception ex)
            {
                WriteErrorLog("UpdateHiboosOrderSaved", ex);
                return false;
            }
        }
        /// <summary>
        /// Stores the order's id, branch and write-off flag alongside the full JSON text. Any
        /// exception is logged and reported as false, so SaveOrders leaves that id out of its list.
        /// </summary>
        private static bool InsertHiboosOrder(object cn, object order, object json, bool savedFlag)
        {
            var sql = ("insert into HiboosOrders (TransactionId, BranchNo, WriteoffFlag, JsonData, Saved) " +
                 " values (@TransactionId, @BranchNo, @WriteoffFlag, @JsonData, @Saved)");
            try
            {
                ((System.Data.IDbConnection)cn).Execute(sql, new
                {
                    TransactionId = ((hiboosOrder)order).transactionId,
                    BranchNo = ((hiboosOrder)order).branchNo,
                    WriteoffFlag = ((hiboosOrder)order).writeoffFlag,
                    JsonData = (string)json,
                    Saved = savedFlag
                });
                return true;
            }
            catch (Exception ex)
            {
                WriteErrorLog("InsertHiboosOrder", ex);
                return false;
            }
        }
        /// <summary>
        /// The constant patterns match only string values, so null or non-string input falls
        /// through to "其他" like any unknown code.
        /// </summary>
        private static string GetHiboosSubPayway(object channel)
        {
            switch (channel)
            {
                case "WX":
                    return "微信";
                case "ALI":
                    return "支付宝";
                case "YS":
                    return "银瞳";
                case "FFY":
                    return "《房付易》";
                case "BD":
                    return "景点门票";
                default:
                    return "其他";
            }
        }
    }
}
