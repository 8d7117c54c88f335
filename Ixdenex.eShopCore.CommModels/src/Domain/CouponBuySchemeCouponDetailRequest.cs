namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券购买方案详情优惠券
    /// </summary>
    public  class CouponBuySchemeCouponDetailRequest: CouponBuySchemeCouponDetail
    {
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; } = string.Empty;
    }
}
