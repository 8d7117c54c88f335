using System;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 虚拟订单支付方式
    /// </summary>
    public class OrderGroupPaymentRecord
    {
        /// <summary>
        /// Record identifier; OriginalOrderId on a refund row refers back to this value.
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// Tenant of the payment record; not synced via ISyncEntity.
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// The group order number this payment belongs to.
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// The order number actually submitted for payment, which can differ from OrderNo;
        /// SubOrderNo ties the payment to one child order.
        /// </summary>
        public string SubmitOrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 子订单号
        /// </summary>
        public string SubOrderNo { get; set; }

        /// <summary>
        /// 线上线下支付方式
        /// </summary>
        public PaymentDirection Direction { get; set; }

        /// <summary>
        /// 线上线下支付类型
        /// </summary>
        public PaymentType PayType { get; set; }

        /// <summary>
        /// 记录类型
        /// </summary>
        public PaymentRecordType RecrodType { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal PayAmount { get; set; }

        /// <summary>
        /// 确认状态
        /// </summary>
        public ConfirmStatus ConfirmStatus { get; set; }

        /// <summary>
        /// 确认描述
        /// </summary>
        public string ConfirmDesc { get; set; }

        /// <summary>
        /// 手续费
        /// </summary>
        public decimal Commission { get; set; }

        /// <summary>
        /// 付款卡号
        /// </summary>
        public string PayCardNo { get; set; }

        /// <summary>
        /// 微信支付交易单号
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 支付备注
        /// </summary>
        public string PayRemark { get; set; }

        /// <summary>
        /// 支付时间
        /// </summary>
        public DateTime PayTime { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal ReturnAmount { get; set; }

        /// <summary>
        /// 退款号
        /// </summary>
        public string ReturnNo { get; set; }

        /// <summary>
        /// 原支付记录Id
        /// </summary>
        public string OriginalOrderId { get; set; }

        #region 线下支付
        /// <summary>
        /// 用户id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 会员卡号/支付卡号
        /// </summary>
        public string VipCardNo { get; set; }
        #endregion
    }
}
