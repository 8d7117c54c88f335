using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 成都农商银行
    /// 微信,支付宝,云闪付
    /// </summary>
    [PayChannel(PayId = "cdnsp")]
    public class CDNSPayConfig : BasePayConfig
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
        /// 商户名称
        /// </summary>
        public string mch_name { get; set; }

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
