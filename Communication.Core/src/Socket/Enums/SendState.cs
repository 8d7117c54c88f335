namespace Communication.Core.Socket.Enums
{
    /// <summary>
    /// Unknown is the default value 0, so an unset result reads as neither success nor failure.
    /// </summary>
    public enum SendState
    {
        /// <summary>
        /// 未知
        /// </summary>
        Unknown,
        /// <summary>
        /// 成功
        /// </summary>
        Success,
        /// <summary>
        /// 失败
        /// </summary>
        Failed
    }
}
