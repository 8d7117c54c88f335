using System;
using System.Collections.Generic;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 长沙银行
    /// </summary>
    [PayChannel(PayId = "csep")]
    public class CSEPayConfig : BasePayConfig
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
        /// 密匙
        /// </summary>
        public string key { get; set; }
        /// <summary>
        /// 收银员字典
        /// </summary>
        public Dictionary<string, string> cashiers { get; set; }

        /// <summary>
        /// Reports mchid; cashiers maps values per cashier and may be null.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
