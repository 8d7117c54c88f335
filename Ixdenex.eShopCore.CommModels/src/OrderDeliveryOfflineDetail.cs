using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 配送线下商品明细
    /// </summary>
    public class OrderDeliveryOfflineDetail : ISyncEntity<string>
    {
        /// <summary>
        /// 配送线下商品明细Id
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 租户Id号
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 对应订单明细id
        /// </summary>
        public string OrderDetailId { get; set; } = string.Empty;

        /// <summary>
        /// 配送编号
        /// </summary>
        public string DeliveryNo { get; set; } = string.Empty;

        /// <summary>
        /// 子商品(规格)编号
        /// </summary>
        public string OfflineItemNo { get; set; } = string.Empty;

        /// <summary>
        /// 线下商品名
        /// </summary>
        public string OfflineItemName { get; set; } = string.Empty;

        /// <summary>
        /// 行号
        /// </summary>
        public short LineNo { get; set; }

        /// <summary>
        /// 线下商品数量
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// 线下商品售价
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 线下商品原价
        /// </summary>
        public decimal OriginalPrice { get; set; }

        /// <summary>
        /// 完成数量
        /// </summary>
        public decimal? FinishedQty { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// 配送完成时间
        /// </summary>
        public DateTime? ConfirmTime { get; set; }

        /// <summary>
        /// Keyed by Id; OrderDetailId links to the order line this offline item fulfils.
        /// </summary>
        public string GetKey()
        {
            return Id;
        }

        public string GetTenantId()
        {
            return TenantId;
        }

        public DateTime GetUpdateTime()
        {
            // ModifyTime drives sync, so FinishedQty or ConfirmTime changes need it bumped too.
            return ModifyTime;
        }

        public string GetVersion()
        {
            return "1";
        }
    }
}
