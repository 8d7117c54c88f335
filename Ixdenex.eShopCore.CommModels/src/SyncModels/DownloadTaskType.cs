/*
 * Explicit values: Full is 0 and Batch is 1.
 */
namespace Ixdenex.eShopCore.CommModels.SyncModels
{
    /// <summary>
    /// 下载任务类型
    /// </summary>
    public enum DownloadTaskType
    {
        Full = 0,
        Batch = 1
    }
}
