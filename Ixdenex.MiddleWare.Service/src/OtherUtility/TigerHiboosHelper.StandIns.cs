using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using Ixdenex.MiddleWare.Business.LogService;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    // Members of TigerHiboosHelper that its pieces call, joined to the helper's own jobs where one
    // does the work (LoadConfig, UpdateDb, ItemIncrementalUpdate, PriceUpdate, InventoryUpdate,
    // CostUpdate). Where the body is not part of this source and no job of the helper does it (the
    // head-office order service, the order import into the POS, the order-source bookkeeping, the
    // branch trigger, the price SQL), the member is a stand-in that says so and fails; its callers
    // log the failure.
    public static partial class TigerHiboosHelper
    {
        private static NotSupportedException Lost(string member)
        {
            return new NotSupportedException(member + ": not part of this source.");
        }

        /// <summary>True when the Hiboos setting holds "1".</summary>
        private static bool GetConfigFlag(string name)
        {
            return GlobalHelper._Global.GetSysOptionValue(AppendPrefix(name), "0") == "1";
        }

        private static bool syncInventoryAndCost(object branchNo, bool forceFullSync)
        {
            return InventoryUpdate(branchNo, forceFullSync) && CostUpdate(branchNo);
        }

        /// <summary>Turns listening for database changes on or off.</summary>
        private static void ListenDbUpdate(HiboosConfig config, bool listening)
        {
            config.Listening = listening;
        }

        /// <summary>A Hiboos time (milliseconds since 1970, or a date text) as a local time.</summary>
        private static DateTime hiboosDateToWms(object value)
        {
            long ms;
            if (value != null && long.TryParse(value.ToString(), out ms))
                return UnixTimeStampToDateTime(ms / 1000);
            return Convert.ToDateTime(value);
        }

        /// <summary>The signed body's form value: the body text URL-encoded.</summary>
        private static string UrlEncodeBody(object body)
        {
            return HttpUtility.UrlEncode(Convert.ToString(body), Encoding.UTF8);
        }

        /// <summary>The SQL that wraps and builds the price upload is not part of this source.</summary>
        private static readonly string BeginConnectionLine = "";
        private static readonly string EndConnectionLine = "";

        private static string GetUploadPriceSql(string where, string select, string boolConfig, string classConfig, string update)
        {
            throw Lost("GetUploadPriceSql");
        }

        private static void WriteBranchTrigger(object branchNo)
        {
            throw Lost("WriteBranchTrigger");
        }

        private static void SaveOrderSrcToLast(object cn, object order, object json, bool saved)
        {
            throw Lost("SaveOrderSrcToLast");
        }

        private static void UpdateOrderSrc(object cn, string id, string sheetId)
        {
            throw Lost("UpdateOrderSrc");
        }

        private static string CallHqService(string service, string para, string url, string args, string method)
        {
            throw Lost("CallHqService");
        }

        private static string GetHqServiceUrl()
        {
            return GlobalHelper.GetUrlByShopNo("HiboosHqServiceUrl");
        }

        private static void BulkInsertOrder(IDbConnection conn, hiboosOrder order, string json, bool saved)
        {
            throw Lost("BulkInsertOrder");
        }

        private static OrderConvertResult ShowOrderToIspos(IDbConnection conn, hiboosOrder order)
        {
            throw Lost("ShowOrderToIspos");
        }

        private class OrderItemMapper
        {
            public Dictionary<string, ItemUnitInfo> dic;

            public object ToOrderItem(W82CoBigBuySheetDetail detail)
            {
                throw Lost("OrderItemMapper.ToOrderItem");
            }
        }

        /// <summary>The order sync service that RunOrderSyncTask runs is not part of this source: this stand-in logs that and ends.</summary>
        private static class Order_S_OrderHelper
        {
            public static void Start()
            {
                Logger.WriteTOBPLog(LogPlatform, "ORDER SYNC", Lost("Order_S_OrderHelper").Message);
            }
        }

        /// <summary>The client's role as the helper reads it; 0, a store client, unless set.</summary>
        private static class ClientModelService
        {
            public static class ClientInfo
            {
                public static int ServiceType { get; set; }
            }
        }
    }
}
