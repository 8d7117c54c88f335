namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// 全域收款优先级设定
    /// </summary>
    public class PayConfigPrioritySettings
    {
        /// <summary>
        /// 收款优先级
        /// </summary>
        public GlobalPriorityCategory Priority { get; set; }
        /// <summary>
        /// 微信支付优先Tiger+银联
        /// </summary>
        public bool WechatTigerPayFirst { get; set; }
        /// <summary>
        /// 支付宝支付优先Tiger+银联
        /// </summary>
        public bool AlipayTigerPayFirst { get; set; }
        /// <summary>
        /// 银行通道费率
        /// </summary>
        public int BankChannelRate { get; set; }
    }
}
