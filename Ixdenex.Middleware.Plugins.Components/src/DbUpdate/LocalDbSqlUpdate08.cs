/*
 * Supplies the version 8 update, which gives esc_stored_recharge_scheme a required StateFlag bit
 * column in three ordered steps.
 */
using System.Collections.Generic;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate08 : UpdateSqlCollection
    {
        public override int Version => 8;
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {

            // The column is added as nullable so that existing rows can take it. Step 2 sets each
            // null to 1, and only then can step 3 make the column not null. Running step 3 before
            // step 2 would fail on any row still holding null.
            var list = new List<UpdateSql>
            {
                 new UpdateSql(1,
@"
                if not exists(select 1 from syscolumns where id=object_id('esc_stored_recharge_scheme') and name='StateFlag')
                begin
                alter table esc_stored_recharge_scheme add StateFlag bit null ;
                end;
                "),
                 new UpdateSql(2,
@"update esc_stored_recharge_scheme set StateFlag=1 where StateFlag is null;"),
                  new UpdateSql(3,
@"alter table esc_stored_recharge_scheme alter column StateFlag bit not null;"),
            };
            return list;
        }
    }
}
