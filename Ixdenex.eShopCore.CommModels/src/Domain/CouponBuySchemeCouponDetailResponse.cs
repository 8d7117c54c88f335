namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券购买方案优惠券详细优惠券信息
    /// </summary>
    public class CouponBuySchemeCouponDetailResponse : CouponBuySchemeCouponDetail
    {
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; } = string.Empty;
    }
}
