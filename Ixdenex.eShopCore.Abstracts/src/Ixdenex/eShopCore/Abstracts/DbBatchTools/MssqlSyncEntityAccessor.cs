/*
 * Gives SQL Server code one shared accessor per entity type; since CreateProperty is not
 * overridden, each property gets the base SyncEntityProperty handling.
 */
using System;
using System.Collections.Concurrent;
using Ixdenex.Abstracts.Reflection;

namespace Ixdenex.eShopCore.Abstracts.DbBatchTools
{
    /// <summary>
    /// SQSERVER数据库中的表操作
    /// </summary>
    public class MssqlSyncEntityAccessor : SyncEntityAccessor
    {
        /// <summary>
        /// SQLSERVER中值补差字段的不同
        /// </summary>
        public static MssqlSyncEntityAccessor Get(Type type)
        {
            // The Lazy wrapper makes the constructor run once per type even when threads race in
            // GetOrAdd.
            return caches.GetOrAdd(type, t => new Lazy<MssqlSyncEntityAccessor>(() => new MssqlSyncEntityAccessor(t))).Value;
        }
        private static ConcurrentDictionary<Type, Lazy<MssqlSyncEntityAccessor>> caches
            = new ConcurrentDictionary<Type, Lazy<MssqlSyncEntityAccessor>>();

        private MssqlSyncEntityAccessor(Type type)
            : base(type)
        {
        }

    }
}
