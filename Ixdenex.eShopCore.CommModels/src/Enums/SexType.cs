/*
 * Backed by short: Man is 0 and Woman is 1.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 性别
    /// </summary>
    public enum SexType : short
    {
        Man = 0,
        Woman = 1
    }
}
