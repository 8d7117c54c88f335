/*
 * Exposes a synced entity's TKey key, tenant id, update time and version through methods rather
 * than properties.
 */
using System;

namespace Ixdenex.eShopCore.SyncModels
{
    public interface ISyncEntity<TKey>
    {
        DateTime GetUpdateTime();
        TKey GetKey();
        string GetTenantId();
        string GetVersion();
    }
}
