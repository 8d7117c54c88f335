/*
 * Query for a member's purchases today at one branch, and the per-flow rows it returns.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class VipBuyAmountTodayQueryRequest
    {
        public string ValidTenantKey { get; set; } = string.Empty;
        public string TenantKey { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        public string VipCardId { get; set; } = string.Empty;
        public string BranchNo { get; set; } = string.Empty;
        /// <summary>
        /// 会员每天累计消费n次送一次券消费额度
        /// </summary>
        public decimal PurchaseFullAmountDay { get; set; }
    }

    /// <summary>
    /// One payment flow number and its amount.
    /// </summary>
    public class VipBuyAmountTodayEntity
    {
        public string FlowNo { get; set; }

        public decimal PayAmount { get; set; }
    }
}
