/*
 * Maps one warehouse row that belongs to the shop named by ShopNo, with its address parts and a
 * coordinate string, and syncs it keyed by WarehouseNo.
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 仓库（esc_warehouse）：同步实体，属性与表的列同名（Dapper 按名绑定）。
    /// </summary>
    public class Warehouse : ISyncEntity<string>
    {
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// ShopNo ties the warehouse to a Shop row; the link is only a string, with no check here
        /// that the shop exists.
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        public string WarehouseNo { get; set; } = string.Empty;
        public string WarehouseName { get; set; } = string.Empty;
        public string Province { get; set; } = string.Empty;
        public string City { get; set; } = string.Empty;
        public string District { get; set; } = string.Empty;
        public string Address { get; set; } = string.Empty;
        public string Coordinate { get; set; } = string.Empty;
        public bool Enabled { get; set; }
        public string CreatorId { get; set; } = string.Empty;
        public DateTime CreateTime { get; set; }
        public string ModifierId { get; set; } = string.Empty;
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// The key is WarehouseNo alone, not WarehouseNo combined with ShopNo.
        /// </summary>
        public string GetKey() => WarehouseNo;

        public string GetTenantId() => TenantId;

        public DateTime GetUpdateTime() => ModifyTime;

        public string GetVersion() => "1";
    }
}
