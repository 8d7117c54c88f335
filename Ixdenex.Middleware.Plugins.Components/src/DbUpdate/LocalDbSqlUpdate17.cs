/*
 * Version 17 adds nullable RelevanceId and CouponNum columns to esc_share_reward_scheme_record,
 * then fills their NULLs, in two scripts numbered 1 and 2. Entry 2 depends on entry 1. Each of its
 * updates runs only when syscolumns shows the column, so it does nothing on a table that lacks
 * them.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate17 : UpdateSqlCollection
    {
        public override int Version
        {
            get
            {
                return 17;
            }
        }

        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // After entry 2, older rows hold RelevanceId '' and CouponNum 0 instead of NULL. A row
            // whose CouponNum is already 3 stays 3. Both columns stay nullable, so later inserts
            // may still store NULL.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if not exists(select 1 from syscolumns where id=object_id('esc_share_reward_scheme_record') and name='RelevanceId')
                begin
                    alter table esc_share_reward_scheme_record add RelevanceId varchar(32) null;
                end;
                if not exists(select 1 from syscolumns where id=object_id('esc_share_reward_scheme_record') and name='CouponNum')
                begin
                    alter table esc_share_reward_scheme_record add CouponNum int null;
                end;
                ", @""),
                new UpdateSql(2, @"
                if exists(select 1 from syscolumns where id=object_id('esc_share_reward_scheme_record') and name='RelevanceId')
                begin
                    update esc_share_reward_scheme_record set RelevanceId='' where RelevanceId is null
                end;
                if exists(select 1 from syscolumns where id=object_id('esc_share_reward_scheme_record') and name='CouponNum')
                begin
                    update esc_share_reward_scheme_record set CouponNum=0 where CouponNum is null
                end;
                ", @"")
            };
        }
    }
}
