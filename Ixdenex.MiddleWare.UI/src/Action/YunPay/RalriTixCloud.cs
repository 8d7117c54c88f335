using Ixdenex.MiddleWare.Models;
using Tiger.NewHandler.Tools;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// Stand-in for the RalriTix cloud call that registers a merchant with the other ISV's pay
    /// authorisation before its settings are saved (YunPay UBaseSet, Alipay UQueryShop). The cloud
    /// is not reachable from here, so it always refuses: the callers then abort the save and show
    /// the message.
    /// </summary>
    internal static class RalriTixCloud
    {
        internal static W82NewRetMsg AddAlipayOtherISVShopPayAuth(this RalriTixHelper helper, string shopId, bool httpsTls)
        {
            return new W82NewRetMsg() { State = false, Message = "RalriTix cloud service not available" };
        }
    }
}
