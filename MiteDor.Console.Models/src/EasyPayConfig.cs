using System;
using System.Collections.Generic;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 易生支付
    /// </summary>
    [PayChannel(PayId = "easyp")]
    public class EasyPayConfig : BasePayConfig
    {
        /// <summary>
        /// 机构号
        /// </summary>
        public string app_id { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 商户密匙
        /// </summary>
        public string key { get; set; }

        /// <summary>
        /// 终端号
        /// </summary>
        public Dictionary<string, string> terminals { get; set; }

        /// <summary>
        /// Reports mchid, not app_id, which holds the institution number here.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
