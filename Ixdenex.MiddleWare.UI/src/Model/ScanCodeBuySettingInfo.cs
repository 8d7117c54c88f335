using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    /// <summary>
    /// 扫码购 settings, read and saved by ScanCodeBuyHelper.
    /// </summary>
    public class ScanCodeBuySettingInfo
    {
        public string ScbUrl { get; set; }
        public string AppID { get; set; }
        public List<ScanCodeBuyBranchInfo> OpenBranchs { get; set; }
    }
}
