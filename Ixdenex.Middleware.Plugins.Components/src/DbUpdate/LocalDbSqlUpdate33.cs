/*
 * Adds a nullable TenantId varchar(20) column to esc_coupon_send_master, the table that version 32
 * creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate33 : UpdateSqlCollection
    {
        public override int Version
        {
            get { return 33; }
        }
        protected override List<UpdateSql> GetSqlList(Abstracts.SystemType systemType)
        {
            // The syscolumns guard lets the step run again harmlessly. If the table is missing,
            // the guard finds nothing and the alter fails, so this step needs version 32 to have
            // run.
            var list = new List<UpdateSql>
            {
                new UpdateSql(1, @"
                if not exists(select 1 from syscolumns where id=object_id('esc_coupon_send_master') and name='TenantId')
                begin
                    alter table esc_coupon_send_master add TenantId varchar(20) null;
                end
                ")

            };
            return list;
        }
    }
}
