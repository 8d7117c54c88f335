/*
 * Names the synchronised tables as short-backed members, each marked with a SyncObjectType
 * attribute that gives its direction, single or double key, entity class, key type, table name,
 * update-time column, tenant column and key column. Upload members take 0 to 21 and download
 * members 101 to 112, leaving 22 to 100 unused. Every member uses a string key type and TenantId
 * as the tenant column. All but OnlineOrderPaymentRecord, which uses PayTime, take ModifyTime as
 * the update-time column. Key composition cannot be read from the key column, since Id appears on
 * double-key members such as ItemAttrDetail and on single-key members such as ShopItem.
 */
using System.Linq;

namespace Ixdenex.eShopCore.SyncModels
{
    /// <summary>
    /// 同步表类型。
    /// <para>标记方式请参见 <see cref="SyncObjectTypeAttribute"/>。</para>
    /// </summary>
    public enum SyncObjectType : short
    {
        /// <summary>
        /// 商品信息
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.DoubleKey, typeof(CommModels.Item), typeof(string), "esc_item", "ModifyTime",
            "TenantId", "ItemNo")]
        Item = 0,
        /// <summary>
        /// 配置参数信息
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.DoubleKey, typeof(CommModels.Option), typeof(string), "esc_option", "ModifyTime",
            "TenantId", "OptKey")]
        Option = 1,
        /// <summary>
        /// 门店信息
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.DoubleKey, typeof(CommModels.Shop), typeof(string), "esc_shop", "ModifyTime",
            "TenantId", "ShopNo")]
        Shop = 2,
        /// <summary>
        /// 商品分类信息
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.DoubleKey, typeof(CommModels.ItemClass), typeof(string), "esc_item_class", "ModifyTime",
            "TenantId", "ClassNo")]
        ItemClass = 3,
        /// <summary>
        /// 属性定义信息
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.DoubleKey, typeof(CommModels.ItemAttr), typeof(string), "esc_item_attr", "ModifyTime",
           "TenantId", "AttrId")]
        ItemAttr = 4,
        /// <summary>
        /// 商品属性详情
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.DoubleKey, typeof(CommModels.ItemAttrDetail), typeof(string), "esc_item_attr_detail", "ModifyTime",
          "TenantId", "Id")]
        ItemAttrDetail = 5,
        /// <summary>
        /// 属性组信息
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.DoubleKey, typeof(CommModels.ItemAttrGroup), typeof(string), "esc_item_attr_group", "ModifyTime",
         "TenantId", "AttrGroupId")]
        ItemAttrGroup = 6,
        /// <summary>
        /// 属性组详情
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.DoubleKey, typeof(CommModels.ItemAttrGroupDetail), typeof(string), "esc_item_attr_group_detail", "ModifyTime",
          "TenantId", "Id")]
        ItemAttrGroupDetail = 7,
        /// <summary>
        /// 子商品信息
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.DoubleKey, typeof(CommModels.SubItem), typeof(string), "esc_subitem", "ModifyTime",
          "TenantId", "SubItemNo")]
        SubItem = 8,
        /// <summary>
        /// 子商品匹配
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.DoubleKey, typeof(CommModels.SubItemMap), typeof(string), "esc_subitem_map", "ModifyTime",
          "TenantId", "Id")]
        SubItemMap = 9,
        /// <summary>
        /// 子商品属性详情
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.DoubleKey, typeof(CommModels.SubItemAttr), typeof(string), "esc_subitem_attr", "ModifyTime",
          "TenantId", "Id")]
        SubItemAttr = 10,
        /// <summary>
        /// 单位
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.DoubleKey, typeof(CommModels.ItemUnit), typeof(string), "esc_item_unit", "ModifyTime",
            "TenantId", "UnitNo")]
        ItemUnit = 11,
        /// <summary>
        /// 线下商品分类
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.DoubleKey, typeof(CommModels.ItemOfflineClass), typeof(string), "esc_item_offline_class", "ModifyTime",
          "TenantId", "ClassNo")]
        ItemOfflineClass = 12,
        /// <summary>
        /// 商品对应门店
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.SingleKey, typeof(CommModels.ShopItem), typeof(string), "esc_shop_item", "ModifyTime",
          "TenantId", "Id")]
        ShopItem = 13,
        /// <summary>
        /// 价格与会员关系表
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.SingleKey, typeof(CommModels.OfflineItemPrice), typeof(string), "esc_offline_item_price", "ModifyTime",
          "TenantId", "Id")]
        OfflineItemPrice = 14,
        /// <summary>
        /// 附加商品信息
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.SingleKey, typeof(CommModels.OfflineBindingItem), typeof(string), "esc_offline_binding_item", "ModifyTime",
          "TenantId", "Id")]
        OfflineBindingItem = 15,
        /// <summary>
        /// 商品资源
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.SingleKey, typeof(CommModels.ItemResource), typeof(string), "esc_item_resource", "ModifyTime",
            "TenantId", "Id")]
        ItemResource = 16,
        /// <summary>
        /// ShopSubItem uploads from esc_shop_subitem as a single-key type on Id with ModifyTime,
        /// the same shape as ShopItem at 13 on esc_shop_item. Their counterparts SubItem at 8 and
        /// Item at 0 are instead double-keyed on SubItemNo and ItemNo. Table names do not always
        /// track member names: OfflineItemBigUnitFactor reads esc_offline_item_unit_factor,
        /// OnlineOrder reads esc_order, and OnlineOrderPaymentRecord reads esc_order_payment. Any
        /// code that builds queries should therefore take the table name from the attribute, not
        /// from the member name.
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.SingleKey, typeof(CommModels.ShopSubItem), typeof(string), "esc_shop_subitem", "ModifyTime",
            "TenantId", "Id")]
        ShopSubItem = 17,
        /// <summary>
        /// Warehouse uploads from esc_warehouse and, like Shop at 2 on esc_shop, is double-keyed
        /// with ShopNo as its key column, so the two types share a key column name while reading
        /// different tables. Among uploads, members 0 to 12 are all double-key and 13 to 21 are
        /// single-key except this one. Among downloads, only OnlineOrder, OnlineOrderDelivery and
        /// OnlineOrderReturn are double-key, on OrderNo, DeliveryNo and ReturnNo.
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.DoubleKey, typeof(CommModels.Warehouse), typeof(string), "esc_warehouse", "ModifyTime",
            "TenantId", "ShopNo")]
        Warehouse = 18,
        /// <summary>
        /// 合同价格表
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.SingleKey, typeof(CommModels.OfflineItemContractPrice), typeof(string), "esc_offline_item_contract_price", "ModifyTime",
          "TenantId", "Id")]
        OfflineItemContractPrice = 19,
        /// <summary>
        /// 商品库存表
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.SingleKey, typeof(CommModels.OfflineItemStock), typeof(string), "esc_offline_item_stock", "ModifyTime",
          "TenantId", "Id")]
        OfflineItemStock = 20,
        /// <summary>
        /// 商品最小单位与零售单位的关系表
        /// </summary>
        [SyncObjectType(SyncDirection.Upload, KeyCompositeType.SingleKey, typeof(CommModels.OfflineItemBigUnitFactor), typeof(string), "esc_offline_item_unit_factor", "ModifyTime",
          "TenantId", "Id")]
        OfflineItemBigUnitFactor = 21,


        /// <summary>
        /// 线下接入操作员
        /// </summary>
        [SyncObjectType(SyncDirection.Download, KeyCompositeType.SingleKey, typeof(CommModels.SysOperator), typeof(string), "esc_sys_operator", "ModifyTime",
            "TenantId", "Id")]
        Operator = 101,
        /// <summary>
        /// 线上订单
        /// </summary>
        [SyncObjectType(SyncDirection.Download, KeyCompositeType.DoubleKey, typeof(CommModels.Order), typeof(string), "esc_order", "ModifyTime",
           "TenantId", "OrderNo")]
        OnlineOrder = 102,
        /// <summary>
        /// 线上订单明细
        /// </summary>
        [SyncObjectType(SyncDirection.Download, KeyCompositeType.SingleKey, typeof(CommModels.OrderDetail), typeof(string), "esc_order_detail", "ModifyTime",
         "TenantId", "Id")]
        OnlineOrderDetail = 103,
        /// <summary>
        /// 线下订单明细
        /// </summary>
        [SyncObjectType(SyncDirection.Download, KeyCompositeType.SingleKey, typeof(CommModels.OrderOfflineDetail), typeof(string), "esc_order_offline_detail", "ModifyTime",
         "TenantId", "Id")]
        OrderOfflineDetail = 104,
        /// <summary>
        /// 配送订单消费人地址表
        /// </summary>
        [SyncObjectType(SyncDirection.Download, KeyCompositeType.SingleKey, typeof(CommModels.OrderAddress), typeof(string), "esc_order_address", "ModifyTime",
          "TenantId", "Id")]
        OnlineOrderAddress = 105,

        /// <summary>
        /// 线上配送订单
        /// </summary>
        [SyncObjectType(SyncDirection.Download, KeyCompositeType.DoubleKey, typeof(CommModels.OrderDelivery), typeof(string), "esc_order_delivery", "ModifyTime",
         "TenantId", "DeliveryNo")]
        OnlineOrderDelivery = 106,
        /// <summary>
        /// 配送订单明细表
        /// </summary>
        [SyncObjectType(SyncDirection.Download, KeyCompositeType.SingleKey, typeof(CommModels.OrderDeliveryDetail), typeof(string), "esc_order_delivery_detail", "ModifyTime",
          "TenantId", "Id")]
        OnlineOrderDeliveryDetail = 107,
        /// <summary>
        /// 配送订单线下明细表
        /// </summary>
        [SyncObjectType(SyncDirection.Download, KeyCompositeType.SingleKey, typeof(CommModels.OrderDeliveryOfflineDetail), typeof(string), "esc_order_delivery_offline_detail", "ModifyTime",
         "TenantId", "Id")]
        OnlineOrderDeliveryOfflineDetail = 108,
        /// <summary>
        /// 线上付款明细
        /// </summary>
        [SyncObjectType(SyncDirection.Download, KeyCompositeType.SingleKey, typeof(CommModels.OrderPaymentRecord), typeof(string), "esc_order_payment", "PayTime",
         "TenantId", "Id")]
        OnlineOrderPaymentRecord = 109,
        /// <summary>
        /// 线上退单表 ReturnNo
        /// </summary>
        [SyncObjectType(SyncDirection.Download, KeyCompositeType.DoubleKey, typeof(CommModels.OrderReturn), typeof(string), "esc_order_return", "ModifyTime",
         "TenantId", "ReturnNo")]
        OnlineOrderReturn = 110,
        /// <summary>
        /// 退单线上详情表
        /// </summary>
        [SyncObjectType(SyncDirection.Download, KeyCompositeType.SingleKey, typeof(CommModels.OrderReturnOnlineDetail), typeof(string), "esc_order_return_detail", "ModifyTime",
          "TenantId", "Id")]
        OnlineOrderReturnDetail = 111,
        /// <summary>
        /// 退单线下详情表
        /// </summary>
        [SyncObjectType(SyncDirection.Download, KeyCompositeType.SingleKey, typeof(CommModels.OrderReturnOfflineDetail), typeof(string), "esc_order_return_offline_detail", "ModifyTime",
          "TenantId", "Id")]
        OnlineOrderReturnOfflineDetail = 112
    }
}
