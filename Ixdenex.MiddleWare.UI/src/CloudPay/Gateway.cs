using System;
using System.Text;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.UI.CloudPay
{
    /// <summary>
    /// The test page's call to the cloud-pay relay (FrmCloudPayConfig): the JSON body is posted,
    /// or the address fetched, and the reply text returned; a failed call throws to the caller.
    /// </summary>
    internal static class Gateway
    {
        public static string WebApiRequest(string url, string body, string method)
        {
            if (string.Equals(method, "post", StringComparison.OrdinalIgnoreCase))
                return HttpHelper.JsonPostWebRequest(url, body, Encoding.UTF8, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
            return HttpHelper.GetHttp(url, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
        }
    }
}
