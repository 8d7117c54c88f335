using System;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 储值卡支付请求
    /// </summary>
    public class SavingCardPaymentRequest
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary>
        /// 零售单号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
        /// <summary>
        /// 储值卡号
        /// </summary>
        public string CardId { get; set; } = string.Empty;
        /// <summary>
        /// 支付类型
        /// </summary>
        public string PayType { get; set; } = "*1";
        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// 支付时间
        /// </summary>
        public DateTime PayTime { get; set; }
    }
}
