namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    /// <summary>
    /// 手机助手系统 settings, read and saved by MobileAssistantHelper.
    /// </summary>
    public class TigerMobileAssistantInfo
    {
        public string MobileAssistantUrl { get; set; }
        public bool webservice { get; set; }
    }
}
