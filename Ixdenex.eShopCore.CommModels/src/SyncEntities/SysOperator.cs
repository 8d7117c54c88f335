/*
 * Maps one back-office operator row with identity, contact, department, sex and ordering fields.
 * It syncs keyed by Id, not by OperCode.
 */
using System;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 后台操作员（esc_sys_operator）：同步实体，属性与表的列同名（Dapper 按名绑定）。
    /// </summary>
    public class SysOperator : ISyncEntity<string>
    {
        public string Id { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        public string OperCode { get; set; } = string.Empty;
        public string OperName { get; set; } = string.Empty;
        public string AvatarPath { get; set; } = string.Empty;
        public SexType Sex { get; set; }
        public string DeptId { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public bool Enabled { get; set; }
        public string MobileNo { get; set; } = string.Empty;
        public string Telephone { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        /// <summary>
        /// Sort is a plain int, unlike the nullable Sort of the item entities, so every operator
        /// has a position, zero by default.
        /// </summary>
        public int Sort { get; set; }
        public string CreatorId { get; set; } = string.Empty;
        public DateTime CreateTime { get; set; }
        public string ModifierId { get; set; } = string.Empty;
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// The sync key is Id, so changing OperCode keeps the same key.
        /// </summary>
        public string GetKey() => Id;

        public string GetTenantId() => TenantId;

        public DateTime GetUpdateTime() => ModifyTime;

        public string GetVersion() => "1";
    }
}
