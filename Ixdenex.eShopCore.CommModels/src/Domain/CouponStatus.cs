namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券状态表
    /// </summary>
    public enum CouponStatus
    {
        /// <summary>
        /// 全部 三端用
        /// </summary>
        All = 0,

        /// <summary>
        /// 未使用
        /// </summary>
        Unused = 1,
        /// <summary>
        /// 已使用
        /// </summary>
        Used = 2,
        /// <summary>
        /// 取消
        /// </summary>
        Cancel = 3
    }
}
