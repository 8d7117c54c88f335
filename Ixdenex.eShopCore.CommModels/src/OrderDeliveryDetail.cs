/*
 * Describes one line of goods within a delivery, linked to its delivery by DeliveryNo. Each line
 * carries price, ordered and finished quantity, a status and a reject reason. Display attributes
 * supply UI captions. PrintDetailAttribute, defined alongside OrderDetail, marks the properties
 * that become print columns, giving a caption, width, flag and alignment text for each. Sync code
 * keys the row by Id, scopes it by TenantId and times it by ModifyTime.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// Six properties carry PrintDetail: SubItemNo, Name, LineNo, Price, OriginalPrice and
    /// Quantity. Name is 130 wide and the rest are 100. AttrDesc has a caption but no print column.
    /// SubItemNo is captioned with the same text that OrderDetail gives ItemNo. FinishedQty and
    /// OriginalPrice are nullable here, unlike in OrderDetail.
    /// </summary>
    public class OrderDeliveryDetail : ISyncEntity<string>
    {
        /// <summary>
        /// 配送明细编号
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 租户Id号
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 配送编号
        /// </summary>
        public string DeliveryNo { get; set; } = string.Empty;

        /// <summary>
        /// 子商品(规格)编号
        /// </summary>
        [Display(Name = "商品编号")]
        [PrintDetail("商品编号", 100, true, "center")]
        public string SubItemNo { get; set; } = string.Empty;

        /// <summary>
        /// 商品名
        /// </summary>
        [Display(Name = "商品名称")]
        [PrintDetail("商品名称", 130, true, "center")]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// 规格
        /// </summary>
        [Display(Name = "规格")]
        public string AttrDesc { get; set; } = string.Empty;

        /// <summary>
        /// 行号
        /// </summary>
        [Display(Name = "行号")]
        [PrintDetail("行号", 100, true, "center")]
        public short LineNo { get; set; }

        /// <summary>
        /// 处理状态
        /// </summary>
        public OrderDeliveryState Status { get; set; }

        /// <summary>
        /// 拒绝原因
        /// </summary>
        public string RejectReason { get; set; }

        /// <summary>
        /// 售价
        /// </summary>
        [Display(Name = "售价")]
        [PrintDetail("售价", 100, true, "center")]
        public decimal Price { get; set; }

        /// <summary>
        /// 原价
        /// </summary>
        [Display(Name = "原价")]
        [PrintDetail("原价", 100, true, "center")]
        public decimal? OriginalPrice { get; set; }

        /// <summary>
        /// 订单数量
        /// </summary>
        [Display(Name = "数量")]
        [PrintDetail("数量", 100, true, "center")]
        public decimal Quantity { get; set; }

        /// <summary>
        /// 完成数量
        /// </summary>
        public decimal? FinishedQty { get; set; }

        /// <summary>
        /// 配送完成时间
        /// </summary>
        public DateTime? ConfirmTime { get; set; }

        /// <summary>
        /// 修改時間
        /// </summary>
        public DateTime ModifyTime { get; set; }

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
            // Only ModifyTime feeds the sync timestamp. Setting ConfirmTime alone leaves the value
            // this returns unchanged.
            return ModifyTime;
        }

        public string GetVersion()
        {
            // The version is a fixed string for the type and does not vary per row.
            return "1";
        }
    }
}
