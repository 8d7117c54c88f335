/*
 * HTTP transport the client calls through: a POST with body, content type and headers, a GET
 * returning text, and a GET whose reply may be text or stream.
 */
using System.Collections.Generic;

namespace Ixdenex.TOBPService.Client.Abstracts
{
    /// <summary>
    /// 用于HTTP访问的实现
    /// </summary>
    public interface IHttpImpl
    {
        /// <summary>
        /// Content type defaults to JSON; headers and the accepted response type are optional.
        /// </summary>
        string HttpPost(string url, string paramData, string contentType = "application/json", Dictionary<string, string> headers = null,
            string acceptContentType = null);

        string GetHttp(string url, Dictionary<string, string> headers = null);

        HttpMultipleResponse HttpGetStringOrStream(string url, Dictionary<string, string> headers = null);
    }
}
