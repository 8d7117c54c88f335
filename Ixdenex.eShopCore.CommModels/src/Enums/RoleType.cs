/*
 * Implicit values: Administrators is 0, Admin is 1 and Default is 2.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 角色类型
    /// </summary>
    public enum RoleType
    {
        Administrators, Admin, Default
    }
}
