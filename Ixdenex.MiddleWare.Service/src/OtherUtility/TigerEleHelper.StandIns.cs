using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    // Members of TigerEleHelper that its pieces call, built on the helper's own requests
    // (BuildRequestQueryString, UpdateItemPrice, UploadPrice, UploadStock, ConvertOrder).
    public partial class TigerEleHelper
    {
        /// <summary>A cached authorisation is reused while its token is valid.</summary>
        private static bool IsTokenValid(BranchAuthResult authResult)
        {
            return authResult != null && authResult.Status;
        }

        /// <summary>
        /// Sends a batch of spec prices, each the JSON of one {specId, type, price}, as one price
        /// list update; false when the upload fails.
        /// </summary>
        private static bool ItemPriceBatchUploadAll(object shop_id, object app_key, object app_secret, List<string> items)
        {
            return UpdateItemPrice(shop_id, app_key, app_secret, items.Select(i => JsonTools.JavaJsonToObject<Dictionary<string, object>>(i)).ToList());
        }

        /// <summary>Keeps the platform's orders moving: pulls and converts them every minute.</summary>
        private static void AutoCheckOrderStatus()
        {
            while (true)
            {
                ConvertOrder();
                Thread.Sleep(TimeSpan.FromMinutes(1));
            }
        }

        /// <summary>
        /// Pushes one item to the platform for GetItem. Which platform call it makes is not part of this
        /// source and is not guessed: this stand-in fails, and GetItem reports the scan as failed.
        /// </summary>
        private static void SaveGoods(string item_no, string item_name, string price, string stock, int ser_id)
        {
            throw new NotSupportedException("SaveGoods: the item upload call is not available.");
        }

        /// <summary>A reply of state and message, as GetItem returns it in JSON.</summary>
        private class ResultInfo<TState, TMessage> : ResultPair<TState, TMessage>
        {
            public ResultInfo(TState state, TMessage message) : base(state, message)
            {
            }
        }

        private static class BaseConvert
        {
            public static decimal ToDecimal(string value)
            {
                return Tiger.Utility.ConvertExtensions.ToDecimal(value);
            }
        }

        /// <summary>
        /// The automatic sync settings read by Start (ele_sync_price, ele_sync_stock on "1";
        /// ele_sync_time the minutes between runs, 0 or unset meaning 5): each enabled sync uploads
        /// every store's prices or stock and then waits for the next run.
        /// </summary>
        private class EleSyncSetting
        {
            public bool ele_sync_price { get; set; }
            public string ele_sync_time { get; set; }
            public bool ele_sync_stock { get; set; }

            private TimeSpan Interval
            {
                get
                {
                    int minutes;
                    return TimeSpan.FromMinutes(int.TryParse(ele_sync_time, out minutes) && minutes > 0 ? minutes : 5);
                }
            }

            public void SyncPrice()
            {
                while (ele_sync_price)
                {
                    UploadPrice("");
                    Thread.Sleep(Interval);
                }
            }

            public void SyncStock()
            {
                while (ele_sync_stock)
                {
                    UploadStock("");
                    Thread.Sleep(Interval);
                }
            }
        }
    }
}
