using System;
using System.ComponentModel.DataAnnotations;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// Order header synced by order number; the amounts here are stored as set and are not
    /// recomputed from lines, coupons or payments in this type.
    /// </summary>
    public class Order : ISyncEntity<string>
    {
        /// <summary>
        /// 租户编号
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 集团编号
        /// </summary>
        public string GroupId { get; set; } = string.Empty;

        /// <summary>
        /// 订单号
        /// </summary>
        [Display(Name = "订单号")]
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 用户微信唯一标识
        /// </summary>
        public string OpenId { get; set; } = string.Empty;

        /// <summary>
        /// 用户id
        /// </summary>
        public string UserId { get; set; } = string.Empty;

        /// <summary>
        /// 门店编号
        /// </summary>
        [Display(Name = "门店编号")]
        public string ShopNo { get; set; } = string.Empty;

        /// <summary>
        /// 仓库编号
        /// </summary>
        public string WarehouseNo { get; set; } = string.Empty;

        /// <summary>
        /// 配送方式
        /// </summary>
        public ShipMethod ShipMethod { get; set; }

        /// <summary>
        /// 商品合计
        /// </summary>
        [Display(Name = "商品合计")]
        public decimal ItemAmount { get; set; }

        /// <summary>
        /// 商品优惠
        /// </summary>
        public decimal ItemDiscount { get; set; }

        /// <summary>
        /// 运费
        /// </summary>
        [Display(Name = "运费")]
        public decimal ShippingCharge { get; set; }

        /// <summary>
        /// 运费优惠
        /// </summary>
        public decimal ShippingDiscount { get; set; }

        /// <summary>
        /// 订单总额
        /// </summary>
        [Display(Name = "订单总额")]
        public decimal TotalAmount { get; set; }

        /// <summary>
        ///优惠券使用
        /// </summary>
        public string CouponNo { get; set; } = string.Empty;

        /// <summary>
        /// 会员使用标识
        /// </summary>
        public bool VipFlag { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public PaymentType PaymentType { get; set; }

        /// <summary>
        /// 混合付款标识
        /// </summary>
        public bool MultipayFlag { get; set; }

        /// <summary>
        /// 是否支付
        /// </summary>
        [Display(Name = "是否支付")]
        public bool PaidFlag { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        [Display(Name = "支付金额")]
        public decimal PaidAmount { get; set; }

        /// <summary>
        /// 退货处理中
        /// </summary>
        public bool ReturnProcess { get; set; }

        /// <summary>
        /// 退款额
        /// </summary>
        public decimal ReturnAmount { get; set; }

        /// <summary>
        /// 退货标记
        /// </summary>
        public bool ReturnFlag { get; set; }

        /// <summary>
        /// 处理状态
        /// </summary>
        [Display(Name = "处理状态")]
        public OrderProcessState ProcessState { get; set; }

        /// <summary>
        /// 取消状态
        /// </summary>
        [Display(Name = "取消状态")]
        public OrderCancelState CancelState { get; set; }

        /// <summary>
        /// 使用优惠券金额
        /// </summary>
        public decimal CouponAmout { get; set; }

        /// <summary>
        /// 订单备注
        /// </summary>
        [Display(Name = "订单备注")]
        public string CusNote { get; set; } = string.Empty;

        /// <summary>
        /// 商户备注
        /// </summary>
        public string MerchantNote { get; set; } = string.Empty;

        /// <summary>
        /// 提货码
        /// </summary>
        [Display(Name = "提货码")]
        public string PickCode { get; set; } = string.Empty;

        /// <summary>
        /// 是否删除
        /// </summary>
        public bool DisplayFlag { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        public OrderType OrderType { get; set; }

        /// <summary>
        /// 换货差价金额 
        /// </summary>
        public decimal? ChangePriceDiffAmount { get; set; }

        /// <summary>
        /// 订单是否为外卖订单
        /// </summary>
        public OrderCategory OrderCategory { get; set; }

        /// <summary>
        /// 首单立减金额
        /// </summary>
        public decimal? FirstOrderDecreasestAmount { get; set; }

        /// <summary>
        /// 提货时间
        /// </summary>
        [Display(Name = "提货时间")]
        public DateTime? PickTime { get; set; }

        /// <summary>
        /// 提货人手机号
        /// </summary>
        [Display(Name = "提货人手机号")]
        public string PickPersonMobile { get; set; }

        /// <summary>
        /// 订单日期
        /// </summary>
        [Display(Name = "订单日期")]
        public DateTime OrderTime { get; set; }

        /// <summary>
        /// 交易关闭時間
        /// </summary>
        public DateTime? CloseTime { get; set; }

        /// <summary>
        /// 修改時間
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// 餐台号
        /// </summary>
        public string TableNo { get; set; }

        /// <summary>
        /// 用餐人数
        /// </summary>
        public int? MealNumber { get; set; }

        /// <summary>
        /// 用餐方式
        /// </summary>
        public MealMethod? MealMethod { get; set; }

        /// <summary>
        /// The sync key is OrderNo, so two orders with the same number in one sync batch count as
        /// the same record; keep OrderNo unique and non-empty before syncing.
        /// </summary>
        public string GetKey()
        {
            return OrderNo;
        }

        /// <summary>
        /// Returns TenantId as stored; the default is an empty string, never null, unless a caller
        /// assigns null.
        /// </summary>
        public string GetTenantId()
        {
            return TenantId;
        }

        /// <summary>
        /// ModifyTime is the change stamp for sync, so any edit that should propagate must also
        /// advance ModifyTime.
        /// </summary>
        public DateTime GetUpdateTime()
        {
            return ModifyTime;
        }

        /// <summary>
        /// A fixed schema version for this record type; it differs from other types here, so raise
        /// it only alongside a matching change on the receiving side.
        /// </summary>
        public string GetVersion()
        {
            return "1";
        }
    }
}
