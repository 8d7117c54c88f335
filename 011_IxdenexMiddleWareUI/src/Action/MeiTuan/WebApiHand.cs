using System.Net;
using System.Text;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// Posts one action to the middleware's web API (MiddleWareArgs.WebApiUrl), as MeituanConfig's
    /// item-match, ignore and stock-sync buttons call it: the body goes to {url}/{action} as JSON
    /// text and the reply text comes back. Missing from the first commit.
    /// </summary>
    internal static class WebApiHand
    {
        internal static string PostWebApi(string url, string action, string body)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return client.UploadString(url.TrimEnd('/') + "/" + action, "POST", body ?? "");
            }
        }
    }
}
