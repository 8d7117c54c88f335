/*
 * Maps one attribute detail row, a caption under the attribute named by AttrId, and reports its
 * key, tenant, update time and version to the sync layer.
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 商品属性明细（esc_item_attr_detail）：同步实体，属性与表的列同名（Dapper 按名绑定）。
    /// </summary>
    public class ItemAttrDetail : ISyncEntity<string>
    {
        public string Id { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        public string DetailId { get; set; } = string.Empty;
        public string AttrId { get; set; } = string.Empty;
        public string Caption { get; set; } = string.Empty;
        public string Icon { get; set; } = string.Empty;
        public bool Enabled { get; set; }
        public int? Sort { get; set; }
        public string CreatorId { get; set; } = string.Empty;
        public DateTime CreateTime { get; set; }
        public string ModifierId { get; set; } = string.Empty;
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// The key is the row Id, not DetailId, so two rows that share a DetailId still have
        /// different sync keys.
        /// </summary>
        public string GetKey() => Id;

        public string GetTenantId() => TenantId;

        public DateTime GetUpdateTime() => ModifyTime;

        /// <summary>
        /// Every row reports the same fixed version "1".
        /// </summary>
        public string GetVersion() => "1";
    }
}
