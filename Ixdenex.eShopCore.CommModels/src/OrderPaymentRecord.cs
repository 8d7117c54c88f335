using System;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 支付记录
    /// </summary>
    public class OrderPaymentRecord : ISyncEntity<string>
    {
        /// <summary>
        /// Sync key for this record, returned by GetKey; defaults to empty so the key is never null
        /// on a new instance.
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 门店编号
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;

        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 下单编号
        /// </summary>
        public string SubmitOrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 支付方向
        /// </summary>
        public PaymentDirection Direction { get; set; }

        /// <summary>
        /// 支付类型
        /// </summary>
        public PaymentType PayType { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal PayAmount { get; set; }

        /// <summary>
        /// 记录方式
        /// </summary>
        public PaymentRecordType RecrodType { get; set; }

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
        /// 付款银行卡号
        /// </summary>
        public string PayCardNo { get; set; }

        /// <summary>
        /// 令牌
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string PayRemark { get; set; }

        /// <summary>
        /// 付款时间
        /// </summary>
        public DateTime PayTime { get; set; }

        /// <summary>
        /// 给出总额
        /// </summary>
        public decimal? GivenAmount { get; set; }

        /// <summary>
        /// 退还金额
        /// </summary>
        public decimal ReturnAmount { get; set; }

        /// <summary>
        /// 退货单号
        /// </summary>
        public string ReturnNo { get; set; }

        /// <summary>
        /// 源订单Id
        /// </summary>
        public string OriginalOrderId { get; set; }

        /// <summary>
        /// 用户Id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 贵宾卡号
        /// </summary>
        public string VipCardNo { get; set; }

        /// <summary>
        /// 方案编号
        /// </summary>
        public string SchemeNo { get; set; }

        /// <summary>
        /// 方案明细Id
        /// </summary>
        public string SchemeDetailId { get; set; }

        /// <summary>
        /// The sync key is Id, not OrderNo or SubmitOrderNo, so several payment records can belong
        /// to one order without colliding.
        /// </summary>
        public string GetKey() => this.Id;

        /// <summary>
        ///  租户Id
        /// </summary>
        /// <returns></returns>
        public string GetTenantId() => this.TenantId;

        /// <summary>
        /// 更新时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetUpdateTime() => this.PayTime;

        /// <summary>
        /// 添加或更新版本
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            // The version is the constant "1" for every record, so it never tells two edits of the
            // same payment apart; change detection has to rely on GetUpdateTime.
            return "1";
        }
    }
}
