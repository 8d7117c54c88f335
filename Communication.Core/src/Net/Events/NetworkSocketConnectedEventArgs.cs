/*
 * Event data for a socket connection, carrying only the IP address passed in by the caller.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Communication.Core.Net.Enums;

namespace Communication.Core.Net.Events
{
    public class NetworkSocketConnectedEventArgs : EventArgs
    {
        public IPAddress IPAddress;
        public NetworkSocketConnectedEventArgs(IPAddress ipAddress)
        {
            IPAddress = ipAddress;
        }
    }
}
