/*
 * Carries a newly accepted client Socket to ConnectionRequested handlers. The constructor stores
 * the given socket in the public CurrentSocket field, and handlers read it from there.
 */
using System;
using System.Net.Sockets;

namespace Communication.Core.Net.Events
{
    using Socket = System.Net.Sockets.Socket;

    /// <summary>
    /// 网络套节字收到连接请求事件自变量
    /// </summary>
    public class NetworkSockConnectionRequestEventArgs : EventArgs
    {
        public Socket CurrentSocket;
        /// <summary>
        /// 初始化新的连接请求事件自变量的执行个体
        /// </summary>
        /// <param name="socket">新的连接Socket</param>
        public NetworkSockConnectionRequestEventArgs(Socket socket)
        {
            this.CurrentSocket = socket;
        }
    }
}
