/*
 * Runs a TCP RPC server. It binds a listening socket, accepts connections in a loop through one
 * reused SocketAsyncEventArgs, and wraps each socket in an RpcChannel that shares the server's
 * memory factory and local service executor. Services must be attached as interfaces before Start,
 * which snapshots their real instances for the connect response. A channel is registered only
 * after its connect request passes the configured token validator; it is then stored by token,
 * replacing and disposing any older channel with the same token, and removed again on disconnect.
 * Stop disposes the listener and every registered channel.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using Ixdenex.Abstracts;
using GalriDex._Proxies;
using GalriDex.Models;

namespace GalriDex
{
	public class RpcTcpServer : IDisposable
	{
		private Socket listenSocket;
		private SocketAsyncEventArgs listenArgs;

		private ContentSize readBufferLength;
		private ContentSize writeBufferLength;
		private MemoryFactory memFactory;
		private RpcTcpOptions options;
		private LocalServiceExecutor localSvcexecutor = new LocalServiceExecutor();

		private MBServerStatus status = MBServerStatus.Stopped;
		/// <summary>
		/// Registered channels keyed by the token the validator returned; only validated channels
		/// are added here.
		/// </summary>
		private ConcurrentDictionary<string, RpcChannel> channels = new ConcurrentDictionary<string, RpcChannel>();

		/// <summary>
		/// Optional; each trace call below uses ?. so a null tracer is skipped.
		/// </summary>
		internal RpcTcpTracer tracer;
		/// <summary>
		/// Incremented atomically for each accepted socket, giving each channel a distinct id.
		/// </summary>
		private int channelId = 0;

		/// <summary>
		/// Interfaces that RegisterRemote marked as callable by clients.
		/// </summary>
		private HashSet<Type> invokeAbleTypes = new HashSet<Type>();
		/// <summary>
		/// Set by Start from the executor and sent to each validated client in its connect
		/// response.
		/// </summary>
		internal _RealInstance[] InterfaceRealTypes { get; private set; }

		internal HashSet<Type> InvokeAbleTypes => this.invokeAbleTypes;

		public RpcTcpServer(RpcTcpOptions serverOptions)
		{
			this.options = serverOptions ?? throw new ArgumentNullException(nameof(serverOptions));
			this.readBufferLength = serverOptions.ReadBufferSize;
			this.writeBufferLength = serverOptions.WriteBufferSize;
			// UseMinimumMemory selects the shared minimum factory; otherwise a new factory is
			// created, and Dispose disposes whichever one is held.
			this.memFactory = serverOptions.UseMinimumMemory ? MemoryFactory.MinimumFactory : MemoryFactory.Create();
		}

		public MBServerStatus Status => this.status;

		public bool ReplyDetailInvokeErrorMessage { get; set; }

		public IPEndPoint Address => this.options.ListenAddress;

		public int ChannelCount => this.channels.Count;

		public void SetTracer(RpcTcpTracer tracer)
		{
			this.tracer = tracer;
		}

		public RpcChannel[] GetChannels()
		{
			return this.channels.Values.ToArray();
		}

		public RpcChannel GetChannel(string channelToken)
		{
			if (this.channels.TryGetValue(channelToken, out var channel))
			{
				return channel;
			}
			return null;
		}

		public event EventHandler<ServerChannelMsgEventArgs> ChannelMessage;

		public event EventHandler<ServerChannelEventArgs> ChannelConnected;

		public event EventHandler<ServerChannelEventArgs> ChannelAccepted;

		public event EventHandler<ServerChannelEventArgs> ChannelDisconnected;

		public event EventHandler<ChannelErrorEventArgs> ChannelError;
		public event EventHandler<ChannelInvokeErrorEventArgs> ChannelInvokeError;

		public bool SupportAnonymousJsonInvoke => this.options.AllowAnonymousJsonInvoke;
		public bool SupportSynchronizeInvoke => this.options.AllowSynchronizeInvoke;

		public void AttachService<ServiceType>(ServiceType instance)
			where ServiceType : class
		{
			// Attachments are refused while Running, because Start snapshots the attached
			// instances and a later attachment would not appear in connect responses.
			if (this.status == MBServerStatus.Running)
			{
				throw new InvalidOperationException("服务启动后，不允许调用AttachService");
			}
			Type type = typeof(ServiceType);
			if (!type.IsInterface)
			{
				throw new ArgumentOutOfRangeException(nameof(ServiceType), "注册的类型必须是接口");
			}
			this.localSvcexecutor.AttachService(type, instance, this.SupportSynchronizeInvoke);
		}

		public void Start()
		{
			// Calling Start again while the server is running is ignored.
			if (this.status == MBServerStatus.Running)
			{
				return;
			}
			this.InterfaceRealTypes = this.localSvcexecutor.GetRealInstances(true, false);
			this.status = MBServerStatus.Running;

			// The listener must exist before the first accept is posted.
			this.EnsureListenSocket();
			this.StartAccept();
		}

		public void RegisterRemote<ServiceType>(bool invokeable = false)
			where ServiceType : class
		{
			var type = typeof(ServiceType);
			if (!type.IsInterface)
			{
				throw new ArgumentOutOfRangeException(nameof(ServiceType), "注册的类型必须是接口");
			}
			///生成Proxy，供执行时调用
			GalriDex._Proxies.ProxyBuilder.CreateProxyType<ServiceType>(this.SupportSynchronizeInvoke);

			///标记为允许客户端调用
			if (invokeable)
			{
				// Only interfaces registered with invokeable true are added here; the proxy type
				// is built in either case.
				invokeAbleTypes.Add(type);
			}
		}



		private void EnsureListenSocket()
		{
			if (this.listenSocket != null)
			{
				return;
			}
			// The socket family follows the configured endpoint, and the listen backlog is 1000
			// pending connections.
			this.listenSocket = new Socket(this.options.ListenAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			this.listenSocket.Bind(this.options.ListenAddress);
			this.listenSocket.Listen(1000);
			this.listenArgs = new SocketAsyncEventArgs();
			// This one args object is reused for every accept.
			this.listenArgs.Completed += new EventHandler<SocketAsyncEventArgs>(this.Accept_Completed);
		}

		public void Stop()
		{
			if (this.status == MBServerStatus.Stopped)
			{
				return;
			}
			// Stopping is set first so that Accept_Completed ignores completions while the
			// listener is torn down.
			this.status = MBServerStatus.Stopping;

			this.StopAccept();
			RpcChannel[] _channels = this.GetChannels();
			foreach (var item in _channels)
			{
				item.Dispose();
			}

			this.status = MBServerStatus.Stopped;
		}

		public void StartAccept()
		{
			this.EnsureListenSocket();

			this.DoStartAccept();
		}

		private void DoStartAccept()
		{
			// When the server is not Running, this busy-waits until the state reaches Stopped and
			// then releases the listener.
			if (this.Status != MBServerStatus.Running)
			{
				do
				{

				} while (this.Status != MBServerStatus.Stopped);

				this.StopAccept();
				return;
			}
			if (this.listenSocket != null && this.listenArgs != null)
			{
				// AcceptAsync returns false when it completes synchronously, and in that case the
				// Completed event is not raised, so the handler is called directly.
				if (!this.listenSocket.AcceptAsync(this.listenArgs))
				{
					this.Accept_Completed(null, this.listenArgs);
				}
			}
			else
			{
				// If the listener or its args are missing, both are discarded and rebuilt, and
				// accepting restarts.
				this.tracer?.RaiseTrace("异常：!(listenSocket != null && listenArgs != null)");
				this.listenSocket?.Dispose();
				this.listenArgs?.Dispose();
				this.listenSocket = null;
				this.listenArgs = null;
				this.EnsureListenSocket();
				this.DoStartAccept();
			}
		}

		public void StopAccept()
		{
			if (this.listenSocket != null)
			{
				try
				{
					if (this.listenArgs != null)
					{
						// Removing a newly created delegate still works, because delegate equality
						// compares the target and the method.
						this.listenArgs.Completed -= new EventHandler<SocketAsyncEventArgs>(this.Accept_Completed);
						this.listenArgs.Dispose();
					}
				}
				finally
				{
					// The finally blocks clear the fields even if disposal throws, so a later
					// EnsureListenSocket builds fresh ones.
					this.listenArgs = null;
				}
				try
				{
					// The argument is a timeout in seconds for sending any remaining data before
					// closing.
					this.listenSocket.Close(100);
					this.listenSocket.Dispose();
				}
				finally
				{
					this.listenSocket = null;
				}
			}
		}

		private void Accept_Completed(object sender, SocketAsyncEventArgs args)
		{
			// Completions that arrive while stopping or stopped are dropped, and no new accept is
			// posted.
			if (this.status == MBServerStatus.Stopping || this.status == MBServerStatus.Stopped)
			{
				return;
			}
			var acceptSocket = args.AcceptSocket;
			if (acceptSocket != null)
			{
				// Clearing AcceptSocket keeps the next AcceptAsync on the reused args from trying
				// to reuse this connected socket.
				args.AcceptSocket = null;
				if (args.SocketError != SocketError.Success)
				{
					acceptSocket?.Dispose();
				}
				else
				{
					this.CreateChannel(acceptSocket);
				}
			}
			// Accepting continues after every completion, whether it succeeded or not, so the loop
			// runs until Stop.
			this.DoStartAccept();
		}

		private void CreateChannel(Socket socket)
		{
			// The channel gets a fresh id, the shared memory factory and executor, and the
			// configured buffer sizes; it stays unregistered until its connect request is
			// validated.
			RpcChannel channel = new RpcChannel(Interlocked.Increment(ref channelId), this, memFactory, localSvcexecutor,
				readBufferLength, writeBufferLength);
			channel.Assign(socket);

			// Every message from this channel goes through OnChannelMessage, which performs the
			// connect handshake.
			channel.OnMessage = OnChannelMessage;

			ChannelAccepted?.Invoke(this, new ServerChannelEventArgs(channel));
		}


		#region =========Event Handler============

		private void RaiseChannelError(ChannelErrorEventArgs args)
		{
			if (this.ChannelError != null)
			{
				this.ChannelError.Invoke(this, args);
			}
		}

		private void RaiseChannelInvokeError(ChannelInvokeErrorEventArgs args)
		{
			if (ChannelInvokeError != null)
			{
				ChannelInvokeError(this, args);
			}
		}

		private void OnChannelMessage(RpcChannel channel, ClientMsg msg)
		{
			// Only a connect request triggers validation; if no validator is configured, the
			// channel is closed at once.
			if (msg.MsgType == MBClientMsgType.ConnectRequest)
			{
				if (options.ChannelTokenValidator != null)
				{
					// Validation runs asynchronously, so registration happens in this
					// continuation, possibly after ChannelMessage has already been raised below.
					options.ChannelTokenValidator(channel, msg.Value).ContinueWith(t =>
					{
						if (t.IsFaulted)
						{
							///断开连接
							this.tracer?.RaiseTrace("ChannelTokenValidator Error: " + t.Exception.ExtractMessage(true));
							// A faulting validator is handled as a channel error, passing
							// SocketError.Success together with the exception.
							channel.HandleError(SocketError.Success, t.Exception);
							return;
						}

						ValidateResponse vResp = t.Result;
						if (vResp.IsValid)
						{
							///通知客户端连接成功
							var newToken = vResp.Token ?? throw new NotSupportedException("返回的Token不可为空");
							///先从原字典中移除当前连接
							if (this.channels.TryRemove(newToken, out var oldChannel))
							{
								oldChannel.DisposeAfterRemovedFromChannel();
							}

							// Disconnect and error handlers are wired only for validated channels,
							// so those server events come only from registered ones.
							channel.Token = newToken;
							channel.OnDisconnect = this.OnChannelDisconnect;
							channel.Tag = vResp.Tag;
							channel.OnError = this.RaiseChannelError;
							channel.OnInvokeError = this.RaiseChannelInvokeError;

							// A ConnectRequest is cast to ClientConnectMsg, and its Types are
							// passed to SetRemoteTypes.
							var cMsg = (ClientConnectMsg)msg;
							///设置此channel支持调用的远程方法类型
							channel.SetRemoteTypes(cMsg.Types);

							///添加到通道中
							this.channels[newToken] = channel;

							///发生方法定义
							channel.SendAsync(ServerMsg.CreateConnectResponse(true, this.InterfaceRealTypes), null);

							ChannelConnected?.Invoke(this, new ServerChannelEventArgs(channel));
						}
						else
						{
							/////发送连接结果,告知连接失败
							channel.SendAsync(ServerMsg.CreateConnectResponse(false, null), null).ContinueWith((i) =>
							{
								// The channel is disposed 1000 ms after the rejection send
								// completes, which leaves time for the response to go out first.
								Tasks.Delay(1000).ContinueWith(t1 =>
								{
									channel.Dispose();
								});

							});
						}
					});
				}
				else
				{
					channel.Dispose();
				}
			}

			// ChannelMessage is raised for every message, connect requests included, right after
			// validation has started.
			if (ChannelMessage != null)
			{
				ChannelMessage(this, new ServerChannelMsgEventArgs(channel, msg));
			}
		}

		private void OnChannelDisconnect(RpcChannel channel)
		{
			// The channel is dropped from the registry by its token before subscribers hear of the
			// disconnect.
			this.channels.TryRemove(channel.Token, out _);
			ChannelDisconnected?.Invoke(this, new ServerChannelEventArgs(channel));
		}

		#endregion


		public void Dispose()
		{
			// Stop runs first, so channels are closed before the memory factory they use is
			// disposed.
			this.Stop();
			this.memFactory?.Dispose();
			this.listenSocket?.Dispose();
			this.listenArgs?.Dispose();
			this.invokeAbleTypes.Clear();
		}
	}
}
