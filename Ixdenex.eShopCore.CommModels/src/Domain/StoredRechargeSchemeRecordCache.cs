/*
 * Gift values for one recharge: amount, points and whether coupons apply.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class StoredRechargeSchemeRecordCache
    {
        public decimal GiveAmount { get; set; }
        public decimal GiveIntegral { get; set; }
        public bool GiveCouponFlag { get; set; }
    }
}
