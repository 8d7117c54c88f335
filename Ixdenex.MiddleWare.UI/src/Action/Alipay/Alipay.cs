using System;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// The Alipay link's settings as the Alipay screens use them (AlipayHelper._AlipayInfo): the
    /// gateway record that SaveAlipaySetting writes (id, app id, token and its time, platform,
    /// remarks, enabled and deleted flags) and the accounts and tokens the shop screens check and
    /// pass to the gateway.
    /// </summary>
    public class Alipay
    {
        public string Id { get; set; }
        public string AppId { get; set; }
        public string Token { get; set; }
        public bool UseToken { get; set; }
        public string TokenTime { get; set; }
        public string Platform { get; set; }
        public string Remarkes { get; set; }
        public bool IsEnable { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>The merchant's Alipay partner id (PID).</summary>
        public string AlipayPID { get; set; }
        public string AlipayAppID { get; set; }
        /// <summary>The app id the gateway calls are made for.</summary>
        public string alipay_appId { get; set; }
        public string PrivateKey { get; set; }
        /// <summary>The app authorisation token passed with each gateway call.</summary>
        public string AppAuthToken { get; set; }
        public string AlipayAppAuthorizedToken { get; set; }
        public string AlipayAuthLetter { get; set; }
        /// <summary>The token of the shop server the shop records are kept under.</summary>
        public string ShopToken { get; set; }
    }
}
