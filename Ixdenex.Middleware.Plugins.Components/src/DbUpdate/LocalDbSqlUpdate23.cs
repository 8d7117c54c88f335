/*
 * Version 23 adds SyncDirection to esc_syncpoint_record as a nullable tinyint. A second entry then
 * sets its NULLs to 0 and makes it not null.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate23 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 23;
            }
        }

        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // Entry 2 has no guard and names SyncDirection directly, so it needs entry 1 to run
            // first. isnull(SyncDirection,0)=0 matches both NULL and 0, e.g. NULL becomes 0 while
            // 2 stays 2, which leaves no NULL for the alter to reject.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if not exists(select 1 from syscolumns where id=object_id('esc_syncpoint_record') and name='SyncDirection')
                 begin
                      alter table esc_syncpoint_record add  SyncDirection tinyint null;
                 end
                ", ""),
            new UpdateSql(2, @"
                      update esc_syncpoint_record set SyncDirection=0 where isnull(SyncDirection,0)=0;
                      alter table esc_syncpoint_record alter column SyncDirection tinyint not null;
                ", ""),
            };
        }
    }
}
