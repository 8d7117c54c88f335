namespace Communication.Core.Socket.Enums
{
    /// <summary>
    /// Same names as the enum in Communication.Core.Net.Enums but a separate type; converting
    /// between them needs an explicit cast or mapping.
    /// </summary>
    public enum SocketState
    {
        /// <summary>
        /// 套接字已关闭
        /// </summary>
        Closed,
        /// <summary>
        /// 套接字正在关闭
        /// </summary>
        Closing,
        /// <summary>
        /// 套接字已连接
        /// </summary>
        Connected,
        /// <summary>
        /// 套接字正在连接
        /// </summary>
        Connecting,
        /// <summary>
        /// 套接字已监听
        /// </summary>
        Listening,
    }
}
