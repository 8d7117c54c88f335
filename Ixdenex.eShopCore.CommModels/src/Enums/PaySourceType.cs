/*
 * Payment source codes starting at 1. No member takes 7, and WholesaleCP is 8.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    public enum PaySourceType
    {
        Order = 1,
        Recharge=2,
        VIpCardRenew = 3,
        VipCardUpgrade = 4,
        WholesaleDeposit = 5,
        DzqOrder = 6,
        WholesaleCP = 8

    }
}
