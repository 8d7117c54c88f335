using System.Text;

// Settings of the UMPay and NaHuaSuan gateways as the middleware's pay helpers (BLL/UMPay,
// BLL/NaHuaSuan) read them, next to the BestPay/YunPay ones of src/Models/PaySettingInfos.cs
// (the window, Ixdenex.MiddleWare.UI, fills the same properties from its setting pages).
namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    public class UMPaySettingInfo
    {
        public Encoding Encoding { get; set; }
        public string MiddleWareUrl { get; set; }
        public string BranchMiddleWareUrl { get; set; }
        public bool IsOpenBranch { get; set; }
        public string Type { get; set; }
        public string MerchantId { get; set; }
        public string DataKey { get; set; }
        public int WaitTime { get; set; }
        public string PrivateKeyPath { get; set; }
        public string PublicKeyPath { get; set; }
        public string MainUrl { get; set; }
        public string GetDetailUrl { get; set; }
        public string SubmitOrderPayCode { get; set; }
        public string QueryOrderCode { get; set; }
        public string RefundOrderCode { get; set; }
        public string ReverseOrderCode { get; set; }
        public string Channel { get; set; }
    }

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
        public Encoding Encoding { get; set; }
    }
}
