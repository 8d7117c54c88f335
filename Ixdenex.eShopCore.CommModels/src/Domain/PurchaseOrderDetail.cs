/*
 * Two plain request shapes for purchase orders: one holds a serial number and an offline operator
 * id, the other one line of shop, offline item code and quantity.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class FrontEndPurchaseOrderRequest
    {
        public string SerialNo { get; set; } = string.Empty;
        /// <summary>
        /// 线下员工ID
        /// </summary>
        public string OperId { get; set; } = string.Empty;
    }

    /// <summary>
    /// Quantity is a decimal with no range check here, so fractional or negative values pass
    /// through unchanged.
    /// </summary>
    public class PurchaseOrderDetail
    {
        /// <summary>
        /// 门店ID
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary>
        /// 商品线下编码
        /// </summary>
        public string OfflineItemNo { get; set; } = string.Empty;
        /// <summary>
        /// 商品数量
        /// </summary>
        public decimal Quantity { get; set; }
    }

}
