namespace Ixdenex.eShopCore.CommModels.Domain.CloudPay
{
    /// <summary>
    /// 渠道选项
    /// </summary>
    public enum request_channel
    {
        /// <summary>
        /// 微信公众号支付
        /// </summary>
        WeChatOfficialAccountPay = 1,

        /// <summary>
        /// 微信小程序支付
        /// </summary>
        WeChatMiniProgramPay = 2,

        /// <summary>
        /// 支付宝服务窗支付
        /// </summary>
        AlipayServiceWindowPay = 3,

        /// <summary>
        /// 支付宝小程序支付
        /// </summary>
        AlipayMiniProgramPay = 4
    }
}
