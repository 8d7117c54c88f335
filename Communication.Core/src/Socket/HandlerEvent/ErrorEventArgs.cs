/*
 * Event data pairing a socket with an error message string, both supplied at construction and
 * settable afterwards.
 */
using System;

namespace Communication.Core.Socket.HandlerEvent
{
    public class ErrorEventArgs : EventArgs
    {
        public System.Net.Sockets.Socket Socket { get; set; }

        public string Message { get; set; }

        public ErrorEventArgs(System.Net.Sockets.Socket _socket,string _message)
        {
            this.Socket = _socket;
            this.Message = _message;
        }
    }
}
