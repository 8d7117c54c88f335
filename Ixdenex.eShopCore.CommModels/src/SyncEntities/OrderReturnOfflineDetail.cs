/*
 * Maps one offline-product line of a return, tied to its return by ReturnNo and ordered by LineNo,
 * and syncs it keyed by Id.
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 退货单线下商品明细（esc_order_return_offline_detail）：同步实体，属性与表的列同名（Dapper 按名绑定）。
    /// </summary>
    public class OrderReturnOfflineDetail : ISyncEntity<string>
    {
        public string Id { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        public string ReturnNo { get; set; } = string.Empty;
        /// <summary>
        /// LineNo is a short, so a return's line numbers must stay at or below 32767.
        /// </summary>
        public short LineNo { get; set; }
        public string OfflineItemId { get; set; } = string.Empty;
        public string OfflineItemName { get; set; } = string.Empty;
        public decimal Price { get; set; }
        public decimal Quantity { get; set; }
        /// <summary>
        /// Amount is stored beside Price and Quantity rather than computed, so nothing here keeps
        /// it equal to their product.
        /// </summary>
        public decimal Amount { get; set; }
        public DateTime ModifyTime { get; set; }

        public string GetKey() => Id;

        public string GetTenantId() => TenantId;

        public DateTime GetUpdateTime() => ModifyTime;

        public string GetVersion() => "1";
    }
}
