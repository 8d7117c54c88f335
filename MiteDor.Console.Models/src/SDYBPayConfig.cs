/*
 * Holds settings for the channel named by the PayingType.sdybppc constant rather than a string
 * literal: an appid and secret, with the appid serving as merchant id.
 */
using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// SDYB支付
    /// </summary>
    [PayChannel(PayId = PayingType.sdybppc)]
    public class SDYBPayConfig : BasePayConfig
    {
        /// <summary>
        /// 应用appid
        /// </summary>
        public string appid { get; set; }
        
        /// <summary>
        /// 应用密匙
        /// </summary>
        public string app_secret { get; set; }

        /// <summary>
        /// There is no separate merchant number here, so the appid is reported as the merchant id.
        /// </summary>
        public override String GetMerchantId()
        {
            return appid;
        }
    }
}
