/*
 * Holds per-store sync switches as auto-properties with no logic: the flags start false and the
 * three integer Flags properties start at zero.
 */
namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    /// <summary>
    /// A store's binding to a delivery platform app and its sync switches (MeituanConfig).
    /// </summary>
    public class StoreAppRef
    {
        public string PriceType { get; set; }
        public bool HasModifyStockSyncedParameters { get; set; }
        public bool IsAutoSyncStockWhenProductMatched { get; set; }
        public bool IsAutoMakeProductOnSellWhenHasStock { get; set; }
        public bool IsUpdateStockForJointItemsEnabled { get; set; }
        public string StockCountForJointItems { get; set; }
        /// <summary>
        /// StockSyncFlags, AutoWriteOffFlags and PriceSyncFlags are plain ints; this class gives
        /// their values no meaning and does not tie them to the matching bool switches.
        /// </summary>
        public int StockSyncFlags { get; set; }
        public bool IsAutoWriteOffOrders { get; set; }
        public int AutoWriteOffFlags { get; set; }
        public bool HasModifyPriceSyncedParameters { get; set; }
        public bool IsAutoSyncPriceWhenProductMatched { get; set; }
        public bool IsAutoSyncSpecPrice { get; set; }
        public int PriceSyncFlags { get; set; }
    }
}
