/*
 * Holds settings as auto-properties without logic or checks; the four decimal amounts and rates
 * start at zero and accept any value, negatives included.
 */
namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    /// <summary>
    /// 积分付款 settings, read and saved by IntegralPayHelper.
    /// </summary>
    public class IntegralPaySettingInfo
    {
        public string MiddleWareUrl { get; set; }
        public string BranchMiddleWareUrl { get; set; }
        public decimal Integral { get; set; }
        public decimal AllowUseMinAmount { get; set; }
        public decimal IntegralAllowUse { get; set; }
        public decimal OrderAmountRate { get; set; }
        public bool IsOpenBranch { get; set; }
    }
}
