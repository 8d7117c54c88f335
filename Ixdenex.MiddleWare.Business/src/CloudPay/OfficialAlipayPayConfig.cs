/*
 * Holds Alipay settings: an UploadItems flag that defaults to true, plus an array of branch
 * merchant entries.
 */
namespace Ixdenex.MiddleWare.Business.CloudPay
{
    public class OfficialAlipayPayConfig
    {
        public bool UploadItems { get; set; } = true;
        public AlipayBranchMerchant[] BranchConfigs { get; set; }
    }
}
