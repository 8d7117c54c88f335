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
        Notify,
        /// <summary>
        /// 开始应答并请求（AgenHelper：打印等终端指令）
        /// </summary>
        StartReplyAndRequest,
        /// <summary>
        /// 异步任务请求（AgenHelper：执行任务后回传结果）
        /// </summary>
        AsyncTaskRequest
    }
}
