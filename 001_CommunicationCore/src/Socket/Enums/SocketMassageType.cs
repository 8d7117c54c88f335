namespace Communication.Core.Socket.Enums
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public enum SocketMassageType:byte
    {
        /// <summary>
        /// 标识
        /// </summary>
        Identify,
        /// <summary>
        /// 普通消息
        /// </summary>
        Message,
        /// <summary>
        /// 文件流
        /// </summary>
        FileStream,
        /// <summary>
        /// 通知
        /// </summary>
        Notify
    }
}
