/*
 * Option groups numbered from 1, so a default zero matches no member; Other is 99.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    public enum OptionType
    {
        Basics = 1,
        SiteStyle = 2,
        Vip = 3,
        Pay = 4,
        Other = 99
    }

}
