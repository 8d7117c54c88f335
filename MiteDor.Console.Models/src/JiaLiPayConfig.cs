using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 嘉联支付
    /// 微信,支付宝
    /// </summary>
    [PayChannel(PayId = "jialip")]
    public class JiaLiPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 终端号
        /// </summary>
        public string ticket { get; set; }

        /// <summary>
        /// 微信子商户appid
        /// </summary>
        public string sub_appid { get; set; }

        /// <summary>
        /// 微信子商户openid
        /// </summary>
        public string sub_openid { get; set; }

        /// <summary>
        /// Merchant private key, held as a plain string.
        /// </summary>
        public string private_key { get; set; }

        /// <summary>
        /// Platform public key, held as a plain string.
        /// </summary>
        public string public_key { get; set; }

        /// <summary>
        /// Reports mchid; ticket holds the terminal number.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
