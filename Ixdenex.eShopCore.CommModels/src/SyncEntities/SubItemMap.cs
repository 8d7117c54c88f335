/*
 * Maps one link between an online sub-product (SubItemNo) and an offline product (OfflineItemNo
 * and Barcode), with MapQty and UnitPrice, and syncs it keyed by Id.
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 子商品与线下商品的匹配（esc_subitem_map）：同步实体，属性与表的列同名（Dapper 按名绑定）。
    /// </summary>
    public class SubItemMap : ISyncEntity<string>
    {
        public string Id { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        public string SubItemNo { get; set; } = string.Empty;
        public string OfflineItemNo { get; set; } = string.Empty;
        public string Barcode { get; set; } = string.Empty;
        public string ItemName { get; set; } = string.Empty;
        /// <summary>
        /// MapQty is a decimal, so one sub-product can map to a fractional offline quantity such as
        /// 0.5.
        /// </summary>
        public decimal MapQty { get; set; }
        public decimal UnitPrice { get; set; }
        public string CreatorId { get; set; } = string.Empty;
        public DateTime CreateTime { get; set; }
        public string ModifierId { get; set; } = string.Empty;
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// The key is Id rather than the SubItemNo pair, so the same sub-product may appear in
        /// several map rows.
        /// </summary>
        public string GetKey() => Id;

        public string GetTenantId() => TenantId;

        public DateTime GetUpdateTime() => ModifyTime;

        public string GetVersion() => "1";
    }
}
