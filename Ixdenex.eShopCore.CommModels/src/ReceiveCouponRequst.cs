/*
 * Adds a coupon name, empty by default, to everything ReceiveCoupon carries.
 */
namespace Ixdenex.eShopCore.CommModels
{
    public class ReceiveCouponRequst : ReceiveCoupon
    {
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; } = string.Empty;
    }
}
