/*
 * Version 16 is one SQL Server script that adds a nullable ActualReturnAmount decimal(16,4) column
 * to esc_order_return when syscolumns shows it missing.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate16 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 16;
            }
        }

        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // Existing rows read NULL in the new column, and the third argument is empty, as for
            // every alter-only script here.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if not exists(select 1 from syscolumns where id=object_id('esc_order_return') and name='ActualReturnAmount')
                begin
                    alter table esc_order_return add ActualReturnAmount decimal(16,4) null;
                end;
                ", @""),
            };
        }
    }
}
