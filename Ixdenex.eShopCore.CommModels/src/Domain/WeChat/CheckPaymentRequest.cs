namespace Ixdenex.eShopCore.CommModels.Domain.WeChat
{
    /// <summary>
    /// Payment status query for the payment gateway. Field names are wire keys. Type is normal by
    /// default; prepay marks the merchant-scans-customer flow.
    /// </summary>
    public class CheckPaymentRequest
    {
        /// <summary>
        /// 作业类型
        /// </summary>
        /// <remarks>
        /// normal（消费者扫商家） 
        /// prepay（商家扫消费者）
        /// </remarks>
        public string type { get; set; } = "normal";

        /// <summary>
        /// 租户（公司）
        /// </summary>
        public string tenant_id { get; set; } = string.Empty;
        /// <summary>
        /// 门店
        /// </summary>
        public string branch_no { get; set; } = string.Empty;
        /// <summary>
        /// 终端号
        /// </summary>
        public string terminal_id { get; set; } = string.Empty;
        /// <summary>
        /// 收银员
        /// </summary>
        public string cashier_no { get; set; } = string.Empty;
        /// <summary>
        /// 业务单号
        /// </summary>
        public string sheet_no { get; set; } = string.Empty;

        /// <summary>
        /// 支付时间
        /// </summary>
        public string pay_time { get; set; } = string.Empty;

        /// <summary>
        /// 请求参数
        /// </summary>
        public string paramater { get; set; }

        /// <summary>
        /// 支付单号
        /// </summary>
        public string trade_no { get; set; }

        /// <summary>
        /// 消费者付款码
        /// </summary>
        public string user_barcode { get; set; }
    }
}
