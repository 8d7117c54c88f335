
/*
 * Shop data plus a RegionArea string array, used when creating a shop.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class ShopCreateRequest : Shop
    {
        public string[] RegionArea { get; set; }
    }
}
