/*
 * Identifies a sync run by SyncId alone: equality and hashing ignore the tenant key and tables, so
 * two instances with the same SyncId are equal.
 */
using System;
using System.Collections.Generic;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.Abstracts
{
    public class SyncInfo
    {
        public SyncInfo()
        {
        }

        public Guid SyncId { get; set; }
        public string TeneantKey { get; set; }
        public Dictionary<SyncObjectType, TableSyncInfo> Tables { get; set; }

        public override bool Equals(object obj)
        {
            var o = obj as SyncInfo;
            // Null or any other type is never equal.
            if (o == null) return false;
            return o.SyncId == SyncId;
        }

        public override int GetHashCode()
        {
            return SyncId.GetHashCode();
        }
    }
}
