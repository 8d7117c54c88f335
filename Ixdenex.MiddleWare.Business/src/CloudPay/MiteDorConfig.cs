using System;

namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// 中间件 api/GetMiteDorConfig2 返回的老虎支付配置
    /// </summary>
    public class MiteDorConfig
    {
        /// <summary>
        /// 服务端的配置
        /// </summary>
        public String Config { get; set; }
        /// <summary>
        /// 可搜索的商户列表
        /// </summary>
        public SearchableMerchant[] SearchableMerchants { get; set; }
    }
}
