using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 云闪付
    /// </summary>
    [PayChannel(PayId = "yp")]
    public class YunPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 商户号证书路径
        /// </summary>
        public string cert { get; set; }

        /// <summary>
        /// 商户号证书密码
        /// </summary>
        public string cert_pwd { get; set; }

        /// <summary>
        /// Reports mchid; cert and cert_pwd are needed alongside it to sign requests.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
