/*
 * Holds settings as auto-properties with no logic. Strings start null and the flags start false.
 * BranchWechats stays null until assigned, so readers check it before use.
 */
using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    /// <summary>
    /// 微信支付 settings, read and saved by WechatHelper.
    /// </summary>
    public class WechatSettingInfo
    {
        public string MiddleWareUrl { get; set; }
        public string BranchMiddleWareUrl { get; set; }
        public bool IsOpenBranch { get; set; }
        public string FeeType { get; set; }
        public bool NoUploadItem { get; set; }
        /// <summary>
        /// The default comparer makes keys case-sensitive; the indexer replaces the value under an
        /// existing key, while Add throws ArgumentException instead.
        /// </summary>
        public Dictionary<string, string> BranchWechats { get; set; }
        public string WechatAppID { get; set; }
        public string WechatAPPSecret { get; set; }
        public string NotifyUrl { get; set; }
        public string IP { get; set; }
        public string ProxyUrl { get; set; }
        public string MchID { get; set; }
        public string MchKey { get; set; }
        public string SslcertPath { get; set; }
        public string SslcertKey { get; set; }
    }
}
