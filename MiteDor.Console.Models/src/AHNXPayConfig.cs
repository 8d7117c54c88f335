using System;
using System.Collections.Generic;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 安徽农信
    /// (1)微信
    /// </summary>
    [PayChannel(PayId = "ahnx")]
    public class AHNXPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 终端号字典
        /// </summary>
        public Dictionary<string, string> terminals { get; set; }


        /// <summary>
        /// 密匙
        /// </summary>
        public string key { get; set; }

        /// <summary>
        /// Reports mchid; terminals may be null when no terminal has been set up.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
