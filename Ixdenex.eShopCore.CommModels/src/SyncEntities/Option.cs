/*
 * Maps one configuration entry. OptKey names it, OptType classifies it and OptVal holds the value
 * as a string, so converting it to a typed value is up to the caller. It syncs keyed by OptKey.
 */
using System;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 配置参数（esc_option）：同步实体，属性与表的列同名（Dapper 按名绑定）。
    /// </summary>
    public class Option : ISyncEntity<string>
    {
        public string TenantId { get; set; } = string.Empty;
        public string OptKey { get; set; } = string.Empty;
        public string OptName { get; set; } = string.Empty;
        public OptionType OptType { get; set; }
        /// <summary>
        /// OptVal defaults to empty, not null, so an unset option reads as an empty string.
        /// </summary>
        public string OptVal { get; set; } = string.Empty;
        public string OptDesc { get; set; } = string.Empty;
        public string CreatorId { get; set; } = string.Empty;
        public DateTime CreateTime { get; set; }
        public string ModifierId { get; set; } = string.Empty;
        public DateTime ModifyTime { get; set; }

        public string GetKey() => OptKey;

        public string GetTenantId() => TenantId;

        public DateTime GetUpdateTime() => ModifyTime;

        public string GetVersion() => "1";
    }
}
