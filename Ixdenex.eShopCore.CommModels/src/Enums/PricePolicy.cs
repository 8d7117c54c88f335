namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// Byte-backed with implicit values, Fixed = 0 and OfflinePrice = 1; reordering changes stored
    /// values.
    /// </summary>
    public enum PricePolicy : byte
    {
        /// <summary>
        /// 固定价格
        /// </summary>
        Fixed,
        /// <summary>
        /// 线下价格
        /// </summary>
        OfflinePrice
    }
}
