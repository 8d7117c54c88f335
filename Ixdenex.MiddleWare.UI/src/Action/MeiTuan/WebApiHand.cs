using System.Text;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// Posts one action to the middleware's web API (MiddleWareArgs.WebApiUrl), as MeituanConfig's
    /// item-match, ignore and stock-sync buttons call it: the body goes to {url}/{action} as JSON
    /// text (HttpHelper.JsonPostWebRequest, no TLS hand-off) and the reply text comes back.
    /// </summary>
    internal static class WebApiHand
    {
        internal static string PostWebApi(string url, string action, string body)
        {
            return Ixdenex.Global.HttpHelper.JsonPostWebRequest(url.TrimEnd('/') + "/" + action, body ?? "", Encoding.UTF8, false);
        }
    }
}
