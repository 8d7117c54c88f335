/*
 * Base for one versioned set of update statements. Subclasses supply the statements for each
 * system type, and GetUpdateSqlList returns them sorted by ExecuteIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdenex.Abstracts.DbUpdate.Models
{
    public abstract class UpdateSqlCollection
    {
        protected abstract List<UpdateSql> GetSqlList(SystemType systemType);
        public abstract int Version { get; }

        public List<UpdateSql> GetUpdateSqlList(SystemType systemType)
        {
            return this.GetSqlList(systemType).OrderBy(a => a.ExecuteIndex).ToList();
        }
    }
}
