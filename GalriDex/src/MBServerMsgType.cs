namespace GalriDex
{
    /// <summary>
    /// 服务端的消息类型
    /// </summary>
    public enum MBServerMsgType
    {
        /// <summary>
        /// 关闭连接
        /// </summary>
        Close = 0,
        /// <summary>
        /// 链接响应
        /// </summary>
        ConnectResponse = 1,
        /// <summary>
        /// 调用响应
        /// </summary>
        Invoke = 2,
        /// <summary>
        /// Json调用响应
        /// </summary>
        InvokeJson = 3,
        /// <summary>
        /// 始终消息
        /// </summary>
        CommandInvoked = 4,
        /// <summary>
        /// 握手响应
        /// </summary>
        HandshakeResponse = 5
    }
}
