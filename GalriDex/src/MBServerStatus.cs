namespace GalriDex
{
    /// <summary>
    /// 标准链接服务端状态
    /// </summary>
    public enum MBServerStatus
    {
        /// <summary>
        /// 正常运行中，可以接收新链接
        /// </summary>
        Running,
        /// <summary>
        /// 正在停止中，已停止接收新链接
        /// </summary>
        Stopping,
        /// <summary>
        /// 服务器已经停止运行
        /// </summary>
        Stopped
    }
}
