using System;
using Communication.Core.Socket.Enums;

namespace Communication.Core.Socket.HandlerEvent
{
    /// <summary>
    /// Event used for SocketState changed.
    /// </summary>
    public class ConnectionStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The new socket state.
        /// </summary>
        public SocketState State { get; set; }

        /// <summary>
        /// Event used for SocketState changed.
        /// </summary>
        /// <param name="_socketState">The new socket state.</param>
        public ConnectionStateChangedEventArgs(SocketState _socketState)
        {
            // The state is stored as given, with no comparison to a previous state. The setter is
            // public, so a handler that overwrites it changes what later handlers read.
            State = _socketState;
        }
    }
}
