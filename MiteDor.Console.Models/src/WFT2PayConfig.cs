using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 威富通(新版)
    /// </summary>
    [PayChannel(PayId = "wft2")]
    public class WFT2PayConfig : BasePayConfig
    {
        /// <summary>
        /// 子商户的appid
        /// </summary>
        public string sub_appid { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// app私匙
        /// </summary>
        public string private_key { get; set; }

        /// <summary>
        /// 平台公匙
        /// </summary>
        public string public_key { get; set; }

        /// <summary>
        /// Same fields as the older wft channel but registered under its own channel id, so both
        /// configs can exist side by side.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
