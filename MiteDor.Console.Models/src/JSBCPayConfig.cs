using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 江苏银行
    /// 微信,支付宝,云闪付
    /// </summary>
    [PayChannel(PayId = "jsbcp")]
    public class JSBCPayConfig : BasePayConfig
    {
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
        /// Reports mchid; cert holds a path, not the certificate content.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
