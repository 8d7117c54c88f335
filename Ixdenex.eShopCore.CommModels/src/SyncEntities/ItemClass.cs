/*
 * Maps one product class row of a class tree for sync, keyed by ClassNo. ParentClassNo and Path
 * are plain strings that default to empty, and nothing here derives one from the other.
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 商品分类（esc_item_class）：同步实体，属性与表的列同名（Dapper 按名绑定）。
    /// </summary>
    public class ItemClass : ISyncEntity<string>
    {
        public string TenantId { get; set; } = string.Empty;
        public string ClassNo { get; set; } = string.Empty;
        public string ClassName { get; set; } = string.Empty;
        public string ParentClassNo { get; set; } = string.Empty;
        public bool Enabled { get; set; }
        public string Icon { get; set; } = string.Empty;
        /// <summary>
        /// Sort is nullable, so a class may have no position at all.
        /// </summary>
        public int? Sort { get; set; }
        public string Path { get; set; } = string.Empty;
        public string CreatorId { get; set; } = string.Empty;
        public DateTime CreateTime { get; set; }
        public string ModifierId { get; set; } = string.Empty;
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// ClassNo is both the sync key and the value that child rows hold in ParentClassNo.
        /// </summary>
        public string GetKey() => ClassNo;

        public string GetTenantId() => TenantId;

        public DateTime GetUpdateTime() => ModifyTime;

        public string GetVersion() => "1";
    }
}
