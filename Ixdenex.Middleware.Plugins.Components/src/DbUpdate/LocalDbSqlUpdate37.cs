/*
 * Supplies the version 37 steps: three guarded batches that create dzq_auto_give_coupon,
 * esc_coupon_give_mark and dzq_auto_give_coupon_record. Each step passes its table name as the
 * second argument and checks sysobjects with type = 'U', so an existing user table with that name
 * makes the step do nothing. The steps share no statements. None of the tables declares a foreign
 * key, so the database does not check GiveSchemeId or CouponId values against other tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    class LocalDbSqlUpdate37 : UpdateSqlCollection
    {
        public override int Version
        {
            get { return 37; }
        }
        protected override List<UpdateSql> GetSqlList(Abstracts.SystemType systemType)
        {
            // Step 1 declares its primary key nonclustered and creates no other index, so the
            // table gets no clustered index. VipType, ExcludedVipType, StartDate and EndDate
            // declare DEFAULT NULL, while ShopNo, ExcludedShopNo, IntervalDays, WeekDay and
            // MonthDay are plain nullable columns. ReleaseTime is stored as text of up to 10
            // characters, and StateFlag as a bit.
            var list = new List<UpdateSql>
             {
                new UpdateSql(1, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('dzq_auto_give_coupon')
                            and   type = 'U')
                begin
                create table dzq_auto_give_coupon (
                      Id varchar(32) NOT NULL,
                      TenantId varchar(20) NOT NULL,
                      Title varchar(100) NOT NULL,
                      VipType varchar(50) DEFAULT NULL,
                      ExcludedVipType varchar(50) DEFAULT NULL,
	                  ShopNo [varchar](300) NULL,
	                  ExcludedShopNo [varchar](300) NULL,
                      CouponId varchar(32) NOT NULL,
                      StartDate datetime DEFAULT NULL,
                      EndDate datetime DEFAULT NULL,
                      IntervalType tinyint NOT NULL,
                      IntervalDays int NULL,
                      Quantity int NOT NULL,
                      WeekDay int NULL,
                      MonthDay int NULL,
                      ReleaseTime varchar(10) NOT NULL,
                      StateFlag bit NOT NULL,
                      CreatorId varchar(32) NOT NULL,
                      CreateTime datetime NOT NULL,
                      ModifierId varchar(32) NOT NULL,
                      ModifyTime datetime NOT NULL,
                   constraint pk_dzq_auto_give_coupon primary key nonclustered (Id)
                )
                end", "dzq_auto_give_coupon" ),
                 new UpdateSql(2, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_coupon_give_mark')
                            and   type = 'U')
                begin
                create table esc_coupon_give_mark (
                      Id varchar(32) NOT NULL,
                      TenantId varchar(20) NOT NULL,
                      GiveType tinyint NOT NULL,
                      GiveSchemeId varchar(32) NULL,
                      GiveTime datetime NOT NULL,
                   constraint pk_esc_coupon_give_mark primary key nonclustered (Id)
                )
                create index idx_esc_coupon_give_mark_givetype on esc_coupon_give_mark(GiveType)
                create index idx_esc_coupon_give_mark_schemeid on esc_coupon_give_mark(GiveSchemeId)
                create index idx_esc_coupon_give_mark_givetime on esc_coupon_give_mark(GiveTime)
                end", "esc_coupon_give_mark" ),
                new UpdateSql(3, @"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('dzq_auto_give_coupon_record')
                            and   type = 'U')
                begin
                create table dzq_auto_give_coupon_record
                (
                   Id                   varchar(32) not null,
                   TenantId             varchar(20) not null,
                   GiveSchemeId         varchar(32) not null,
                   CouponId             varchar(32) not null,
                   VipCardId            varchar(20) not null,
                   Qty                  int not null,
                   CreateTime           datetime not null,
                   primary key (Id)
                ) 
                create index idx_dzq_auto_give_record_schemeid on dzq_auto_give_coupon_record(GiveSchemeId)
                create index idx_dzq_auto_give_record_couponid on dzq_auto_give_coupon_record(CouponId)
                create index idx_dzq_auto_give_record_vipid on dzq_auto_give_coupon_record(VipCardId)
                create index idx_dzq_auto_give_record_createtime on dzq_auto_give_coupon_record(CreateTime)
                end", "dzq_auto_give_coupon_record" )
            };
            // The list holds steps 1, 2 and 3 in that order. In steps 2 and 3 the indexes are
            // created inside the begin...end block, so a table that already exists does not get an
            // index it lacks. The record table's primary key is unnamed, so SQL Server chooses the
            // constraint name.
            return list;
        }
    }


}
