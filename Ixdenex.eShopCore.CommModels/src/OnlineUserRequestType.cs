/*
 * The only request kind is Login; it is zero, so unset values read as Login.
 */
namespace Ixdenex.eShopCore.CommModels
{
    public enum OnlineUserRequestType
    {
        /// <summary>
        /// 登录
        /// </summary>
        Login = 0
    }
}
