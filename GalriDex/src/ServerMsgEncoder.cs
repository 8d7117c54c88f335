/*
 * Encodes server messages into a MemoryStream, and gets and returns those streams through the
 * injected MemoryFactory. EncodeMessage chooses a byte layout by MsgType. A handshake copies a
 * ready buffer. Both invoke kinds write Value, then the "Type,MethodName" string, then either the
 * arguments or optional JSON. A command result writes an error byte, Value, and then either the
 * error text or the result. Any other type is serialized whole as JSON. The tag argument carries a
 * MethodCache for Invoke and the result Type for CommandInvoked.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using System.IO;
using GalriDex.Models;

namespace GalriDex
{
    class ServerMsgEncoder : MemoryMessageEncoder<ServerMsg>
    {
        /// <summary>
        /// Static, so every encoder instance shares one serializer.
        /// </summary>
        private static JsonSerializer serializer = SerializerFactory.GetSerializer();
        private MemoryFactory factory;
        public ServerMsgEncoder(MemoryFactory memoryFactory) : base()
        {
            this.factory = memoryFactory;
        }

        protected override MemoryStream RequestStream(ContentSize contentSize)
        {
            return factory.GetMemory(contentSize);
        }

        protected override void ReturnStream(MemoryStream ms)
        {
            factory.Return(ms);
        }

        /// <summary>
        /// The size is passed by ref so the factory can change the caller's ContentSize when it
        /// hands back a larger stream.
        /// </summary>
        protected override MemoryStream RequestBigStreamWithOldReturn(MemoryStream ms, ref ContentSize size)
        {
            return factory.ReturnBigMemoryWithOldReturn(ms, ref size);
        }

        protected override MemoryStream RequestBigStream(ref ContentSize size)
        {
            return factory.GetBigMemory(ref size);
        }

        protected override void EncodeMessage(MemoryStream ms, int msgId, ServerMsg message, object tag)
        {
            if (message.MsgType == MBServerMsgType.HandshakeResponse)
            {
                var m = (HandshakeRespMsg)message;
                // The handshake bytes go out unchanged, with no Value or JSON after them.
                ms.Write(m.Buffer, 0, m.Buffer.Length);
                return;
            }
            else if (message.MsgType == MBServerMsgType.Invoke)
            {
                var m = (ServerInvokeMessage)message;
                var cache = tag as MethodCache;
                // Argument types come only from the MethodCache, so an Invoke without one throws
                // instead of guessing types.
                if (cache == null) throw new NotSupportedException();
                byte[] buffer = ms.GetBuffer();
                var jsonWriter = new JsonTextWriter(new StreamWriter(ms,Encoding.UTF8));
                WriteInt32(ms, buffer, m.Value);
                var type = m.Type + "," + m.MethodName;
                SerializeWithLen(serializer, buffer, ms, jsonWriter, 2, type, typeof(string));
                // If Args is null or ArgsCount is 0, nothing is written after the method name.
                if (m.Args != null && cache.ArgsCount > 0)
                {
                    for (int i = 0; i < cache.ArgsCount; i++)
                    {
                        var at = cache.GetArgType(i);
                        var arg = m.Args[i];
                        SerializeWithLen(serializer, buffer, ms, jsonWriter, 4, arg, at);
                    }
                }
            }
            else if (message.MsgType == MBServerMsgType.InvokeJson)
            {
                var m = (ServerInvokeJsonMessage)message;
                byte[] buffer = ms.GetBuffer();
                var jsonWriter = new JsonTextWriter(new StreamWriter(ms, Encoding.UTF8));
                WriteInt32(ms, buffer, m.Value);
                var type = m.Type + "," + m.MethodName;
                SerializeWithLen(serializer, buffer, ms, jsonWriter, 2, type, typeof(string));
                // The flag byte tells the reader whether JSON follows. For example, a null
                // ParamJson writes 0 and the message ends there.
                ms.WriteByte(m.ParamJson != null ? (byte)1 : (byte)0);
                if (m.ParamJson != null)
                {
                    SerializeWithLen(serializer, buffer, ms, jsonWriter, 4, m.ParamJson, typeof(string));
                }
            }
            else if (message.MsgType == MBServerMsgType.CommandInvoked)
            {
                var m = (ServerInvokeResultMsg)message;
                // A null or void type means a successful call writes no result payload.
                var type = tag as Type;
                // Here the error byte comes before Value, while the invoke layouts start with
                // Value.
                ms.WriteByte((byte)m.Error);
                byte[] buffer = ms.GetBuffer();
                WriteInt32(ms, buffer, message.Value);
                var jsonWriter = new JsonTextWriter(new StreamWriter(ms, Encoding.UTF8));
                if (m.Error != RpcError.Success)
                {
                    SerializeWithLen(serializer, buffer, ms, jsonWriter, 4, m.ErrorMsg, typeof(string));
                }
                else
                {
                    if (type != null && type != typeof(void))
                        SerializeWithLen(serializer, buffer, ms, jsonWriter, 4, m.Result, type);
                }
            }
            else
            {
                var stream = new StreamWriter(ms, Encoding.UTF8);
                serializer.Serialize(new JsonTextWriter(stream), message);
                // The StreamWriter buffers characters, so without this Flush the JSON might never
                // reach ms.
                stream.Flush();
            }
        }
    }
}
