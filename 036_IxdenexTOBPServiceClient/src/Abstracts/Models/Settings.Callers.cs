using System.Runtime.Serialization;

namespace Ixdenex.TOBPService.Client.Abstracts.Models {
    /// <summary>
    /// The names the window's JingDong settings screen (011 JingDongConfig) gives the options.
    /// Each hands on to the option of the same job that the Meituan screen sets under its own
    /// name; none is serialized, so the saved options keep their names.
    /// </summary>
    public partial class JingDongClientOptions {
        [IgnoreDataMember]
        public bool MatchUpc { get { return AutoMapByUpc; } set { AutoMapByUpc = value; } }
        [IgnoreDataMember]
        public bool SyncItemsStock { get { return AutoSyncStock; } set { AutoSyncStock = value; } }
        [IgnoreDataMember]
        public bool UpdateItemSellStatus { get { return AutoShelfWhenHasStock; } set { AutoShelfWhenHasStock = value; } }
        [IgnoreDataMember]
        public string ExcludeSyncStockItemClasses { get { return ExcludeClassesOnStockSync; } set { ExcludeClassesOnStockSync = value; } }
        /// <summary>联营（第三方）商品的库存同步</summary>
        [IgnoreDataMember]
        public bool ThreeStockSync { get { return UpdateStockForJointVentureItems; } set { UpdateStockForJointVentureItems = value; } }
        /// <summary>联营商品同步的库存数</summary>
        [IgnoreDataMember]
        public string InitStock { get { return StockCountForJointVentureItems; } set { StockCountForJointVentureItems = value; } }
        [IgnoreDataMember]
        public bool SyncItemsPrice { get { return AutoSyncPrice; } set { AutoSyncPrice = value; } }
        [IgnoreDataMember]
        public string SyncItemPriceType { get { return AutoSyncPriceType; } set { AutoSyncPriceType = value; } }
        [IgnoreDataMember]
        public bool SyncItemsSpec { get { return AutoSyncSpecPrice; } set { AutoSyncSpecPrice = value; } }
        [IgnoreDataMember]
        public string ExcludeSyncPriceItemClasses { get { return ExcludeClassesOnPriceSync; } set { ExcludeClassesOnPriceSync = value; } }
        [IgnoreDataMember]
        public bool OrderAutoWriteOff { get { return AutoWriteOffOrder; } set { AutoWriteOffOrder = value; } }
        [IgnoreDataMember]
        public string OrderAutoWriteOffSalesman { get { return AutoWriteOffSaleMan; } set { AutoWriteOffSaleMan = value; } }
        /// <summary>退款无商品时核销的商品编号</summary>
        [IgnoreDataMember]
        public string FeeReturnOnlyWriteOffItem { get { return AutoWriteOffItemNoWhenRefundNoItem; } set { AutoWriteOffItemNoWhenRefundNoItem = value; } }
    }
}
