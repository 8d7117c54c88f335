using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 优云分    
    /// rsa2 微信,支付宝
    /// </summary>
    [PayChannel(PayId = "yyfp")]
    public class YYFPayConfig : BasePayConfig
    {
        /// <summary>
        /// 机构号
        /// </summary>
        public string org_code { get; set; }
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }
        /// <summary>
        /// 商户绑定手机号
        /// </summary>
        public string mobile_no { get; set; }
        /// <summary>
        /// 经度
        /// </summary>
        public string lgtude { get; set; }
        /// <summary>
        /// 纬度
        /// </summary>
        public string lttude { get; set; }
        /// <summary>
        /// 收银员id
        /// </summary>
        public string pos_id { get; set; }

        /// <summary>
        /// Reports mchid; lgtude and lttude are strings, and pos_id holds the cashier id.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
