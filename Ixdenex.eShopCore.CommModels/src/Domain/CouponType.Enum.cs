namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券类型
    /// </summary>
    public enum CouponType
    {
        /// <summary>
        /// 现金券
        /// </summary>
        Cash = 1,

        /// <summary>
        /// 折扣券
        /// </summary>
        Dist = 2
    }
}
