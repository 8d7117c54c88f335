using System;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// Stand-in for the client of the card server that the card lookup posts to: not reachable from
    /// here, so the call fails and the lookup answers its own failure message.
    /// </summary>
    internal static class NewHelper
    {
        public static string serverPost(string branchNo, string terminalNo, string cardId)
        {
            throw new InvalidOperationException("card server not available");
        }
    }
}
