/*
 * Supplies the version 10 update, which adds PeriodType, PeriodWeek and PeriodMonth to
 * esc_stored_recharge_scheme and derives PeriodType from the existing PeriodFlag.
 */
using System.Collections.Generic;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate10 : UpdateSqlCollection
    {
        public override int Version => 10;
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {

            // As in version 8, PeriodType is added as nullable, backfilled, then made not null,
            // while PeriodWeek and PeriodMonth stay nullable. Step 2 maps PeriodFlag 1 to
            // PeriodType 1 and every other value to 0, so a scheme with PeriodFlag 0 gets
            // PeriodType 0. Its where clause leaves rows that already have a PeriodType unchanged
            // when it runs again.
            var list = new List<UpdateSql>
            {
                 new UpdateSql(1,
@"
                if not exists(select 1 from syscolumns where id=object_id('esc_stored_recharge_scheme') and name='PeriodType')
                begin
                alter table esc_stored_recharge_scheme add PeriodType tinyint null ;
                end;
                if not exists(select 1 from syscolumns where id=object_id('esc_stored_recharge_scheme') and name='PeriodWeek')
                begin
                alter table esc_stored_recharge_scheme add PeriodWeek varchar(20) null ;
                end;
                if not exists(select 1 from syscolumns where id=object_id('esc_stored_recharge_scheme') and name='PeriodMonth')
                begin
                alter table esc_stored_recharge_scheme add PeriodMonth varchar(60) null ;
                end;
                "),
                 new UpdateSql(2,
@"update esc_stored_recharge_scheme set PeriodType = (case when PeriodFlag=1 then 1 else 0 end) where PeriodType is null;"),
                  new UpdateSql(3,
@"alter table esc_stored_recharge_scheme alter column PeriodType tinyint not null;"),
            };
            return list;
        }
    }
}
