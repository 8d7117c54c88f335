/*
 * Supplies the version 32 step: one guarded batch that creates esc_coupon_send_master, keyed on a
 * 32-character Id. GetSqlList returns the same one-item list whatever systemType is passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate32 : UpdateSqlCollection
    {
        public override int Version
        {
            get { return 32; }
        }
        protected override List<UpdateSql> GetSqlList(Abstracts.SystemType systemType)
        {
            // As in version 31, the existence test uses sysobjects by name with no type filter, so
            // rerunning the batch once the table exists does nothing. No indexes are created, and
            // the table has no TenantId column yet; version 33 adds it. BeginDate, EndDate and
            // Remark are the only nullable columns, so inserts must supply every other value.
            var list = new List<UpdateSql>
            {
                new UpdateSql(1, @"
                if not exists(select 1 from sysobjects where id = object_id('esc_coupon_send_master'))
                                begin
                                create table esc_coupon_send_master (
                                   Id                   varchar(32)          not null,
                                   SheetNo              varchar(20)          not null,
                                   CouponId             varchar(50)          not null,
                                   SendBranchNo         varchar(10)          not null,
                                   SendTitle            varchar(200)         not null,
                                   BeginDate            datetime             null,
                                   EndDate              datetime             null,
                                   SendQty              int                  not null,
                                   Remark               varchar(200)         null,
                                   CreatorId            varchar(32)          not null,
                                   CreateTime           datetime             not null,
                                   constraint PK_ESC_COUPON_SEND_MASTER primary key (Id)
                                )
                                end
                ")

            };
            return list;
        }
    }
}
