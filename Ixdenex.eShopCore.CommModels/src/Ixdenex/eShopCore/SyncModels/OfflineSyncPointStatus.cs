/*
 * Sync point status codes: Created is 0, Uploaded is 1 and Completed is 2.
 */
namespace Ixdenex.eShopCore.SyncModels
{
    /// <summary>
    /// 同步点状态
    /// </summary>
    public enum OfflineSyncPointStatus
    {
        Created = 0,
        Uploaded = 1,
        Completed = 2
    }
}
