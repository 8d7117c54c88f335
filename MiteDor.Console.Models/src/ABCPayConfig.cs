using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 农行直连(支付宝,微信)
    /// </summary>
    [PayChannel(PayId = "abc")]
    public class ABCPayConfig : BasePayConfig
    {
        /// <summary>
        /// 签名类型
        /// </summary>
        public string sign_type { get; set; }

        /// <summary>
        /// 证书路径
        /// </summary>
        public string cert { get; set; }

        /// <summary>
        /// 证书密码
        /// </summary>
        public string cert_pwd { get; set; }

        /// <summary>
        /// socket请求地址
        /// </summary>
        public string socket_address { get; set; }

        /// <summary>
        /// socket请求端口
        /// </summary>
        public string socket_port { get; set; }

        /// <summary>
        /// socket商户密码
        /// </summary>
        public string socket_pwd { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 子商户appid
        /// </summary>
        public string sub_appid { get; set; }

        /// <summary>
        /// Reports mchid; the socket address, port and password are stored as strings, so any
        /// numeric check has to happen when they are used.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
