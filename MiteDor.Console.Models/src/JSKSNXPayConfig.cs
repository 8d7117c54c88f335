using System;
using System.Collections.Generic;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 江苏农信(KS)
    /// </summary>
    [PayChannel(PayId = "jsksnxp")]
    public class JSKSNXPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 商户名称
        /// </summary>
        public string mch_name { get; set; }

        /// <summary>
        /// 商户公匙
        /// </summary>
        public string public_key { get; set; }

        /// <summary>
        /// 商户私匙
        /// </summary>
        public string private_key { get; set; }

        /// <summary>
        /// 终端号字典
        /// </summary>
        public Dictionary<string, string> terminals { get; set; }

        /// <summary>
        /// Reports mchid; terminals may be null.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
