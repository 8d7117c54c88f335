using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 翼支付新版 rsa2
    /// </summary>
    [PayChannel(PayId = "best3p")]
    public class Best3PayConfig : BasePayConfig
    {
        /// <summary>
        /// 服务商平台编号
        /// </summary>
        public string platform_id { get; set; }
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }
        /// <summary>
        /// 特约商户渠道标识
        /// </summary>
        public string app_id { get; set; }

        /// <summary>
        /// 证书路径
        /// </summary>
        public string cert { get; set; }

        /// <summary>
        /// 证书密码
        /// </summary>
        public string cert_pwd { get; set; }

        /// <summary>
        /// 公匙
        /// </summary>
        public string public_key { get; set; }

        /// <summary>
        /// 请求地址
        /// </summary>
        public string address { get; set; }

        /// <summary>
        /// Reports mchid, not platform_id or app_id; cert holds a path.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
