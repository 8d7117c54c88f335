/*
 * Explicit values: Normal is 0, Enabled is 1 and Deactivate is 2.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 状态类型
    /// </summary>
    public enum StateType
    {
        Normal = 0,
        Enabled = 1,
        Deactivate = 2
    }
}
