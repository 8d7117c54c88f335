namespace Ixdenex.eShopCore.CommModels.Domain.Price
{
    /// <summary>
    /// 商品动态价格 实体
    /// </summary>
    public class ItemPrice
    {
        /// <summary>
        /// 租户ID
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 区域
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;

        /// <summary>
        /// 商品编码
        /// </summary>
        public string ItemNo { get; set; } = string.Empty;

        /// <summary>
        /// 原价
        /// </summary>
        public decimal OriginalPrice { get; set; }

        /// <summary>
        /// 现价
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 最高价格
        /// </summary>
        public decimal MaxPrice { get; set; }

        /// <summary>
        /// 最低价格
        /// </summary>
        public decimal MinPrice { get; set; }

        /// <summary>
        /// 动态价格类型
        /// </summary>
        public ItemPriceType PriceType { get; set; }
    }
}
