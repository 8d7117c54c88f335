/*
 * Value pairing a trade number with the payment request to send.
 */
namespace Ixdenex.eShopCore.CommModels.Domain.WeChat
{
    public struct PrepaymentResponse
    {
        public string TradeNo { get; set; }

        public PaymentRequest PaymentRequest { get; set; }
    }
}
