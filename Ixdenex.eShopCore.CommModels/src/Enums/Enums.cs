/*
 * Declares the shop's enums. Each member carries a System.ComponentModel Description, a PersList
 * label, and in some enums a ColorDefine value. Per the header note, the front end receives the
 * numeric values while back-end code uses the enum types. Numbering is explicit and often sparse
 * or negative, so the integer values are what matter when persisting or comparing.
 */
using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /*  枚举类，组件及视图写成 枚举类型 + 枚举模型 + View + 组件 的模式；返回前端用值，后台代码用模型(基础模型)    */
    /// <summary>
    /// 线下订单详细 枚举模型
    /// </summary>
    public enum WeighItemType
    {

        /// <summary>
        /// Weighed goods use 0 for not weighed, 1 for weighed, and 2 for weighed goods read by a
        /// barcode scanner.
        /// </summary>
        [Description("不是称重商品"), PersList("否")]
        NotWeighItem = 0,

        [Description("称重商品"), PersList("是")]
        WeighItem = 1,

        [Description("扫码枪称重商品"), PersList("扫码枪是")]
        WeighItemBarcode = 2
    }

    /// <summary>
    /// 退货方案
    /// </summary>
    public enum ReturnSchemaType
    {
        /// <summary>
        /// There is no zero member, so default(ReturnSchemaType) is 0 and matches no named value.
        /// The labels name a fixed 7 days, while ReturnSchema holds the real day counts.
        /// </summary>
        [Description("订单收货后7天内允许退货"), PersList("订单收货后7天内允许退货")]
        AfterReceiptDays = 1,

        [Description("收货后7天内自动关闭,没有申请退货则不允许退货"), PersList("收货后7天内自动关闭,没有申请退货则不允许退货")]
        AfterReceiptExceedDays = 2
    }

    /// <summary>
    /// 退货原因
    /// </summary>
    public enum ReturnReason
    {
        [Description("订单填写错误"), PersList("订单填写错误")]
        OrderFillInError = 0,

        [Description("未按约定时间送达"), PersList("未按约定时间送达")]
        DeliveryNotOnAppointmentHour = 1,

        [Description("物流状态一直未更新"), PersList("物流状态一直未更新")]
        LogisticsStatusNotUpadate = 2,

        /// <summary>
        /// Other jumps to 99, leaving room between it and the numbered reasons.
        /// </summary>
        [Description("其他原因"), PersList("其他原因")]
        Other = 99
    }


    /// <summary>
    /// 订单处理方式
    /// </summary>
    public enum DealMethod
    {

        /// <summary>
        /// The processing state has only two values: 0 waiting to be generated and 1 generated.
        /// </summary>
        [Description("待生成"), PersList("待生成")]
        WaitCreate = 0,

        [Description("已生成"), PersList("已生成")]
        AlreadyCreate = 1
    }

    /// <summary>
    /// 订单主要类型
    /// </summary>
    public enum OrderMainType
    {

        /// <summary>
        /// The order's main type is 0 local purchase, 1 remote purchase or 2 coupon.
        /// </summary>
        [Description("本地购买"), PersList("本地购买")]
        EShopLocalBuy = 0,

        [Description("远程购买"), PersList("远程购买")]
        RemoteBuy = 1,

        [Description("代金券"), PersList("代金券")]
        Coupon = 2
    }

    /// <summary>
    /// 退换货申请 枚举模型
    /// </summary>
    public enum ReturnType
    {
        [Description("退货"), PersList("退货")]
        Return = 0,

        [Description("退款"), PersList("退款")]
        Refund = 1,

        [Description("退款并退货"), PersList("退款并退货")]
        ReturnAndRefund = 2
    }

    public enum ClosedReason
    {

        /// <summary>
        /// The two closed reasons are labelled by origin: online order (0) and offline order (1).
        /// </summary>
        [Description("线上订单"), PersList("线上订单")]
        OnlineOrder = 0,

        /// <summary>
        /// The fully qualified System.ComponentModel.Description is the same attribute as the short
        /// Description form used elsewhere, since that namespace is imported.
        /// </summary>
        [System.ComponentModel.Description("线下订单"), PersList("线下订单")]
        OfflineOrder = 1
    }

    /// <summary>
    /// 订单来源
    /// </summary>
    public enum OrderSource
    {
        /// <summary>
        /// OrderSource numbers online and offline orders 1 and 2, while ClosedReason numbers them 0
        /// and 1, so the two enums cannot be cast into one another.
        /// </summary>
        [System.ComponentModel.Description("充值"), PersList("充值")]
        Recharge = 0,

        [System.ComponentModel.Description("线上订单"), PersList("线上订单")]
        OnlineOrder = 1,

        [System.ComponentModel.Description("线下订单"), PersList("线下订单")]
        OfflineOrder = 2,

        [Description("线上订单换货退货补款"), PersList("线上订单换货退货补款")]
        ChangeReturnRepair = 3,

        [Description("线下订单换货退货补款"), PersList("线下订单换货退货补款")]
        OfflineChangeReturnRepair = 4,

        [System.ComponentModel.Description("代金券充值"), PersList("代金券充值")]
        CouponRecharger = 5
    }

    /// <summary>
    /// 订单交付方式
    /// </summary>
    public enum DeliveryType
    {
        /// <summary>
        /// Delivery types run 0 to 5, from no delivery through steward, offline point, logistics,
        /// self-pickup and same-city delivery.
        /// </summary>
        [Description("无需配送"), PersList("无需配送")]
        NoDelivery = 0,

        [Description("管家自配"), PersList("管家自配")]
        Steward = 1,

        [Description("线下配送点配送"), PersList("线下配送点配送")]
        OfflineDelivery = 2,

        [Description("物流配送"), PersList("物流配送")]
        Logistics = 3,

        [Description("自提"), PersList("自提")]
        Self = 4,

        [Description("同城配送"), PersList("同城配送")]
        City = 5
    }

    /// <summary>
    /// 线下订单详细 枚举模型
    /// </summary>
    public enum Istax
    {

        /// <summary>
        /// Y (tax included) is 0, so an unset Istax value reads as tax included.
        /// </summary>
        [Description("含税"), PersList("含税")]
        Y = 0,

        [Description("未含税"), PersList("未含税")]
        N = 1
    }

    /// <summary>
    /// 管家配送费运费承担方式
    /// </summary>
    public enum StewardFeePayType
    {
        /// <summary>
        /// The steward delivery fee is paid either offline (0) or online (1).
        /// </summary>
        [Description("线下支付"), PersList("线下支付")]
        OffLine = 0,

        [Description("线上支付"), PersList("线上支付")]
        OnLine = 1
    }


    /// <summary>
    /// 订单状态
    /// </summary> 
    public enum OrderStatus
    {
        /// <summary>
        /// Declaration order does not follow numeric order: WaitDeal is -3, Wait is -1,
        /// WaitDelivery is -4 and WaitPick is -5. No member uses -2. Range comparisons such as
        /// status &lt; 0 therefore do not track workflow order, and an unset status is 0,
        /// WaitConfirm.
        /// </summary>
        [Description("待审核"), PersList("待审核"), ColorDefine("info")]
        WaitDeal = -3,

        [Description("待付款"), PersList("待付款"), ColorDefine("gray")]
        Wait = -1,

        [Description("待发货"), PersList("待发货"), ColorDefine("warning")]
        WaitDelivery = -4,

        [Description("待提货"), PersList("待提货"), ColorDefine("warning")]
        WaitPick = -5,

        [Description("待收货"), PersList("待收货"), ColorDefine("blue")]
        WaitConfirm = 0,

        [Description("已完成"), PersList("已完成"), ColorDefine("green")]
        Finish = 1,

        [Description("已关闭"), PersList("已关闭"), ColorDefine("default")]
        Close = 2,

        [Description("退换货处理中"), PersList("退换货处理中"), ColorDefine("warning")]
        ChgRtn = 3
    }

    public enum OrderPayStatus
    {
        /// <summary>
        /// Payment status values run 0 to 3: unpaid, pay on delivery, paid, and partly paid.
        /// </summary>
        [Description("未付款"), PersList("未付款")]
        WaitPay = 0,

        [Description("线下付"), PersList("线下付")]
        PayWhenDelivery = 1,

        [Description("已付款"), PersList("已付款")]
        PayFinish = 2,

        [Description("部分付"), PersList("部分付")]
        PayPart = 3
    }

    /// <summary>
    /// 再来一单
    /// </summary>
    public enum ReBuyStatus
    {

        /// <summary>
        /// The re-buy flag is 0 when the order can be bought again and 1 once it has been.
        /// </summary>
        [Description("可再来一单"), PersList("可再来一单")]
        Avalible = 0,

        [Description("已再来一单"), PersList("已再来一单")]
        Rebuy = 1
    }

    /// <summary>
    /// 订单详细类型
    /// </summary> 
    public enum SubitemType
    {

        /// <summary>
        /// Values 0 to 4 match OrderItemType. Set-meal main and component lines use 10/11 for sale
        /// and 20/21 for promotion, and the 20/21 pair repeats the 10/11 labels and colours. As a
        /// result, Description alone cannot tell SaleMain from PromMain.
        /// </summary>
        [Description("普通商品"), PersList("普通商品"), ColorDefine("blue")]
        Sale = 0,

        [Description("促销商品"), PersList("促销商品"), ColorDefine("orange")]
        Prom = 1,

        [Description("代金券"), PersList("代金券"), ColorDefine("green")]
        Coupon = 2,

        [Description("赠品"), PersList("赠品"), ColorDefine("gray")]
        Gift = 3,

        [Description("储值卡"), PersList("储值卡"), ColorDefine("gray")]
        Savingcard = 4,

        [Description("套餐主商品"), PersList("套餐主商品"), ColorDefine("blue")]
        SaleMain = 10,

        [Description("套餐商品"), PersList("套餐商品"), ColorDefine("orange")]
        SaleDetail = 11,

        [Description("套餐主商品"), PersList("套餐主商品"), ColorDefine("blue")]
        PromMain = 20,

        [Description("套餐商品"), PersList("套餐商品"), ColorDefine("orange")]
        PromDetail = 21
    }

    /// <summary>
    /// 订单商品退换货状态
    /// </summary>
    public enum OrderItemReturnStatus
    {
        /// <summary>
        /// Line return states run 0 to 4, from normal through pending review, in progress and
        /// success to failure, each with its own colour.
        /// </summary>
        [Description("正常"), PersList("正常"), ColorDefine("gray")]
        Normal = 0,

        [Description("退换货待审核"), PersList("退换货待审核"), ColorDefine("blue")]
        WaitDeal = 1,

        [Description("退换货中"), PersList("退换货中"), ColorDefine("blue")]
        InReturnProcess = 2,

        [Description("退换货成功"), PersList("退换货成功"), ColorDefine("green")]
        ReturnFinish = 3,

        [Description("退换货失败"), PersList("退换货失败"), ColorDefine("red")]
        Failed = 4
    }

    /// <summary>
    /// 订单详细类型
    /// </summary> 
    public enum OrderItemType
    {

        /// <summary>
        /// This enum has the same 0 to 4 members as SubitemType, but without the set-meal values or
        /// colours.
        /// </summary>
        [Description("普通商品"), PersList("普通商品")]
        Sale = 0,

        [Description("促销商品"), PersList("促销商品")]
        Prom = 1,

        [Description("代金券"), PersList("代金券")]
        Coupon = 2,

        [Description("赠品"), PersList("赠品")]
        Gift = 3,

        [Description("储值卡"), PersList("储值卡")]
        Savingcard = 4
    }

    /// <summary>
    /// 支付方式枚举模型
    /// </summary>
    public enum PaymentMedium
    {
        /// <summary>
        /// Coupon-based media are negative (-2 and -1), keeping them apart from the 0 to 4 real
        /// payment methods.
        /// </summary>
        [Description("优惠券单类别折算"), PersList("优惠券单类别折算")]
        CouponDiscount = -2,

        [Description("优惠券面值"), PersList("优惠券面值")]
        Coupon = -1,
        /// <summary>
        /// 快捷支付
        /// </summary>
        [Description("快捷支付"), PersList("快捷支付")]
        OnecodePayment = 0,
        /// <summary>
        /// 现金支付
        /// </summary>
        [Description("现金支付"), PersList("现金支付")]
        CashPayment = 1,
        /// <summary>
        /// 银行卡支付
        /// </summary>
        [Description("银行卡支付"), PersList("银行卡支付")]
        CardPayment = 2,
        /// <summary>
        /// 储值卡支付
        /// </summary>
        [Description("储值卡支付"), PersList("储值卡支付")]
        SavingcardPayment = 3,
        /// <summary>
        /// 囤货卡支付
        /// </summary>
        [Description("囤货卡支付"), PersList("囤货卡支付")]
        StockPayment = 4,
    }

    /// <summary>
    /// 支付方式枚举模型
    /// </summary>
    public enum PaymentFlag
    {
        /// <summary>
        /// Stock is 0 but labelled as amount-type payment; the flags run to 6 for online
        /// stored-value payment.
        /// </summary>
        [Description("金额类支付"), PersList("金额类支付")]
        Stock = 0,

        [Description("优惠券类支付"), PersList("优惠券类支付")]
        Coupon = 1,

        [Description("积分类支付"), PersList("积分类支付")]
        Integral = 2,

        [Description("金额下限支付"), PersList("金额下限支付")]
        Low = 3,

        [Description("金额上限支付"), PersList("金额上限支付")]
        High = 4,

        [Description("线上支付类"), PersList("线上支付类")]
        OnlinePay = 5,

        [Description("线上储值支付"), PersList("线上储值支付")]
        OnlineSaving = 6
    }

    /// <summary>
    /// 参与活动类型 枚举模型
    /// </summary>
    public enum ParticipateInActivity
    {
        /// <summary>
        /// FullItemGiftGifts (2) and BomCoupon (5) share the same label, and no member uses 1, 3 or
        /// 4.
        /// </summary>
        [Description("未参与活动"), PersList("未参与活动")]
        NoParticipate = 0,

        [Description("单品组满赠"), PersList("单品组满赠")]
        FullItemGiftGifts = 2,

        [Description("单品组满赠"), PersList("单品组满赠")]
        BomCoupon = 5
    }
}
