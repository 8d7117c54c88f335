namespace GalriDex
{
    /// <summary>
    /// 客户端的消息类型
    /// </summary>
    public enum MBClientMsgType
    {
        /// <summary>
        /// 握手请求
        /// </summary>
        Handshake = 3,

        /// <summary>
        /// 链接请求
        /// </summary>
        ConnectRequest = 0,
        /// <summary>
        /// 始终消息
        /// </summary>
        CommandInvoked = 1,
        /// <summary>
        /// 调用请求
        /// </summary>
        Invoke = 2
    }
}
