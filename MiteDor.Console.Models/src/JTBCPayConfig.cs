using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 交通银行支付
    /// </summary>
    [PayChannel(PayId = "jtbc")]
    public class JTBCPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 签约服务ip
        /// </summary>
        public string sign_ip { get; set; }

        /// <summary>
        /// 签约服务端口
        /// </summary>
        public string sign_port { get; set; }

        /// <summary>
        /// 签约编号
        /// </summary>
        public string sign_no { get; set; }

        /// <summary>
        /// Reports mchid; sign_ip and sign_port are strings, so any port parsing happens where they
        /// are used.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
