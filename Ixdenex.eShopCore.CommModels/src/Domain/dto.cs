/*
 * Defines request and detail models for order returns and for sending orders to the POS. A
 * front-end return request (OrderReturnRequestBase) or a back-end one (OrderReturnRequestBackEnd)
 * is copied into an OrderReturnRequest, which adds tenant and operator fields. The two
 * constructors copy different sets of fields.
 */
using System;
using System.Collections.Generic;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 请求到后端基础模型
    /// </summary>
    public class RequestDevBase
    {
        /// <summary>
        /// 用于renew表的扩展请求
        /// </summary>
        public string Extends { get; set; }
    }

    /// <summary>
    /// 退换货申请
    /// </summary>
    public class OrderReturnRequestBase : RequestDevBase
    {
        /// <summary>
        /// The return type chooses return, refund, or both (values 0, 1, 2).
        /// </summary>
        public ReturnType ReturnType { get; set; }

        public string OrderNo { get; set; }

        /// <summary>
        /// 订单详细列表
        /// </summary>
        public List<ReturnItem> Items { get; set; }

        /// <summary>
        /// 退货原因
        /// </summary>
        public string Reason { get; set; }
    }

    /// <summary>
    /// The back-end variant adds an optional return date and a flag for skipping consumer
    /// confirmation.
    /// </summary>
    public class OrderReturnRequestBackEnd : OrderReturnRequestBase
    {
        public DateTime? ReturnDate { get; set; }

        /// <summary>
        /// 是否直接退/换  线下的话是这样的   
        /// false  就是 需要消费者确认
        /// true  就是 不需要消费者确认
        /// </summary>
        public bool comfirmDirect { get; set; }


    }

    public class OrderReturnRequest : OrderReturnRequestBase
    {
        /// <summary>
        /// This constructor copies the five base fields, including Extends. The Items list is
        /// shared by reference, not duplicated. The tenant, operator, date and amount fields stay
        /// at their defaults.
        /// </summary>
        public OrderReturnRequest(OrderReturnRequestBase baseEntity)
        {
            this.ReturnType = baseEntity.ReturnType;
            this.OrderNo = baseEntity.OrderNo;
            this.Items = baseEntity.Items;
            this.Reason = baseEntity.Reason;
            this.Extends = baseEntity.Extends;
        }

        /// <summary>
        /// A back-end request binds to this more specific overload. It copies the date and the
        /// confirm flag but not Extends, which therefore stays null.
        /// </summary>
        public OrderReturnRequest(OrderReturnRequestBackEnd baseEntity)
        {
            this.ReturnType = baseEntity.ReturnType;
            this.OrderNo = baseEntity.OrderNo;
            this.Items = baseEntity.Items;
            this.Reason = baseEntity.Reason;
            this.ReturnDate = baseEntity.ReturnDate;
            this.comfirmDirect = baseEntity.comfirmDirect;
        }

        public string TenantId { get; set; }


        public string ValidTenantKey { get; set; }

        /// <summary>
        /// 机构键
        /// </summary>
        public string TenantKey { get; set; }

        public string OperId { get; set; }

        /// <summary>
        /// ReturnDate and comfirmDirect are redeclared here because this class derives from the
        /// base request, not from the back-end one.
        /// </summary>
        public DateTime? ReturnDate { get; set; }

        /// <summary>
        /// ApplyReturnAmount is nullable and neither constructor sets it, so it stays null until
        /// assigned.
        /// </summary>
        public decimal? ApplyReturnAmount { get; set; }

        /// <summary>
        /// 是否直接退/换  线下的话是这样的   
        /// false  就是 需要消费者确认
        /// true  就是 不需要消费者确认
        /// </summary>
        public bool comfirmDirect { get; set; }


    }

    public class CreateCouponOrderReturnRequest
    {

        public string OrderNo { get; set; }
    }

    /// <summary>
    /// 退货单列表
    /// </summary>
    public class ReturnItem
    {

        /// <summary>
        /// 商品编号
        /// </summary>
        public string ItemNo { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        public string SubItemNo { get; set; }

        /// <summary>
        /// 全部退单产品数量
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// 退货原因
        /// </summary>
        public string Reason { get; set; }
    }

    /// <summary>
    /// This extends an order line with its actual paid amount, a coupon flag, and online and
    /// offline class numbers, both defaulting to empty strings.
    /// </summary>
    public class OrderDetailForReturn : OrderDetail
    {

        public decimal ActualPay { get; set; }

        public bool UseCoupon { get; set; }

        /// <summary>
        /// 类别
        /// </summary>
        public string ClassNo { get; set; } = string.Empty;

        /// <summary>
        /// 线下类别
        /// </summary>
        public string OfflineClassNo { get; set; } = string.Empty;

    }

    /// <summary>
    /// TenantId and TenantKey start as empty strings; Order and both lists have no initializer and
    /// start null.
    /// </summary>
    public class OrderToPosRequest
    {
        public Order Order { get; set; }

        public string TenantId { get; set; } = string.Empty;

        public string TenantKey { get; set; } = string.Empty;

        public List<OrderToPosOfflineDetail> OrderOfflineDetail { get; set; }

        public List<OrderPaymentRecord> OrderPaymentRecord { get; set; }
    }
}
