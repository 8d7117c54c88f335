/*
 * Limit periods numbered zero to three; an unset value reads as Period.
 */
namespace Ixdenex.eShopCore.CommModels
{
    public enum LimitFactorType
    {
        Period = 0,
        Day = 1,
        Week = 2,
        Month = 3,
    }
}
