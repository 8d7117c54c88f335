/*
 * Extends ItemRequest with the ShopNo of the shop being queried.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class ShopItemRequest : ItemRequest
    {
        public string ShopNo { get; set; } = string.Empty;
    }
}
