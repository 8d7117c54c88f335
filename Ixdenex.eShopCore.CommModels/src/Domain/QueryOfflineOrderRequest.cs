using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// Looks up an offline order by flow number. The branch is optional and may be null.
    /// </summary>
    public class QueryOfflineOrderRequest
    {
        /// <summary>
        /// 线下订单号 Y
        /// </summary>
        public string FlowNo { get; set; } = string.Empty;
        /// <summary>
        /// 门店ID N   Y
        /// </summary>
        public string BranchNo { get; set; }
    }
}
