using System;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// Group order header with totals summed across its sub-orders. It is not an ISyncEntity, so it
    /// has no sync key or version.
    /// </summary>
    public class OrderGroup
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 虚拟订单 订单号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 用户微信唯一标识
        /// </summary>
        public string OpenId { get; set; } = string.Empty;

        /// <summary>
        /// 订单类型
        /// </summary>
        public OrderType OrderType { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string UserId { get; set; } = string.Empty;

        /// <summary>
        /// 订单类别
        /// </summary>
        public OrderCategory OrderCategory { get; set; }

        /// <summary>
        /// 订单取消状态
        /// </summary>
        public OrderCancelState CancelState { get; set; }

        /// <summary>
        /// 支付类型
        /// </summary>
        public PaymentType PaymentType { get; set; }

        /// <summary>
        /// 商品金额
        /// </summary>
        public decimal ItemAmount { get; set; }

        /// <summary>
        /// 商品优惠金额
        /// </summary>
        public decimal ItemDiscount { get; set; }

        /// <summary>
        /// 运费
        /// </summary>
        public decimal ShippingCharge { get; set; }

        /// <summary>
        /// 运费优惠
        /// </summary>
        public decimal ShippingDiscount { get; set; }

        /// <summary>
        /// 订单金额合计
        /// </summary>
        public decimal TotalAmount { get; set; }

        /// <summary>
        /// 是否支付
        /// </summary>
        public bool PaidFlag { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal PaidAmount { get; set; }

        /// <summary>
        /// 优惠券金额
        /// </summary>
        public decimal CouponAmout { get; set; }

        /// <summary>
        /// 退货金额
        /// </summary>
        public decimal ReturnAmount { get; set; }

        /// <summary>
        /// 下单时间
        /// </summary>
        public DateTime OrderTime { get; set; }

        /// <summary>
        /// 订单关闭时间
        /// </summary>
        public DateTime? CloseTime { get; set; }

        /// <summary>
        /// 支付剩余时间
        /// </summary>
        public DateTime? ExpireTime { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// 混合支付标识
        /// </summary>
        public bool MultipayFlag { get; set; }

        /// <summary>
        /// 会员支付标识
        /// </summary>
        public bool VipFlag { get; set; }

        /// <summary>
        /// 处理状态
        /// </summary>
        public OrderProcessState ProcessState { get; set; }
    }
}
