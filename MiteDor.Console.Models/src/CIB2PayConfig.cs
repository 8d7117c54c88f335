using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 兴业银行新版  rsa2 微信,支付宝
    /// </summary>
    [PayChannel(PayId = "cib2")]
    public class CIB2PayConfig : BasePayConfig
    {
        /// <summary>
        /// 用户编号
        /// </summary>
        public string user_code { get; set; }
        /// <summary>
        /// 机构编号
        /// </summary>
        public string org_code { get; set; }
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }
        /// <summary>
        /// 私匙
        /// </summary>
        public string private_key { get; set; }

        /// <summary>
        /// 公匙
        /// </summary>
        public string public_key { get; set; }
        /// <summary>
        /// Reports mchid, not user_code or org_code.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
