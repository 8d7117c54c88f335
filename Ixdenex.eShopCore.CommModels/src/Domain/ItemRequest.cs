/*
 * Request shapes for creating or changing an online item. ItemRequest extends Item with an
 * attribute group name, attribute detail ids, resource entries and a list of SubItemRequest. Each
 * SubItemRequest can hold OfflineItemRequest entries that map it to offline items with a mapping
 * quantity and prices. SubItemAttrRequest pairs one sub-item number with one attribute detail id.
 * List properties start empty, so callers can add to them without a null check; array properties
 * stay null when the caller omits them.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 在线商品请求对象（创建修改在线商品）
    /// </summary>
    public class ItemRequest : Item
    {
        /// <summary>
        /// 属性组名称
        /// </summary>
        public string AttrGroupName { get; set; } = string.Empty;

        /// <summary>
        /// 商品组合
        /// </summary>
        public List<SubItemRequest> SubItemList { get; set; } = new List<SubItemRequest>();

        /// <summary>
        /// 商品属性详细组
        /// </summary>
        public string[]? AttrDetailIds { get; set; }

        /// <summary>
        /// Resources attached to the item, one ItemResourceRequest each; the list starts empty
        /// rather than null.
        /// </summary>
        public List<ItemResourceRequest> ItemResourceList { get; set; } = new List<ItemResourceRequest>(); 

        /// <summary>
        /// 子商品项链条
        /// </summary>
        public string[]? SubItemChkIds { get; set; }
    }

    /// <summary>
    /// Extends ItemResource with a Name and a Url; both default to an empty string, so a resource
    /// built without them never holds null.
    /// </summary>
    public class ItemResourceRequest : ItemResource
    {
        public string Name { get; set; } = string.Empty;

        public string Url { get; set; } = string.Empty;
    }

    [ProtoContract]
    public class SubItemRequest : SubItem
    {
        public string Id { get; set; } = string.Empty;
        /// <summary>
        /// Unlike the parent's lists, this one is nullable and not initialized, so readers must
        /// check it for null before iterating.
        /// </summary>
        public List<OfflineItemRequest>? OfflineItemList { get; set; }
    }

    /// <summary>
    /// 线下商品请求对象（创建修改在线商品）
    /// </summary>
    public class OfflineItemRequest
    {
        /// <summary>
        /// Defaults to an empty string when the caller sends no id.
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 线下商品
        /// </summary>
        public string? ItemNo { get; set; }

        /// <summary>
        /// 线下商品名称
        /// </summary>
        public string? ItemName { get; set; }

        /// <summary>
        /// 商品换算数量
        /// </summary>
        public decimal MapQty { get; set; }

        /// <summary>
        /// 换算价格
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 换算单价
        /// </summary>
        public decimal UnitPrice { get; set; }
    }


    [ProtoContract]
    public class SubItemAttrRequest
    {
        /// <summary>
        /// 子商品id
        /// </summary>
        public string SubItemNo { get; set; }=string.Empty;

        /// <summary>
        /// 商品属性明细
        /// </summary>
        public string AttrDetId { get; set; } = string.Empty;  
    }
}
