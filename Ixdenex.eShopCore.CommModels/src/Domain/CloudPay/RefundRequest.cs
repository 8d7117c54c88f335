namespace Ixdenex.eShopCore.CommModels.Domain.CloudPay
{
    /// <summary>
    /// 退款请求包
    /// </summary>
    public class RefundRequest : CloudPayRequestBase
    {
        /// <summary>
        /// 单据编号
        /// </summary>
        public string sheet_no { get; set; }

        /// <summary>
        /// 交易订单号
        /// </summary>
        public string trade_no { get; set; }

        /// <summary>
        /// 退款单据号
        /// </summary>
        public string refund_sheet_no { get; set; }

        /// <summary>
        /// 退款时间，格式：%Y-%m-%d %H:%M:%S
        /// </summary>
        public string refund_time { get; set; }

        /// <summary>
        /// 交易金额
        /// </summary>
        public decimal? amount { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal refund_amount { get; set; }

        /// <summary>
        /// 是否使用企业支付，默认为 false
        /// </summary>
        public bool b2b_flag { get; set; }

        /// <summary>
        /// 客户端访问令牌
        /// </summary>
        public string access_token { get; set; }

        /// <summary>
        /// 额外参数JSON格式传入
        /// </summary>
        public string extra_params_json { get; set; }
    }
}
