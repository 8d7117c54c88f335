namespace GalriDex
{
    /// <summary>
    /// 关闭连接时的错误码
    /// </summary>
    public enum CloseError
    {
        /// <summary>
        /// 无异常
        /// </summary>
        None,

        /// <summary>
        /// 网络异常引起无法收发数据
        /// </summary>
        Network,

        /// <summary>
        /// 由客户端关闭
        /// </summary>
        ClientClose,

        /// <summary>
        /// 由服务端关闭
        /// </summary>
        ServerClose,

        /// <summary>
        /// 解码失败
        /// </summary>
        DecodeError,

        /// <summary>
        /// 未知异常
        /// </summary>
        Unknown = 9
    }
}
