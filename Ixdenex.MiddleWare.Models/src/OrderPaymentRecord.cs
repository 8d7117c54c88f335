using System;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// 支付记录表
    /// </summary>
    public class OrderPaymentRecord
    {
        /// <summary>
        /// Only the first five text fields default to empty; ConfirmDesc, PayCardNo, Token and the
        /// rest start null, so readers must check them for null.
        /// </summary>
        public string Id { get; set; } = string.Empty;
        /// <summary>
        /// 租户id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// 店铺号
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
        /// <summary>
        /// 提货单编号
        /// </summary>
        public string SubmitOrderNo { get; set; } = string.Empty;
        /// <summary>
        /// 支付方向
        /// </summary>
        public PaymentDirection Direction { get; set; }
        /// <summary>
        /// 支付方式
        /// </summary>
        public PaymentType PayType { get; set; }
        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal PayAmount { get; set; }
        /// <summary>
        /// 记录类型
        /// </summary>
        public PaymentRecordType RecrodType { get; set; }
        /// <summary>
        /// 确认状态 0 无需确认 1待确认 2 确认成功 3 确认失败，
        /// </summary>
        public ConfirmStatus ConfirmStatus { get; set; }
        /// <summary>
        /// 确认了，成功了，或者确认失败 失败原因
        /// </summary>
        public string ConfirmDesc { get; set; }
        /// <summary>
        /// 手续费
        /// </summary>
        public decimal Commission { get; set; }

        /// <summary>
        /// Card number for card-based payments; left null when PayType needs none.
        /// </summary>
        public string PayCardNo { get; set; }
        /// <summary>
        /// 支付宝或者微信付款的令牌
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// 支付描述
        /// </summary>
        public string PayRemark { get; set; }
        /// <summary>
        /// 支付时间
        /// </summary>
        public DateTime PayTime { get; set; }
        /// <summary>
        /// 给了多少钱：
        /// 付现：收银员付多少钱
        /// 退款：收银员要退多少钱
        /// 是用于计算找零的依据，比如客户付现0.6，这边收了1元，那么找回0.4元
        /// </summary>
        public decimal? GivenAmount { get; set; }
        /// <summary>
        /// 找零金额
        /// 大于0表示找零，是现金的话是收银台要找零给客户的
        /// </summary>
        public decimal ReturnAmount { get; set; }
        /// <summary>
        /// 退款单号
        /// </summary>
        public string ReturnNo { get; set; }
        /// <summary>
        /// 如果是退货登记，需要退款的，这里的退货原始单locationid
        /// </summary>
        public string OriginalOrderId { get; set; }
        /// <summary>
        /// GivenAmount is nullable so "not entered" differs from zero; with cash 0.6 due and 1
        /// given, ReturnAmount should be 0.4, but the record holds both values and does not compute
        /// or check this.
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string VipCardNo { get; set; }
        /// <summary>
        /// 优惠方案
        /// </summary>
        public string SchemeNo { get; set; }
        /// <summary>
        /// 优惠单据详情Id
        /// </summary>
        public string SchemeDetailId { get; set; }
    }
}
