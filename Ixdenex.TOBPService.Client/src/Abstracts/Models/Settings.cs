/*
 * Two option classes, one per platform, with the same set of properties and no shared base. Every
 * flag starts false except AutoSyncStock, so a newly created instance syncs stock and nothing else
 * until it is configured. Class exclusions, the joint-venture stock count, the price sync type,
 * the write-off salesman and the write-off item number are all plain strings, and nothing here
 * parses or checks them.
 */
namespace Ixdenex.TOBPService.Client.Abstracts.Models {
    public class JingDongClientOptions {
        public bool AutoSync { get; set; }
        public bool AutoMapByUpc { get; set; }
        public bool AutoShelfWhenHasStock { get; set; }
        public string ExcludeClassesOnStockSync { get; set; }
        public bool UpdateStockForJointVentureItems { get; set; }
        /// <summary>
        /// A count stored as a string, not a number.
        /// </summary>
        public string StockCountForJointVentureItems { get; set; }

        /// <summary>
        /// Starts true, so stock sync stays on unless it is explicitly set to false.
        /// </summary>
        public bool AutoSyncStock { get; set; } = true;

        public bool AutoSyncPrice { get; set; }
        public string AutoSyncPriceType { get; set; }
        public bool AutoSyncSpecPrice { get; set; }
        public string ExcludeClassesOnPriceSync { get; set; }

        public bool AutoWriteOffOrder { get; set; }
        public string AutoWriteOffSaleMan { get; set; }
        public string AutoWriteOffItemNoWhenRefundNoItem { get; set; }
    }
    public class MeituanClientOptions {
        public bool AutoSync { get; set; }
        public bool AutoMapByUpc { get; set; }
        public bool AutoShelfWhenHasStock { get; set; }
        public string ExcludeClassesOnStockSync { get; set; }
        public bool UpdateStockForJointVentureItems { get; set; }
        public string StockCountForJointVentureItems { get; set; }

        /// <summary>
        /// Starts true here as well, matching the JingDong options.
        /// </summary>
        public bool AutoSyncStock { get; set; } = true;

        public bool AutoSyncPrice { get; set; }
        public string AutoSyncPriceType { get; set; }
        public bool AutoSyncSpecPrice { get; set; }
        public string ExcludeClassesOnPriceSync { get; set; }

        public bool AutoWriteOffOrder { get; set; }
        public string AutoWriteOffSaleMan { get; set; }
        public string AutoWriteOffItemNoWhenRefundNoItem { get; set; }
    }
}
