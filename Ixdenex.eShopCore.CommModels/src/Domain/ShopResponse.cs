
/*
 * Shop data plus the display names of its creator and last modifier.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class ShopResponse : Shop
    {
        public string CreatorName { get; set; }
        public string ModifierName { get; set; }
    }
}
