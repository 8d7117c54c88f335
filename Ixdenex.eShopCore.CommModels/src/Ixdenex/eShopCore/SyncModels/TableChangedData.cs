/*
 * Protobuf-net change sets for one sync table: updated entities plus the keys of deleted rows. The
 * deleted keys come either bare or paired with a tenant id. Both generic classes also expose their
 * lists as non-generic IList through ITableChangedData, so code that knows the entity and key
 * types only at runtime can read them.
 */
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.SyncModels
{
    /// <summary>
    /// 表更改数据
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    /// <typeparam name="TKey"></typeparam>
    [ProtoContract]
    public class TableChangedData<TEntity, TKey> : ITableChangedData where TEntity : ISyncEntity<TKey>
    {
        [ProtoMember(1)]
        public List<TEntity> Updated { get; set; }

        [ProtoMember(2)]
        public List<TKey> Deleted { get; set; }

        /// <summary>
        /// Returns the same list instance, or null when Updated is unset.
        /// </summary>
        IList ITableChangedData.Updated
        {
            get { return Updated; }
        }

        IList ITableChangedData.Deleted
        {
            get { return Deleted; }
        }
    }

    /// <summary>
    /// Pairs a deleted key with its tenant id; the explicit Key property boxes a value-type TKey.
    /// </summary>
    [ProtoContract]
    public struct DeleteKey<TKey> : IDeleteKeyWithTenantId
    {
        [ProtoMember(1)]
        public string TenantId { get; set; }

        [ProtoMember(2)]
        public TKey Key { get; set; }

        object IDeleteKeyWithTenantId.Key
        {
            get { return this.Key; }
        }
    }

    /// <summary>
    /// String key with tenant id and deletion time; unlike DeleteKey it carries no protobuf
    /// attributes.
    /// </summary>
    public struct DeleteRecStruct
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 租户id
        /// </summary>
        public string TenantId { get; set; }

        /// <summary>
        /// 删除时间
        /// </summary>
        public DateTime DeleteTime { get; set; }

    }

    [ProtoContract]
    public class TableChangedDataWithTenantId<TEntity, TKey> : ITableChangedData where TEntity : ISyncEntity<TKey>
    {
        [ProtoMember(1)]
        public List<TEntity> Updated { get; set; }

        /// <summary>
        /// Deleted entries carry tenant ids here, unlike the bare keys of TableChangedData.
        /// </summary>
        [ProtoMember(2)]
        public List<DeleteKey<TKey>> Deleted { get; set; }

        IList ITableChangedData.Updated
        {
            get { return Updated; }
        }

        IList ITableChangedData.Deleted
        {
            get { return Deleted; }
        }
    }
}
