/*
 * Maps one store row for sync, keyed by ShopNo. It holds the address parts and a Coordinate
 * string, three delivery-mode flags and an enabled state. Every string defaults to empty, not
 * null.
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 门店（esc_shop）：同步实体，属性与表的列同名（Dapper 按名绑定）。
    /// </summary>
    public class Shop : ISyncEntity<string>
    {
        public string TenantId { get; set; } = string.Empty;
        public string ShopNo { get; set; } = string.Empty;
        public string ShopName { get; set; } = string.Empty;
        public string Telephone { get; set; } = string.Empty;
        public string Province { get; set; } = string.Empty;
        public string City { get; set; } = string.Empty;
        public string District { get; set; } = string.Empty;
        public string Region { get; set; } = string.Empty;
        public string Address { get; set; } = string.Empty;
        /// <summary>
        /// Coordinate is a single string, so its layout is whatever the writers store; nothing here
        /// parses it.
        /// </summary>
        public string Coordinate { get; set; } = string.Empty;
        /// <summary>
        /// The three delivery flags are independent bools, so a shop can offer any mix of them,
        /// including none.
        /// </summary>
        public bool HomeDeliveryFlag { get; set; }
        public bool SelfPickupFlag { get; set; }
        public bool ExpressDeliveryFlag { get; set; }
        public bool Enabled { get; set; }
        public string CreatorId { get; set; } = string.Empty;
        public DateTime CreateTime { get; set; }
        public string ModifierId { get; set; } = string.Empty;
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// ShopNo is the sync key and is also the value a Warehouse holds to point at its shop.
        /// </summary>
        public string GetKey() => ShopNo;

        public string GetTenantId() => TenantId;

        public DateTime GetUpdateTime() => ModifyTime;

        public string GetVersion() => "1";
    }
}
