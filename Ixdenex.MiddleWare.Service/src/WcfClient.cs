using System;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// Stand-in for the client of the third-party middle platform (data centre) that approves app
    /// orders: not reachable from here, so the call fails and the order check answers its own
    /// failure ("订单审核失败").
    /// </summary>
    internal static class WcfClient
    {
        public static string CallService(string content, string dataCenterCode, int timeout)
        {
            throw new InvalidOperationException("third-party middle platform not available");
        }
    }
}
