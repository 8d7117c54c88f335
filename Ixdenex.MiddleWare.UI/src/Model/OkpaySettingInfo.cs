/*
 * Holds settings as string auto-properties plus one flag, with no logic. Unset strings stay null
 * and IsOpenBranch starts false. LedgerDetail is kept as raw text that this class neither parses
 * nor checks.
 */
namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    /// <summary>
    /// 华联OK支付 settings, read and saved by OkPayHelper.
    /// </summary>
    public class OkpaySettingInfo
    {
        public string MiddleWareUrl { get; set; }
        public string BranchMiddleWareUrl { get; set; }
        public string MerchantId { get; set; }
        public string ClientKey { get; set; }
        public string ClientNo { get; set; }
        public string PayMainUrl { get; set; }
        public string Channel { get; set; }
        public string BusiType { get; set; }
        public bool IsOpenBranch { get; set; }
        public string LedgerDetail { get; set; }
    }
}
