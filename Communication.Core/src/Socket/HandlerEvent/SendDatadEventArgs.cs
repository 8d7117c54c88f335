/*
 * Event data pairing a socket with a SendState value for a send operation; the constructor sets
 * both, and both remain publicly settable.
 */
using System;
using Communication.Core.Socket.Enums;

namespace Communication.Core.Socket.HandlerEvent
{
    public class SendDatadEventArgs : EventArgs
    {
        public System.Net.Sockets.Socket Socket { get; set; }

        public SendState State { get; set; }

        public SendDatadEventArgs(System.Net.Sockets.Socket _socket, SendState _state)
        {
            this.Socket = _socket;
            this.State = _state;
        }
    }
}
