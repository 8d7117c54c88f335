/*
 * Carries one coupon code, defaulting to empty, for a single-item coupon redemption.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class SingleItemCouponRedemptionRequest
    {
        /// <summary>
        /// 券编码
        /// </summary>
        public string CouponNo { get; set; } = string.Empty;
    }
}
