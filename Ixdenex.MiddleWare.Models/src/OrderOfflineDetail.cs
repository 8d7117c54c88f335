using System;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 报溢商品表
    /// </summary>
    public class OrderOfflineDetail
    {
        /// <summary>
        /// Id and TenantId start as empty strings, not null, so a line built without them still
        /// carries non-null text; LineNo and the decimal amounts default to zero.
        /// </summary>
        public string Id { get; set; } = string.Empty;
        /// <summary>
        /// TenantId pairs with OrderNo and LineNo to place a line within one tenant's surplus
        /// order; nothing here enforces uniqueness, so duplicate line numbers are accepted.
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// 报溢订单编号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
        /// <summary>
        /// 行号
        /// </summary>
        public short LineNo { get; set; }
        /// <summary>
        /// 报溢商品Id
        /// </summary>
        public string OfflineItemId { get; set; } = string.Empty;
        /// <summary>
        /// 报溢商品名称
        /// </summary>
        public string OfflineItemName { get; set; } = string.Empty;
        /// <summary>
        /// 报溢价格
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// 原价
        /// </summary>
        public decimal OriginalPrice { get; set; }
        /// <summary>
        /// 报溢数量
        /// </summary>
        public decimal Quantity { get; set; }
        /// <summary>
        /// 配比率
        /// </summary>
        public decimal QtyRate { get; set; }
        /// <summary>
        /// 已使用数量
        /// </summary>
        public decimal FinishedQty { get; set; }
        /// <summary>
        /// 已退数量
        /// </summary>
        public decimal ReturnQty { get; set; }
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; }
    }
}
