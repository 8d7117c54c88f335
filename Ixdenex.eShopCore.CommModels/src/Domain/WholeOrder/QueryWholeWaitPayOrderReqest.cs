/*
 * Looks up one customer's unpaid wholesale orders within a tenant and shop.
 */
namespace Ixdenex.eShopCore.CommModels.Domain.WholeOrder
{
    public class QueryWholeWaitPayOrderReqest
    {
        public string TenantId { get; set; }

        public string ShopNo { get; set; }

        public string CustomerCode { get; set; }
    }
}
