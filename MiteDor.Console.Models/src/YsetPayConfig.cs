/*
 * Holds settings for the ysetp channel: a merchant number and merchant name, with the merchant
 * number reported as the merchant id.
 */
using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    ///  银盛支付(新版)
    /// </summary>
    [PayChannel(PayId = "ysetp")]
    public class YsetPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }
        /// <summary>
        /// 商户名称
        /// </summary>
        public string mchname { get; set; }

        /// <summary>
        /// It returns mchid only; mchname is not consulted.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
