using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 优优云扫 [支付宝]
    /// </summary>
    [PayChannel(PayId = "uup")]
    public class UUPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 商户密匙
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
