/*
 * Maps one online-product line of a return: the product and sub-product, the attribute text, the
 * price, quantity and amount, and the stated reason. It syncs keyed by Id.
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 退货单线上商品明细（esc_order_return_detail）：同步实体，属性与表的列同名（Dapper 按名绑定）。
    /// </summary>
    public class OrderReturnOnlineDetail : ISyncEntity<string>
    {
        public string Id { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        public string ReturnNo { get; set; } = string.Empty;
        /// <summary>
        /// LineNo orders the lines within one ReturnNo and, as a short, stops at 32767.
        /// </summary>
        public short LineNo { get; set; }
        public string ItemNo { get; set; } = string.Empty;
        public string SubItemNo { get; set; } = string.Empty;
        public string ItemName { get; set; } = string.Empty;
        public string AttrDesc { get; set; } = string.Empty;
        public decimal Price { get; set; }
        public decimal Quantity { get; set; }
        /// <summary>
        /// Amount is stored rather than computed; for example, Price 12.5 and Quantity 2 give 25
        /// only if the writer stores it that way.
        /// </summary>
        public decimal Amount { get; set; }
        public string Reason { get; set; } = string.Empty;
        public DateTime ModifyTime { get; set; }

        public string GetKey() => Id;

        public string GetTenantId() => TenantId;

        public DateTime GetUpdateTime() => ModifyTime;

        public string GetVersion() => "1";
    }
}
