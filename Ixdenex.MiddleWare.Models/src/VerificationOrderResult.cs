using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 验证单据返回对象
    /// </summary>
    public class VerificationOrderResult
    {
        /// <summary>
        /// 单据实体
        /// </summary>
        public Order Order { get; set; }

        /// <summary>
        /// 单据明细
        /// </summary>
        public List<OrderOfflineDetail > OrderOfflineDetail { get; set; }

        /// <summary>
        /// 单据付款
        /// </summary>
        public List<OrderPaymentRecord> OrderPaymentRecord { get; set; }
    }
}
