/*
 * Defines schema version 12 as five SQL Server scripts that create the share-reward tables: a
 * scheme header, per-direction reward details, coupon lines under those details, issued reward
 * records, and records relating two users. GetSqlList builds a new list on each call and returns
 * the scripts as entries 1 to 5. Version reports the number 12. Each script checks sysobjects for
 * a user table (type 'U') with its name and runs its create table only when none exists, so
 * running the set again on an up-to-date database changes nothing. No script declares a foreign
 * key, so their order does not matter to SQL Server.
 */
using System;
using System.Collections.Generic;
using Ixdenex.Abstracts.DbUpdate.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    /// <summary>
    /// Overrides only Version and GetSqlList and keeps no fields, so every instance yields the same
    /// scripts.
    /// </summary>
    class LocalDbSqlUpdate12 : UpdateSqlCollection
    {
        /// <summary>
        /// Kept equal to the number in the class name, as in every LocalDbSqlUpdate class here.
        /// </summary>
        public override int Version
        {
            get
            {
                return 12;
            }
        }

        /// <summary>
        /// systemType is never read, so every system type gets the same five scripts. Each
        /// UpdateSql receives an entry number, the script text and, in this version, the name of
        /// the table its script creates. Because each create table sits inside its own guard, one
        /// entry can be skipped while the next still creates its table.
        /// </summary>
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // esc_share_reward_scheme uses a nonclustered primary key on Id, which leaves it
            // without a clustered index; the other four tables keep the default clustered key.
            // Children hold SchemeNo as varchar(32), the same type as the scheme Id, and the
            // coupon-detail and record tables add DetailId of the detail Id type. Only matching
            // values tie them together. Amounts are decimal(16,4), with up to 12 digits before the
            // point and 4 after, e.g. 123456789012.3456. GiveStoredMax and GiveIntegralMax may be
            // null, but GiveCouponMax may not. In the relevance record, only SchemeNo, OrderNo,
            // OrderAmount and Remark accept NULL.
            return new List<UpdateSql>()
            {
            new UpdateSql(1, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_share_reward_scheme')
                            and   type = 'U')
                begin
                   create table esc_share_reward_scheme (
                    Id                   varchar(32)          not null,
                    TenantId             varchar(20)          not null,
                    SchemeName           varchar(100)         not null,
                    SchemeType           tinyint              not null,
                    ScenesType           tinyint              not null,
                    VipTypeLimit         varchar(50)          null,
                    ShopLimit            varchar(50)          null,
                    PeriodType           tinyint              not null,
                    PeriodWeek           varchar(20)          null,
                    PeriodMonth          varchar(60)          null,
                    StartDate            datetime             null,
                    EndDate              datetime             null,
                    GiveStoredFlag       bit                  not null,
                    GiveStoredMax        decimal(16,4)        null,
                    GiveIntegralFlag     bit                  not null,
                    GiveIntegralMax      decimal(16,4)        null,
                    GiveCouponFlag       bit                  not null,
                    GiveCouponMax        int                  not null,
                    FactorType           tinyint              not null,
                    StateType            tinyint              not null,
                    ApprovalId           varchar(32)          null,
                    ApprovalTime         datetime             null,
                    CreatorId            varchar(32)          not null,
                    CreateTime           datetime             not null,
                    ModifierId           varchar(32)          not null,
                    ModifyTime           datetime             not null,
                    constraint PK_ESC_SHARE_REWARD_SCHEME primary key nonclustered (Id)
                ) end", "esc_share_reward_scheme"),
            new UpdateSql(2, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_share_reward_scheme_detail')
                            and   type = 'U')
                begin
                  create table esc_share_reward_scheme_detail (
                   Id                   varchar(32)          not null,
                   SchemeNo             varchar(32)          not null,
                   RewardDirection      tinyint              not null,
                   RewardConstraint     decimal(16,4)        not null,
                   GiveStoredAmount     decimal(16,4)        not null,
                   GiveIntegral         decimal(16,4)        not null,
                   ModifierId           varchar(32)          not null,
                   ModifyTime           datetime             not null,
                   constraint pk_esc_share_reward_scheme_detail primary key (Id)
                )
                 end", "esc_share_reward_scheme_detail"),
            new UpdateSql(3, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_share_reward_scheme_coupon_detail')
                            and   type = 'U')
                begin
                    create table esc_share_reward_scheme_coupon_detail (
                       Id                   varchar(32)          not null,
                       DetailId             varchar(32)          not null,
                       SchemeNo             varchar(32)          not null,
                       RewardDirection      tinyint              not null,
                       CouponId             varchar(32)          not null,
                       Quantity             int                  not null,
                       ModifyTime           datetime             not null,
                       constraint pk_esc_share_reward_scheme_coupon_detail primary key (Id)
                    )                 
                  end", "esc_share_reward_scheme_coupon_detail"),
            new UpdateSql(4, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_share_reward_scheme_record')
                            and   type = 'U')
                begin
                    create table esc_share_reward_scheme_record (
                       Id                   varchar(32)          not null,
                       TenantId             varchar(20)          not null,
                       SchemeNo             varchar(32)          not null,
                       DetailId             varchar(32)          not null,
                       RewardDirection      tinyint              not null,
                       UserId               varchar(32)          not null,
                       VipCardNo            varchar(20)          not null,
                       GiveAmount           decimal(16,4)        not null,
                       GiveIntegral         decimal(16,4)        not null,
                       GiveCouponFlag       bit                  not null,
                       ModifyTime           datetime             not null,
                       constraint pk_esc_share_reward_scheme_record primary key (Id)
                    )
                end", "esc_share_reward_scheme_record"),
            new UpdateSql(5, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_share_reward_scheme_relevance_record')
                            and   type = 'U')
                begin
                    create table esc_share_reward_scheme_relevance_record (
                       Id                   varchar(32)          not null,
                       TenantId             varchar(20)          not null,
                       ScenesType           tinyint              not null,
                       SchemeNo             varchar(32)          null,
                       UserIdA              varchar(32)          not null,
                       UserIdB              varchar(32)          not null,
                       CardIdA              varchar(20)          not null,
                       CardIdB              varchar(20)          not null,
                       OrderNo              varchar(32)          null,
                       OrderAmount          decimal(16,4)        null,
                       PollingFlag          bit                  not null,
                       StateFlag            bit                  not null,
                       CreateTime           datetime             not null,
                       ModifyTime           datetime             not null,
                       Remark               varchar(20)          null,
                       constraint pk_esc_share_reward_scheme_relevance_record primary key nonclustered (Id)
                )
                end", "esc_share_reward_scheme_relevance_record")
            };
        }
    }
}
