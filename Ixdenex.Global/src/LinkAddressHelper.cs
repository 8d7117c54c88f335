/*
 * Extracts host and port from an absolute address without throwing, and resolves relative URLs
 * against a base.
 */
using System;

namespace Ixdenex.Global
{
    /// <summary>
    /// 链接地址助手类
    /// </summary>
    public static class LinkAddressHelper
    {
        /// <summary>
        /// 解析链接地址
        /// </summary>
        public static bool ParseLinkAddress(string address, out LinkAddrss linkAddress)
        {
            Uri url;
            // Null, empty or non-absolute input gives false and a null result.
            if (string.IsNullOrEmpty(address))
            {
                linkAddress = null;
                return false;
            }
            else if (!Uri.TryCreate(address, UriKind.Absolute, out url))
            {
                linkAddress = null;
                return false;
            }
            // Without an explicit port, Uri uses the scheme default, e.g. 80 for http.
            linkAddress = new LinkAddrss(url.Host, url.Port);
            return true;
        }

        /// <summary>
        /// 合并URL相对路径
        /// </summary>
        public static string CombineUrl(string baseUri, string relativeUri)
        {
            return new Uri(new Uri(baseUri), relativeUri).ToString();
        }
    }
}
