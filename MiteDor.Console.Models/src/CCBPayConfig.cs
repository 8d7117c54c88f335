using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 建设银行支付
    /// </summary>
    [PayChannel(PayId = "ccb")]
    public class CCBPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 柜台号
        /// </summary>
        public string pos_id { get; set; }

        /// <summary>
        /// 分行号
        /// </summary>
        public string bank_id { get; set; }

        /// <summary>
        /// 密匙
        /// </summary>
        public string key { get; set; }
        /// <summary>
        /// 本地退款地址
        /// </summary>
        public string local_refund_url { get; set; }

        /// <summary>
        /// 操作员号
        /// </summary>
        public string oper_id { get; set; }

        /// <summary>
        /// 操作员密码
        /// </summary>
        public string oper_pwd { get; set; }

        /// <summary>
        /// 证书路径
        /// </summary>
        public string cert_location { get; set; }

        /// <summary>
        /// 证书密码
        /// </summary>
        public string cert_pwd { get; set; }

        /// <summary>
        /// Reports mchid only; pos_id and bank_id must travel with it to identify the counter.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
