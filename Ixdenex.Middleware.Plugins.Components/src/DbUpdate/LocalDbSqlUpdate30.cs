/*
 * Version 30 is one SQL Server script that adds a nullable Path varchar(200) column to
 * esc_item_class when syscolumns shows it missing.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate30 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 30;
            }
        }
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // Existing classes read NULL, since the script does not fill Path.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if not exists(select 1 from syscolumns where id=object_id('esc_item_class') and name='Path')
                begin
                    alter table esc_item_class add Path varchar(200) null;
                end
                ", ""),
            };
        }
    }
}
