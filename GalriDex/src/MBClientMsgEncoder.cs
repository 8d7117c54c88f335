/*
 * Writes outgoing ClientMsg messages into pooled memory streams, with a layout chosen by message
 * type. Handshakes are copied raw and connect requests are written as UTF-8 JSON. Invoke results
 * carry an error byte, a JSON flag, the call id and then either the error text or the result.
 * Invokes carry the call id, a "Type,Method" string and each argument. The tag argument supplies
 * the return Type for results and the MethodCache for invokes; every stream request and return,
 * including the larger-stream path, goes to the minimum memory factory.
 */
using System;
using System.IO;
using System.Text;

using Newtonsoft.Json;
using GalriDex.Models;

namespace GalriDex
{
	internal class MBClientMsgEncoder : MemoryMessageEncoder<ClientMsg>, IDisposable
	{
		private MemoryFactory factory = MemoryFactory.MinimumFactory;

		private static JsonSerializer serializer = SerializerFactory.GetSerializer();

		protected override void EncodeMessage(MemoryStream ms, int msgId, ClientMsg message, object tag)
		{
			var msgType = message.MsgType;
			if (msgType == MBClientMsgType.Handshake)
			{
				var msg = ((HandshakeMsg)message);
				ms.Write(msg.Buffer, 0, msg.Buffer.Length);
				return;
			}
			else if (msgType == MBClientMsgType.ConnectRequest)
			{
				StreamWriter sw = new StreamWriter(ms, Encoding.UTF8);
				JsonTextWriter jr = new JsonTextWriter(sw);
				// The StreamWriter buffers its output, so the Flush below is what moves the JSON
				// into ms.
				serializer.Serialize(jr, message);

				sw.Flush();

				return;
			}
			else if (msgType == MBClientMsgType.CommandInvoked)
			{
				var msg = (ClientInvokeResultMsg)message;
				Type returnType = tag as Type;

				ms.WriteByte((byte)msg.Error);
				ms.WriteByte(msg.IsJson ? (byte)1 : (byte)0);

				byte[] bs = ms.GetBuffer();
				// The call id travels as the message's Value string and is parsed to an int here;
				// a non-numeric Value throws FormatException.
				WriteInt32(ms, bs, Int32.Parse(message.Value));
				StreamWriter sw = new StreamWriter(ms, Encoding.UTF8);
				JsonTextWriter jr = new JsonTextWriter(sw);
				// A failed result carries only its error text; a successful one carries a value
				// only when the return type is known and is not void.
				if (msg.Error != RpcError.Success)
				{
					SerializeWithLen(serializer, bs, ms, jr, 4, msg.ErrorMsg, typeof(string));
				}
				else if (returnType != null && returnType != typeof(void))
				{
					// For JSON callers, the result is first turned into a JSON string with the
					// shared settings and then written as a string.
					if (msg.IsJson)
					{
                        SerializeWithLen(serializer, bs, ms, jr, 4, JsonConvert.SerializeObject(msg.Result, SerializerFactory.GetSerializerSettings()), typeof(string));
					}
					else
					{
						SerializeWithLen(serializer, bs, ms, jr, 4, msg.Result, returnType);
					}
				}
				sw.Flush();
				return;
			}
			else if (msgType == MBClientMsgType.Invoke)
			{
				var msg = (ClientInvokeMsg)message;
				// An invoke needs the MethodCache in tag to know each argument's type; without it
				// NotSupportedException is thrown.
				var methodCache = tag as MethodCache ?? throw new NotSupportedException();

				var bs = ms.GetBuffer();
				JsonTextWriter jr = new JsonTextWriter(new StreamWriter(ms, Encoding.UTF8));

				WriteInt32(ms, bs, Int32.Parse(msg.Value));
				var typeDef = msg.Type + "," + msg.MethodName;
				SerializeWithLen(serializer, bs, ms, jr, 2, typeDef, typeof(string));
				// When Args is null, no argument bytes follow; otherwise ArgsCount entries are
				// read from Args, so the array must be at least that long.
				if (msg.Args != null)
				{
					for (int i = 0; i < methodCache.ArgsCount; i++)
					{
						var t = methodCache.GetArgType(i);
						var argVal = msg.Args[i];

						SerializeWithLen(serializer, bs, ms, jr, 4, argVal, t);
					}
				}
				return;
			}
			else
			{
				// Only the four message types above can be encoded.
				throw new NotImplementedException();
			}
		}

		protected override MemoryStream RequestStream(ContentSize contentSize)
		{
			return this.factory.GetMemory(contentSize);
		}

		protected override void ReturnStream(MemoryStream ms)
		{
			this.factory.Return(ms);
		}

		protected override MemoryStream RequestBigStream(ref ContentSize currentSize)
		{
			return this.factory.GetBigMemory(ref currentSize);
		}

		protected override MemoryStream RequestBigStreamWithOldReturn(MemoryStream ms, ref ContentSize currentSize)
		{
			return this.factory.ReturnBigMemoryWithOldReturn(ms, ref currentSize);
		}

		public void Dispose()
		{
		}
	}
}
