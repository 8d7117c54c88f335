namespace GalriDex
{
    /// <summary>
    /// RPC调用错误
    /// </summary>
    public enum RpcError : byte
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success,

        /// <summary>
        /// 连接已经失效
        /// </summary>
        ConnectionDisconnected,

        /// <summary>
        /// 更新中
        /// </summary>
        RpcUpgrading,

        /// <summary>
        /// 接口未找到
        /// </summary>
        InterfaceNotFound,

        /// <summary>
        /// 方法未找到
        /// </summary>
        MethodNotFound,

        /// <summary>
        /// 序列化错误
        /// </summary>
        SerializeError,

        /// <summary>
        /// 不支持
        /// </summary>
        NotSupport = 7,

        /// <summary>
        /// 消息大小超限
        /// </summary>
        MessageSizeOverLimit,
        /// <summary>
        /// 只允许json调用
        /// </summary>
        OnlyAllowJsonInvoke,

        /// <summary>
        /// 执行异常
        /// </summary>
        ExecuteError = byte.MaxValue
    }
}
