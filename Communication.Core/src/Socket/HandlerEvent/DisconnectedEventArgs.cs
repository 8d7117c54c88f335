/*
 * Event data for a closed connection: the socket plus an integer mode code, with an optional error
 * text.
 */
using System;

namespace Communication.Core.Socket.HandlerEvent
{
    public class DisconnectedEventArgs : EventArgs
    {
        public System.Net.Sockets.Socket Socket { get; set; }

        public int DisconnectedMode { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays null unless a caller assigns it
        /// afterwards.
        /// </summary>
        public string Error { get; set; }

        public DisconnectedEventArgs(System.Net.Sockets.Socket _socket, int disconnectedMode)
        {
            this.DisconnectedMode = disconnectedMode;
            this.Socket = _socket;
        }
    }
}
