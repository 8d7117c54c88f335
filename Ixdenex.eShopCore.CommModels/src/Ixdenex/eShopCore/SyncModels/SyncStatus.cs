/*
 * Explicit status codes from Waiting at 0 to Faild at 4.
 */
namespace Ixdenex.eShopCore.SyncModels
{
    /// <summary>
    /// 同步状态
    /// </summary>
    public enum SyncStatus
    {
        Waiting = 0,
        DataError = 1,
        InProcessing = 2,
        Succed = 3,
        Faild = 4,
    }

    
}
