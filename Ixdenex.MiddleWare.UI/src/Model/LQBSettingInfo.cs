/*
 * Holds settings as auto-properties without logic. The decimal amounts start at zero and the flags
 * start false, and no member checks or constrains another.
 */
namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    /// <summary>
    /// 零钱包 settings, read and saved by LQBHelper.
    /// </summary>
    public class LQBSettingInfo
    {
        public bool AllowRepeatReward { get; set; }
        public string MiddleWareUrl { get; set; }
        public decimal LessAmount { get; set; }
        public decimal InitAmount { get; set; }
        public bool PayMode { get; set; }
        public decimal MaxPayAmount { get; set; }
        public decimal StartRewardAmount { get; set; }
        public decimal AllowRewardAmount { get; set; }
        public bool IsOpenBranch { get; set; }
        public string BranchMiddleWareUrl { get; set; }
    }
}
