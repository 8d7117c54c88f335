using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 仓库经营类别表
    /// </summary>
    public class WarehouseClassMap: ISyncEntity<string>
    {
        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 仓库编号
        /// </summary>
        public string WarehouseNo { get; set; } = string.Empty;

        /// <summary>
        /// 类别编号
        /// </summary>
        public string ClassNo { get; set; } = string.Empty;

        /// <summary>
        /// 创建人
        /// </summary>
        public string CreatorId { get; set; } = string.Empty;

        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifierId { get; set; } = string.Empty;

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// Keyed by WarehouseNo alone, so every class mapping of one warehouse shares the same key;
        /// a warehouse with several ClassNo rows gives duplicate keys.
        /// </summary>
        public string GetKey() => this.WarehouseNo;

        /// <summary>
        ///  租户Id
        /// </summary>
        /// <returns></returns>
        public string GetTenantId() => this.TenantId;

        /// <summary>
        /// 更新时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetUpdateTime() => this.ModifyTime;

        /// <summary>
        /// 添加或更新版本
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            // Every mapping reports the version "1", whatever has been edited.
            return "1";
        }
    }
}
