/*
 * Records deleted keys as rows in esc_deleted_keys, one per key; the single-key method delegates
 * to the range method, so both share one insert and optional transaction.
 */
using System.Collections.Generic;
using Dapper;
using System.Data;
using Ixdenex.Abstracts;
using Ixdenex.eShopCore.Components;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    static class DeletedKeysService
    {
        /// <summary>
        /// DeleteTime comes from getdate(), so it reflects the database server's clock.
        /// </summary>
        private const string deleteKeyInsertSql = @"insert into esc_deleted_keys (Id,TenantId,ObjectType,KeyVal,DeleteTime) values (@Id,@TenantId,@ObjectType,@KeyVal,getdate())";

        internal static void AddDeletedKeyRange(SyncObjectType objectType, string tenantId, List<string> keys, IDbConnection channel,IDbTransaction tran=null)
        {
            List<DeleteKeys> deletedKey = new List<DeleteKeys>();
            foreach (var key in keys)
            {
                // Each key gets its own new Id, even when the same key appears twice.
                deletedKey.Add(new DeleteKeys()
                {
                    Id = GuidService.GetGuid32(false),
                    TenantId = tenantId,
                    KeyVal = key,
                    ObjectType = objectType
                });

            }
            // Dapper runs the insert once per list element; given tran, every row joins that
            // transaction.
            channel.Execute(deleteKeyInsertSql, deletedKey,tran);
        }
        internal static void AddDeletedKey(SyncObjectType objectType, string tenantId, string key, IDbConnection channel, IDbTransaction tran = null)
        {
            AddDeletedKeyRange(objectType, tenantId, new List<string> { key }, channel, tran);
        }
    }
}
