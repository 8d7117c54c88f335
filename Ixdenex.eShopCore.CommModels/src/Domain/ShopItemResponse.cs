
/*
 * Shop-level item view that adds the shop link and display names to Item.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class ShopItemResponse : Item
    {
        public string Id { get; set; } = string.Empty;
        public string UnitName { get; set; } = string.Empty;
        public string ShopNo { get; set; } = string.Empty;
        public string ClassName { get; set; }
        public string ModifierName { get; set; } = string.Empty;

        /// <summary>
        /// ShopItemEnabled and FixPrice are values for this shop, kept separately from the base
        /// Item data.
        /// </summary>
        public bool ShopItemEnabled { get; set; }
        public decimal FixPrice { get; set; }
    }
}
