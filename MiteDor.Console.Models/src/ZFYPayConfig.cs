/*
 * Holds settings for the zfyp channel: merchant number, app id, a private and public key, a
 * location string and a string-to-string terminal dictionary. GetMerchantId returns mchid.
 */
using System;
using System.Collections.Generic;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 招付盈
    /// 微信,支付宝 rsa2
    /// </summary>
    [PayChannel(PayId = "zfyp")]
    public class ZFYPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 应用id
        /// </summary>
        public string app_id { get; set; }


        public string private_key { get; set; }

        public string public_key { get; set; }

        public string location { get; set; }
        /// <summary>
        /// 终端号字典
        /// </summary>
        public Dictionary<string, string> terminals { get; set; }

        /// <summary>
        /// It returns mchid only. app_id and terminals are not consulted, and terminals stays null
        /// until assigned.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
