namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券购买方案优惠券池请求
    /// </summary>
    public class CouponBuySchemePoolRequest: CouponBuySchemePool
    {
        /// <summary>
        /// 优惠券池优惠券名称
        /// </summary>
        public  string CouponName { get; set; } = string.Empty;
    }
}
