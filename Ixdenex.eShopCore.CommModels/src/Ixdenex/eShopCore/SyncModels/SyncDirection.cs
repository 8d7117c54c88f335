namespace Ixdenex.eShopCore.SyncModels
{
    /// <summary>
    /// 同步方向
    /// </summary>
    public enum SyncDirection
    {
        /// <summary>
        /// 上传项数据
        /// </summary>
        Upload,
        /// <summary>
        /// 下载项数据
        /// </summary>
        Download
    }
}
