using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 翼支付
    /// </summary>
    [PayChannel(PayId = "bestp")]
    public class BestPayConfig : BasePayConfig
    {
        /// <summary>
        /// 应用appid
        /// </summary>
        public string appid { get; set; }

        /// <summary>
        /// openid
        /// </summary>
        public string openid { get; set; }

        /// <summary>
        /// 应用密匙
        /// </summary>
        public string app_secret { get; set; }

        /// <summary>
        /// This channel has no merchant number field, so appid is reported in its place.
        /// </summary>
        public override String GetMerchantId()
        {
            return appid;
        }
    }
}
