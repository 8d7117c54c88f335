/*
 * Holder tying a serial number string to a socket; both are filled through property setters after
 * the empty constructor.
 */
using System.Net.Sockets;

namespace Communication.Core.Socket.Message
{
    public class AsyncObject
    {
        public string SerialNo { get; set; }

        public System.Net.Sockets.Socket Socket { get; set; }

        public AsyncObject()
        {
            
        }
    }
}
