/*
 * Two independent boolean flags with no logic, both false by default; PayConfigPrioritySettings
 * carries the same pair plus a priority and a rate.
 */
namespace Ixdenex.MiddleWare.UI.CloudPay
{
    public class NoneMiteDorPrioritySettings
    {
        /// <summary>
        /// 微信支付优先Tiger+银联
        /// </summary>
        public bool WechatTigerPayFirst { get; set; }
        /// <summary>
        /// 支付宝支付优先Tiger+银联
        /// </summary>
        public bool AlipayTigerPayFirst { get; set; }
    }
}
