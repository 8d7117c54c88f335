using System;
using System.Collections.Generic;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 江苏无锡农商
    /// </summary>
    [PayChannel(PayId = "jswxnsp")]
    public class JSWXNSPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号和商户名称对应
        /// </summary>
        public Dictionary<string,string> mchs { get; set; }

        /// <summary>
        /// 应用appid
        /// </summary>
        public string appid { get; set; }

        /// <summary>
        /// 证书路径
        /// </summary>
        public string cert { get; set; }

        /// <summary>
        /// 证书密码
        /// </summary>
        public string cert_pwd{ get; set; }

        /// <summary>
        /// 公匙
        /// </summary>
        public string public_key { get; set; }

        /// <summary>
        /// Merchant numbers live in mchs, so there is no single one to report; appid is returned
        /// instead.
        /// </summary>
        public override String GetMerchantId()
        {
            return appid;
        }
    }
}
