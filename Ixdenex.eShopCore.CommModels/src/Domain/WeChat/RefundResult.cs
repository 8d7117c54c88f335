/*
 * Refund result with exactly the fields of PrepaymentResult.
 */
using Ixdenex.eShopCore.CommModels.Domain;

namespace Ixdenex.eShopCore.CommModels.Domain.WeChat
{
    public class RefundResult: PrepaymentResult
    {
    }
}
