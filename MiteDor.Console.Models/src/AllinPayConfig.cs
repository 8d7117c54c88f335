using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 通联支付 [微信,支付宝] rsa2
    /// </summary>
    [PayChannel(PayId = "allinp")]
    public class AllinPayConfig : BasePayConfig
    {
        /// <summary>
        /// 微信公众号/支付宝appid
        /// </summary>
        public string appid { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }
        /// <summary>
        /// 机构号
        /// </summary>
        public string orgid { get; set; }

        /// <summary>
        ///经度
        /// </summary>
        public string longitude { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        public string latitude { get; set; }
        /// <summary>
        /// ip
        /// </summary>
        public string ip { get; set; }

        /// <summary>
        /// Merchant private key, held as a plain string alongside the platform public key.
        /// </summary>
        public string private_key { get; set; }

        /// <summary>
        /// 平台公匙
        /// </summary>
        public string public_key { get; set; }

        /// <summary>
        /// Reports mchid, not orgid; longitude, latitude and ip are strings, so any parsing happens
        /// where they are used.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
