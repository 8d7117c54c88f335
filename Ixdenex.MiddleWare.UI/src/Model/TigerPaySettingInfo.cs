/*
 * Holds settings as auto-properties without logic. Strings stay null, the two flags start false,
 * and ls_branch_machs stays null until assigned.
 */
using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    /// <summary>
    /// 泰格PAY settings, read and saved by TigerPayHelper.
    /// </summary>
    public class TigerPaySettingInfo
    {
        public string MiddleWareUrl { get; set; }
        public string BranchMiddleWareUrl { get; set; }
        /// <summary>
        /// This string-to-string map uses the default, case-sensitive comparer; the indexer
        /// overwrites an existing key, while Add throws on a duplicate.
        /// </summary>
        public Dictionary<string, string> ls_branch_machs { get; set; }
        public string ls_mchid { get; set; }
        public string cib_mchid { get; set; }
        public string cib_mchkey { get; set; }
        public string fy_mchid { get; set; }
        public string first_pay { get; set; }
        public string ccb_branchno { get; set; }
        public string ccb_mchid { get; set; }
        public string ccb_posid { get; set; }
        public bool nouploaditem { get; set; }
        public bool IsOpenBranch { get; set; }
        public string ccb_mchkey { get; set; }
    }
}
