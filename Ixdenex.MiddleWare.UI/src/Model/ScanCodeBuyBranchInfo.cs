namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    /// <summary>
    /// One store opened for 扫码购, with its position and view area (ScanCodeBuySettingInfo.OpenBranchs).
    /// </summary>
    public class ScanCodeBuyBranchInfo
    {
        public string BranchNo { get; set; }
        public string BranchName { get; set; }
        public string PositionLat { get; set; }
        public string PositionLon { get; set; }
        public string ViewArea { get; set; }
    }
}
