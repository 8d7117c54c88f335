/*
 * Query result row for a coupon purchase scheme, adding the creator and modifier display names.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class CouponBuySchemeQueryResponse : CouponBuyScheme
    {
        public string CreatorName { get; set; } = string.Empty;
        public string ModifierName { get; set; } = string.Empty;
    }
}
