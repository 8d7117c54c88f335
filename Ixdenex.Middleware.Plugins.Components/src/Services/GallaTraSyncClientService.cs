using Ixdenex.eShopCore.Abstracts;

namespace Ixdenex.Middleware.Plugins.EShopCore.Services
{
    /// <summary>
    /// The store side of the sync channel that DataSyncRunner attaches for the assistant systems;
    /// the contract (IEShopSyncClientService) declares no operation, so it has nothing to serve.
    /// </summary>
    public class GallaTraSyncClientService : IEShopSyncClientService
    {
    }
}
