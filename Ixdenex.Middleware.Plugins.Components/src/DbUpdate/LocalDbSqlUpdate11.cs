/*
 * Supplies the version 11 update, one step that redefines OfflineClassNo in esc_item as a nullable
 * varchar(12).
 */
using System.Collections.Generic;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate11 : UpdateSqlCollection
    {
        public override int Version => 11;
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {

            // The step has no existence check, so it needs esc_item and its OfflineClassNo column
            // to be present and fails otherwise.
            var list = new List<UpdateSql>
            {
                new UpdateSql(1,
@"alter table esc_item alter column OfflineClassNo varchar(12)  null;"),

            };
            return list;
        }
    }
}
