/*
 * Struct holding only the trade number returned by a refund.
 */
namespace Ixdenex.eShopCore.CommModels.Domain.WeChat
{
    public struct RefundResponse
    {
        public string TradeNo { get; set; }
    }
}
