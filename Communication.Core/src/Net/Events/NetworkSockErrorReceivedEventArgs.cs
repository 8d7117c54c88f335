/*
 * Event data for a socket error, pairing the name of the failing function, as plain text, with the
 * exception it raised.
 */
using System;
using System.Net.Sockets;
using Communication.Core.Net.Enums;

namespace Communication.Core.Net.Events
{
    public class NetworkSockErrorReceivedEventArgs : EventArgs
    {
        public string Function;
        public Exception Exception;
        public NetworkSockErrorReceivedEventArgs(string function, Exception ex)
        {
            Exception = ex;
            Function = function;
        }
    }
}
