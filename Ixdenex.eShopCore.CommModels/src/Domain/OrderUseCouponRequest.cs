/*
 * Carries a tenant id, tenant key and a key for checking, together with an order number and a
 * coupon number, in a request that applies a coupon to an order.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class OrderUseCouponRequest
    {
        public string TenantId { get; set; } = string.Empty;

        public string TenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 验证的遮盖
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 优惠券号
        /// </summary>
        public string Coupono { get; set; }
    }
}
