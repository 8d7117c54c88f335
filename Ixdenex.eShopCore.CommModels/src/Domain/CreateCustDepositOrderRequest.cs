namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 创建订金订单
    /// </summary>
    public class CreateCustDepositOrderRequest
    {
        /// <summary>
        /// Tenant that creates the deposit order.
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// Sent together with ValidTenantKey. All three start empty, not null.
        /// </summary>
        public string TenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 验证的遮盖
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 金额
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// 订单单据号
        /// </summary>
        public string SalesOrderNo { get; set; } = string.Empty;

    }
}
