using System;
using Ixdenex.eShopCore.CommModels.Enums;
using System.ComponentModel.DataAnnotations;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 退货单
    /// </summary>
    public class OrderReturn: ISyncEntity<string>
    {
        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// 退货单号
        /// </summary>
        [Display(Name = "退货单号")]
        public string ReturnNo { get; set; } = string.Empty;

        /// <summary>
        /// 订单号
        /// </summary>
        [Display(Name = "订单号")]
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 退货金额=折后金额+当时积分抵扣金额+当时积分使用金额
        /// </summary>
        [Display(Name = "退货金额")]
        public decimal ReturnAmount { get; set; }

        /// <summary>
        /// 退货单处理状态
        /// </summary>
        [Display(Name = "退货单处理状态")]
        public OrderReturnProcessType ProcessState { get; set; }

        /// <summary>
        /// 退货原因
        /// </summary>
        [Display(Name = "退货原因")]
        public string Reason { get; set; }

        /// <summary>
        /// 取消原因
        /// </summary>
        [Display(Name = "取消原因")]
        public string CancelReason { get; set; }

        /// <summary>
        /// 退货方式
        /// </summary>
        [Display(Name = "退货方式")]
        public ReturnType ReturnType { get; set; }

        /// <summary>
        /// 到货时间
        /// </summary>
        public DateTime? ReceivingTime { get; set; }

        /// <summary>
        /// 退款处理方式
        /// </summary>
        [Display(Name = "退款处理方式")]
        public RefundProcessMode RefundProcessModel { get; set; }

        /// <summary>
        /// 退货时间
        /// </summary>
        [Display(Name = "退货时间")]
        public DateTime? ReturnDate { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string UserId { get; set; } = string.Empty;

        /// <summary>
        /// 结案时间
        /// </summary>
        [Display(Name = "结案时间")]
        public DateTime? CloseTime { get; set; }  

        /// <summary>
        /// CreateTime is not used by any sync method here; only ModifyTime feeds GetUpdateTime.
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Returned by GetUpdateTime, so an edit that leaves ModifyTime unchanged carries the same
        /// update time as before.
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// 实际退货金额
        /// </summary>
        public Decimal? ActualReturnAmount { get; set; }

        /// <summary>
        /// Nullable, so a return may carry no order category at all.
        /// </summary>
        public OrderCategory? OrderCategory { get; set; }

        /// <summary>
        /// Keyed by ReturnNo, which defaults to empty, so two returns that are both still
        /// unnumbered share the same key.
        /// </summary>
        public string GetKey() => ReturnNo;

        /// <summary>
        ///  租户Id
        /// </summary>
        /// <returns></returns>
        public string GetTenantId() => TenantId;

        /// <summary>
        /// 更新时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetUpdateTime() => ModifyTime;

        /// <summary>
        /// 添加或更新版本
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            // The constant version "1" never changes between edits of a return.
            return "1";
        }
    }
}
