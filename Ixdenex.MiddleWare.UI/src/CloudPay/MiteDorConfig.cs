/*
 * Plain data holder for a server configuration string plus a SearchableMerchant array; both
 * properties are null until assigned.
 */
using System;

namespace Ixdenex.MiddleWare.UI.CloudPay
{
    public class MiteDorConfig
    {
        /// <summary>
        /// 服务端的Tiger点餐系统配置
        /// </summary>
        public String Config { get; set; }
        /// <summary>
        /// 可搜索的商户列表
        /// </summary>
        public SearchableMerchant[] SearchableMerchants { get; set; } 
    }
}
