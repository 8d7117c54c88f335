namespace Ixdenex.eShopCore.CommModels.Domain.WeChat
{
    /// <summary>
    /// Refund request to the gateway. Amount is the original trade amount and refund_amount the
    /// part refunded, so a partial refund has refund_amount below amount.
    /// </summary>
    public class RefundRequest
    {
        /// <summary>
        /// 作业类型
        /// </summary>
        /// <remarks>
        /// 普通退款：normal （消费者扫商家, 商家扫消费者） 
        /// 预授权退款：preauth_refund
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
        /// 支付单号
        /// </summary>
        public string trade_no { get; set; } = string.Empty;
        /// <summary>
        /// 退款单号
        /// </summary>
        public string refund_sheet_no { get; set; } = string.Empty;

        /// <summary>
        /// 退款时间
        /// </summary>
        public string refund_time { get; set; } = string.Empty;


        /// <summary>
        /// 交易金额
        /// </summary>
        public decimal amount { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal refund_amount { get; set; }

        /// <summary>
        /// 请求参数
        /// </summary>
        public string paramater { get; set; }
    }
}
