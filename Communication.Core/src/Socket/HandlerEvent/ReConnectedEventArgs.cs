/*
 * Event data carrying only a SocketState value, with no socket reference, for reconnect
 * notifications.
 */
using System;
using Communication.Core.Socket.Enums;

namespace Communication.Core.Socket.HandlerEvent
{
    public class ReConnectedEventArgs : EventArgs
    {
        public SocketState SocketState { get; set; }

        public ReConnectedEventArgs(SocketState socketState)
        {
            this.SocketState = socketState;
        }
    }
}
