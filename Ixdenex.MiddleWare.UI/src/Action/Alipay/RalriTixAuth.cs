using Tiger.NewHandler.Tools;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// Stand-in for the RalriTix cloud call that asks for a merchant's Alipay authorisation by its
    /// PID for the window's application (UBaseSet2 授权, saving the merchant list). The cloud is
    /// not reachable from here, so it always answers an error: the callers then offer to go on
    /// without it or keep the row unsaved.
    /// </summary>
    internal static class RalriTixAuth
    {
        internal static string GetAlipayAuth(this RalriTixHelper helper, string pid, string appId, bool httpsTls, int tryTimes)
        {
            return "{\"result\":\"error\",\"message\":\"RalriTix cloud service not available\"}";
        }
    }
}
