namespace Ixdenex.eShopCore.Abstracts
{
    /// <summary>
    /// 系统常量配置类
    /// </summary>
    public static class EShopCoreConstants
    {
        /// <summary>
        ///协议端口
        /// </summary>
        public const int ServerPort = 5158;

        /// <summary>
        /// 批发数据同步端口
        /// </summary>
        public const int WholesalePort = 5158;

        /// <summary>
        /// 微店产品ID
        /// </summary>
        public const string MicroStoreProductId = "0301";
        /// <summary>
        /// 微会员产品ID
        /// </summary>
        public const string MicroMemberProductId = "0302";
        /// <summary>
        /// 微批发产品ID
        /// </summary>
        public const string MicroWholesaleProductId = "0305";
        /// <summary>
        /// 安心购产品ID
        /// </summary>
        public const string TigerEshopProductId = "0303";
        /// <summary>
        /// 安心购批发产品ID
        /// </summary>
        public const string TigerEshopWholesaleProductId = "0306";
        /// <summary>
        /// 安心购采购在线ID
        /// </summary>
        public const string TigerEshopPurchaseProductId = "0311";
        /// <summary>
        /// 安心点菜产品ID
        /// </summary>
        public const string TigerOrderFoodProductId = "0321";
        /// <summary>
        /// 海星大转盘端产品ID
        /// </summary>
        public const string PrizeDrawProductId = "1002";
    }
}
