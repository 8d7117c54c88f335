/*
 * Tenant-aware variant of the table sync task. It pairs each update or delete key with a tenant
 * string, the same shape that KeysUtility.GetKeysWithTenantId returns, and adds a task id.
 */
using System;
using System.Collections.Generic;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels.SyncModels
{
    public class TableSyncTaskWithTenant<TEntity,TKey> where TEntity: ISyncEntity<TKey>
    {
        public Guid TaskId { get; set; }
        public string TableCode { get; set; }
        public string UpdateTimeColumn { get; set; }
        public SyncObjectType ObjectType { get; set; }
        public DateTime? UpdateTime { get; set; }
        public DateTime? DeleteTime { get; set; }
        public KeyValuePair<string, TKey>[] UpdateKeys { get; set; }
        public KeyValuePair<string, TKey>[] DeleteKeys { get; set; }
    }
}
