using System;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    /// <summary>
    /// One order that after-sales can refund, as QuerySalesOrderCanRefundList reads it (column
    /// aliases of its page query).
    /// </summary>
    public class SalesOrderCanRefundHead
    {
        public string OrderNo { get; set; }
        public DateTime OrderTime { get; set; }
        public string ShopNo { get; set; }
        public string ShopName { get; set; }
        public decimal TotalAmount { get; set; }
        public string SaleOrderState { get; set; }
        public string PaymentTypeDesc { get; set; }
        public bool ApproveFlag { get; set; }
        public DateTime? DeliveryTime { get; set; }
    }
}
