namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠卷类型查询条件
    /// </summary>
    public class CouponTypeQueryRequest
    {
        /// <summary>
        /// 优惠券有效租户
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 租户标识符
        /// </summary>
        public string TenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 租户ID
        /// </summary>
        public string TenantId { get; set; }
        /// <summary>
        /// 优惠券标识符
        /// </summary>
        public string[] CouponIds { get; set; }
    }
}
