namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// Cart line for a purchase order as shown to the front end. Text fields default to empty
    /// strings rather than null, but ItemPictureUrl has no default and may be null.
    /// </summary>
    public class PurchaseItemCartResponse
    {
        /// <summary>
        /// The tenant that owns the cart. It starts empty, not null.
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// 门店ID
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary>
        /// 门店名称
        /// </summary>
        public string ShopName { get; set; } = string.Empty;
        /// <summary>
        /// 商品线上编码
        /// </summary>
        public string ItemNo { get; set; } = string.Empty;
        /// <summary>
        /// 商品线下编码
        /// </summary>
        public string OfflineItemNo { get; set; } = string.Empty;
        /// <summary>
        /// 商品名
        /// </summary>
        public string ItemName { get; set; } = string.Empty;
        /// <summary>
        /// 商品数量
        /// </summary>
        public decimal Quantity { get; set; }
        /// <summary>
        /// 商品图片地址
        /// </summary>
        public string ItemPictureUrl { get; set; }
    }
}
