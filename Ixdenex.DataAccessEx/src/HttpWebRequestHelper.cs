using System;
using System.IO;
using System.Net;
using System.Text;

namespace Ixdenex.DataAccessEx
{
    /// <summary>
    /// The HTTP round trip of AgentSqlHelper: builds the request and reads the reply's bytes.
    /// </summary>
    internal static class HttpWebRequestHelper
    {
        public static HttpWebRequest GetWebRequest(string url, string method)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.ContentType = "application/x-www-form-urlencoded";
            req.ServicePoint.Expect100Continue = false;
            req.Method = method;
            req.KeepAlive = false;
            req.Proxy = null;
            return req;
        }

        /// <summary>
        /// The whole body of a JSON reply; any other reply is the agent's error text and is thrown.
        /// </summary>
        public static byte[] GetResponseAsByte(HttpWebResponse rsp)
        {
            using (rsp)
            using (Stream stream = rsp.GetResponseStream())
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                if (rsp.ContentType == null || !rsp.ContentType.StartsWith("application/json", StringComparison.OrdinalIgnoreCase))
                {
                    Encoding encoding = string.IsNullOrEmpty(rsp.CharacterSet) ? Encoding.UTF8 : Encoding.GetEncoding(rsp.CharacterSet);
                    throw new Exception(encoding.GetString(ms.ToArray()));
                }
                return ms.ToArray();
            }
        }
    }
}
