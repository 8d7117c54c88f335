using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 富友
    /// 支付宝
    /// </summary>
    [PayChannel(PayId = "fuyoup")]
    public class FuYouPayConfig : BasePayConfig
    {
        /// <summary>
        /// 子商户appid
        /// </summary>
        public string sub_appid { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// Reports mchid, not sub_appid.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
