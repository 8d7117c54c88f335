/*
 * Request for saving one coupon purchase scheme detail together with its coupon entries.
 */
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class CouponBuySchemeDetailRequest : CouponBuySchemeDetail
    {
        public List<CouponBuySchemeCouponDetailRequest> Coupons { get; set; }
    }
}
