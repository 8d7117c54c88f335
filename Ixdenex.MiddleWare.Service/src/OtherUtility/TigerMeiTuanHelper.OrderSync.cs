/*
 * Pulls orders for one store one at a time, keyed by a yyyyMMdd day number and a per-day sequence,
 * and writes each one into the local database as a big-buy sheet. It also replays refund sheets
 * for orders handled in the last two days. SyncOrder moves the cursor: it fetches a raw response
 * through GetOrderNo, skips orders that already have a sheet, and hands the order id to
 * GetOrderDetails. It then inserts through ItemInOutHelper.InsertCoBigBuySheet and stores the
 * day|sequence position through WMS_mt_UpdateSyncSeq. SyncOrderRefund inserts whatever
 * GetOrderRefundDetails returns, and both methods report false on the first failure.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Threading;
using Tiger.Utility;
using System.Data.SqlClient;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;
using Dapper;
using System.Data;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public partial class TigerMeiTuanHelper
    {

        /// <summary>
        /// 获取订单详情并同步到店内并返回 是否成功执行
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="app_poi_code"></param>
        /// <param name="sync_order_time"></param>
        /// <param name="com_no"></param>
        /// <returns></returns>
        private static bool SyncOrder(object branch_no, object app_poi_code, int sync_order_time, int com_no)
        {
            // Every stop path sets this false and then uses continue, which in a do-while jumps to
            // the condition and leaves the loop without the 200 ms pause.
            Boolean is_exit = true;
            // Only failures, or reaching today with no new orders, clear this, so a stop requested
            // by GetOrderDetails (state 1) still returns true.
            Boolean sync_result = true;

            String get_order_json;//请求返回的订单资料
            Dictionary<String, object> dic = null;//有订单资料dic
            Dictionary<String, object> order_dic = null;//订单资料dic里面的订单明细dic
            String sync_msg;//同步信息
            int order_state;//订单处理状态 1停止同步 2跳过 3下一天

            //订单日期处理
            String curr_time;
            DateTime dto_curr_time;
            DateTime dto_next_time;

            try
            {

                do
                {
                    // Each pass asks for the order at position com_no within day sync_order_time,
                    // starting from the cursor the caller passes in.
                    get_order_json = GetOrderNo(branch_no, app_poi_code, sync_order_time, com_no);

                    if (get_order_json.Contains("没有新订单"))
                    {
                        // The day number is compared with today's yyyyMMdd as integers. Once the
                        // cursor reaches today the run ends and reports false; an earlier day
                        // moves to the next day at sequence 1, and AddDays carries month and year
                        // ends.
                        if (sync_order_time >= Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")))
                        {
                            sync_result = false;
                            is_exit = false;
                        }
                        else
                        {
                            sync_order_time = Convert.ToInt32(DateTime.ParseExact(sync_order_time.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture).AddDays(1).ToString("yyyyMMdd"));
                            com_no = 1;
                        }
                        continue;
                    }

                    dic = Ixdenex.Global.JsonTools.JavaJsonToObject<Dictionary<String, Object>>(get_order_json);

                    // A response with no usable data, or with an error key, is logged with the
                    // cursor and stops the run as a failure, so the same position is requested on
                    // the next call.
                    if (dic == null || dic.Keys.Count == 0 || !dic.ContainsKey("data") || dic["data"] == null || dic.ContainsKey("error"))
                    {
                        Ixdenex.Global.TxtLogger.Instance.WriteLog("midlog_mt", "WmsMtHaddleOtherErr" + branch_no + "_" + app_poi_code, sync_order_time + "|" + com_no + "|" + get_order_json);
                        sync_result = false;
                        is_exit = false;
                        continue;
                    }

                    // The data value is itself JSON text, so it is parsed a second time to reach
                    // the order fields.
                    order_dic = Ixdenex.Global.JsonTools.JavaJsonToObject<Dictionary<String, Object>>(dic["data"].ToString());

                    if (!order_dic.ContainsKey("ctP_id") || order_dic["ctP_id"] == null)
                    {
                        Ixdenex.Global.TxtLogger.Instance.WriteLog("midlog_mt", "WmsMtHaddleNoOrder" + branch_no + "_" + app_poi_code, sync_order_time + "|" + com_no);
                        sync_result = false;
                        is_exit = false;
                        continue;
                    }

                    // A non-null scalar means this order already has a sheet. The sequence
                    // advances without inserting anything or updating the stored cursor.
                    if (Global.SQLHelper.ExecuteScalar(GlobalHelper._Global.GetConnectionString(), "WMS_mt_PosisExistCoBigBuySheet", new SqlParameter("@ctP_id", order_dic["ctP_id"].ToString())) != null)
                    {
                        com_no++;
                        continue;
                    }

                    // GetOrderDetails reports its state through this ref value, so it is reset
                    // first to keep a previous pass's state from carrying over.
                    order_state = 0;
                    W82CoBigBuySheet master_sheet = GetOrderDetails(branch_no, app_poi_code, order_dic["ctP_id"].ToString(), ref order_state);

                    if (order_state == 1)
                    {
                        is_exit = false;
                        continue;
                    }

                    if (order_state == 2)
                    {
                        com_no++;
                        continue;
                    }

                    if (order_state == 3)
                    {
                        curr_time = sync_order_time.ToString();
                        // This parses the day by substrings, with the same next-day result as the
                        // ParseExact path above.
                        dto_curr_time = new DateTime(Convert.ToInt32(curr_time.Substring(0, 4)), Convert.ToInt32(curr_time.Substring(4, 2)), Convert.ToInt32(curr_time.Substring(6, 2)));
                        dto_next_time = dto_curr_time.AddDays(1);
                        sync_order_time = Convert.ToInt32(dto_next_time.ToString("yyyyMMdd"));
                        com_no = 1;
                        continue;
                    }

                    // An order with no detail lines is not inserted; it is logged under a refund
                    // marker with its order id and skipped.
                    if (master_sheet.SheetDetails != null && master_sheet.SheetDetails.Length > 0)
                    {
                        W82RetMsg sync = ItemInOutHelper.InsertCoBigBuySheet(master_sheet, true);
                        if (sync.State)
                        {
                            // The stored cursor is the position just inserted, so for day D and
                            // sequence 5 the value is "D|5".
                            Ixdenex.Global.SQLHelper.ExecuteNonQuery(GlobalHelper._Global.GetConnectionString(), "WMS_mt_UpdateSyncSeq", new SqlParameter("@branch_no", branch_no)
                                , new SqlParameter("@app_poi_code", app_poi_code)
                                , new SqlParameter("@sync_seq", sync_order_time + "|" + com_no));

                            com_no++;
                        }
                        else
                        {
                            // On an insert failure the sequence is not advanced, so this order is
                            // retried on the next call.
                            sync_msg = sync_order_time + "|" + com_no + "|" + sync.Msg;
                            Ixdenex.Global.TxtLogger.Instance.WriteLog("midlog_mt", "WmsMtSyncOrderErr" + branch_no + "_" + app_poi_code, sync_msg);

                            sync_result = false;
                            is_exit = false;
                            continue;
                        }
                    }
                    else
                    {
                        Ixdenex.Global.TxtLogger.Instance.WriteLog("midlog_mt", "WmsMtHaddleNull" + branch_no + "_" + app_poi_code, sync_order_time + "|" + com_no + "|退|" + order_dic["ctP_id"]);
                        com_no++;
                    }

                    // Only passes that inserted or logged an empty order reach this pause; the
                    // duplicate and state-2 skips jump past it.
                    Thread.Sleep(200);
                } while (is_exit);

            }
            catch (Exception ex)
            {
                // Any exception, including one rethrown from GetOrderNo, ends the run here and is
                // both logged and alarmed.
                Ixdenex.Global.TxtLogger.Instance.WriteLog("midlog_mt", "WmsMtSyncOrderErr" + branch_no + "_" + app_poi_code + ":" + "主动同步错误", ex.ToString());
                AlarmService.SendInfo("WmsMtSyncOrderErr" + branch_no + "_" + app_poi_code + ":" + "主动同步错误", ex.ToString());

                sync_result = false;
            }
            return sync_result;

        }


        /// <summary>
        /// 获取订单退款详情并同步到店内并返回 是否成功执行
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="app_poi_code"></param>
        /// <returns></returns>
        private static bool SyncOrderRefund(object branch_no, object app_poi_code)
        {

            bool sync_result;

            //2天内退款(电商失败)
            string sql = "select POS_id from WMS_mt_haddle where branch_no=@branch_no and date_time>=@date_time";
            try
            {

                //订单号处理
                IEnumerator iter = Global.SQLHelper.ExecuteDataset(GlobalHelper._Global.GetConnectionString(), sql, new SqlParameter("@branch_no", branch_no), new SqlParameter("@date_time", DateTime.Now.AddDays(-2).ToString("yyyyMMdd"))).Tables[0].Rows.GetEnumerator();

                while (iter.MoveNext())
                {
                    //获取系统生成的订单号
                    string pid = ((DataRow)iter.Current)["POS_id"].ToString();
                    W82RetMsg ret_msg;

                    // One order can yield several refund sheets, and they are inserted in the
                    // order returned.
                    foreach (W82CoBigBuySheet o in GetOrderRefundDetails(branch_no, app_poi_code, pid))
                    {
                        ret_msg = ItemInOutHelper.InsertCoBigBuySheet(o, true);

                        if (ret_msg.State)
                        {
                            //同步成功
                        }
                        else
                        {
                            // The first failed insert logs the order id, the sheet's other1 and
                            // the message, then returns at once, leaving later orders unprocessed.
                            Ixdenex.Global.TxtLogger.Instance.WriteLog("midlog_mt", "WmsMtSyncOrderErr" + branch_no + "_" + app_poi_code, pid + "|" + o.SheetMaster.other1 + "|" + ret_msg.Msg);
                            //同步失败
                            sync_result = false;
                            return sync_result;
                        }
                    }
                }

                // This is also reached when the query returns no rows, which counts as success.
                sync_result = true;


            }
            catch (Exception ex)
            {
                // Exceptions here are alarmed with the SQL text appended, but not written to the
                // text log.
                AlarmService.SendInfo("WmsMtSyncOrderErr" + branch_no + "_" + app_poi_code + ":" + "主动同步错误", ex.ToString() + "|" + sql);
                sync_result = false;
            }
            return sync_result;
        }



        /// <summary>
        /// 获取订单号并返回请求结果
        /// </summary>
        /// <returns></returns>
        private static string GetOrderNo(object branch_no, object app_poi_code, int sync_order_time, int com_no)
        {
            string param;
            try
            {
                // For example, store A, day D and sequence 3 give "app_poi_code=A&time=D&seq=3".
                param = "app_poi_code=" + app_poi_code.ToString() + "&time=" + sync_order_time + "&seq=" + com_no;

                // The login name comes from the global middleware arguments, which must be a
                // MiddleWareLogin for this cast to succeed.
                return trademarkController.RequestContext(param, ((MiddleWareLogin)GlobalHelper._Global._MiddleWareArgs).loginName, 180000);
            }
            catch (Exception ex)
            {
                AlarmService.SendInfo("WmsMtSyncOrderErr" + branch_no + "_" + app_poi_code + ":" + "获取订单号", ex.ToString());
                // The exception is rethrown after the alarm, so SyncOrder's catch logs it and
                // raises a second alarm.
                throw ex;
            }
        }
    }
}
