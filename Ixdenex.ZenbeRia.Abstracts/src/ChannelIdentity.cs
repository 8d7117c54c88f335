/*
 * Holds the identity carried by a channel: its token, system type, SaaS flag, and an untyped Tag
 * whose meaning differs between server and client.
 */
using Ixdenex.Abstracts;

namespace Ixdenex.ZenbeRia.Abstracts
{
    public class ChannelIdentity
    {
        public string Token { get; set; }

        public SystemType SystemType { get; set; }

        public bool SaasFlag { get; set; }

        /// <summary>
        /// <para>服务器端用于保存连接的额外状态</para>
        /// <para>客户端用于保存从搜索服务器返回的连接IP等信息</para>
        /// </summary>
        public object Tag { get; set; }
    }
}
