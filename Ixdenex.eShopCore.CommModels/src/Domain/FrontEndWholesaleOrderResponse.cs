using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    #region 批发单查询

    /// <summary>
    /// 批发单查询
    /// </summary>
    public class WholesaleOrderQueryRequest : Conditions.ConditionParameterBase
    {
        /// <summary>
        /// 批发单当前状态
        /// </summary>
        public WholesaleOrderState? SaleOrderState { get; set; }
    }

    /// <summary>
    /// 批发单
    /// </summary>
    public class WholesaleOrderResponse
    {
        /// <summary>
        /// 订购时期
        /// </summary>
        public DateTime OrderTime { get; set; }
        /// <summary> 
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
        /// <summary>
        ///零售门店
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary> 
        /// 零售门店名称
        /// </summary>
        public string ShopName { get; set; } = string.Empty;
        /// <summary> 
        /// 批发单当前状态
        /// </summary>
        public WholesaleOrderState SaleOrderState { get; set; }
        /// <summary> 
        /// 退仓状态 0：可退仓  1：部分退仓  3：全部退仓
        /// 部分退仓和全部退还不能重复退仓
        /// </summary>
        public int ReturnState { get; set; }
        /// <summary> 
        /// 正在退仓 标记正在处理退仓中
        /// </summary>
        public bool IsReturningFlag { get; set; }
        /// <summary> 
        /// 批发单子项
        /// </summary>
        public List<WholesaleOrderDetail> OrderDetails { get; set; } = new List<WholesaleOrderDetail>();
        /// <summary> 
        /// 批发单数量
        /// </summary>
        public decimal TotalQty => OrderDetails.Sum(a => a.Quantity);
        /// <summary>
        /// 批发单是否可以退仓
        /// </summary>
        public bool CanReturnFlag
        {
            // Recomputed on every read, so it always reflects the current return and payment
            // fields.
            get
            {
                // A return is allowed only for a paid WechatMini order that is not already being
                // returned and is neither partly returned (state 1) nor fully returned (state 3).
                // Partly returned orders (state 1) may not return again.
                if (IsReturningFlag || ReturnState == 1 || ReturnState == 3 || !PaidFlag
                    || PaymentType != PaymentType.WechatMini)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// 付款方式描述
        /// </summary>
        public string PaymentTypeDesc { get; set; }
        /// <summary>
        /// 付款方式
        /// </summary>
        public PaymentType PaymentType { get; set; }
        /// <summary> 
        /// 是否支付
        /// </summary>
        public bool PaidFlag { get; set; }
        /// <summary> 
        /// 是否审核入库
        /// </summary>
        public bool ApproveFlag { get; set; }
        /// <summary> 
        /// 订单总额
        /// </summary>
        public decimal TotalAmount { get; set; }
        /// <summary> 
        /// 送达时间
        /// </summary>
        public DateTime? DeliveryTime { get; set; }
        /// <summary> 
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }

    /// <summary>
    /// 批发单
    /// </summary>
    public class FrontEndWholesaleOrderResponse
    {
        /// <summary>
        /// 订单类型
        /// </summary>
        public OrderType OrderType { get; set; }
        /// <summary>
        /// 订单种类
        /// </summary>
        public OrderCategory OrderCategory { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
        /// <summary>
        /// 订单取消状态
        /// </summary>
        public OrderCancelState CancelState { get; set; }
        /// <summary>
        /// 付款方式
        /// </summary>
        public PaymentType PaymentType { get; set; }
        /// <summary> 
        /// 订单总额
        /// </summary>
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// 已支付金额
        /// </summary> 
        public decimal PaidAmount { get; set; }
        /// <summary> 
        /// 是否支付
        /// </summary>
        public bool PaidFlag { get; set; }
        /// <summary>
        /// 订购时期
        /// </summary>
        public DateTime OrderTime { get; set; }

        /// <summary>
        /// Has no default, unlike the other list fields, so it may be null.
        /// </summary>
        public List<WholesaleOrderResponse> OrderList { get; set; }
    }

    /// <summary>
    ///  退仓状态刷新实体
    /// </summary>
    public class ReturnOrderRefreshStateEntity
    {
        /// <summary>
        /// Order whose return state is refreshed.
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
        /// <summary> 
        /// 退仓状态 0：可退仓  1：部分退仓  3：全部退仓
        /// </summary>
        public int ReturnState { get; set; }
        /// <summary> 
        /// 正在退仓 标记正在处理退仓中
        /// </summary>
        public bool IsReturningFlag { get; set; }
    }

    /// <summary>
    ///  退仓数量刷新
    /// </summary>
    public class ReturnOrderRefreshReturnQtyEntity
    {
        /// <summary>
        /// Order whose return quantity is updated.
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
        /// <summary>
        /// Offline item id, not the online item number. It may be null.
        /// </summary>
        public string OfflineItemId { get; set; }

        /// <summary>
        /// Quantity returned for this item.
        /// </summary>
        public decimal ReturnQuantity { get; set; }
    }

    #endregion
}
