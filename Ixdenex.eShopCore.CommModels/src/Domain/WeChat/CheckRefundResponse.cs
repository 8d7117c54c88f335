/*
 * Struct holding only the refund state reported by a refund check.
 */
namespace Ixdenex.eShopCore.CommModels.Domain.WeChat
{
    public struct CheckRefundResponse
    {
        public RefundState RefundState { get; set; }
    }
}
