/*
 * Event data carrying the socket that has just connected, assigned by the constructor.
 */
using System;

namespace Communication.Core.Socket.HandlerEvent
{
    public class ConnectedEventArgs : EventArgs
    {
        public System.Net.Sockets.Socket Socket { get; set; }

        public ConnectedEventArgs(System.Net.Sockets.Socket _Socket)
        {
            this.Socket = _Socket;
        }
    }
}
