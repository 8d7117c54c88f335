using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 陕西信合    
    /// rsa2 微信,支付宝
    /// </summary>
    [PayChannel(PayId = "sxxh2p")]
    public class SXXH2PayConfig : BasePayConfig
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
        /// Reports mchid; registered separately from the sxxhp channel although the fields match.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
