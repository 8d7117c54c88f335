using System;
using System.ComponentModel.DataAnnotations;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 线上订单线下商品明细
    /// </summary>
    public class OrderOfflineDetail : ISyncEntity<string>
    {
        /// <summary>
        /// 订单明细标识
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 线下商品编码
        /// </summary>
        public string OfflineItemId { get; set; } = string.Empty;

        /// <summary>
        /// 线下商品名称
        /// </summary>
        public string OfflineItemName { get; set; } = string.Empty;

        /// <summary>
        /// 行号
        /// </summary>
        public short LineNo { get; set; }

        /// <summary>
        /// 售价
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 原价
        /// </summary>
        public decimal OriginalPrice { get; set; }

        /// <summary>
        /// 换算率
        /// </summary>
        public decimal QtyRate { get; set; }

        /// <summary>
        /// 商品订购数量
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// 完成数量
        /// </summary>
        public decimal FinishedQty { get; set; }

        /// <summary>
        /// 退货数量
        /// </summary>
        public decimal ReturnQty { get; set; }

        /// <summary>
        /// 修改時間
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// Keyed by Id; QtyRate converts between the offline unit and the ordered quantity and is
        /// stored only, not applied here.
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
            // ModifyTime is the sync stamp, so quantity and return edits must update it.
            return ModifyTime;
        }

        public string GetVersion()
        {
            return "1";
        }
    }
}
