using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// JL支付 [微信,支付宝] rsa2
    /// </summary>
    [PayChannel(PayId = "jlp")]
    public class JLPayConfig : BasePayConfig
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
        /// 机构号
        /// </summary>
        public string org_code { get; set; }

        /// <summary>
        /// Merchant private key, held as a plain string.
        /// </summary>
        public string private_key { get; set; }

        /// <summary>
        /// 平台公匙
        /// </summary>
        public string public_key { get; set; }

        /// <summary>
        /// Reports mchid, not org_code.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
