/*
 * Maps one unit-of-measure row for a tenant. It has no sort or icon, only a number, a name and an
 * enabled state, and it syncs keyed by UnitNo.
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 商品单位（esc_item_unit）：同步实体，属性与表的列同名（Dapper 按名绑定）。
    /// </summary>
    public class ItemUnit : ISyncEntity<string>
    {
        public string TenantId { get; set; } = string.Empty;
        public string UnitNo { get; set; } = string.Empty;
        public string UnitName { get; set; } = string.Empty;
        public bool Enabled { get; set; }
        public string CreatorId { get; set; } = string.Empty;
        public DateTime CreateTime { get; set; }
        public string ModifierId { get; set; } = string.Empty;
        public DateTime ModifyTime { get; set; }

        public string GetKey() => UnitNo;

        public string GetTenantId() => TenantId;

        public DateTime GetUpdateTime() => ModifyTime;

        /// <summary>
        /// The version is the fixed "1", as for the other sync entities here.
        /// </summary>
        public string GetVersion() => "1";
    }
}
