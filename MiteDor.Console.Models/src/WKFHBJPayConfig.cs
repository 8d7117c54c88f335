using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 网库付呗
    /// 微信 银联
    /// </summary>
    [PayChannel(PayId = "wkfhbjp")]
    public class WKFHBJPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 密匙
        /// </summary>
        public string key { get; set; }

        /// <summary>
        /// Reports mchid; the key is never exposed through this method.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
