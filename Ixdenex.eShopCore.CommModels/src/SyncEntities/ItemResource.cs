/*
 * Maps one resource entry of a product or sub-product, identified by ItemNo and SubItemNo, with
 * its ResourceType, storage Path and order. It is exposed to sync keyed by its own Id.
 */
using System;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 商品资源（esc_item_resource）：同步实体，属性与表的列同名（Dapper 按名绑定）。
    /// </summary>
    public class ItemResource : ISyncEntity<string>
    {
        public string Id { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        public string ItemNo { get; set; } = string.Empty;
        public string SubItemNo { get; set; } = string.Empty;
        public ResourceType ResourceType { get; set; }
        public string Path { get; set; } = string.Empty;
        public int? Sort { get; set; }
        public string CreatorId { get; set; } = string.Empty;
        public DateTime CreateTime { get; set; }
        public string ModifierId { get; set; } = string.Empty;
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// The key is Id rather than ItemNo, so one product can own many resource rows with
        /// distinct keys.
        /// </summary>
        public string GetKey() => Id;

        public string GetTenantId() => TenantId;

        public DateTime GetUpdateTime() => ModifyTime;

        public string GetVersion() => "1";
    }
}
