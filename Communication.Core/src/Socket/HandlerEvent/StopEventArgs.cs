using System;
using System.Net.Sockets;

namespace Communication.Core.Socket.HandlerEvent
{
    /// <summary>
    /// Event used for stop server socket on success.
    /// </summary>
    public class StopEventArgs : EventArgs
    {
        /// <summary>
        /// The server socket.
        /// </summary>
        public System.Net.Sockets.Socket Socket { get; set; }

        /// <summary>
        /// Event used for stop server socket on success.
        /// </summary>
        /// <param name="_socket">The server socket.</param>
        public StopEventArgs(System.Net.Sockets.Socket _socket)
        {
            // The argument is stored as given with no null check. The fully qualified type avoids
            // clashing with the Socket namespace segment. Handlers share this instance, so
            // replacing it affects later ones.
            this.Socket = _socket;
        }
    }
}
