/*
 * Turns client message bodies into ClientMsg objects on the server, picking a layout by type code.
 * For an Invoke, the "Type,Method" name is looked up in the LocalServiceExecutor's method cache,
 * and the arguments are then read in their declared order. For a call result, the pending call is
 * found by its id and completed, either with the value or with an RpcException. Decompression
 * buffers come from the MemoryFactory passed to the constructor and are returned to it.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;


using GalriDex._Proxies;
using GalriDex.Models;

namespace GalriDex
{
	/// <summary>
	/// Decodes client messages on the server; byte layouts mirror MBClientMsgEncoder.
	/// </summary>
	internal class ServerMsgDecoder : MessageDecoder<ClientMsg>
	{
		private MemoryFactory factory;

		public ServerMsgDecoder(LocalServiceExecutor executor, MemoryFactory memoryFactory, Action<ClientMsg> msgReceived)
			: base(msgReceived, true)
		{
			this.Executor = executor;
			this.factory = memoryFactory;
		}

		private LocalServiceExecutor Executor { get; }

		private static JsonSerializer serializer = SerializerFactory.GetSerializer();

		protected override MemoryStream GetDecompressStream(ContentSize contentSize)
		{
			return this.factory.GetMemory(contentSize);
		}

		protected override void ReturnDecompressStream(MemoryStream ms)
		{
			this.factory.Return(ms);
		}

		protected override ClientMsg ProcessMessageBody(byte[] buffer, int offset, int length, int msgType)
		{
			MBClientMsgType msgType2 = (MBClientMsgType)msgType;
			switch (msgType2)
			{
				case MBClientMsgType.CommandInvoked:
					{
						// Layout: error byte, JSON flag byte, 4-byte id, then the payload.
						RpcError err = (RpcError)buffer[offset];
						offset += 1;
						// Only the value 1 marks JSON; any other flag byte is read as a typed
						// payload.
						bool isJson = buffer[offset] == 1;
						offset += 1;
						int msgid = ReadInt32(buffer, offset);
						offset += 4;

						// Pending calls are tracked in ProxyBuilder's shared cache, so ids must be
						// unique across channels.
						var invokeCache = GalriDex._Proxies.ProxyBuilder.GetInvokeCacheAndRemove(msgid);
						if (invokeCache == null)
						{
							// An id with no pending entry throws; a reply that repeats an id lands
							// here too, because the entry is removed when it is fetched.
							throw new Exception();
						}
						if (err == RpcError.Success)
						{
							object res = null;
							bool error;
							///有返回值
							if (invokeCache.ReturnType != null)
							{
								try
								{
									// In JSON mode the result arrives as a JSON string and stays a
									// string, so the caller gets text rather than an object of
									// ReturnType.
									if (!isJson)
									{
										res = DeserializeWithLen(serializer, buffer, ref offset, 4, invokeCache.ReturnType);
									}
									else
									{
										///Json字符串不会序列化，故直接返回
										res = DeserializeWithLen(serializer, buffer, ref offset, 4, typeof(string));
									}

									error = false;
								}
								catch (Exception ex)
								{
									// A payload that fails to decode completes the waiting call
									// with SerializeError, yet a CommandInvoked message with a
									// null result is still returned.
									error = true;
									invokeCache.SetError(new RpcException(RpcError.SerializeError,
										"反序列化发生错误:" + Environment.NewLine + ex.ExtractMessage(false)));
								}
							}
							else
							{
								// A call with no return type reads no payload and completes with
								// null.
								error = false;
							}

							if (!error)
							{
								invokeCache.SetResult(res);
							}
							return ClientMsg.CreateCommandInvoked(msgid, isJson, res, false, ContentSize.SizeBasic4K);
						}
						else
						{
							// The error text is optional; when it is null, the same fallback
							// message goes to the waiting call and to the returned message.
							string errmsg = DeserializeWithLen(serializer, buffer, ref offset, 4, typeof(string)) as string;
							invokeCache.SetError(new RpcException(err, errmsg ?? "远程发生未知错误"));
							return ClientMsg.CreateCommandInvoked(msgid, err, errmsg ?? "远程发生未知错误");
						}
					}
				case MBClientMsgType.Invoke:
					{
						int msgId = ReadInt32(buffer, offset);
						offset += 4;

						///调用方法
						var tdn = DeserializeWithLen(serializer, buffer, ref offset, 2, typeof(string)) as string;
						if (tdn == null)
						{
							throw new NotSupportedException();
						}
						// The name must be "Type,Method", or s[1] throws.
						var s = tdn.Split(',');
						var tname = s[0];
						var mname = s[1];

						object[] args = null;
						var qval = Executor.GetMethodCache(tname, mname, false);
						if (qval.Error != MethodCacheQueryError.Success)
						{
							// Any lookup error, JSON-only included, is answered as not found.
							return ClientMsg.CreateInvokeNotFound(msgId, tname, mname, qval);
						}
						LocalMethodCache mcache = qval.Method;
						// A method with no arguments leaves args null and reads nothing after the
						// name.
						if (mcache.ArgsCount > 0)
						{
							args = new object[mcache.ArgsCount];
							for (int i = 0; i < args.Length; i++)
							{
								var t = mcache.GetArgType(i);
								// Each argument has a 4-byte length prefix, unlike the 2-byte
								// name, and offset moves past it.
								args[i] = DeserializeWithLen(serializer, buffer, ref offset, 4, t);
							}
						}
						///这里要用新的buffer缓冲区，因为args里可能有需要直接使用原来缓冲区对象
						return ClientMsg.DeserilizeInvoke(msgId, qval, args, ContentSize.SizeBasic4K, false);
					}
				case MBClientMsgType.Handshake:
					{
						return HandshakeMsg.Instance;
					}
				case MBClientMsgType.ConnectRequest:
					{
						// The connect body is plain UTF-8 JSON.
						string str = Encoding.UTF8.GetString(buffer, offset, length);
						var msg = JsonConvert.DeserializeObject<ClientConnectMsg>(str);
						// A body that deserializes to null, such as the JSON literal null, throws.
						return msg ?? throw new NotSupportedException();
					}
				default:
					// Any type code not handled above throws.
					throw new NotImplementedException();
			}
		}
	}
}
