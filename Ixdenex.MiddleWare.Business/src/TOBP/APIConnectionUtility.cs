using System.Configuration;

namespace Ixdenex.MiddleWare.Business.TOBP
{
    /// <summary>
    /// Where the coupon-plan web service is: its base address is the "APIConnectionBaseString"
    /// setting, and Cookie is what the plan calls send with each request.
    /// </summary>
    public static class APIConnectionUtility
    {
        public static string ConnectionBaseString
        {
            get { return (ConfigurationManager.AppSettings["APIConnectionBaseString"] ?? "").TrimEnd('/'); }
        }

        public static string Cookie { get; set; }
    }
}
