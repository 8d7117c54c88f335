using System.Net.Sockets;

namespace Communication.Core.Socket.Server
{
    /// <summary>
    /// 吸收器信息
    /// </summary>
    public class SocketAbsorberManager
    {
        /// <summary>
        /// 远程IP
        /// </summary>
        public string RemoteIp { get; set; }
        /// <summary>
        /// 连接完成的Socket
        /// </summary>
        public System.Net.Sockets.Socket CurrentSocket { get; set; }

        /// <summary>
        /// 最后刷新时间
        /// </summary>
        public System.DateTime LastRefreshDateTime { get; set; }
    }
}
