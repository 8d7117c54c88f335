namespace Ixdenex.MiddleWare.UI.CloudPay
{
    /// <summary>
    /// Global priority settings. Priority chooses the category, and the flags decide whether the
    /// bank channel comes first for WeChat or for Alipay.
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
