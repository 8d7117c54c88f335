namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// http://zx.gopay.com.cn/新一站付/交易查询/数据字典（一般业务）.docx
    /// </summary>
    public class Best2PayResultOrderInfo
    {
        /// <summary>
        /// 商户订单号
        /// </summary>
        public string outTradeNo { get; set; }
        /// <summary>
        /// 平台订单号
        /// </summary>
        public string tradeNo { get; set; }
        /// <summary>
        /// 交易金额
        /// </summary>
        public string tradeAmt { get; set; }
        /// <summary>
        /// 实际支付金额
        /// </summary>
        public string payAmt { get; set; }
        /// <summary>
        /// 交易完成时间（交易成功时返回
        /// </summary>
        public string tradeFinishedDate { get; set; }
        /// <summary>
        /// 交易状态：0:FAILED 交易失败；1:SUCCESS 交易成功;2交易已关闭；3交易未付款；4订单异常
        /// </summary>
        public string tradeStatus { get; set; }
        /// <summary>
        /// 收款商户名称
        /// </summary>
        public string merchantName { get; set; }
        /// <summary>
        /// 收款商户号
        /// </summary>
        public string merchantNo { get; set; }
        /// <summary>
        /// 买家登录号，暂时是买家账号
        /// </summary>
        public string buyerLoginNo { get; set; }
        /// <summary>
        /// 退款标记 0:FAILED 未退款；1:SUCCESS 已退款
        /// </summary>
        public string refundFlag { get; set; }
        /// <summary>
        /// 交易关闭标记(用于商户关闭）
        /// </summary>
        public string closeFlag { get; set; }
        /// <summary>
        /// 支付完成时间
        /// </summary>
        public string payFinishedDate { get; set; }
        /// <summary>
        /// 支付结果码
        /// </summary>
        public string payResultCode { get; set; }
        /// <summary>
        /// 支付结果描述
        /// </summary>
        public string payResultDesc { get; set; }
        /// <summary>
        /// 交易结果描述
        /// </summary>
        public string tradeResultDesc { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Subject { get; set; }
        /// <summary>
        /// 优惠金额
        /// </summary>
        public string discountAmt { get; set; }
    }
}
