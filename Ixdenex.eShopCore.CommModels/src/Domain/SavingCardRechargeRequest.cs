namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 储值卡充值请求
    /// </summary>
    public class SavingCardRechargeRequest
    {

        /// <summary>
        /// 充值金额
        /// </summary>
        public decimal RechargeAmt { get; set; }
        /// <summary>
        /// 赠送金额
        /// </summary>
        public decimal GiveAmt { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary>
        /// 线上订单号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
        /// <summary>
        /// 储值卡号
        /// </summary>
        public string CardNo { get; set; } = string.Empty;
        /// <summary>
        /// 付款方式（微信、现金、POS、其他）
        /// </summary>
        public string PaymentType { get; set; } = string.Empty;
        /// <summary>
        /// 零售单的编码
        /// </summary>
        public string SchemeNo { get; set; }
        /// <summary>
        /// 线下储值卡的领取方案Id
        /// </summary>
        public string SchemeDetailId { get; set; }
        /// <summary>
        /// 交易号
        /// </summary>
        public string TradeNo { get; set; }

    }
}
