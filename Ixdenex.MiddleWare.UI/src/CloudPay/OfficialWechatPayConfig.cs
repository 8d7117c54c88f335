/*
 * An update flag plus an array of WechatBranchMerchant entries, mirroring the Alipay and Leshua
 * configs; the array stays null unless assigned.
 */
namespace Ixdenex.MiddleWare.UI.CloudPay
{
    public class OfficialWechatPayConfig
    {
        /// <summary>
        /// 是否更新配置文件中的各个配置项
        /// </summary>
        public bool UpdateItems { get; set; }
        /// <summary>
        /// 分支机构配置列表
        /// </summary>
        public WechatBranchMerchant[] BranchConfigs { get; set; }
    }
}
