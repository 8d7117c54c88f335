namespace Ixdenex.eShopCore.CommModels.Domain.WeChat
{
    /// <summary>
    /// Refund status query. The refund_sheet_no and refund_trade_no fields carry the same doc
    /// comment but are separate fields.
    /// </summary>
    public class CheckRefundRequest
    {
        /// <summary>
        /// 作业类型
        /// </summary>
        /// <remarks>
        /// normal （消费者扫商家, 商家扫消费者 )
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
        /// 退款单号
        /// </summary>
        public string refund_trade_no { get; set; } = string.Empty;

        /// <summary>
        /// 退款时间
        /// </summary>
        public string refund_time { get; set; } = string.Empty;

        /// <summary>
        /// 参数 {"out_refund_no":"协议商退款单号","refund_account":"退款转入账户(不允许为空,由协议商传入)"}
        /// </summary>
        public string paramater { get; set; }
    }
}
