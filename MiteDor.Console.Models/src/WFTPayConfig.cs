using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 威富通
    /// </summary>
    [PayChannel(PayId = "wft")]
    public class WFTPayConfig : BasePayConfig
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
        /// Reports mchid; the key pair is held as plain strings.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
