namespace Ixdenex.Abstracts
{
    /// <summary>
    /// Constants instead of an enum, so values compare as lowercase strings.
    /// </summary>
    public static class ValueAddedSoftwareType
    {
        /// <summary>
        /// ESHOP商城核心系统
        /// </summary>
        public const string EshopCore = "eshopcore";

        /// <summary>
        /// 批发商城核心系統
        /// </summary>
        public const string WholesaleCore = "wholesalecore";

        /// <summary>
        /// 电子商务会员核心系统
        /// </summary>
        public const string ZenbeRia = "zenberia";

        /// <summary>
        /// 采购订单系统
        /// </summary>
        public const string PurchaseCore = "purchasecore";
    }
}
