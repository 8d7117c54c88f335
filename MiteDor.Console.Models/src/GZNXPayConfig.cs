using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 贵州农信
    /// </summary>
    [PayChannel(PayId = "gznx")]
    public class GZNXPayConfig : BasePayConfig
    {
        /// <summary>
        /// 公司应用id
        /// </summary>
        public string appid { get; set; }

        /// <summary>
        /// 公司应用Id(微信)
        /// </summary>
        public string sub_appid { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 子商户号
        /// </summary>
        public string sub_mchid { get; set; }

        /// <summary>
        /// 商户私匙
        /// </summary>
        public string private_key { get; set; }

        /// <summary>
        /// 银行公匙
        /// </summary>
        public string public_key { get; set; }


        /// <summary>
        /// Reports mchid, not sub_mchid.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
