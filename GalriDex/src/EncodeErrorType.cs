namespace GalriDex
{
    /// <summary>
    /// 编码错误类型
    /// </summary>
    internal enum EncodeErrorType
    {
        /// <summary>
        /// 超出最大长度
        /// </summary>
        OverMaxSize,
        /// <summary>
        /// 不够分配
        /// </summary>
        DefaultSizeIsSmall
    }
}
