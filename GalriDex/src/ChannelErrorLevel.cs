namespace GalriDex
{
    /// <summary>
    /// 通知日志级别
    /// </summary>
    public enum ChannelErrorLevel
    {
        /// <summary>
        /// 错误
        /// </summary>
        Error = 0,
        /// <summary>
        /// 警告
        /// </summary>
        Warn = 1,
        /// <summary>
        /// 文本信息
        /// </summary>
        Info = 2
    }
}
