/*
 * Holds only the creator and modifier display names of a shop.
 */
namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    public class FnpsShopResponse
    {
        public string CreatorName { get; set; }

        public string ModifierName { get; set; }
    }
}
