using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 随行付
    /// 支付宝,微信
    /// </summary>
    [PayChannel(PayId = "sxf")]
    public  class SuiXingPayConfig : BasePayConfig
    {
        /// <summary>
        /// 服务商公众号appid
        /// </summary>
        public string sub_appid { get; set; }
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// Reports mchid; sub_appid belongs to the service provider, not to the merchant.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
