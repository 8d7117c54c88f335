/*
 * Version 24 is one SQL Server script that creates esc_offline_item_stock only when no user table
 * of that name exists.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate24 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 24;
            }
        }

        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // Each row holds a StockQty decimal(16,4) for a ShopNo and OfflineItemNo within a
            // tenant. The only key is the nonclustered primary key on Id, so the table has no
            // clustered index, and no constraint covers TenantId, ShopNo and OfflineItemNo
            // together.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
            if not exists (select 1 from  sysobjects  where  id = object_id('esc_offline_item_stock') and  type = 'U')
                begin
                create table esc_offline_item_stock (
                   Id                   varchar(32)          not null,
                   TenantId             varchar(20)          not null,
                   ShopNo               varchar(10)          not null,
                   OfflineItemNo        varchar(20)          not null,
                   StockQty             decimal(16,4)        not null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_OFFLINE_ITEM_STOCK primary key nonclustered (Id)
                )
                end
            ", "")
            };
        }
    }
}
