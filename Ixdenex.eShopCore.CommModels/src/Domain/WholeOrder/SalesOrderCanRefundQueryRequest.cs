using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.eShopCore.CommModels.Domain.WholeOrder 
{
    /// <summary>
    /// Paged filter for sales orders that can still be refunded, by order number, shop or customer.
    /// </summary>
    public class SalesOrderCanRefundQueryRequest : ConditionParameterBase
    {
        public string SalesOrderNo { get; set; }
        public string ShopNo { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
    }
}
