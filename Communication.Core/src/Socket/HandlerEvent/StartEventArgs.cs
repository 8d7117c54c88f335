using System;
using System.Net.Sockets;

namespace Communication.Core.Socket.HandlerEvent
{
    /// <summary>
    /// Event used for start server socket on success.
    /// </summary>
    public class StartEventArgs : EventArgs
    {
        /// <summary>
        /// The server socket.
        /// </summary>
        public System.Net.Sockets.Socket Socket { get; set; }

        /// <summary>
        /// Event used for start server socket on success.
        /// </summary>
        /// <param name="_socket">The server socket.</param>
        public StartEventArgs(System.Net.Sockets.Socket _socket)
        {
            // The argument is stored as given with no null check. The type is spelled fully
            // qualified because the enclosing namespace has a segment named Socket. The setter is
            // public, so any handler may replace it.
            this.Socket = _socket;
        }
    }
}
