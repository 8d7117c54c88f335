namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    /// <summary>
    /// 哪划算 settings, read and saved by NaHuaSuanHelper.
    /// </summary>
    public class NaHuaSuanSettingInfo
    {
        public string MiddleWareUrl { get; set; }
        public string BranchMiddleWareUrl { get; set; }
        public bool IsOpenBranch { get; set; }
        public string MerchantId { get; set; }
        public string Key { get; set; }
        public string SyncUrl { get; set; }
        public string MainUrl { get; set; }
        public string Version { get; set; }
        public string ShopID { get; set; }
        public string ShopName { get; set; }
        public string ShopKey { get; set; }
        public System.Text.Encoding Encoding { get; set; }
    }
}
