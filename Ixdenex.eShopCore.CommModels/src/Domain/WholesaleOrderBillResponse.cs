using System.Collections.Generic;
using System.Linq;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 订单账单结果
    /// </summary>
    public class WholesaleOrderBillResponse
    {
        /// <summary>
        /// Recomputed from Detail on each read. An empty Detail gives 0. Setting Detail to null
        /// makes this and Total throw.
        /// </summary>
        public decimal TotalAmount => Detail.Sum(a => a.Amount);
        /// <summary>
        /// 订单总数
        /// </summary>
        public decimal Total => Detail.Count();
        /// <summary>
        /// 详细
        /// </summary>
        public List<WholesaleOrderBillDetail> Detail { get; set; } = new List<WholesaleOrderBillDetail>();
    }

    /// <summary>
    /// One bill entry. Time is preformatted text and Amount is its money value.
    /// </summary>
    public class WholesaleOrderBillDetail
    {
        /// <summary>
        /// 时间
        /// </summary>
        public string Time { get; set; }
        /// <summary>
        /// 总数
        /// </summary>
        public decimal Amount { get; set; }
    }
}
