using System;

namespace MiteDor.Console.Models {
    /// <summary>
    /// 支付宝直连配置
    /// </summary>
    [PayChannel(PayId = "zfb")]
    public class AlipayConfig : BasePayConfig {
        /// <summary>
        /// 支付宝合作者id
        /// </summary>
        public string pid { get; set; }

        /// <summary>
        /// 是否为小程序特约商户
        /// </summary>
        public bool mini_mch { get; set; }

        /// <summary>
        /// 花呗分期3期比例
        /// </summary>
        public Decimal hb_fq_three_ratio { get; set; }

        /// <summary>
        /// 花呗分期6期比例
        /// </summary>
        public Decimal hb_fq_six_ratio { get; set; }

        /// <summary>
        /// 花呗分期12期比例
        /// </summary>
        public Decimal hb_fq_twelve_ratio { get; set; }
        /// <summary>
        /// 支付宝token
        /// </summary>
        public string token { get; set; }

        /// <summary>
        /// The partner id is the merchant number for this channel, so a config without pid reports
        /// null.
        /// </summary>
        public override String GetMerchantId () {
            return pid;
        }
    }
}
