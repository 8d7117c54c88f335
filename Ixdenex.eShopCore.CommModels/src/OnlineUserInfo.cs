/*
 * Adds to OnlineUser one nullable string, Branch, which is null until it is set.
 */
namespace Ixdenex.eShopCore.CommModels;
public class OnlineUserInfo : OnlineUser
{
    /// <summary>
    /// 机构号
    /// </summary>
    public string? Branch { get; set; }
}
