namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 系统版本渠道类型枚举
    /// </summary>
    public enum VersionFlag : short
    {
        /// <summary>
        /// 微商城
        /// </summary>
        MicroStore = 1,

        /// <summary>
        /// 微会员
        /// </summary>
        MicroMember = 2,

        /// <summary>
        /// 微批发
        /// </summary>
        MicroWholesale = 3,

        /// <summary>
        /// 云E店_零售
        /// </summary>
        TigerEshop = 4,

        /// <summary>
        /// 云E店_批发
        /// </summary>
        TigerEshopWholesale = 5,

        /// <summary>
        /// 云E店_采购
        /// </summary>
        TigerEshopPurchase = 6,

        /// <summary>
        /// 云订餐
        /// </summary>
        TigerOrderFood = 7,

        // The same editions under the names that callers use: product numbers 0301, 0302, 0305,
        // 0303, 0306, 0311, 0321 (TenantVersionService) and the plug-ins' own names.
        WeiXiaoDianCommon = MicroStore,
        WeiXiaoDianVip = MicroMember,
        WeiXiaoDianPiFa = MicroWholesale,
        TigerShop = TigerEshop,
        DTW = TigerEshop,
        TigerPaiMaiPiFa = TigerEshopWholesale,
        IxdenexEshopWholesale = TigerEshopWholesale,
        TigerForGoodsUp = TigerEshopPurchase,
        ReverseMall = TigerEshopPurchase,
        CommercePurchase = TigerEshopPurchase,
        TigerDDD = TigerOrderFood,
    }
}
