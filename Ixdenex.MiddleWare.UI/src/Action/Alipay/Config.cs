using System.Configuration;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// The gateway settings of the window's own Alipay application (Alipay2Helper's client and the
    /// authorisation requests of UBaseSet2). They are settings of the program (appSettings, key
    /// "Alipay.&lt;name&gt;"); one that is not set reads as empty, and the gateway then refuses.
    /// </summary>
    internal static class Config
    {
        private static string Get(string name)
        {
            return ConfigurationManager.AppSettings["Alipay." + name] ?? string.Empty;
        }

        public static string URL { get { return Get("URL"); } }
        public static string APPID { get { return Get("APPID"); } }
        public static string RSA_RRIVATE_KEY { get { return Get("RSA_RRIVATE_KEY"); } }
        public static string FORMAT { get { return Get("FORMAT"); } }
        public static string ALIPAY_PUBLIC_KEY { get { return Get("ALIPAY_PUBLIC_KEY"); } }
        public static string CHARSET { get { return Get("CHARSET"); } }
        /// <summary>The page where a merchant authorises the application (FrmAuth).</summary>
        public static string AUTH_URL { get { return Get("AUTH_URL"); } }
    }
}
