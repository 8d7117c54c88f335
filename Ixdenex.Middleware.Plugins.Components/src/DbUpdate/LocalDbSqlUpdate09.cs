/*
 * Returns sixteen numbered steps that bring a store to version 9. Steps 1 to 11 and step 16 each
 * create one online order, delivery, payment, return or contract price table, but only when no
 * user table of that name exists, and they pass that table name as the last argument. Steps 12 and
 * 13 add a nullable VersionType to esc_syncpoint and esc_download_rec, guarded by syscolumns. Step
 * 14 has no guard: it sets VersionType to 1 on every row of both tables, then makes the column not
 * null, so it relies on steps 12 and 13 having added the column. Step 15 adds Region to
 * esc_order_address, which step 7 creates, so it must come after step 7.
 */
using System.Collections.Generic;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    /// <summary>
    /// Version 9 step set: creates the online order tables for delivery, address, payment and
    /// return, adds VersionType to the sync marker tables and the order address Region, and creates
    /// the contract price table.
    /// </summary>
    class LocalDbSqlUpdate09 : UpdateSqlCollection
    {
        /// <summary>
        /// The version number orders this set between the recharge scheme changes of version 8 and
        /// version 10, but none of its steps touch those tables. esc_order_payment only stores
        /// SchemeNo and SchemeDetailId as plain nullable text, with no foreign key to the version 7
        /// scheme tables.
        /// </summary>
        public override int Version => 9;
        /// <summary>
        /// systemType is never read, so every system type gets the same sixteen steps.
        /// </summary>
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {

            // esc_order, esc_order_delivery and esc_order_return are keyed on TenantId plus a
            // number, so the same OrderNo can appear once for each tenant. The detail tables are
            // keyed on their own id instead. [LineNo] is bracketed because LINENO is a reserved
            // word in T-SQL. Quantities use decimal(10,4), so they top out at 999999.9999, while
            // amounts use decimal(16,4). Rerunning step 14 resets VersionType to 1 on every row,
            // including rows that have since been given another value. Steps 12, 13 and 15 add
            // nothing if the column is already there.
            var list = new List<UpdateSql>
            {
                new UpdateSql(1,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_order')
                            and   type = 'U')
                begin
                   create table esc_order (
                   TenantId             varchar(20)          not null,
                   GroupId              varchar(20)          not null,
                   OrderNo              varchar(20)          not null,
                   OpenId               varchar(32)          not null,
                   UserId               varchar(32)          not null,
                   ShopNo               varchar(10)          not null,
                   WarehouseNo          varchar(10)          not null,
                   PaymentType          tinyint              not null,
                   ShipMethod           tinyint              not null,
                   ItemAmount           decimal(16,4)        not null,
                   ItemDiscount         decimal(16,4)        not null,
                   ShippingCharge       decimal(16,4)        not null,
                   ShippingDiscount     decimal(16,4)        not null,
                   TotalAmount          decimal(16,4)        not null,
                   VipFlag              bit                  not null,
                   MultipayFlag         bit                  not null,
                   PaidFlag             bit                  not null,
                   PaidAmount           decimal(16,4)        not null,
                   ReturnProcess        bit                  not null,
                   ReturnAmount         decimal(16,4)        not null,
                   ReturnFlag           bit                  not null,
                   ProcessState         tinyint              not null,
                   CancelState          tinyint              not null,
                   CouponNo             varchar(18)          null,
                   CouponAmout          decimal(10,2)        null,
                   DisplayFlag          bit                  not null,
                   OrderType            tinyint              null,
                   ChangePriceDiffAmount decimal(16,4)       null,
                   OrderCategory        tinyint              null,
                   CusNote              varchar(200)         null,
                   MerchantNote         varchar(20)          null,
                   FirstOrderDecreasestAmount decimal(16,4)  null,
                   PickTime             datetime             null,
                   PickPersonMobile     varchar(11)          null,
                   PickCode             varchar(8)           null,
                   OrderTime            datetime             null,
                   CloseTime            datetime             null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_ORDER primary key nonclustered (TenantId, OrderNo)
                ) end","esc_order"),
                new UpdateSql(2,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_order_detail')
                            and   type = 'U')
                begin
                   create table esc_order_detail (
                   id                   varchar(32)          not null,
                   TenantId             varchar(20)          not null,
                   OrderNo              varchar(20)          not null,
                   [LineNo]               smallint             not null,
                   ItemNo               varchar(20)          not null,
                   SubItemNo            varchar(20)          not null,
                   Name                 varchar(100)         not null,
                   AttrDesc             varchar(150)         not null,
                   Price                decimal(16,4)        not null,
                   OriginalPrice        decimal(16,4)        null,
                   Quantity             decimal(10,4)        not null,
                   CusNote              varchar(200)         null,
                   FinishedQty          decimal(10,4)        not null,
                   ReturnQty            decimal(10,4)        not null,
                   GroupBuyingDetId     varchar(32)          null,
                   ShareUserId          varchar(32)          null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_ORDER_DETAIL primary key nonclustered (id)
                )
                 end","esc_order_detail"),
                new UpdateSql(3,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_order_offline_detail')
                            and   type = 'U')
                begin
                   create table esc_order_offline_detail (
                    id                   varchar(32)          not null,
                    TenantId             varchar(20)          not null,
                    OrderNo              varchar(20)          not null,
                    [LineNo]               smallint           not null,
                    OfflineItemId        varchar(20)          not null,
                    OfflineItemName      varchar(100)         not null,
                    Price                decimal(16,4)        not null,
                    OriginalPrice        decimal(16,4)        not null,
                    QtyRate              decimal(10,4)        not null,
                    Quantity             decimal(10,4)        not null,
                    FinishedQty          decimal(10,4)        not null,
                    ReturnQty            decimal(10,4)        not null,
                    ModifyTime           datetime             not null,
                    constraint PK_ESC_ORDER_OFFLINE_DETAIL primary key nonclustered (id)
                ) end","esc_order_offline_detail"),
                new UpdateSql(4,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_order_delivery')
                            and   type = 'U')
                begin
                   create table esc_order_delivery (
                   TenantId             varchar(20)          not null,
                   DeliveryNo           varchar(20)          not null,
                   OrderNo              varchar(20)          not null,
                   ShopNo               varchar(10)          not null,
                   CusName              varchar(80)          null,
                   VipCardId            varchar(20)          null,
                   AddressId            varchar(32)          null,
                   ShipMethod           tinyint              not null,
                   ReceivableAmount     decimal(16,4)        not null,
                   ReceivedAmount       decimal(16,4)        not null,
                   BeginTime            datetime             not null,
                   ConfirmTime          datetime             null,
                   Status               tinyint              not null,
                   RejectReason          varchar(100)         null,
                   DeliveryMan          varchar(20)          null,
                   DistributorPhoneNo   varchar(20)          null,
                   ExpressCompany       int                  null,
                   ExpressNo            varchar(20)          null,
                   CreatorId            varchar(32)          not null,
                   CreateTime           datetime             not null,
                   ModifierId           varchar(32)          not null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_ORDER_DELIVERY primary key (TenantId, DeliveryNo)
                )end","esc_order_delivery"),
                new UpdateSql(5,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_order_delivery_detail')
                            and   type = 'U')
                begin
                   create table esc_order_delivery_detail (
                   id                   varchar(32)          not null,
                   TenantId             varchar(20)          not null,
                   DeliveryNo           varchar(20)          not null,
                   [LineNo]             smallint             not null,
                   SubItemNo            varchar(20)          not null,
                   Name                 varchar(100)         not null,
                   AttrDesc             varchar(150)         not null,
                   Status               tinyint              not null,
                   RejectReason          varchar(100)         null,
                   Price                decimal(16,4)        not null,
                   OriginalPrice        decimal(16,4)        null,
                   Quantity             decimal(10,4)        not null,
                   FinishedQty          decimal(10,4)        null,
                   ConfirmTime          datetime             null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_ORDER_DELIVERY_DETAIL primary key (id)
                )end","esc_order_delivery_detail"),
                new UpdateSql(6,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_order_delivery_offline_detail')
                            and   type = 'U')
                begin
                   create table esc_order_delivery_offline_detail (
                   id                   varchar(32)          not null,
                   TenantId             varchar(20)          not null,
                   OrderDetailId        varchar(32)          not null,
                   DeliveryNo           varchar(20)          not null,
                   [LineNo]             smallint             not null,
                   OfflineItemNo        char(13)             not null,
                   OfflineItemName      varchar(100)         not null,
                   Quantity             decimal(10,4)        not null,
                   Price                decimal(16,4)        not null,
                   OriginalPrice        decimal(16,4)        not null,
                   FinishedQty          decimal(10,4)        null,
                   ModifyTime           datetime             not null,
                   ConfirmTime          datetime             null,
                   constraint PK_ESC_ORDER_DELIVERY_OFFLINE_ primary key (id)
                )end","esc_order_delivery_offline_detail"),
                new UpdateSql(7,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_order_address')
                            and   type = 'U')
                begin
                   create table esc_order_address (
                   id                   varchar(32)          not null,
                   TenantId             varchar(20)          not null,
                   OrderNo              varchar(20)          not null,
                   OriginalFlag         bit                  not null,
                   AvailableFlag        bit                  not null,
                   Consignee            varchar(20)          not null,
                   Province             varchar(20)          not null,
                   City                 varchar(20)          not null,
                   District             varchar(50)          not null,
                   Town                 varchar(20)          null,
                   Address               varchar(100)         not null,
                   MobileNo             varchar(20)          null,
                   Telephone            varchar(20)          null,
                   Email                varchar(32)          null,
                   Remark               varchar(100)         null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_ORDER_ADDRESS primary key nonclustered (id)
                )end","esc_order_address"),
                new UpdateSql(8,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_order_payment')
                            and   type = 'U')
                begin
                   create table esc_order_payment (
                   Id                   varchar(32)          not null,
                   TenantId             varchar(20)          not null,
                   ShopNo               varchar(10)          not null,
                   OrderNo              varchar(20)          not null,
                   SubmitOrderNo        varchar(22)          not null,
                   Direction            tinyint              not null,
                   PayType              tinyint              not null,
                   PayAmount            decimal(16,4)        not null,
                   RecrodType           tinyint              not null,
                   ConfirmStatus        tinyint              null,
                   ConfirmDesc          varchar(40)          null,
                   Commission           decimal(16,4)        not null,
                   PayCardNo            varchar(40)          null,
                   Token                varchar(200)         null,
                   PayRemark            varchar(80)          null,
                   PayTime              datetime             not null,
                   GivenAmount          decimal(16,4)       null,
                   ReturnAmount         decimal(16,4)        not null,
                   ReturnNo             varchar(20)          null,
                   OriginalOrderId      varchar(32)          null,
                   UserId               varchar(32)          null,
                   VipCardNo            varchar(20)          null,
                   SchemeNo             varchar(32)          null,
                   SchemeDetailId       varchar(32)          null,
                   constraint PK_ESC_ORDER_PAYMENT primary key nonclustered (Id)
                )end","esc_order_payment"),
                new UpdateSql(9,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_order_return')
                            and   type = 'U')
                begin
                   create table esc_order_return (
                   TenantId             varchar(20)          not null,
                   ReturnNo             varchar(20)          not null,
                   OrderNo              varchar(20)          not null,
                   ReturnAmount         decimal(16,4)        not null,
                   UserId               varchar(32)          not null,
                   ProcessState         tinyint              not null,
                   Reason               varchar(200)         null,
                   CancelReason         varchar(100)         null,
                   ReturnType           tinyint              not null,
                   ReceivingTime        datetime             null,
                   RefundProcessModel   tinyint              not null,
                   ReturnDate           datetime             null,
                   CloseTime            datetime             null,
                   CreateTime           datetime             not null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_ORDER_RETURN primary key (TenantId, ReturnNo)
                )end","esc_order_return"),
                new UpdateSql(10,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_order_return_detail')
                            and   type = 'U')
                begin
                   create table esc_order_return_detail (
                   Id                   varchar(32)          not null,
                   TenantId             varchar(20)          not null,
                   ReturnNo             varchar(20)          not null,
                   [LineNo]             smallint             not null,
                   ItemNo               varchar(20)          not null,
                   SubItemNo            varchar(20)          not null,
                   ItemName             varchar(100)         not null,
                   AttrDesc             varchar(150)         not null,
                   Price                decimal(16,4)        not null,
                   Quantity             decimal(10,4)        not null,
                   Amount               decimal(16,4)        not null,
                   Reason               varchar(200)         null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_ORDER_RETURN_DETAIL primary key (Id)
                )end","esc_order_return_detail"),
                new UpdateSql(11,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_order_return_offline_detail')
                            and   type = 'U')
                begin
                   create table esc_order_return_offline_detail (
                   Id                   varchar(32)          not null,
                   TenantId             varchar(20)          not null,
                   ReturnNo             varchar(20)          not null,
                   [LineNo]             smallint             not null,
                   OfflineItemId        char(13)             not null,
                   OfflineItemName      varchar(50)          not null,
                   Price                decimal(16,4)        not null,
                   Quantity             decimal(10,4)        not null,
                   Amount               decimal(16,4)        not null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_ORDER_RETURN_OFFLINE_DE primary key (Id)
                )end","esc_order_return_offline_detail"),
                new UpdateSql(12,
@"
                if not exists(select 1 from syscolumns where id=object_id('esc_syncpoint') and name='VersionType')
                begin
                    alter table esc_syncpoint add VersionType tinyint null
                end
                "),
                new UpdateSql(13,
@"
                if not exists(select 1 from syscolumns where id=object_id('esc_download_rec') and name='VersionType')
                begin
                    alter table esc_download_rec add VersionType tinyint null
                end
                "),
                new UpdateSql(14,
@"
                    update esc_syncpoint set VersionType=1
                    alter table esc_syncpoint alter column VersionType tinyint not null
                    update esc_download_rec set VersionType=1
                    alter table esc_download_rec alter column VersionType tinyint not null
"),
                new UpdateSql(15,
@"
                if not exists(select 1 from syscolumns where id=object_id('esc_order_address') and name='Region')
                begin
                    alter table esc_order_address add Region varchar(30) null
                end
                "),
                new UpdateSql(16,
@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_offline_item_contract_price')
                            and   type = 'U')
                begin
                   create table esc_offline_item_contract_price (
                   Id                   varchar(32)          not null,
                   TenantId             varchar(20)          not null,
                   CustomerCode         varchar(20)          not null,
                   ItemNo               varchar(20)          not null,
                   Price                decimal(16,4)        not null,
                   BeginDate            datetime             not null,
                   EndDate              datetime             not null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_OFFLINE_ITEM_CONTRACT_P primary key nonclustered (Id)
                )end","esc_offline_item_contract_price"),
            };
            // Dropping or reordering step numbers changes which steps an already partly upgraded
            // store treats as done.
            return list;
        }
    }
}
