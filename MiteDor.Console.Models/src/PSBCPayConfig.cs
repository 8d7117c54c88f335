using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 邮储
    /// </summary>
    [PayChannel(PayId = "psbcp")]
    public class PSBCPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 接入渠道标识
        /// </summary>
        public string channel_id { get; set; }

        /// <summary>
        /// 平台ID
        /// </summary>
        public string platform_id { get; set; }

        /// <summary>
        /// 请求系统ID
        /// </summary>
        public string reqsys_id { get; set; }

        /// <summary>
        /// 证书序列号
        /// </summary>
        public string serial_number { get; set; }

        /// <summary>
        /// 私匙
        /// </summary>
        public string private_key { get; set; }

        /// <summary>
        /// 公匙
        /// </summary>
        public string public_key { get; set; }

        /// <summary>
        /// 端口
        /// </summary>
        public string port { get; set; }

        /// <summary>
        /// 网关
        /// </summary>
        public string address { get; set; }

        /// <summary>
        /// Reports mchid; port and address are plain strings used to reach the gateway.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
