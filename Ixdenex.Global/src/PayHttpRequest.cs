using System.Collections.Generic;
using System.Text;

namespace Ixdenex.Global
{
    /// <summary>
    /// HTTP请求
    /// </summary>
    public struct PayHttpRequest
    {
        /// <summary>
        /// 构造请求
        /// </summary>
        /// <param name="isQuery">是否查询</param>
        /// <param name="url">提交URL</param>
        /// <param name="body">提交内容</param>
        /// <param name="contentType">协议格式</param>
        public PayHttpRequest(bool isQuery, string url, string body, string contentType)
            : this()
        {
            // As a struct, this constructor must assign every property. default(PayHttpRequest)
            // leaves Url and Body null, and sending it fails.
            IsQuery = isQuery;
            Url = url;
            Body = body;
            // Null headers are skipped, so only the standard headers are sent.
            Headers = null;
            // A null encoding means UTF-8 is used both for the request and for the response.
            Encoding = null;
            ContentType = contentType;
            AcceptContentType = null;
            // Null timeouts fall back to the defaults in PayHttpService: 3000 ms to connect, then
            // 7500 ms for queries or 16000 ms for other requests.
            ConnectionTimeout = null;
            ResponseTimeout = null;
            CertOption = null;
            UseCookies = false;
        }

        /// <summary>
        /// 是否查询
        /// </summary>
        public bool IsQuery { get; set; }

        /// <summary>
        /// 提交URL
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 提交内容
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// 自定义头部协议
        /// </summary>
        public Dictionary<string, string> Headers { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public Encoding Encoding { get; set; }

        /// <summary>
        /// 自动使用Cookie
        /// </summary>
        public bool UseCookies { get; set; }

        /// <summary>
        /// 复合证书选项
        /// </summary>
        public ClientCertOption CertOption { get; set; }

        /// <summary>
        /// 协议格式
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// 接收的默认协议
        /// </summary>
        public string AcceptContentType { get; set; }
        
        /// <summary>
        /// 连接超时时间
        /// </summary>
        public int? ConnectionTimeout { get; set; }

        /// <summary>
        /// 响应超时时间
        /// </summary>
        public int? ResponseTimeout { get; set; }
    }
}
