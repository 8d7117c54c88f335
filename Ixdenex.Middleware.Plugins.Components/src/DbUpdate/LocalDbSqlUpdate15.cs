/*
 * Version 15 is five SQL Server scripts that create the coupon-purchase tables: a scheme header, a
 * coupon pool per scheme, purchase price details, coupon lines under each detail, and purchase
 * records. Each script creates its table only when sysobjects holds no user table of that name.
 * GetSqlList returns them as entries 1 to 5, each with its table name as the third argument. The
 * header copies the limit and period columns of the version 12 share-reward scheme but has no
 * ScenesType, FactorType or Give columns.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    /// <summary>
    /// Holds no state; both overrides return a constant or a newly built list.
    /// </summary>
    class LocalDbSqlUpdate15 : UpdateSqlCollection
    {
        /// <summary>
        /// Kept equal to the number in the class name.
        /// </summary>
        public override int Version
        {
            get
            {
                return 15;
            }
        }

        /// <summary>
        /// systemType is never read, so the same five scripts come back for every system type.
        /// </summary>
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // Children refer to the scheme through SchemeNo varchar(32), the same type as the
            // scheme Id, and the coupon-detail table also carries DetailId of the detail Id type.
            // No foreign key enforces either link. Only the header uses a nonclustered primary
            // key; the other four keep the default clustered one. Every constraint name here is at
            // most 30 characters, e.g. PK_ESC_COUPON_BUY_SCHEME_DETAI has exactly 30. A constraint
            // name already used in the database makes its create table fail. In the record table,
            // SchemeNo, OrderNo, PayAmount and Remark accept NULL, while DetailId does not.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_coupon_buy_scheme')
                            and   type = 'U')
                begin
                   create table esc_coupon_buy_scheme (
                    Id                   varchar(32)          not null,
                    TenantId             varchar(20)          not null,
                    SchemeName           varchar(100)         not null,
                    SchemeType           tinyint              not null,
                    VipTypeLimit         varchar(50)          null,
                    ShopLimit            varchar(50)          null,
                    PeriodType           tinyint              not null,
                    PeriodWeek           varchar(20)          null,
                    PeriodMonth          varchar(60)          null,
                    StartDate            datetime             null,
                    EndDate              datetime             null,
                    StateType            tinyint              not null,
                    ApprovalId           varchar(32)          null,
                    ApprovalTime         datetime             null,
                    CreatorId            varchar(32)          not null,
                    CreateTime           datetime             not null,
                    ModifierId           varchar(32)          not null,
                    ModifyTime           datetime             not null,
                    constraint PK_ESC_COUPON_BUY_SCHEME primary key nonclustered (Id)
                ) end", "esc_coupon_buy_scheme"),
            new UpdateSql(2, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_coupon_buy_scheme_pool')
                            and   type = 'U')
                begin
                  create table esc_coupon_buy_scheme_pool (
                   Id                   varchar(32)          not null,
                   SchemeNo             varchar(32)          not null,
                   CouponId             varchar(32)          not null,
                   LimitFactorType      tinyint              not null,
                   Quantity             int                  not null,
                   ModifierId           varchar(32)          not null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_COUPON_BUY_SCHEME_POOL primary key (Id)
                )
                 end", "esc_coupon_buy_scheme_pool"),
            new UpdateSql(3, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_coupon_buy_scheme_detail')
                            and   type = 'U')
                begin
                    create table esc_coupon_buy_scheme_detail (
                       Id                   varchar(32)          not null,
                       SchemeNo             varchar(32)          not null,
                       PayIntegral          decimal(16,4)        not null,
                       PayMoney             decimal(16,4)        not null,
                       LimitFactorType      tinyint              not null,
                       LimitTimes           int                  not null,
                       ModifierId           varchar(32)          not null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_COUPON_BUY_SCHEME_DETAI primary key (Id)
                    )
                  end", "esc_coupon_buy_scheme_detail"),
            new UpdateSql(4, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_coupon_buy_scheme_coupon_detail')
                            and   type = 'U')
                begin
                    create table esc_coupon_buy_scheme_coupon_detail (
                       Id                   varchar(32)          not null,
                       DetailId             varchar(32)          not null,
                       SchemeNo             varchar(32)          not null,
                       CouponId             varchar(32)          not null,
                       Quantity             int                  not null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_COUPON_BUY_SCHEME_COUPO primary key (Id)
                    )
                end", "esc_coupon_buy_scheme_coupon_detail"),
            new UpdateSql(5, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_coupon_buy_scheme_record')
                            and   type = 'U')
                begin
                    create table esc_coupon_buy_scheme_record (
                       Id                   varchar(32)          not null,
                       TenantId             varchar(20)          not null,
                       SchemeNo             varchar(32)          null,
                       DetailId             varchar(32)          not null,
                       UserId               varchar(32)          not null,
                       CardId               varchar(20)          not null,
                       OrderNo              varchar(32)          null,
                       PayAmount            decimal(16,4)        null,
                       CreateTime           datetime             not null,
                       ModifyTime           datetime             not null,
                       Remark               varchar(20)          null,
                       constraint PK_ESC_COUPON_BUY_SCHEME_RECOR primary key (Id)
                    )
                end", "esc_coupon_buy_scheme_record")
            };
        }
    }
}
