/*
 * Declares the private data shapes used when syncing stock, prices and items with MeiTuan, plus a
 * task object that drives the sync loops. MeiTuanSyncTask is set up through its public flag fields
 * and interval, and then one of its two endless loops is run, each blocking its thread for good.
 * Main does a pass every meituan_sync_time minutes, calling the outer helper's stock, price, order
 * and refund routines with false as the second argument. Call does a full pass once a day shortly
 * after 01:00, passing true, and a stored sync date lets it skip a day already completed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Newtonsoft.Json;
using ICSharpCode.SharpZipLib.Zip;
using System.Web;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public partial class TigerMeiTuanHelper
    {
        /// <summary>
        /// 记录同步库存的标识
        /// </summary>
        private struct StockSyncPoint
        {
            public int InoutflowNo { get; set; }
            public int SaleflowNo { get; set; }
        }

        private class SyncPoint
        {
            public DateTime? PrevItemFullSyncTime { get; set; }
        }

        private class stock_info
        {
            /// <summary>
            /// 商品的美团spu编码
            /// </summary>
            public string app_spu_code { get; set; }
            public string app_food_code { get; set; }
            public string sku_code { get; set; }
            /// <summary>
            /// 多规格时对应的规格库存
            /// </summary>
            public List<object> skus { get; set; }
        }

        /// <summary>
        /// 门店AckStockBulkNoDetail 方法推送库存数据返回结果 
        /// </summary>
        private struct StockCheckReturn
        {
            public int? saleflow_com_no { get; set; }
            public int? inout_sheet_no { get; set; }
        }

        /// <summary>
        /// 记录同步价格的结果
        /// </summary>
        private struct SyncPriceResult
        {
            public int SendTimes { get; set; }
            public int ErrorTimes { get; set; }
        }

        /// <summary>
        /// 传输库存时，sku的数据结构
        /// </summary>
        private class SkuStockInfo
        {
            /// <summary>
            /// 美团的item编码
            /// </summary>
            public string terrace_item_no { get; set; }
            public string frontend_product_code { get; set; }
            public string frontend_routing_code { get; set; }
            public decimal ORG_QTYONHAND1 { get; set; }
            /// <summary>
            /// 美团的sku编码
            /// </summary>
            public string terrace_sku { get; set; }
            /// <summary>
            /// 配方方式
            /// </summary>
            public string sale_type { get; set; }
            public string item_no { get; set; }
            public decimal qty { get; set; }
        }

        private sealed partial class MeiTuanSyncTask
        {
            public bool meituan_sync_stock;//同步美团库存
            public bool meituan_sync_price;//同步美团价格
            public bool meituan_sync_order;//同步美团订单
            public bool meituan_sync_refund_order;//同步美团售后
            public DateTime meituan_sync_refund_order_time;
            /// <summary>
            /// Interval in minutes, which Main uses both as the pause between passes and as the
            /// look-ahead window for the refund check.
            /// </summary>
            public int meituan_sync_time;

            /// <summary>
            /// Each pass calls the enabled routines in the order stock, price, order, refund, then
            /// sleeps one interval, so the time a pass takes adds to the gap between passes.
            /// </summary>
            internal void Main()
            {
                DateTime tlaetime;
                while (true)
                {
                    // Captured before the calls, so the refund window below starts when this pass
                    // began.
                    tlaetime = DateTime.Now;
                    if (meituan_sync_stock)
                    {
                        TigerMeiTuanHelper.UploadStock("", false);
                    }
                    if (meituan_sync_price)
                    {
                        TigerMeiTuanHelper.UploadPrice("", false);
                    }
                    if (meituan_sync_order)
                    {
                        TigerMeiTuanHelper.DownloadOrder("", false);
                    }
                    // Refunds download only when the configured refund time lies after this pass
                    // began and before now plus one interval. Example: with an interval of 10, a
                    // refund time of 14:05 and a pass starting at 14:00, 14:05 > 14:00 and 14:05 <
                    // about 14:10, so it runs. Once passes start later than that time, the check
                    // stays false until the field changes.
                    if (meituan_sync_refund_order
                        && meituan_sync_refund_order_time > tlaetime
                        && meituan_sync_refund_order_time < DateTime.Now.AddMinutes(meituan_sync_time))
                    {
                        TigerMeiTuanHelper.DownloadRefundOrder("", false);
                    }
                    // A meituan_sync_time of 0 removes the pause, and a negative value makes Sleep
                    // throw.
                    System.Threading.Thread.Sleep(TimeSpan.FromMinutes(meituan_sync_time));
                }
            }

            internal void Call()
            {
                DateTime tlaetime;
                while (true)
                {
                    // Random.Next(1, 25) excludes 25, so each wake-up is followed by a delay of 1
                    // to 24 minutes before work starts.
                    System.Threading.Thread.Sleep(TimeSpan.FromMinutes(new Random().Next(1, 25)));
                    tlaetime = DateTime.Now.AddDays(-1);
                    // The option holds the date of the last successful item sync. Yesterday's date
                    // is the default, so a missing option counts as not yet done today.
                    string lastSyncDate = Ixdenex.MiddleWare.Business.GlobalHelper._Global.GetSysOptionValue("sync_mt_site_time", tlaetime.ToString("yyyy-MM-dd"));
                    tlaetime = DateTime.Now;
                    if (lastSyncDate != tlaetime.ToString("yyyy-MM-dd"))
                    {
                        tlaetime = DateTime.Now;
                        if (tlaetime.DayOfWeek == DayOfWeek.Thursday)
                        {
                            // On Thursdays a sync_mt_batch row is added to GNR_INC_REC before the
                            // item fetch.
                            Ixdenex.MiddleWare.Business.GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("INSERT INTO [GLOBAL].GNR_INC_REC ( inc_name, BEGIN_NO, END_NO, EXPLANATION, CODE_NO )  VALUES ( 'sync_mt_batch', NULL, NULL, '记录同步美团菜品库位数据批次', NULL )", new IDbDataParameter[0]);
                        }
                        // Only a result of "1" records today as done; otherwise the stored date
                        // stays old and the next wake-up tries again. The full stock and price
                        // uploads below run either way.
                        if (TigerMeiTuanHelper.GetItem("", true).Equals("1"))
                        {
                            tlaetime = DateTime.Now;
                            Ixdenex.MiddleWare.Business.GlobalHelper._Global.SetSysOptionValue("sync_mt_site_time", tlaetime.ToString("yyyy-MM-dd"));
                        }
                        if (meituan_sync_stock)
                        {
                            TigerMeiTuanHelper.UploadStock("", true);
                        }
                        if (meituan_sync_price)
                        {
                            TigerMeiTuanHelper.UploadPrice("", true);
                        }
                    }
                    TimeSpan nextRun = TimeSpan.FromHours(25);
                    tlaetime = DateTime.Now;
                    // 25 hours minus the current time of day is the span until 01:00 tomorrow; at
                    // 14:30 it is 10.5 hours. TimeOfDay is always under 24 hours, so the span is
                    // always positive.
                    System.Threading.Thread.Sleep(nextRun - tlaetime.TimeOfDay); // 定时同步，避免停留高峰时间请求数据
                }
            }
        }
    }
}
