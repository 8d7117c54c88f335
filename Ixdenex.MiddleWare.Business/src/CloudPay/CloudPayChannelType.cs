/*
 * Holds the cloud pay channel ids as constants, each named exactly like its own lower-case text
 * value.
 */
namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// 云支付通道编号（SearchableMerchant.ChannelId 的取值）。
    /// </summary>
    public static class CloudPayChannelType
    {
        public const string alipay = "alipay";

        public const string weixin = "weixin";

        public const string tigerpay_bank = "tigerpay_bank";
    }
}
