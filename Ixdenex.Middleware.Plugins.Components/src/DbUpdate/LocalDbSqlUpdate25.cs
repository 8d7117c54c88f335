/*
 * Version 25 is one SQL Server script that creates esc_offline_item_unit_factor only when no user
 * table of that name exists.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate25 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 25;
            }
        }

        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // Each row pairs an OfflineItemNo with a BigUnitNo and a decimal(16,4) Factor, which
            // keeps up to 4 decimal places, e.g. 12.5 or 0.3333. As in version 24, the only key is
            // a nonclustered primary key on Id, named PK_ESC_OFFLINE_ITEM_UNIT_FACTO.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
            if not exists (select 1 from  sysobjects  where  id = object_id('esc_offline_item_unit_factor') and type = 'U')
                begin
                create table esc_offline_item_unit_factor (
                   Id                   varchar(32)          not null,
                   TenantId             varchar(20)          not null,
                   OfflineItemNo        varchar(20)          not null,
                   BigUnitNo            varchar(10)          not null,
                   Factor               decimal(16,4)        not null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_OFFLINE_ITEM_UNIT_FACTO primary key nonclustered (Id)
                )
                end
            ", "")
            };
        }
    }
}
