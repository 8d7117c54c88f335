using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 工商直连(rsa2)
    /// </summary>
    [PayChannel(PayId = "icbc")]
    public class ICBCPayConfig : BasePayConfig
    {
        /// <summary>
        /// 公司应用id
        /// </summary>
        public string appid { get; set; }

        /// <summary>
        /// 公司应用id(微信)
        /// </summary>
        public string sub_appid { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 商户私匙
        /// </summary>
        public string private_key { get; set; }

        /// <summary>
        /// 银行公匙
        /// </summary>
        public string public_key { get; set; }

        /// <summary>
        /// 支付下单版本
        /// </summary>
        public string version_pay { get; set; }

        /// <summary>
        /// 支付查询版本
        /// </summary>
        public string version_query { get; set; }

        /// <summary>
        /// 退款版本
        /// </summary>
        public string version_refund { get; set; }

        /// <summary>
        /// 退款查询版本
        /// </summary>
        public string version_refundquery { get; set; }

        /// <summary>
        /// Reports mchid; the four version strings are chosen separately for pay, query, refund and
        /// refund query calls.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
