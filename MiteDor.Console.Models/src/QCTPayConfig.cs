using System;
using System.Collections.Generic;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 数码支付渠道
    /// </summary>
    [PayChannel(PayId = "qctp")]
    public class QCTPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }
        /// <summary>
        /// 机构号
        /// </summary>
        public string org_code { get; set; }

        /// <summary>
        /// 商户私匙
        /// </summary>
        public string private_key { get; set; }
        /// <summary>
        /// 平台公匙
        /// </summary>
        public string public_key { get; set; }

        /// <summary>
        /// 商户绑定的IP地址
        /// </summary>
        public string ip { get; set; }

        /// <summary>
        /// 终端号字典
        /// </summary>
        public Dictionary<string, string> terminals { get; set; }

        /// <summary>
        /// Reports mchid; ip is the address bound to the merchant, and terminals may be null.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
