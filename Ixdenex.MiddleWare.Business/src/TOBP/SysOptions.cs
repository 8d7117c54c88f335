/*
 * String constants only: the Meituan option category name and the option keys, each value equal to
 * its identifier. Nothing here reads, stores or checks an option.
 */
namespace Ixdenex.MiddleWare.Business.TOBP
{
    /// <summary>
    /// 美团对接的系统选项键，CategoryMeituan 为中间件选项的分类名。
    /// </summary>
    public static class SysOptions
    {
        /// <summary>
        /// A category name rather than an option key, kept beside the keys it groups.
        /// </summary>
        public const string CategoryMeituan = "Meituan";
        /// <summary>
        /// Renaming a constant's identifier leaves its value, the key text, unchanged, whereas
        /// changing the value changes which option is meant.
        /// </summary>
        public const string AutoSync = "AutoSync";
        public const string AutoMapByUpc = "AutoMapByUpc";
        public const string AutoSyncStock = "AutoSyncStock";
        public const string AutoShelfWhenHasStock = "AutoShelfWhenHasStock";
        public const string AutoSyncPrice = "AutoSyncPrice";
        public const string AutoSyncPriceType = "AutoSyncPriceType";
        public const string AutoSyncSpecPrice = "AutoSyncSpecPrice";
        public const string ExcludeClassesOnStockSync = "ExcludeClassesOnStockSync";
        public const string ExcludeClassesOnPriceSync = "ExcludeClassesOnPriceSync";
        public const string UpdateStockForJointVentureItems = "UpdateStockForJointVentureItems";
        public const string StockCountForJointVentureItems = "StockCountForJointVentureItems";
        public const string AutoWriteOffSaleMan = "AutoWriteOffSaleMan";
        public const string AutoWriteOffOrder = "AutoWriteOffOrder";
        public const string AutoWriteOffItemNoWhenRefundNoItem = "AutoWriteOffItemNoWhenRefundNoItem";
    }
}
