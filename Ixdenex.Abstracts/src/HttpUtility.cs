/*
 * Sends GET and POST requests through HttpWebRequest. Each public method builds its request with
 * CreateRequest, then hands the response to ReadResponse, which decodes the whole body as UTF-8
 * and disposes the response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Ixdenex.Abstracts
{
    /// <summary>
    /// Http请求辅助类：发送Get/Post请求，并以UTF8的编码方式将返回的内容解码为字符串。
    /// </summary>
    public static class HttpUtility
    {
        public static string HttpGet(string uri, IEnumerable<KeyValuePair<string, string>> headers, int timeout)
        {
            HttpWebRequest request = CreateRequest(uri, "GET", headers, timeout);
            // Blocks the calling thread. An error status or a network failure reaches the caller
            // as a WebException, not as text.
            return ReadResponse(request.GetResponse());
        }

        public static async Task<string> HttpGetAsync(string uri, IEnumerable<KeyValuePair<string, string>> headers, int timeout)
        {
            HttpWebRequest request = CreateRequest(uri, "GET", headers, timeout);
            return ReadResponse(await request.GetResponseAsync());
        }

        public static async Task<string> HttpPostAsync(string uri, string content, IEnumerable<KeyValuePair<string, string>> headers, int timeout, string contentType)
        {
            HttpWebRequest request = CreateRequest(uri, "POST", headers, timeout);
            request.ContentType = contentType;
            // A null content is sent as an empty body with ContentLength 0. ContentLength is set
            // before the request stream is opened, and the stream is closed before the response is
            // requested, so the body is complete.
            byte[] body = Encoding.UTF8.GetBytes(content ?? string.Empty);
            request.ContentLength = body.Length;
            using (Stream stream = await request.GetRequestStreamAsync())
            {
                await stream.WriteAsync(body, 0, body.Length);
            }
            return ReadResponse(await request.GetResponseAsync());
        }

        /// <summary>
        /// 以UTF8编码对Url参数值编码，空格编码为'+'。
        /// </summary>
        public static string UrlEncode(string value)
        {
            // For example, "a b&c" becomes "a+b%26c".
            return WebUtility.UrlEncode(value);
        }

        /// <summary>
        /// timeout, in milliseconds, bounds both the wait for the response and each read or write
        /// on the streams. A repeated header key keeps its last value.
        /// </summary>
        private static HttpWebRequest CreateRequest(string uri, string method, IEnumerable<KeyValuePair<string, string>> headers, int timeout)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.Timeout = timeout;
            request.ReadWriteTimeout = timeout;
            if (headers != null)
            {
                foreach (var kv in headers)
                {
                    request.Headers[kv.Key] = kv.Value;
                }
            }
            return request;
        }

        private static string ReadResponse(WebResponse response)
        {
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
