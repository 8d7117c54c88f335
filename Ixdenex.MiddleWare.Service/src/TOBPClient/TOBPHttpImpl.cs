/*
 * Implements the TOBP client's IHttpImpl by forwarding each request to
 * Handler.TigerIsolatedService. Both GET methods pass a fixed 25000 timeout value. The
 * text-or-binary GET copies the service's result into the client's own HttpMultipleResponse type.
 */
using Tiger.NewHandler;
using Ixdenex.TOBPService.Client.Abstracts;
using System.Collections.Generic;
using System.Text;
using Handler = Tiger.NewHandler.Handler;

namespace Ixdenex.MiddleWare.Service.TOBPClient
{
    /// <summary>
    /// Http实现
    /// </summary>
    class TOBPHttpImpl : IHttpImpl
    {
        /// <summary>
        /// httppost
        /// </summary>
        public string HttpPost(string url, string paramData, string contentType, Dictionary<string, string> headers = null, string acceptContentType = null)
        {
            // The body is encoded as UTF-8, and the caller's headers and accept type pass through
            // unchanged. The service's remaining options get fixed false and empty-string values.
            return Handler.TigerIsolatedService.HttpPost(url, paramData, contentType, Encoding.UTF8, headers, false, "", acceptContentType);
        }

        /// <summary>
        /// httpget
        /// </summary>
        public string GetHttp(string url, Dictionary<string, string> headers = null)
        {
            return Handler.TigerIsolatedService.HttpGet(url, 25000, headers, false);
        }

        /// <summary>
        /// 获取字符串（文本内容）或流（二进制内容）
        /// </summary>
        public Ixdenex.TOBPService.Client.Abstracts.HttpMultipleResponse HttpGetStringOrStream(string url, Dictionary<string, string> headers = null)
        {
            var httpResponseEx = Handler.TigerIsolatedService.HttpGetStringOrStream(url, 25000, headers, false);

            // The service returns its own response type, so its three fields are copied into the
            // type that IHttpImpl declares.
            return new Ixdenex.TOBPService.Client.Abstracts.HttpMultipleResponse()
            {
                IsBinaryResponse = httpResponseEx.IsBinaryResponse,
                ResponseStream = httpResponseEx.ResponseStream,
                ResponseText = httpResponseEx.ResponseText,
            };
        }
    }
}
