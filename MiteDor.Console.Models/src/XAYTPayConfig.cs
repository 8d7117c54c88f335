using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 校安云通    
    /// rsa2 微信,支付宝
    /// </summary>
    [PayChannel(PayId = "xaytp")]
    public class XAYTPayConfig : BasePayConfig
    {
        /// <summary>
        /// Channel id for this provider, set per config.
        /// </summary>
        public string channelid { get; set; }
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }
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
        /// 响应公匙
        /// </summary>
        public string rsa_public_key { get; set; }

        /// <summary>
        /// Reports mchid; public_key and rsa_public_key are separate keys, the second for
        /// responses.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
