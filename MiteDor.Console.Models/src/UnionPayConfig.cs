using System;
using System.Collections.Generic;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 联动支付渠道
    /// (1)微信
    /// </summary>
    [PayChannel(PayId = "up")]
    public class UnionPayConfig : BasePayConfig
    {
        /// <summary>
        /// 联动优势子商户公众号appid
        /// </summary>
        public string sub_appid { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 密匙
        /// </summary>
        public string key { get; set; }

        /// <summary>
        /// 终端号字典
        /// </summary>
        public Dictionary<string, string> terminals { get; set; }

        /// <summary>
        /// Reports mchid; the terminal number for a request has to be looked up in terminals, which
        /// may be null.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
