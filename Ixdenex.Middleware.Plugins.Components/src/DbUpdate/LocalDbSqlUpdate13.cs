/*
 * Version 13 is one SQL Server script that adds a nullable Barcode varchar(18) column to
 * esc_subitem_map and renames the esc_order_address column Adress to Address. Each step is guarded
 * by a syscolumns check, so a second run finds nothing to do.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate13 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 13;
            }
        }

        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // The third argument is empty because the script creates no table.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if not exists(select 1 from syscolumns where id=object_id('esc_subitem_map') and name='Barcode')
                begin
                    alter table esc_subitem_map add Barcode varchar(18) null;
                end;
                if exists(select 1 from syscolumns where id=object_id('esc_order_address') and name='Adress')
                begin
	                EXEC sp_rename 'esc_order_address.Adress', 'Address', 'COLUMN';
                end;
                ", @""),
            };
        }
    }
}
