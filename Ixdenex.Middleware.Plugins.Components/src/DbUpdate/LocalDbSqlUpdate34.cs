/*
 * Adds a nullable Weight decimal(16,4) column to esc_item and to esc_subitem, as two separately
 * numbered steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate34 : UpdateSqlCollection
    {
        public override int Version
        {
            get { return 34; }
        }
        protected override List<UpdateSql> GetSqlList(Abstracts.SystemType systemType)
        {
            // Each column has its own syscolumns guard, so a table that already has Weight is
            // skipped without blocking the other. decimal(16,4) keeps four digits after the point
            // and twelve before, for example 123456789012.3456.
            var list = new List<UpdateSql>
             {
                new UpdateSql(1, @"
                if not exists(select 1 from syscolumns where id=object_id('esc_item') and name='Weight')
                begin
                     alter table esc_item add Weight decimal(16,4) null;
                end
                "),
                new UpdateSql(2, @"
                if not exists(select 1 from syscolumns where id=object_id('esc_subitem') and name='Weight')
                begin
                    alter table esc_subitem add Weight decimal(16,4) null;
                end
                ")

            };
            return list;
        }
    }
}
