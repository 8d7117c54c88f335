namespace Ixdenex.eShopCore.CommModels.Domain.TigerPay
{
    /// <summary>
    /// 第三方支付配置
    /// </summary>
    public class TigerPayOptions
    {
        /// <summary>
        /// 预支付
        /// </summary>
        public string PrepaymentApi { get; set; } = string.Empty;

        /// <summary>
        /// 查询订单
        /// </summary>
        public string CheckPaymentApi { get; set; } = string.Empty;

        /// <summary>
        /// 申请退款API
        /// </summary>
        public string RefundApi { get; set; } = string.Empty;

        /// <summary>
        /// 查询退款API
        /// </summary>
        public string CheckRefundApi { get; set; } = string.Empty;

        /// <summary>
        /// 扫码支付
        /// </summary>
        public string ActiveScanPayApi { get; set; }

        /// <summary>
        /// 老商户户主号
        /// </summary>
        public string LsMchid { get; set; } = string.Empty;

        /// <summary>
        /// API1
        /// </summary>
        public string Host1 { get; set; }

        /// <summary>
        /// API2
        /// </summary>
        public string Host2 { get; set; }

        /// <summary>
        /// API3
        /// </summary>
        public string Host3 { get; set; }

        /// <summary>
        /// API4
        /// </summary>
        public string Host4 { get; set; }

        /// <summary>
        /// API5
        /// </summary>
        public string Host5 { get; set; }
    }
}
