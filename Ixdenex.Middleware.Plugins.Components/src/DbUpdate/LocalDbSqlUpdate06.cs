/*
 * Supplies the version 6 update, a single step that creates dzq_receive_coupon_record when it does
 * not exist yet.
 */
using System.Collections.Generic;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate06 : UpdateSqlCollection
    {
        public override int Version => 6;
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {

            // The sysobjects check with type 'U' matches only user tables, so running this again
            // on a database that already has the table does nothing. The table name is passed to
            // UpdateSql as a third argument next to the script. Every column is not null, and Id
            // is the primary key.
            var list = new List<UpdateSql>
            {
                new UpdateSql(1,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('dzq_receive_coupon_record')
                            and   type = 'U')
                begin
                create table dzq_receive_coupon_record
                (
                   Id                   varchar(32) not null,
                   TenantId             varchar(20) not null,
                   ReceiveCouponId      varchar(32) not null,
                   ReceiveType          tinyint not null,
                   CouponId             varchar(32) not null,
                   VipCardId            varchar(20) not null,
                   CreateTime           datetime not null,
                   primary key (Id)
                ) end", "dzq_receive_coupon_record"),
            };
            return list;
        }
    }
}
