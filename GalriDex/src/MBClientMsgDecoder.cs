/*
 * Decodes incoming message bodies into ServerMsg objects, dispatching on the numeric message type.
 * Invoke and InvokeJson bodies name a type and method, which are looked up in the local executor;
 * their arguments are then deserialized by parameter type. CommandInvoked bodies complete a
 * pending call held by the remote proxy, matched by message id, with either a result or an
 * RpcException. Connect and handshake responses become their response messages. Decompression
 * streams are taken from and returned to the shared minimum memory factory.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using GalriDex._Proxies;
using GalriDex.Models;

namespace GalriDex
{
	internal class MBClientMsgDecoder : MessageDecoder<ServerMsg>, IDisposable
	{
		/// <summary>
		/// Shared minimum-size pool that lends decompression streams and takes them back.
		/// </summary>
		private MemoryFactory factory = MemoryFactory.MinimumFactory;

		private LocalServiceExecutor Executor { get; }

		private RemoteProxyExecutor Proxy { get; }

		private static JsonSerializer serializer = SerializerFactory.GetSerializer();

		public MBClientMsgDecoder(LocalServiceExecutor executor, RemoteProxyExecutor proxy, Action<ServerMsg> msgReceived)
			: base(msgReceived, false)
		{
			this.Executor = executor;
			this.Proxy = proxy;
		}

		protected override MemoryStream GetDecompressStream(ContentSize contentSize)
		{
			return this.factory.GetMemory(contentSize);
		}

		protected override void ReturnDecompressStream(MemoryStream ms)
		{
			this.factory.Return(ms);
		}

		protected override ServerMsg ProcessMessageBody(byte[] buffer, int offset, int length, int msgType)
		{
			MBServerMsgType msgType2 = (MBServerMsgType)msgType;
			switch (msgType2)
			{
				case MBServerMsgType.Invoke:
					{
						// An Invoke body starts with a 4-byte message id, then a
						// "TypeName,MethodName" string read with a length width of 2, the same
						// width the encoder writes for this field.
						int msgId = ReadInt32(buffer, offset);
						offset += 4;

						var tdn = DeserializeWithLen(serializer, buffer, ref offset, 2, typeof(string)) as string;
						if (tdn == null)
						{
							throw new NotSupportedException();
						}
						// For example "Svc.IFoo,Bar" gives tname "Svc.IFoo" and mname "Bar"; a
						// string with no comma makes s[1] throw IndexOutOfRangeException.
						var s = tdn.Split(',');
						var tname = s[0];
						var mname = s[1];

						// The third argument is false here and true in the InvokeJson branch
						// below.
						var qval = Executor.GetMethodCache(tname, mname, false);
						if (qval.Error != MethodCacheQueryError.Success)
						{
							if (qval.Error == MethodCacheQueryError.InterfaceNotFound || qval.Error == MethodCacheQueryError.MethodNotFound)
							{
								return ServerMsg.CreateInvokeNotFound(msgId, tname, mname, qval);
							}
							else if (qval.Error == MethodCacheQueryError.MethodOnlyAllowJsonInvoke)
							{
								return ServerMsg.CreateOnlyAllowJsonInvoke(msgId, qval);
							}
						}

						object[] args = null;
						LocalMethodCache mcache = qval.Method;
						// Arguments are read in parameter order, each with a 4-byte length width
						// and deserialized to that parameter's declared type, so the sender must
						// write them in the same order.
						if (mcache.ArgsCount > 0)
						{
							args = new object[mcache.ArgsCount];
							for (int i = 0; i < args.Length; i++)
							{
								var t = mcache.GetArgType(i);
								args[i] = DeserializeWithLen(serializer, buffer, ref offset, 4, t);
							}
						}

						///这里要用新的buffer缓冲区，因为args里可能有需要直接使用原来缓冲区对象
						return ServerMsg.DeserializeInvoke(msgId, false, qval, args, ContentSize.SizeBasic4K, false);
					}
				case MBServerMsgType.InvokeJson:
					{
						int msgId = ReadInt32(buffer, offset);
						offset += 4;
						///调用方法
						var tdn = DeserializeWithLen(serializer, buffer, ref offset, 2, typeof(string)) as string;
						if (tdn == null)
						{
							throw new NotSupportedException();
						}
						var s = tdn.Split(',');
						var tname = s[0];
						var mname = s[1];

						var qval = Executor.GetMethodCache(tname, mname, true);
						if (qval.Error != MethodCacheQueryError.Success)
						{
							return ServerMsg.CreateInvokeNotFound(msgId, tname, mname, qval);
						}

						string pjson = null;
						// A single flag byte follows the name: 1 means a parameter JSON string
						// follows, and any other value leaves pjson null for ParseParametersJson.
						if (buffer[offset++] == 1)
						{
							pjson = DeserializeWithLen(serializer, buffer, ref offset, 4, typeof(string)) as string;
						}
						object[] pobjs = null;
						qval.Method.ParseParametersJson(pjson, out pobjs);

						// true marks the message as a JSON invoke, unlike the binary Invoke
						// branch.
						return ServerMsg.DeserializeInvoke(msgId, true, qval, pobjs, ContentSize.SizeBasic4K, false);
					}
				case MBServerMsgType.CommandInvoked:
					{
						// A CommandInvoked body starts with a one-byte RpcError, then the 4-byte
						// id of the call it answers.
						RpcError err = (RpcError)buffer[offset];
						offset += 1;
						int msgid = ReadInt32(buffer, offset);
						offset += 4;

						// The pending entry is removed as it is read, so each id can be completed
						// once; a reply with an unknown or already completed id throws.
						var invokeCache = Proxy.TryRemoveInvokeCache(msgid);
						if (invokeCache == null)
						{
							throw new Exception();
						}
						// On success, a result is read only when the call expects one; if
						// deserialization fails, the call is completed with a SerializeError
						// RpcException instead of the exception escaping.
						if (err == RpcError.Success)
						{
							object res = null;
							bool error ;

							///有返回值
							if (invokeCache.ReturnType != null)
							{
								try
								{
									res = DeserializeWithLen(serializer, buffer, ref offset, 4, invokeCache.ReturnType);
									error = false;
								}
								catch (Exception ex)
								{
									error = true;
									invokeCache.SetError(new RpcException(RpcError.SerializeError,
										"反序列化发生错误:" + Environment.NewLine + ex.ExtractMessage(false)));
								}
							}
							else
							{
								error = false;
							}

							if (!error)
							{
								invokeCache.SetResult(res);
							}
							// The CommandInvoked message is returned on both success paths,
							// including after a deserialization error.
							return ServerMsg.CreateCommandInvoked(msgid, res, false, ContentSize.SizeBasic4K);
						}
						else
						{
							// On failure the body carries the error text; a null text is replaced
							// by a fixed fallback message, both for the caller and in the returned
							// message.
							string errmsg = DeserializeWithLen(serializer, buffer, ref offset, 4, typeof(string)) as string;
							invokeCache.SetError(new RpcException(err, errmsg ?? "远程发生未知错误"));
							return ServerMsg.CreateCommandInvoked(msgid, err, errmsg ?? "远程发生未知错误");
						}
					}
				case MBServerMsgType.ConnectResponse:
					{
						// The whole body is UTF-8 JSON for a ServerConnectRespMsg; a JSON null
						// yields NotSupportedException.
						string str = Encoding.UTF8.GetString(buffer, offset, length);
						var msg = JsonConvert.DeserializeObject<ServerConnectRespMsg>(str);
						return msg ?? throw new NotSupportedException();
					}
				case MBServerMsgType.HandshakeResponse:
					{
						// A handshake response carries no data, so one shared instance is
						// returned.
						return HandshakeRespMsg.Instance;
					}
				default:
					{
						// Any message type not handled above is rejected.
						throw new Exception();
					}
			}
		}

		public void Dispose()
		{
		}
	}
}
