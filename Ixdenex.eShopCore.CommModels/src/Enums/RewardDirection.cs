/*
 * Declares two members, A valued 0 and B valued 1.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 奖励方向
    /// </summary>
    public enum RewardDirection
    {
        A = 0x0,

        B = 0x1,
    }
}
