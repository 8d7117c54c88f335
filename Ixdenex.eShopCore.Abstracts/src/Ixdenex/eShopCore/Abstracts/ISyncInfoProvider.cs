/*
 * Looks up the sync information for one tenant key and sync id.
 */
using System;
using System.Threading.Tasks;

namespace Ixdenex.eShopCore.Abstracts
{
    public interface ISyncInfoProvider
    {
        Task<SyncInfo> GetSyncInfo(string tenantKey, Guid syncId);
    }
}
