/*
 * Event data pairing a socket with a received byte array; the array reference is stored as given,
 * not copied.
 */
using System;

namespace Communication.Core.Socket.HandlerEvent
{
    public class ReceiveDatadEventArgs : EventArgs
    {
        public System.Net.Sockets.Socket Socket { get; set; }

        public byte[] Data { get; set; }

        public ReceiveDatadEventArgs(System.Net.Sockets.Socket _socket, byte[] _data)
        {
            this.Socket = _socket;
            this.Data = _data;
        }

    }
}
