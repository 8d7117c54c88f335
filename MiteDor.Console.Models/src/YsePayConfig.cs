using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    ///  银盛支付
    /// </summary>
    [PayChannel(PayId = "ysep")]
    public class YsePayConfig : BasePayConfig
    {
        /// <summary>
        /// 子商户appid
        /// </summary>
        public string sub_appid { get; set; }
        /// <summary>
        /// 银盛商户号
        /// </summary>
        public string mchid { get; set; }
        /// <summary>
        /// 商户名称
        /// </summary>
        public string mchname { get; set; }

        /// <summary>
        /// Reports mchid; mchname is kept only for display.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
