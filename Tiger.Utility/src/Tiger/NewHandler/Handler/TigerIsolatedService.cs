using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Tiger.NewHandler.Handler
{
    /// <summary>
    /// The HTTP transport that the middleware hands to its helpers (Ixdenex.Global.HttpHelper's
    /// callbacks, the platform clients): POST and GET with a timeout, extra headers, an optional
    /// cookie jar, an optional client certificate and TLS 1.2 allowed.
    /// </summary>
    public static class TigerIsolatedService
    {
        private static readonly CookieContainer Cookies = new CookieContainer();

        static TigerIsolatedService()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }

        /// <summary>POST over TLS 1.2; the same call as <see cref="HttpPost"/>.</summary>
        public static string Tls12HtttPost(string url, string body, string contentType, Encoding encoding,
            Dictionary<string, string> headers, bool useCookies, string certOptionJson, string acceptContentType)
        {
            return HttpPost(url, body, contentType, encoding, headers, useCookies, certOptionJson, acceptContentType);
        }

        /// <summary>GET over TLS 1.2; the same call as <see cref="HttpGet"/>.</summary>
        public static string Tls12HttpGet(string url, int timeout, Dictionary<string, string> headers, bool useCookies)
        {
            return HttpGet(url, timeout, headers, useCookies);
        }

        /// <summary>
        /// Posts <paramref name="body"/> and returns the reply text (also the text of an error
        /// reply). certOptionJson, when set, is {"CertPath":...,"Password":...} of a client
        /// certificate file.
        /// </summary>
        public static string HttpPost(string url, string body, string contentType, Encoding encoding,
            Dictionary<string, string> headers, bool useCookies, string certOptionJson, string acceptContentType)
        {
            encoding = encoding ?? Encoding.UTF8;
            var request = Create(url, "POST", 100000, headers, useCookies);
            request.ContentType = string.IsNullOrEmpty(contentType) ? "application/x-www-form-urlencoded" : contentType;
            if (!string.IsNullOrEmpty(acceptContentType))
                request.Accept = acceptContentType;
            if (!string.IsNullOrEmpty(certOptionJson))
            {
                var option = JObject.Parse(certOptionJson);
                request.ClientCertificates.Add(new X509Certificate2((string)option["CertPath"], (string)option["Password"],
                    X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet));
            }
            var data = encoding.GetBytes(body ?? "");
            request.ContentLength = data.Length;
            using (var stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);
            using (var response = GetResponse(request))
                return ReadText(response, encoding);
        }

        /// <summary>GETs <paramref name="url"/> and returns the reply text (also of an error reply).</summary>
        public static string HttpGet(string url, int timeout, Dictionary<string, string> headers, bool useCookies)
        {
            var request = Create(url, "GET", timeout, headers, useCookies);
            using (var response = GetResponse(request))
                return ReadText(response, Encoding.UTF8);
        }

        /// <summary>GETs <paramref name="url"/>: text for a text or JSON reply, else the bytes.</summary>
        public static HttpResponseEx HttpGetStringOrStream(string url, int timeout, Dictionary<string, string> headers, bool useCookies)
        {
            var request = Create(url, "GET", timeout, headers, useCookies);
            using (var response = GetResponse(request))
            {
                var type = (response.ContentType ?? "").ToLowerInvariant();
                if (type.StartsWith("text/") || type.Contains("json") || type.Contains("xml"))
                    return new HttpResponseEx { ResponseText = ReadText(response, Encoding.UTF8) };
                var buffer = new MemoryStream();
                using (var stream = response.GetResponseStream())
                    stream.CopyTo(buffer);
                buffer.Position = 0;
                return new HttpResponseEx { IsBinaryResponse = true, ResponseStream = buffer };
            }
        }

        private static HttpWebRequest Create(string url, string method, int timeout, Dictionary<string, string> headers, bool useCookies)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Timeout = timeout;
            request.ReadWriteTimeout = timeout;
            if (useCookies)
                request.CookieContainer = Cookies;
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                        request.ContentType = header.Value;
                    else if (string.Equals(header.Key, "Accept", StringComparison.OrdinalIgnoreCase))
                        request.Accept = header.Value;
                    else if (string.Equals(header.Key, "User-Agent", StringComparison.OrdinalIgnoreCase))
                        request.UserAgent = header.Value;
                    else
                        request.Headers[header.Key] = header.Value;
                }
            }
            return request;
        }

        /// <summary>
        /// The old cloud pay flow's barcode encryption (its text closes "extend:{"encode":"...").
        /// Its algorithm and key are not part of this source and are not rebuilt, so that flow
        /// stops here with this error; the new flow sends the barcode as it is.
        /// </summary>
        public static string EncryptCloudPayBarcode(string barcode)
        {
            throw new NotSupportedException("The cloud pay barcode encryption is not available.");
        }

        private static HttpWebResponse GetResponse(HttpWebRequest request)
        {
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                return (HttpWebResponse)ex.Response;
            }
        }

        private static string ReadText(HttpWebResponse response, Encoding encoding)
        {
            using (var reader = new StreamReader(response.GetResponseStream(), encoding))
                return reader.ReadToEnd();
        }
    }
}
