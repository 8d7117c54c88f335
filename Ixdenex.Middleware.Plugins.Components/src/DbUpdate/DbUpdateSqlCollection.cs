/*
 * Builds four numbered sets of T-SQL schema steps for a local SQL Server database, and each class
 * returns a constant Version and a new list of UpdateSql steps from GetSqlList. Version 1 creates
 * 25 base tables, version 2 adds one coupon table, and versions 3 and 4 each add one nullable
 * column to an existing table. Every step except version 1 step 24 checks sysobjects or syscolumns
 * first, so running it again changes nothing. Step numbers restart at 1 in each version. Version 4
 * alters a table that version 1 creates, while version 3 alters dzq_coupon_info, which no step
 * here creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    /// <summary>
    /// Version 1 of the local database schema. It creates the shop, option, item class, unit, item,
    /// sync point, attribute, sub-item, offline item, shop item, download record, operator,
    /// warehouse, binding, price, offline class and resource tables, each only if it does not exist
    /// yet.
    /// </summary>
    class LocalDbSqlUpdate01 : UpdateSqlCollection
    {
        /// <summary>
        /// Version number of this step collection. It is 1 here and 2, 3 and 4 in the collections
        /// that follow, and the later steps depend on the tables created here.
        /// </summary>
        public override int Version
        {
            // The getter has no backing field and reads no state, so every instance reports the
            // same number. Step numbers restart at 1 in each collection, so only the pair of this
            // number and a step number is unique across the file. If this value were changed to
            // match another collection's, two different steps would share a version and a step
            // number, for example two step 1s under the same version.
            get
            {
                // Steps 1 to 23 of this version create 25 tables, three of them in step 6. Step 24
                // runs its ALTER COLUMN with no guard each time it runs. It gives ShopName the
                // same varchar(30) not null that step 1 already gives it, so it only changes an
                // esc_shop that existed beforehand with another ShopName definition, and there it
                // fails if any row holds a NULL name or one longer than 30 characters. None of the
                // 25 tables declares a foreign key, so related rows, such as esc_subitem and
                // esc_item rows sharing an ItemNo, can be inserted in any order.
                return 1;
            }
        }
        /// <summary>
        /// Each step checks sysobjects for a user table (type 'U') of that name before creating it,
        /// so a step run against a database that already has the table does nothing and does not
        /// fail. The guard checks only the name, so a table that already exists keeps its old
        /// columns.
        /// </summary>
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // Step numbers run from 1 to 24 in this version. Step 6 creates three tables (deleted
            // keys, sync point and sync point detail) in one batch, each with its own guard, so
            // any of the three can exist already without the others being skipped.
            return new List<UpdateSql>
            {
                new UpdateSql(1,@"
                /*==============================================================*/
                /* Table: esc_shop                                               */
                /*==============================================================*/
                if not exists (select 1 from sysobjects where id = object_id('esc_shop') and type = 'U')
                  begin
                create table esc_shop (
                   TenantId             varchar(20)          not null,
                   ShopNo               varchar(10)          not null,
                   ShopName             varchar(30)          not null,
                   Province             varchar(20)          not null,
                   City                 varchar(20)          not null,
                   District             varchar(20)          not null,
                   Region               varchar(30)          not null,
                   Address              varchar(100)         not null,
                   Coordinate           varchar(100)          null,
                   Telephone            varchar(20)           null,  
                   HomeDeliveryFlag     bit                  not null,
                   SelfPickupFlag       bit                  not null,
                   ExpressDeliveryFlag  bit                  not null,
                   Enabled              bit                  not null,
                   CreatorId            varchar(32)          not null,
                   CreateTime           datetime             not null,
                   ModifierId           varchar(32)          not null,
                   ModifyTime           datetime             not null,
                   
                   constraint PK_esc_shop primary key nonclustered (ShopNo, TenantId)
                )
                end", "线上门店表"),
                new UpdateSql(2,@"
                /*==============================================================*/
                /* Table: esc_option                                             */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_option')
                            and   type = 'U')
                    begin
                create table esc_option (
                   TenantId             varchar(20)          not null,
                   OptKey               varchar(40)          not null,
                   OptName              varchar(40)          not null,
                   OptType              tinyint              not null,
                   OptVal               varchar(1000)        not null,
                   OptDesc              varchar(255)         null,
                   CreatorId            varchar(32)          not null,
                   CreateTime           datetime             not null,
                   ModifierId           varchar(32)          null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_OPTION primary key nonclustered (TenantId, OptKey, OptType)
                )
                end","设置表"),
                new UpdateSql(3,@"
                /*==============================================================*/
                /* Table: esc_item_class                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_item_class')
                            and   type = 'U')
                begin
                create table esc_item_class (
                   TenantId             varchar(20)          not null,
                   ClassNo              varchar(8)           not null,
                   ClassName            varchar(20)          not null,
                   ParentClassNo        varchar(8)           not null,
                   Enabled              bit                  not null,
                   Icon                 varchar(30)          null,
                   Sort                 int                  null,
                   CreatorId            varchar(32)          not null,
                   CreateTime           datetime             not null,
                   ModifierId           varchar(32)          not null,
                   ModifyTime           datetime             not null,
                   constraint PK_esc_item_class primary key nonclustered (TenantId, ClassNo)
                )
                end","商品类别"),
                new UpdateSql(4,@"
                /*==============================================================*/
                /* Table: esc_item_unit                                               */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_item_unit')
                            and   type = 'U')
                begin
                create table esc_item_unit (
                   TenantId             varchar(20)          not null,
                   UnitNo               varchar(4)           not null,
                   UnitName             varchar(20)          not null,
                   Enabled              bit                  not null,
                   CreatorId            varchar(32)          not null,
                   CreateTime           datetime             not null,
                   ModifierId           varchar(32)          not null,
                   ModifyTime           datetime             not null,
                   constraint PK_esc_item_unit primary key nonclustered (UnitNo, TenantId)
                )
                end","商品单位"),
                new UpdateSql(5,@"
                /*==============================================================*/
                /* Table: esc_item                                               */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_item')
                            and   type = 'U')
                 begin
               create table esc_item (
                   TenantId             varchar(20)          not null,
                   ItemNo               varchar(20)          not null,
                   ItemName             varchar(100)         not null,
                   ItemType             tinyint              not null,
                   ClassNo              varchar(8)           not null,
                   OfflineClassNo       varchar(12)          null,
                   Enabled              bit                  not null,
                   AttrGroupId          varchar(8)           null,
                   UnitNo               varchar(8)           not null,
                   PricePolicy          tinyint              not null,
                   Price                decimal(16,4)        null,
                   FreightPolicy        tinyint              null,
                   CityFreight          decimal(16,4)        not null,
                   ProvinceFreight      decimal(16,4)        not null,
                   TranProvinceFreight  decimal(16,4)        not null,
                   Description          text                 null,
                   LowerQtyLimit        decimal(10,4)        not null,
                   UpperQtyLimit        decimal(10,4)        not null,
                   SoldQty              decimal(10,4)        not null,
                   FreeRefundIn7daysFlag bit                  not null,
                   WholesaleFlag        bit                  null,
                   RetailFlag           bit                  null,
                   UnsaleableFlag       bit                  null,
                   Sort                 int                  null,
                   CreatorId            varchar(32)          not null,
                   CreateTime           datetime             not null,
                   ModifierId           varchar(32)          not null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_ITEM primary key nonclustered (TenantId, ItemNo)
                )
                end","商品表"),
                new UpdateSql(6,@"
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_deleted_keys')
                            and   type = 'U')
                begin
                   create table esc_deleted_keys (
                       Id                   varchar(32)          not null,
                       TenantId             varchar(20)          not null,
                       ObjectType           smallint             not null,
                       KeyVal               varchar(40)          not null,
                       DeleteTime           datetime             not null,
                       constraint PK_ESC_DELETED_KEYS primary key (Id)
                    )
                end
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_syncpoint')
                            and   type = 'U')
                begin
                    create table esc_syncpoint (
                       SyncId               uniqueidentifier     not null,
                       CreateTime           datetime             not null,
                       Status               tinyint              not null,
                       constraint PK_ESC_SYNCPOINT primary key nonclustered (SyncId)
                    )
                end
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_syncpoint_detail')
                            and   type = 'U')
                begin
                   create table esc_syncpoint_detail (
                       SyncId               uniqueidentifier     not null,
                       ObjectType           smallint             not null,
                       MaxUpdateTime        datetime             null,
                       MaxUpdateKeys        varchar(120)         null,
                       MaxDeleteTime        datetime             null,
                       MaxDeleteKeys        varchar(120)         null,
                       constraint PK_ESC_SYNCPOINT_DETAIL primary key nonclustered (SyncId, ObjectType)
                    )
                end
            ","多数据表"),
                new UpdateSql(7,@"
                /*==============================================================*/
                /* Table: esc_item_attr                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_item_attr')
                            and   type = 'U')
                begin
                    create table esc_item_attr (
                       TenantId             varchar(20)          not null,
                       AttrId               varchar(8)           not null,
                       AttrName             varchar(20)          not null,
                       Icon                 varchar(30)          null,
                       Enabled              bit                  not null,
                       Sort                 int                  null,
                       CreatorId            varchar(32)          not null,
                       CreateTime           datetime             not null,
                       ModifierId           varchar(32)          not null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_ITEM_ATTR primary key nonclustered (TenantId, AttrId)
                )
                end","商品属性"),
                new UpdateSql(8,@"
                /*==============================================================*/
                /* Table: esc_item_attr_detail                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_item_attr_detail')
                            and   type = 'U')
                begin
                    create table esc_item_attr_detail (
                       Id                   varchar(32)          not null,
                       TenantId             varchar(20)          not null,
                       DetailId             varchar(8)           not null,
                       AttrId               varchar(8)           not null,
                       Caption              varchar(20)          not null,
                       Icon                 varchar(30)          null,
                       Enabled              bit                  not null,
                       Sort                 int                  null,
                       CreatorId            varchar(32)          not null,
                       CreateTime           datetime             not null,
                       ModifierId           varchar(32)          not null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_ITEM_ATTR_DETAIL primary key nonclustered (Id)
                    )
                end","商品属性值"),
                new UpdateSql(9,@"
                /*==============================================================*/
                /* Table: esc_item_attr_group                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_item_attr_group')
                            and   type = 'U')
                begin
                    create table esc_item_attr_group (
                       TenantId             varchar(20)          not null,
                       AttrGroupId          varchar(8)           not null,
                       AttrGroupName        varchar(20)          not null,
                       Icon                 varchar(30)          null,
                       Enabled              bit                  not null,
                       Sort                 int                  null,
                       CreatorId            varchar(32)          not null,
                       CreateTime           datetime             not null,
                       ModifierId           varchar(32)          not null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_ITEM_ATTR_GROUP primary key nonclustered (TenantId, AttrGroupId)
                    )
                end","商品属性组"),
                new UpdateSql(10,@"
                /*==============================================================*/
                /* Table: esc_item_attr_group_detail                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_item_attr_group_detail')
                            and   type = 'U')
                begin
                    create table esc_item_attr_group_detail (
                       Id                   varchar(32)          not null,
                       TenantId             varchar(20)          not null,
                       AttrGroupId          varchar(8)           not null,
                       AttrId               varchar(8)           not null,
                       Enabled              bit                  not null,
                       Sort                 int                  null,
                       CreatorId            varchar(32)          not null,
                       CreateTime           datetime             not null,
                       ModifierId           varchar(32)          not null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_ITEM_ATTR_GROUP_DETAIL primary key nonclustered (Id)
                    )
                end","商品属性组明细"),
                new UpdateSql(11,@"
                /*==============================================================*/
                /* Table: esc_subitem                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_subitem')
                            and   type = 'U')
                begin
                    create table esc_subitem (
                       TenantId             varchar(20)          not null,
                       SubItemNo            varchar(20)          not null,
                       ItemNo               varchar(20)          not null,
                       Spec                 varchar(60)          not null,
                       Price                decimal(16,4)        null,
                       StockQty             decimal(12,4)        not null,
                       LowerQtyLimit        decimal(10,4)        not null,
                       UpperQtyLimit        decimal(10,4)        not null,
                       SoldQty              decimal(10,4)        not null,
                       Enabled              bit                  not null,
                       CreatorId            varchar(32)          not null,
                       CreateTime           datetime             not null,
                       ModifierId           varchar(32)          not null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_SUBITEM primary key nonclustered (TenantId, SubItemNo)
                    )
                end","子商品"),
                new UpdateSql(12,@"
                /*==============================================================*/
                /* Table: esc_subitem_attr                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_subitem_attr')
                            and   type = 'U')
                begin
                    create table esc_subitem_attr (
                       Id                   varchar(32)          not null,
                       TenantId             varchar(20)          not null,
                       SubItemNo            varchar(20)          not null,
                       AttrId               varchar(8)           null,
                       AttrDetailId         varchar(8)           null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_SUBITEM_ATTR primary key nonclustered (Id)
                    )
                end","子商品属性映射"),
                new UpdateSql(13,@"
                /*==============================================================*/
                /* Table: esc_offline_item                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_offline_item')
                            and   type = 'U')
                begin
                    create table esc_offline_item (
                       TenantId             varchar(20)          not null,
                       ShopNo               varchar(10)          not null,
                       OfflineItemNo        varchar(20)          not null,
                       ClassNo              varchar(10)          not null,
                       UnitId               varchar(10)          not null,
                       RetailPrice          decimal(16,4)        not null,
                       WholePrice           decimal(16,4)        not null,
                       MemberPrice          decimal(16,4)        not null,
                       Price1               decimal(16,4)        null,
                       Price2               decimal(16,4)        null,
                       Price3               decimal(16,4)        null,
                       Price4               decimal(16,4)        null,
                       Price5               decimal(16,4)        null,
                       StockQty             decimal(12,4)        not null,
                       CreatorId            varchar(32)          not null,
                       CreateTime           datetime             not null,
                       ModifierId           varchar(32)          not null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_OFFLINE_ITEM primary key nonclustered (TenantId, ShopNo, OfflineItemNo)
                    )
                end","线下商品"),
                new UpdateSql(14,@"
                /*==============================================================*/
                /* Table: esc_subitem_map                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_subitem_map')
                            and   type = 'U')
                begin
                create table esc_subitem_map (
                    Id                   varchar(32)          not null,
                    TenantId             varchar(20)          not null,
                    SubItemNo            varchar(20)          not null,
                    OfflineItemNo        varchar(20)          not null,
                    MapQty               decimal(12,4)        not null,
                    UnitPrice            decimal(16,4)        null,
                    CreatorId            varchar(32)          not null,
                    CreateTime           datetime             not null,
                    ModifierId           varchar(32)          not null,
                    ModifyTime           datetime             not null,
                    constraint PK_ESC_SUBITEM_MAP primary key nonclustered (Id)
                )
                end","子商品map"),
                new UpdateSql(15,@"
                /*==============================================================*/
                /* Table: esc_shop_item                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_shop_item')
                            and   type = 'U')
                begin
                   create table esc_shop_item (
                       Id                   varchar(32)          not null,
                       TenantId             varchar(20)          not null,
                       ItemNo               varchar(20)          not null,
                       ShopNo               varchar(10)          not null,
                       Price                decimal(16,4)        null,
                       Enabled              bit                  not null,
                       ModifierId           varchar(32)          not null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_SHOP_ITEM primary key nonclustered (Id)
                    )
                end","不同店不同商品"),
                new UpdateSql(16,@"
                /*==============================================================*/
                /* Table: esc_download_rec                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                           where  id = object_id('esc_download_rec')
                            and   type = 'U')
                begin
                    create table esc_download_rec (
                    SyncId               uniqueidentifier     not null,
                    CompletedTime        datetime             not null,
                    constraint PK_ESC_DOWNLOAD_REC primary key nonclustered (SyncId)
                )
                end","esc_download_rec"),
                new UpdateSql(17,@"
                /*==============================================================*/
                /* Table: esc_sys_operator                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_sys_operator')
                            and   type = 'U')
                begin
                    create table esc_sys_operator (
                       Id                   varchar(32)          not null,
                       TenantId             varchar(20)          not null,
                       OperCode             varchar(20)          not null,
                       OperName             varchar(30)          not null,
                       AvatarPath           varchar(300)         null,
                       Sex                  tinyint              not null,
                       DeptId               varchar(32)          not null,
                       Password             varchar(100)         not null,
                       Enabled              bit                  not null,
                       MobileNo             varchar(20)          not null,
                       Telephone            varchar(20)          null,
                       Email                varchar(32)          null,
                       Sort                 int                  not null,
                       CreatorId            varchar(32)          not null,
                       CreateTime           datetime             not null,
                       ModifierId           varchar(32)          not null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_SYS_OPERATOR primary key nonclustered (Id)
                    )
                end","esc_sys_operator"),
                new UpdateSql(18,@"
                /*==============================================================*/
                /* Table: esc_warehouse                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_warehouse')
                            and   type = 'U')
                begin
                    create table esc_warehouse (
                       TenantId             varchar(20)          not null,
                       ShopNo               varchar(10)          not null,
                       WarehouseNo          varchar(10)          not null,
                       WarehouseName        varchar(40)          not null,
                       Province             varchar(20)          not null,
                       City                 varchar(20)          not null,
                       District             varchar(20)          not null,
                       Address              varchar(100)         not null,
                       Coordinate           varchar(20)          null,
                       Enabled              bit                  not null,
                       CreatorId            varchar(32)          not null,
                       CreateTime           datetime             not null,
                       ModifierId           varchar(32)          not null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_WAREHOUSE primary key nonclustered (TenantId, WarehouseNo)
                    )
                end","esc_warehouse"),
                new UpdateSql(19,@"
                /*==============================================================*/
                /* Table: esc_shop_subitem                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_shop_subitem')
                            and   type = 'U')
                begin
                  create table esc_shop_subitem (
                       Id                   varchar(32)          not null,
                       TenantId             varchar(20)          not null,
                       ItemNo               varchar(20)          not null,
                       SubItemNo            varchar(20)          not null,
                       ShopNo               varchar(10)          not null,
                       Price                decimal(16,4)        null,
                       Enabled              bit                  not null,
                       ModifierId           varchar(32)          not null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_SHOP_SUBITEM primary key nonclustered (Id)
                    )
                end","esc_shop_subitem"),
                new UpdateSql(20,@"
                /*==============================================================*/
                /* Table: esc_offline_binding_item                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_offline_binding_item')
                            and   type = 'U')
                begin
                  create table esc_offline_binding_item (
                       Id                   varchar(32)          not null,
                       TenantId             varchar(20)          not null,
                       ItemNo               varchar(20)          not null,
                       SonItemNo            varchar(20)          not null,
                       SonItemName          varchar(50)          not null,
                       BindingQty           decimal(16,4)        not null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_OFFLINE_BINDING_ITEM primary key nonclustered (Id)
                    )
                end","esc_offline_binding_item"),
                new UpdateSql(21,@"
                /*==============================================================*/
                /* Table: esc_offline_item_price                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_offline_item_price')
                            and   type = 'U')
                begin
                  create table esc_offline_item_price (
                       Id                   varchar(32)          not null,
                       TenantId             varchar(20)          not null,
                       ShopNo               varchar(10)          not null,
                       SchemeNo             varchar(2)           not null,
                       OfflineItemNo        varchar(20)          not null,
                       Price                decimal(16,4)        not null,
                       OriginalPrice        decimal(16,4)        not null,
                       ModifyTime           datetime             not null,
                       constraint PK_ESC_OFFLINE_ITEM_PRICE primary key nonclustered (Id)
                    )
                end","esc_offline_item_price"),
                new UpdateSql(22,@"
                /*==============================================================*/
                /* Table: esc_item_offline_class                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_item_offline_class')
                            and   type = 'U')
                begin
                 create table esc_item_offline_class (
                   TenantId             varchar(20)          not null,
                   ClassNo              varchar(12)          not null,
                   ClassName            varchar(20)          not null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_ITEM_OFFLINE_CLASS primary key nonclustered (TenantId, ClassNo)
                )
                end","esc_item_offline_class"),
                new UpdateSql(23,@"
                /*==============================================================*/
                /* Table: esc_item_resource                                         */
                /*==============================================================*/
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('esc_item_resource')
                            and   type = 'U')
                begin
                create table esc_item_resource (
                   Id                   varchar(32)          not null,
                   TenantId             varchar(20)          not null,
                   ItemNo               varchar(20)          not null,
                   SubItemNo            varchar(20)          null,
                   ResourceType         tinyint              not null,
                   Path                 varchar(200)         not null,
                   Sort                 int                  null,
                   CreatorId            varchar(32)          not null,
                   CreateTime           datetime             not null,
                   ModifierId           varchar(32)          not null,
                   ModifyTime           datetime             not null,
                   constraint PK_ESC_ITEM_RESOURCE primary key nonclustered (Id)
                )
                end","esc_item_resource"),
                new UpdateSql(24,@"ALTER TABLE esc_shop ALTER COLUMN ShopName  varchar(30) not null","esc_shop")
            };
        }
    }

    /// <summary>
    /// Version 2 adds the dzq_receive_coupon table.
    /// </summary>
    class LocalDbSqlUpdate02 : UpdateSqlCollection
    {
        /// <summary>
        /// Version number of this collection. It is 2, one above the collection that creates the
        /// base tables.
        /// </summary>
        public override int Version
        {
            // As in version 1, the getter returns a constant and has no backing field. The single
            // step below is numbered 1 again, so this value is what separates it from version 1
            // step 1.
            get
            {
                // dzq_receive_coupon declares no foreign key, and its guard looks only at its own
                // name, so this step succeeds whether or not the version 1 tables exist. Its
                // primary key is Id alone, a varchar(32), so any number of rows may share TenantId
                // and CouponId. If a table of that name already exists, it keeps its columns, as
                // the version 1 tables do.
                return 2;
            }
        }
        /// <summary>
        /// Builds the single step of version 2. The step creates dzq_receive_coupon only if no user
        /// table of that name exists, so it can run again without failing.
        /// </summary>
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // DEFAULT NULL on the nullable columns (VipType, ExcludedVipType, StartDate, EndDate)
            // has the same effect as leaving them nullable with no default. Every NOT NULL column
            // here has no default, so each insert must supply it.
            return new List<UpdateSql>
            {
                new UpdateSql(1,@"
                if not exists (select 1
                            from  sysobjects
                            where  id = object_id('dzq_receive_coupon')
                            and   type = 'U')
                begin
                create table dzq_receive_coupon (
                      Id varchar(32) NOT NULL,
                      TenantId varchar(20) NOT NULL,
                      Title varchar(100) NOT NULL,
                      VipType varchar(50) DEFAULT NULL,
                      ExcludedVipType varchar(50) DEFAULT NULL,
                      CouponId varchar(32) NOT NULL,
                      PeriodFlag bit NOT NULL,
                      StartDate datetime DEFAULT NULL,
                      EndDate datetime DEFAULT NULL,
                      ReceiveType tinyint NOT NULL,
                      PeriodQuantity int NOT NULL,
                      PeriodAmount decimal(10,4) NOT NULL,
                      StateFlag bit NOT NULL,
                      CreatorId varchar(32) NOT NULL,
                      CreateTime datetime NOT NULL,
                      ModifierId varchar(32) NOT NULL,
                      ModifyTime datetime NOT NULL,
                   constraint pk_dzq_receive_coupon primary key nonclustered (Id)
                )
                end","dzq_receive_coupon")
            };
        }
    }

    /// <summary>
    /// Version 3 adds the nullable int column source to dzq_coupon_info when it is missing.
    /// </summary>
    class LocalDbSqlUpdate03 : UpdateSqlCollection
    {
        /// <summary>
        /// Version number of this collection. It is 3, and its only step alters an existing table,
        /// not a new one.
        /// </summary>
        public override int Version
        {
            // The getter returns the constant 3 and reads no state. Its collection holds one step,
            // numbered 1, that adds a column to an existing table rather than creating a table.
            get
            {
                // The guard compares the column name with 'source' under the database collation.
                // Under a case-insensitive collation, an existing column named Source therefore
                // counts as present, and no column is added. The check reads only the name, so a
                // source column of another type, for example varchar, also stops the step, and the
                // table keeps that type.
                return 3;
            }
        }
        /// <summary>
        /// Builds the single step of version 3. This step adds a column to dzq_coupon_info; the
        /// table must exist before this step runs, because object_id returns NULL for a missing
        /// table and the guard then passes on to an ALTER that cannot succeed.
        /// </summary>
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // The column is added only if syscolumns has no column named source for
            // dzq_coupon_info, so running this step twice adds nothing. The new column allows
            // NULL, so existing rows get NULL rather than failing the ALTER.
            return new List<UpdateSql>
            {
                new UpdateSql(1,@"
                if not exists(select 1 from syscolumns where id=object_id('dzq_coupon_info') and name='source')
                begin
                alter table dzq_coupon_info add source int 
                end","dzq_coupon_info add source col"),
            };
        }
    }


    /// <summary>
    /// Version 4 adds the nullable column ItemName, varchar(50), to esc_subitem_map when it is
    /// missing.
    /// </summary>
    class LocalDbSqlUpdate04 : UpdateSqlCollection
    {
        /// <summary>
        /// Version number of this collection. It is 4, and its step needs esc_subitem_map from
        /// version 1.
        /// </summary>
        public override int Version
        {
            // The getter returns the constant 4, the highest version in this file, and reads no
            // state. Its single step is numbered 1, like the single steps of versions 2 and 3.
            get
            {
                // For example, an esc_subitem_map row stored before this step reads ItemName NULL
                // afterwards, while MapQty, UnitPrice and the other version 1 columns keep their
                // values. A row inserted later that leaves out ItemName also gets NULL, because
                // the column has no default. A value longer than 50 characters cannot be stored in
                // full. Under a case-insensitive collation, an existing column named itemname also
                // satisfies the guard, so the step then adds nothing.
                return 4;
            }
        }
        /// <summary>
        /// Builds the single step of version 4. It adds ItemName to esc_subitem_map, which version
        /// 1 step 14 creates, so version 1 must be applied first.
        /// </summary>
        protected override List<UpdateSql> GetSqlList(SystemType systemType)
        {
            // The syscolumns guard checks only whether the column name exists, not its type or
            // length, so an existing ItemName column of another size is left as it is. The new
            // column has no NOT NULL and no default, so existing esc_subitem_map rows get NULL in
            // ItemName.
            return new List<UpdateSql>
            {
                new UpdateSql(1,@"
                if not exists(select 1 from syscolumns where id=object_id('esc_subitem_map') and name='ItemName')
                begin
                alter table esc_subitem_map add ItemName varchar(50) 
                end","esc_subitem_map add ItemName col"),
            };
        }
    }
}
