using System.Configuration;

namespace Ixdenex.MiddleWare.UI.CloudPay
{
    /// <summary>
    /// The window's own cloud-pay settings in App.config: the server area this client chose
    /// (empty when none, and the settings page then shows China).
    /// </summary>
    internal static class ClientSettings
    {
        public static string CLOUDPAY_SERVERAREA_NAME
        {
            get { return ConfigurationManager.AppSettings["CLOUDPAY_SERVERAREA_NAME"] ?? ""; }
        }
    }
}
