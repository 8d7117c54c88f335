namespace Ixdenex.eShopCore.Abstracts
{
    /// <summary>
    /// Client side of the sync channel: the store's sync runner attaches an implementation to its
    /// RPC client (beside the remote IEShopSyncServerService) for the central server to call.
    /// No call of this suite goes through it.
    /// </summary>
    public interface IEShopSyncClientService
    {
    }
}
