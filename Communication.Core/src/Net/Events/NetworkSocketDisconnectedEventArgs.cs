/*
 * Event data for a socket disconnection, carrying a free-text reason.
 */
using System;
using System.Net.Sockets;
using Communication.Core.Net.Enums;

namespace Communication.Core.Net.Events
{
    public class NetworkSocketDisconnectedEventArgs : EventArgs
    {
        public string Reason;
        /// <summary>
        /// The reason is stored exactly as given, with no check, so it may be null or empty.
        /// </summary>
        public NetworkSocketDisconnectedEventArgs(string reason)
        {
            Reason = reason;
        }
    }
}
