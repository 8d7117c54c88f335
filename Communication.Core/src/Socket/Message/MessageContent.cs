/*
 * Message envelopes pairing a SocketMassageType tag with a payload, either a string or a generic
 * typed value; both types are Serializable with parameterless constructors.
 */
using System;
using Communication.Core.Socket.Enums;
using Newtonsoft.Json;

namespace Communication.Core.Socket.Message
{
    [Serializable]
    public class MessageContent
    {
        public SocketMassageType SocketMassageType { get; set; }

        public string Content { get; set; }

        public MessageContent()
        {
        }
    }


    [Serializable]
    public class MessageContent<T>
    {
        public SocketMassageType SocketMassageType { get; set; }

        /// <summary>
        /// When T is a reference type, this stays null until assigned.
        /// </summary>
        public T Content { get; set; }

        public MessageContent()
        {
        }
    }
}
