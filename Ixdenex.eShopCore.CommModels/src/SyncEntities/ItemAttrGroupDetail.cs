/*
 * Maps one link row that places an attribute (AttrId) into a group (AttrGroupId), with its own
 * order and enabled state, and exposes it to sync.
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 属性组明细（esc_item_attr_group_detail）：同步实体，属性与表的列同名（Dapper 按名绑定）。
    /// </summary>
    public class ItemAttrGroupDetail : ISyncEntity<string>
    {
        public string Id { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        public string AttrGroupId { get; set; } = string.Empty;
        public string AttrId { get; set; } = string.Empty;
        public bool Enabled { get; set; }
        public int? Sort { get; set; }
        public string CreatorId { get; set; } = string.Empty;
        public DateTime CreateTime { get; set; }
        public string ModifierId { get; set; } = string.Empty;
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// The key is Id rather than the AttrGroupId and AttrId pair, so the key alone does not
        /// stop the same attribute from being linked twice to one group.
        /// </summary>
        public string GetKey() => Id;

        public string GetTenantId() => TenantId;

        public DateTime GetUpdateTime() => ModifyTime;

        public string GetVersion() => "1";
    }
}
