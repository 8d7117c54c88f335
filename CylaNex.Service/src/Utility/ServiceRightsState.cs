namespace CylaNex.Service.Utility
{
    /// <summary>
    /// Process-wide flags shared by all callers. Each starts false, so every right is off until
    /// some code sets it. Any code can change them at run time. The flags are independent: setting
    /// SuperRights changes none of the others here.
    /// </summary>
    public static class ServiceRightsState
    {
        /// <summary>
        /// //基本的读权限
        /// </summary>
        public static bool BasicRead { get; set; }

        /// <summary>
        /// //基本的写权限
        /// </summary>
        public static bool BasicWrite { get; set; }

        /// <summary>
        /// VIP接口权限
        /// </summary>
        public static bool VipInterface { get; set; }

        /// <summary>
        /// 储值卡接口权限
        /// </summary>
        public static bool SaveCardInterface { get; set; }

        /// <summary>
        /// 大单接口权限
        /// </summary>
        public static bool BigSaleSheetInterface { get; set; }

        /// <summary>
        /// 扫描枪销售的接口权限
        /// </summary>
        public static bool BaseSaleInterface { get; set; }

        /// <summary>
        /// 进销存接口权限
        /// </summary>
        public static bool InStockInterface { get; set; }

        /// <summary>
        /// 直库管理接口权限
        /// </summary>
        public static bool StockInterface { get; set; }

        /// <summary>
        /// 期初库存、数据初始化接口权限
        /// </summary>
        public static bool OtherInterface { get; set; }

        /// <summary>
        /// 高级接口权限
        /// </summary>
        public static bool AutoInterface { get; set; }

        /// <summary>
        /// 超级用户权限
        /// </summary>
        public static bool SuperRights { get; set; }
    }
}
