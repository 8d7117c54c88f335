/*
 * Save request for a coupon purchase scheme. It carries the coupon pool and detail lists, and both
 * start as empty lists rather than null.
 */
using System.Collections.Generic;
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class CouponBuySchemeSaveRequest:CouponBuyScheme
    {
        public List<CouponBuySchemePoolRequest> CouponPool { get; set; } = new List<CouponBuySchemePoolRequest>();
        public List<CouponBuySchemeDetailRequest> Details { get; set; } = new List<CouponBuySchemeDetailRequest>();
    }
}
