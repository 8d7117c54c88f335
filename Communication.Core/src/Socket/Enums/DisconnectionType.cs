namespace Communication.Core.Socket.Enums
{
    /// <summary>
    /// 断开连接的方式（服务端传给 DisconnectedEventArgs.DisconnectedMode 的值）
    /// </summary>
    public enum DisconnectionType
    {
        /// <summary>
        /// 对方正常关闭连接（收到 0 字节）
        /// </summary>
        SocketDisconnection,
        /// <summary>
        /// 客户端异常断开
        /// </summary>
        ClientDisconnection,
        /// <summary>
        /// 服务端发送时发现连接已断开
        /// </summary>
        ServerDisconnection
    }
}
