/*
 * Holds a URL and port pair, accepting the port as an int, string or decimal, and renders it as
 * "url:port" with an http scheme added when missing.
 */
namespace Ixdenex.Global
{
    /// <summary>
    /// 链接地址
    /// </summary>
    public class LinkAddrss
    {
        /// <summary>
        /// 带Url和Port的链接地址参数
        /// </summary>
        /// <param name="url">链接Url</param>
        /// <param name="port">Port</param>
        public LinkAddrss(string url, int port)
        {
            Url = url;
            Port = port;
        }

        /// <summary>
        /// 带Url和Port的链接地址参数(Port为字符串形式)
        /// </summary>
        public LinkAddrss(string url, string port)
        {
            Url = url;
            int p;
            // If parsing fails, p is set to 0, so a text port such as "abc" gives Port 0.
            int.TryParse(port, out p);
            Port = p;
        }

        /// <summary>
        /// 使用decimal类型初始化
        /// </summary>
        public LinkAddrss(string url, decimal port)
        {
            Url = url;
            // The cast drops the fraction, so 8080.9 becomes 8080; a value outside the int range
            // throws OverflowException.
            Port = (int)port;
        }

        /// <summary>
        /// 链接Url
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// Port
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// 重载ToString
        /// </summary>
        public override string ToString()
        {
            string format = "{0}:{1}";
            // A null Url throws here.
            if(!Url.StartsWith("http"))
            {
                // The prefix is stored back into Url, so later calls find it already present.
                Url = string.Format("http://{0}", Url);
            }
            return string.Format(format, this.Url, this.Port);
        }
    }
}
