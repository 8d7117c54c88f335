/*
 * Version 14 is one guarded SQL Server script that creates esc_syncpoint_record only if no user
 * table of that name exists.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate14 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 14;
            }
        }

        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // The composite primary key on (TenantId, ObjectType) allows one row per tenant and
            // object type. For example, a tenant with object type 3 can hold a single row, and
            // inserting a second such row fails. The three time columns are nullable, so a row can
            // exist before any sync time is stored.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_syncpoint_record')
                            and   type = 'U')
                begin
               create table esc_syncpoint_record (
                   TenantId             varchar(20)          not null,
                   ObjectType           smallint             not null,
                   LastUpdateTime       datetime             null,
                   LastDeleteTime       datetime             null,
                   UpdateTime           datetime             null,
                   constraint PK_ESC_SYNCPOINT_RECORD primary key nonclustered (TenantId, ObjectType)
                )
                end", "esc_syncpoint_record"),
            };
        }
    }
}
