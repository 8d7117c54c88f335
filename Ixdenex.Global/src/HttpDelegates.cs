using System.Collections.Generic;
using System.Text;

namespace Ixdenex.Global
{
    // Callbacks that HttpHelper.InitCallback receives; their shapes follow HttpHelper's calls.

    /// <summary>TLS 1.2 POST: returns the response text.</summary>
    public delegate string Tls12HttpPost(string url, string body, string contentType, Encoding encoding,
        Dictionary<string, string> headers, bool useCookies, string certOptionJson, string acceptContentType);

    /// <summary>TLS 1.2 GET: returns the response text.</summary>
    public delegate string Tls12HttpGet(string url, int timeout, Dictionary<string, string> headers, bool useCookies);

    /// <summary>SSL POST: same shape as <see cref="Tls12HttpPost"/>.</summary>
    public delegate string SslHtttPost(string url, string body, string contentType, Encoding encoding,
        Dictionary<string, string> headers, bool useCookies, string certOptionJson, string acceptContentType);

    /// <summary>SSL GET: same shape as <see cref="Tls12HttpGet"/>.</summary>
    public delegate string SslHttpGet(string url, int timeout, Dictionary<string, string> headers, bool useCookies);
}
