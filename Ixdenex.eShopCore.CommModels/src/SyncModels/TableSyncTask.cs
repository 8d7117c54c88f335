/*
 * Sync job for one table, restricted to entities with TKey keys. It holds the table code, the
 * update-time column, optional time points and the keys to update or delete.
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels.SyncModels
{
    public class TableSyncTask<TEntity,TKey> where TEntity: ISyncEntity<TKey>
    {
        public string TableCode { get; set; }
        public string UpdateTimeColumn { get; set; }
        public SyncObjectType DeleteType { get; set; }
        public DateTime? UpdateTime { get; set; }
        public DateTime? DeleteTime { get; set; }
        public TKey[] UpdateKeys { get; set; }
        public TKey[] DeleteKeys { get; set; }
    }
}
