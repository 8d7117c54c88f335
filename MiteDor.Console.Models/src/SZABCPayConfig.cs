using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 苏州银行 微信
    /// </summary>
    [PayChannel(PayId = "szabcp")]
    public class SZABCPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 密匙
        /// </summary>
        public string ckey { get; set; }

        /// <summary>
        /// 16位密匙
        /// </summary>
        public string cKey16 { get; set; }

        /// <summary>
        /// 私匙
        /// </summary>
        public string private_key { get; set; }

        /// <summary>
        /// 机构号
        /// </summary>
        public string sendsite { get; set; }

        /// <summary>
        /// Reports mchid; ckey and cKey16 are separate keys, and sendsite holds the institution
        /// number.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
