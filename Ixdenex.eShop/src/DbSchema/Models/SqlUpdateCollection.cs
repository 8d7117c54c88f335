/*
 * Subclasses supply a versioned list of SQL update steps, and the list is returned sorted by
 * execution index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdenex.eShop.DbSchema.Models
{
    public abstract class SqlUpdateCollection
    {
        public abstract int Version { get; }
        protected abstract List<SqlUpdateInfo> GetSqlList();

        public List<SqlUpdateInfo> GetUpdateSqlList()
        {
            var list = GetSqlList();

            // OrderBy is a stable sort, so steps that share an ExecuteIndex keep the order
            // GetSqlList gave them.
            return list.OrderBy(a => a.ExecuteIndex).ToList();
        }
    }
}
