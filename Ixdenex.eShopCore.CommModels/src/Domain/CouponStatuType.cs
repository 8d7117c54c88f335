namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券状态表
    /// </summary>
    public enum CouponStatuType
    {
        /// <summary>
        /// 未使用
        /// </summary>
        Unknown = 1,

        /// <summary>
        /// 已使用
        /// </summary>
        Used = 2,

        /// <summary>
        /// 取消
        /// </summary>
        Nullify = 3
    }
}
