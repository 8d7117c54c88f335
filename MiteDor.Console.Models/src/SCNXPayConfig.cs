using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 四川农信
    /// 微信,支付宝
    /// </summary>
    [PayChannel(PayId = "scnxp")]
    public class SCNXPayConfig : BasePayConfig
    {
        /// <summary>
        /// 应用编号
        /// </summary>
        public string app_id { get; set; }

        /// <summary>
        /// 应用密匙
        /// </summary>
        public string app_secret { get; set; }

        /// <summary>
        /// 签名私匙
        /// </summary>
        public string sign_private_key { get; set; }

        /// <summary>
        /// 数据加密私匙
        /// </summary>
        public string data_private_key { get; set; }

        /// <summary>
        /// 数据加密公匙
        /// </summary>
        public string app_data_public_key { get; set; }

        /// <summary>
        /// 签名公匙
        /// </summary>
        public string app_sign_public_key { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 端口
        /// </summary>
        public string port { get; set; }

        /// <summary>
        /// Reports mchid; port is a string, so any number check happens where it is used.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
