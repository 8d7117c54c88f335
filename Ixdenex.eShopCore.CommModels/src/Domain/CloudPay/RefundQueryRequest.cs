namespace Ixdenex.eShopCore.CommModels.Domain.CloudPay
{
    /// <summary>
    /// 退款业务结果查询请求包
    /// </summary>
    public class RefundQueryRequest : CloudPayRequestBase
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
        /// 退款单号
        /// </summary>
        public string refund_sheet_no { get; set; }

        /// <summary>
        /// 退款交易订单号
        /// </summary>
        public string refund_trade_no { get; set; }

        /// <summary>
        /// 退款支付服务编码
        /// </summary>
        public string refund_svrid { get; set; }

        /// <summary>
        /// 退款时间，格式：%Y-%m-%d %H:%M:%S
        /// </summary>
        public string refund_time { get; set; }

        /// <summary>
        /// 默认为False;当发起程序为网页的时候，需要设置为True；表明此用户在扫码业务确认后，让页面继续轮询结果
        /// </summary>
        public bool frontend_query { get; set; }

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
