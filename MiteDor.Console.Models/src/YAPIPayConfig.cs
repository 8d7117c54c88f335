using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// YAPI支付
    /// </summary>
    [PayChannel(PayId = "yapi")]
    public class YAPIPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 商户名称
        /// </summary>
        public string mch_name { get; set; }

        /// <summary>
        /// 机构号
        /// </summary>
        public string org_id { get; set; }

        /// <summary>
        /// 客户端号
        /// </summary>
        public string client_id { get; set; }

        /// <summary>
        /// 密匙
        /// </summary>
        public string key { get; set; }

        /// <summary>
        /// Reports mchid; org_id and client_id identify the institution and client, not the
        /// merchant.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
