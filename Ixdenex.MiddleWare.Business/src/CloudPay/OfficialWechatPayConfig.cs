/*
 * Holds WeChat settings: an UploadItems flag that defaults to true, plus an array of branch
 * merchant entries.
 */
namespace Ixdenex.MiddleWare.Business.CloudPay
{
    public class OfficialWechatPayConfig
    {
        public bool UploadItems { get; set; } = true;
        public WechatBranchMerchant[] BranchConfigs { get; set; }
    }
}
