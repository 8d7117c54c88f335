/*
 * Supplies the version 7 update, which creates four tables in order: esc_stored_recharge_scheme, a
 * detail table of recharge, recorded and give amounts, a coupon detail table with quantities, and
 * a record table. Each step first checks sysobjects for a user table of that name, so it creates
 * only a missing table and leaves an existing one as it is, even if its columns differ. The steps
 * are numbered 1 to 4, and each also passes its table name as a third argument to UpdateSql.
 */
using System.Collections.Generic;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate07 : UpdateSqlCollection
    {
        public override int Version => 7;
        /// <summary>
        /// The four tables declare no foreign keys. Detail rows point to a scheme only through
        /// SchemeNo, and coupon detail and record rows point through SchemeNo and DetailId. Nothing
        /// in the database stops a child row from naming a scheme or detail that does not exist.
        /// </summary>
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {

            // Step 1 keys esc_stored_recharge_scheme on SchemeNo with a nonclustered primary key,
            // so this script gives the table no clustered index. The bit flags and counters such
            // as GiveStoredTimes, GiveCouponTimes and GiveIntegralManyfactor are not null with no
            // default, so every insert must supply them, while the limit lists, dates and approval
            // fields may be null. Amounts and integral values in steps 2 and 4 are decimal(16,4):
            // up to 12 digits before the point and 4 after, so 999999999999.9999 is the largest.
            var list = new List<UpdateSql>
            {
                new UpdateSql(1,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_stored_recharge_scheme')
                            and   type = 'U')
                begin
                   create table esc_stored_recharge_scheme (
                   SchemeNo             varchar(32)          not null,
                   TenantId             varchar(20)          not null,
                   SchemeName           varchar(100)         not null,
                   SchemeType           tinyint              not null,
                   VipTypeLimit         varchar(50)          null,
                   VipTypeNotLimit      varchar(50)          null,
                   ShopLimit            varchar(50)          null,
                   ShopNotLimit         varchar(50)          null,
                   PeriodFlag           bit                  not null,
                   StartDate            datetime             null,
                   EndDate              datetime             null,
                   GiveStoredFlag       bit                  not null,
                   GiveStoredAgainFlag  bit                  not null,
                   GiveStoredTimes      int                  not null,
                   GiveIntegralFlag     bit                  not null,
                   GiveIntegralWeek     varchar(13)          null,
                   GiveIntegralManyFlag bit                  not null,
                   GiveIntegralManyfactor int                  not null,
                   GiveIntegralManyWeek varchar(13)          null,
                   GiveCouponFlag       bit                  not null,
                   GiveCouponAgainFlag  bit                  not null,
                   GiveCouponTimes      int                  not null,
                   ApprovalFlag         bit                  not null,
                   ApprovalId           varchar(32)          null,
                   ApprovalTime         datetime             null,
                   CreatorId            varchar(32)          not null,
                   CreateTime           datetime             not null,
                   ModifierId           varchar(32)          not null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_STORED_RECHARGE_SCHEME primary key nonclustered (SchemeNo)
                ) end","esc_stored_recharge_scheme"),
                new UpdateSql(2,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_stored_recharge_scheme_detail')
                            and   type = 'U')
                begin
                   create table esc_stored_recharge_scheme_detail (
                   Id                   varchar(32)          not null,
                   SchemeNo             varchar(32)          not null,
                   RechargeAmount       decimal(16,4)        not null,
                   RecordedAmount       decimal(16,4)        not null,
                   GiveAmount           decimal(16,4)        not null,
                   GiveIntegral         decimal(16,4)        not null,
                   ModifierId           varchar(32)          not null,
                   ModifyTime           datetime             not null,
                   constraint pk_esc_stored_recharge_scheme_detail primary key (Id)
                ) end","esc_stored_recharge_scheme_detail"),
                new UpdateSql(3,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_stored_recharge_scheme_coupon_detail')
                            and   type = 'U')
                begin
                   create table esc_stored_recharge_scheme_coupon_detail (
                    Id                   varchar(32)          not null,
                    DetailId             varchar(32)          not null,
                    SchemeNo             varchar(32)          not null,
                    CouponId             varchar(32)          not null,
                    Quantity             int                  not null,
                    ModifyTime           datetime             not null,
                    constraint pk_esc_stored_recharge_scheme_coupon_detail primary key (Id)
                ) end","esc_stored_recharge_scheme_coupon_detail"),
                
                new UpdateSql(4,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_stored_recharge_scheme_record')
                            and   type = 'U')
                begin
                   create table esc_stored_recharge_scheme_record (
                   Id                   varchar(32)          not null,
                   SchemeNo             varchar(32)          not null,
                   DetailId             varchar(32)          not null,
                   VipCardNo            varchar(20)          not null,
                   RechargeNo           varchar(20)          not null,
                   RechargeAmount       decimal(16,4)        not null,
                   GiveAmount           decimal(16,4)        not null,
                   GiveIntegral         decimal(16,4)        not null,
                   GiveCouponFlag       bit                  not null,
                   ModifyTime           datetime             not null,
                   constraint pk_esc_stored_recharge_scheme_record unique (Id)
                ) end","esc_stored_recharge_scheme_record"),

            };
            // Steps 2 and 3 give their tables primary keys on Id. Step 4 enforces distinct Id
            // values in esc_stored_recharge_scheme_record through a unique constraint instead.
            return list;
        }
    }
}
