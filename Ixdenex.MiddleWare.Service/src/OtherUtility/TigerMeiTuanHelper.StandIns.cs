using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Ixdenex.MiddleWare.Business.LogService;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    // Members of TigerMeiTuanHelper that its pieces call, joined to the helper's own jobs where one
    // does the work (UploadPrice, DownloadOrder, DownloadRefundOrder, StartUploadAllStock, GetItem,
    // DoStockUpload, UpdateItemPrice, SyncOrderRefund). Where the body is not part of this source and
    // no job of the helper does it (the platform's product pull and API calls, the order download by
    // month and page, the item repair), the member is a stand-in that says so and fails; its callers
    // log the failure.
    public partial class TigerMeiTuanHelper
    {
        /// <summary>The order-detail addresses, settings of these names in appSettings.</summary>
        private static readonly string orderDetailGetUrl = ConfigurationManager.AppSettings["orderDetailGetUrl"] ?? "";
        private static readonly string orderDetailGetUrl2 = ConfigurationManager.AppSettings["orderDetailGetUrl2"] ?? "";
        private static readonly string refundOrderDetailGeUrl = ConfigurationManager.AppSettings["refundOrderDetailGeUrl"] ?? "";

        private static NotSupportedException Lost(string member)
        {
            return new NotSupportedException(member + ": not part of this source.");
        }

        /// <summary>Every sync_time minutes: prices, orders, and once a day after refundTime the refunds.</summary>
        private static void ToSync(bool syncStock, bool syncPrice, int syncTime, bool syncOrder, bool syncRefund, string refundTime)
        {
            DateTime lastRefundDay = DateTime.MinValue;
            while (true)
            {
                try
                {
                    if (syncPrice)
                        UploadPrice("");
                    if (syncOrder)
                        DownloadOrder("");
                    TimeSpan at;
                    if (syncRefund && lastRefundDay != DateTime.Today && TimeSpan.TryParse(refundTime, out at) && DateTime.Now.TimeOfDay >= at)
                    {
                        DownloadRefundOrder("");
                        lastRefundDay = DateTime.Today;
                    }
                }
                catch (Exception ex)
                {
                    WriteErrorLog("美团同步 ToSync", ex.ToString());
                }
                Thread.Sleep(TimeSpan.FromMinutes(Math.Max(1, syncTime)));
            }
        }

        /// <summary>Every sync_time minutes, when stock sync is on: every store's stock.</summary>
        private static void ToSendProduct(bool syncStock, bool syncPrice, int syncTime, bool syncOrder, bool syncRefund, string refundTime)
        {
            while (syncStock)
            {
                try
                {
                    StartUploadAllStock();
                }
                catch (Exception ex)
                {
                    WriteErrorLog("美团库存上传 ToSendProduct", ex.ToString());
                }
                Thread.Sleep(TimeSpan.FromMinutes(Math.Max(1, syncTime)));
            }
        }

        /// <summary>Once a day: the platform's products of every online store.</summary>
        private static void ShopUpDate()
        {
            while (true)
            {
                GetItem("");
                Thread.Sleep(TimeSpan.FromDays(1));
            }
        }

        /// <summary>After the first upload a store is uploaded again each pass; no finer rule is part of this source.</summary>
        private static bool NeedStockUpload(object branchNo, object app_poi_code, bool forceFullSync, object pollingJudge, object minInterval)
        {
            return true;
        }

        private static bool DownloadOrder(string branchNo, string appPoiCode, int month, int page)
        {
            throw Lost("DownloadOrder by month and page");
        }

        private static string GetAppAuthToken()
        {
            throw Lost("GetAppAuthToken");
        }

        private static string MeiTuanRequest(string modelName, string postFields, string token, bool httpsTls, string method)
        {
            throw Lost("MeiTuanRequest");
        }

        private static class AlarmService
        {
            public static void SendInfo(string title, string msg)
            {
                Logger.WriteTOBPLog(LogPlatform, title, msg);
            }
        }

        /// <summary>A statement on the caller's open connection.</summary>
        private static class OpenOperator
        {
            public static int Update(string connectionString, IDbConnection connection, string sql, params SqlParameter[] parameters)
            {
                using (var cmd = new SqlCommand(sql, (SqlConnection)connection))
                {
                    cmd.Parameters.AddRange(parameters);
                    if (connection.State == ConnectionState.Closed)
                        connection.Open();
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>The platform's product pull (SycnItem): its client is not part of this source.</summary>
        private static class MeiTuanConfig
        {
            public static string Host { get { return ConfigurationManager.AppSettings["MeiTuanHost"] ?? ""; } }
        }

        private static class MeiTuan
        {
            public static class Builder
            {
                public static class RequestBuilder
                {
                    public static string Get(object args)
                    {
                        throw Lost("MeiTuan.Builder.RequestBuilder");
                    }
                }
            }
        }

        private static class Http
        {
            public static string Post(string url, string body, int timeout)
            {
                throw Lost("Http.Post");
            }
        }

        /// <summary>The order-number request of GetOrderNo: its controller and login are not part of this source.</summary>
        private interface MiddleWareLogin
        {
            string loginName { get; }
        }

        private static class trademarkController
        {
            public static string RequestContext(string param, string loginName, int timeout)
            {
                throw Lost("trademarkController.RequestContext");
            }
        }

        /// <summary>The item repair's state, as RepareItem fills it.</summary>
        private class RepairScope
        {
            public object app_poi_code;
            public object branch_no;
        }

        private class RepairTask
        {
            public RepairScope scope;
            public string url;
            public DataSet ds;
            public int count;
        }

        /// <summary>One repair worker: what it sent for its share of rows is not part of this source, so it logs that and ends.</summary>
        private class RepairWorker
        {
            public RepairTask task;
            public int index;

            public void Run()
            {
                Logger.WriteTOBPLog(LogPlatform, "RepareItem " + task.scope.branch_no + "," + task.scope.app_poi_code, Lost("RepairWorker").Message);
            }
        }
    }

    /// <summary>A reply of state and message (TigerMeiTuanHelper's ResultPair; TigerEleHelper's ResultInfo).</summary>
    internal class ResultPair<TState, TMessage>
    {
        public ResultPair(TState state, TMessage message)
        {
            State = state;
            Message = message;
        }

        public TState State { get; set; }
        public TMessage Message { get; set; }
    }

    internal static class MeiTuanTextExtensions
    {
        /// <summary>The text as a whole number; null or not a number gives 0.</summary>
        public static int ToInt32(this string value)
        {
            return Tiger.Utility.ConvertExtensions.Cvt2Int32(value);
        }
    }
}
