using System;

namespace Ixdenex.MiddleWare.UI.CloudPay
{
    /// <summary>
    /// Settings for every payment channel together; each channel's configuration is held as a
    /// string, alongside the priority rules and the merchants that can be searched.
    /// </summary>
    public class OfflinePayConfig
    {
        /// <summary>
        /// Tiger+银联收款配置
        /// </summary>
        public String TigerPayLeshua { get; set; }
        /// <summary>
        /// 官方微信收款配置
        /// </summary>
        public String OfficialWechat { get; set; }
        /// <summary>
        /// 官方支付宝收款配置
        /// </summary>
        public String OfficialAlipay { get; set; }
        /// <summary>
        /// Tiger服务收款配置
        /// </summary>
        public String MiteDor { get; set; }
        /// <summary>
        /// 优先级配置
        /// </summary>
        public PayConfigPrioritySettings PrioritySettings { get; set; }
        /// <summary>
        /// 可搜索的商户列表
        /// </summary>
        public SearchableMerchant[] SearchableMerchants { get; set; }
    }
}
