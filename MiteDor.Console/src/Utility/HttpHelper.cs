using System;
using System.IO;
using System.Net;
using System.Text;

namespace MiteDor.Console.Utility
{
    /// <summary>
    /// HTTP posts of the pay console to the pay gateways; failures surface as WebException.
    /// </summary>
    public static class HttpHelper
    {
        /// <summary>Posts a form body (application/x-www-form-urlencoded) and returns the reply text.</summary>
        public static string PostWebRequest(string postUrl, string paramData, Encoding encoding)
        {
            return NewPostWebRequest(postUrl, paramData, "application/x-www-form-urlencoded;charset=" + encoding.WebName, encoding, null);
        }

        /// <summary>
        /// Posts paramData with the given content type; httpsTls true allows TLS 1.0 to 1.2 for
        /// the gateways that need it.
        /// </summary>
        public static string NewPostWebRequest(string postUrl, string paramData, string contentType, Encoding encoding, bool? httpsTls)
        {
            if (httpsTls == true)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            }
            var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
            request.Method = "POST";
            request.ContentType = contentType;
            byte[] body = encoding.GetBytes(paramData ?? "");
            request.ContentLength = body.Length;
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), encoding))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
