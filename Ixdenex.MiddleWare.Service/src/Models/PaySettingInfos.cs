/*
 * Holds gateway settings as mutable property bags with no constructors, checks or defaults, so
 * every string stays null and every bool false until a filler sets it. Each gateway class stands
 * alone with no shared base type, so a member added to one is not visible through the others.
 * Values are used as they were filled; nothing here validates a URL, key or certificate path.
 */
using System.Text;

// Settings of the BestPay (three integrations) and YunPay gateways as the middleware's pay helpers
// (BLL/BastPay, BLL/YunPay) and the window's setting pages (Ixdenex.MiddleWare.UI Action/BestPay,
// Action/YunPay) read and fill them from the OpenTool / system options, with the members they use.
namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    public class BestPaySettingInfo
    {
        public bool IsOpenBranch { get; set; }
        public string MiddleWareUrl { get; set; }
        public string BranchMiddleWareUrl { get; set; }
        public string Channel { get; set; }
        public string MerchantId { get; set; }
        public string SubMerchantId { get; set; }
        public string Key { get; set; }
        public string DataKey { get; set; }
        public string SubmitOrderPayUrl { get; set; }
        public string QueryOrderUrl { get; set; }
        public string RefundOrderUrl { get; set; }
        public string ReverseOrderUrl { get; set; }
        public string BusiType { get; set; }
        public string LedgerDetail { get; set; }
        /// <summary>
        /// A System.Text.Encoding instance, unlike YunPaySettingInfo.Encoding, which is a string.
        /// Copying one into the other needs a conversion such as Encoding.GetEncoding(name) or
        /// reading WebName.
        /// </summary>
        public Encoding Encoding { get; set; }
    }

    public class Best2PaySettingInfo
    {
        public bool IsOpenBranch { get; set; }
        public string MiddleWareUrl { get; set; }
        public string BranchMiddleWareUrl { get; set; }
        public string MerchantId { get; set; }
        public string BestPayUrl { get; set; }
        public string SignCertPath { get; set; }
        public string SignCertPwd { get; set; }
        public string LedgerDetail { get; set; }
        public Encoding Encoding { get; set; }
    }

    /// <summary>
    /// Unlike the other two BestPay settings, this class has no IsOpenBranch member, so code that
    /// treats the three BestPay settings alike cannot read that switch from it.
    /// </summary>
    public class Best3PaySettingInfo
    {
        public string MiddleWareUrl { get; set; }
        public string BranchMiddleWareUrl { get; set; }
        public string AppID { get; set; }
        public string Appsecret { get; set; }
        public string OpenID { get; set; }
        public string PayUrl { get; set; }
        public string manufacturer { get; set; }
        public string modelNum { get; set; }
        public Encoding Encoding { get; set; }
    }

    public class YunPaySettingInfo
    {
        public bool IsOpenBranch { get; set; }
        public string MiddleWareUrl { get; set; }
        public string BranchMiddleWareUrl { get; set; }
        public string YunPayUrl { get; set; }
        public string SingleQueryUrl { get; set; }
        public string BackTransUrl { get; set; }
        public string AccessType { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// Encoding is held as text here, not as an Encoding object, so it reaches a consumer
        /// exactly as it was written.
        /// </summary>
        public string Encoding { get; set; }
        public string SignMethod { get; set; }
        /// <summary>
        /// SignCertPath and SignCertPwd are plain strings; nothing here checks that the path names
        /// an existing file.
        /// </summary>
        public string SignCertPath { get; set; }
        public string SignCertPwd { get; set; }
        public string MerId { get; set; }
        public string MerName { get; set; }
        public string MerCatCode { get; set; }
        public string AccInsCode { get; set; }
        public string SubMerId { get; set; }
        public string SubMerName { get; set; }
        public string SubMerAbbr { get; set; }
    }
}
