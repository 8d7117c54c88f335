/*
 * Event data for a socket state change, holding the new and the previous SocketState.
 */
using System;
using Communication.Core.Net.Enums;

namespace Communication.Core.Net.Events
{
    public class NetworkSockStateChangedEventArgs : EventArgs
    {
        public SocketState NewState;
        public SocketState PrevState;
        /// <summary>
        /// The constructor takes the new state first, then the previous one, so callers must not
        /// swap them.
        /// </summary>
        public NetworkSockStateChangedEventArgs(SocketState newState, SocketState prevState)
        {
            PrevState = prevState;
            NewState = newState;
        }
    }
}
