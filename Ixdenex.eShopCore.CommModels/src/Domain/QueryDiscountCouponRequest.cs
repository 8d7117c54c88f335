/*
 * Extends the shared query conditions with a non-nullable coupon status filter.
 */
using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class QueryDiscountCouponRequest : ConditionParameterBase
    {
        public CouponStatus CouponStatus { get; set; }
    }
}
