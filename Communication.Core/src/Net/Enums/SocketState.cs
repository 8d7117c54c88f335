namespace Communication.Core.Net.Enums
{
    /// <summary>
    /// Member values follow declaration order, Closed being 0, so Closed is the default of an unset
    /// field. Adding or reordering members shifts stored numbers.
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
