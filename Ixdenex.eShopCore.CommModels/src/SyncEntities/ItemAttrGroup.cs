/*
 * Maps one attribute group row and reports it to the sync layer through ISyncEntity<string>, keyed
 * by AttrGroupId.
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 属性组（esc_item_attr_group）：同步实体，属性与表的列同名（Dapper 按名绑定）。
    /// </summary>
    public class ItemAttrGroup : ISyncEntity<string>
    {
        public string TenantId { get; set; } = string.Empty;
        public string AttrGroupId { get; set; } = string.Empty;
        public string AttrGroupName { get; set; } = string.Empty;
        public string Icon { get; set; } = string.Empty;
        public bool Enabled { get; set; }
        public int? Sort { get; set; }
        public string CreatorId { get; set; } = string.Empty;
        public DateTime CreateTime { get; set; }
        public string ModifierId { get; set; } = string.Empty;
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// AttrGroupId doubles as the sync key, so a row whose AttrGroupId changes reports a
        /// different key.
        /// </summary>
        public string GetKey() => AttrGroupId;

        public string GetTenantId() => TenantId;

        /// <summary>
        /// ModifyTime is a non-nullable DateTime, so a row whose time was never set reports
        /// DateTime.MinValue.
        /// </summary>
        public DateTime GetUpdateTime() => ModifyTime;

        public string GetVersion() => "1";
    }
}
