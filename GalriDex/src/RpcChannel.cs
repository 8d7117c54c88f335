namespace GalriDex
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using GalriDex._Proxies;
    using GalriDex.Models;
    using Ixdenex.Abstracts;

    public class RpcChannel : IBaseChannel, IDisposable
    {
        private readonly SemaphoreSlim threadLock = new SemaphoreSlim(1, 1);

        private readonly object locker = new object();

        /// <summary>
        /// 01 00 00 00  启用KeepAlive
        /// 20 4E 00 00  服务端发送KeepAlive的间隔时间，单位为毫秒
        /// D0 07 00 00  未收到响应时重发KeepAlive的间隔时间,单位为毫秒
        /// </summary>
        private static byte[] inValue = new byte[] { 0x01, 0x00, 0x00, 0x00, 0x20, 0x4E, 0x00, 0x00, 0xD0, 0x07, 0x00, 0x00 };
        private static ConcurrentDictionary<int, RpcChannel> channelThreads = new ConcurrentDictionary<int, RpcChannel>();
        private static ICollection<KeyValuePair<int, RpcChannel>> channelThreadCollection = channelThreads;

        public static RpcChannel Current
        {
            get
            {
                var threadId = Thread.CurrentThread.ManagedThreadId;

                if(channelThreads.TryGetValue(threadId, out var channel))
                {
                    return channel;
                }
                else
                {
                    return null;
                }
            }
        }

        bool enableInvoke = true;
        public bool EnableInvoke { get { return enableInvoke; } set { enableInvoke = value; } }

        /// <summary>
        /// Gets the token.
        /// </summary>
        /// <value>The token.</value>
        public string Token { get; internal set; } = string.Empty;
        bool isConnected;
        public bool IsConnected { get { return isConnected; } }

        private void Dispose(bool needClose)
        {
            if (!needClose)
                this.Close();

            this.threadLock?.Dispose();            
            this.defaultWriteStream?.Dispose();
            this.currentWriteStream?.Dispose();
#if !NETWORKS_20
            this.writerArgs?.Dispose();
            this.readerArgs?.Dispose();
#endif

            this.instanceReturnTypes?.Clear();
            this.remoteMethodCaches?.Clear();
            this.remoteMethodCaches = null;
            this.proxy.Clear();
        }

        /// <summary>
        /// Raised when a message is receive from the client.
        /// </summary>
        internal Action<RpcChannel, ClientMsg> OnMessage { get; set; }

        internal Action<RpcChannel> OnDisconnect { get; set; }

        internal Action<ChannelErrorEventArgs> OnError { get; set; }

        internal Action<ChannelInvokeErrorEventArgs> OnInvokeError { get; set; }

        void IBaseChannel.SetInvokeCache(InvokeCache ic)
        {
            this.proxy.SetInvokeCache(ic);
        }

        bool IBaseChannel.IsServerChannel { get { return true; } }

        void IBaseChannel.RemoveInvokeCache(int msgId)
        {
            this.proxy.RemoveInvokeCache(msgId);
        }

        Task<bool> IBaseChannel.SendAsync(Msg msg, object tag)
        {
            return this.SendAsync((ServerMsg)msg, tag);
        }

        bool IBaseChannel.Send(Msg msg, object tag)
        {
            return this.Send((ServerMsg)msg, tag);
        }

        public object Tag { get; set; }

        public EndPoint RemoteEndPoint { get { return this.remoteEndpoint; } }

        public RpcTcpServer Server { get; private set; }

        EndPoint remoteEndpoint;

        ContentSize writeBufferSize;
        protected Socket socket;

        byte[] readBuffer;

        byte[] writeBuffer;
        MemoryStream defaultWriteStream;

        MemoryStream currentWriteStream;

#if !NETWORKS_20
        SocketAsyncEventArgs writerArgs;

        SocketAsyncEventArgs readerArgs;
#endif

        ServerMsgEncoder encoder;

        ServerMsgDecoder decoder;

        MemoryFactory memoryFactory;

        LocalServiceExecutor executor;

        int channelId;
        Dictionary<string, Type> instanceReturnTypes;
        RemoteProxyExecutor proxy = new RemoteProxyExecutor();

        Dictionary<string, Dictionary<string, byte>> remoteMethodCaches;

        /// <summary>
        /// Initializes a new instance of the <see cref="RpcChannel" /> class.
        /// </summary>
        /// <param name="id">An identifer.</param>
        /// <param name="localExecutor">本地服务执行器.</param>
        /// <param name="readSize">读Buffer大小.</param>
        /// <param name="writeSize">写Buffer大小.</param>
        internal RpcChannel(int id, RpcTcpServer server, MemoryFactory factory, LocalServiceExecutor localExecutor, ContentSize readSize, ContentSize writeSize)
        {
            this.channelId = id;
            this.Server = server;

            this.executor = localExecutor;
            this.memoryFactory = factory;

            this.decoder = new ServerMsgDecoder(localExecutor, factory, this.OnMessageReceived);

            this.encoder = new ServerMsgEncoder(factory);
            this.encoder.EncodeError = this.OnEncodeError;

            this.writeBufferSize = writeSize;
            this.readBuffer = new byte[MemoryFactory.GetSize(readSize)];
            this.writeBuffer = new byte[MemoryFactory.GetSize(writeSize)];

            this.defaultWriteStream = new MemoryStream(this.writeBuffer, 0, this.writeBuffer.Length, true, true);

#if !NETWORKS_20
            this.readerArgs = new SocketAsyncEventArgs();
            this.readerArgs.SetBuffer(this.readBuffer, 0, this.readBuffer.Length);
            this.readerArgs.Completed += ReaderArgs_Completed;

            this.writerArgs = new SocketAsyncEventArgs();
            this.writerArgs.SetBuffer(this.writeBuffer, 0, this.writeBuffer.Length);
            this.writerArgs.Completed += WriterArgs_Completed;
#endif
        }

        private void OnEncodeError(EncodeErrorEventArgs<ServerMsg> args)
        {
            if(args.Error == EncodeErrorType.OverMaxSize)
            {
                string errorMsg = string.Empty;
                if(args.Message.MsgType == MBServerMsgType.Invoke)
                {
                    var m = (IInvokeMessage)args.Message;
                    errorMsg = "数据包大小超出最大限制.[Channel:" + this.Token + ",接口" + m.Type + ",方法" + m.MethodName + ",方向Request]";
                }
                else if(args.Message.MsgType == MBServerMsgType.CommandInvoked)
                {
                    var m = ((ServerInvokeResultMsg)args.Message);
                    var q = m.QueryResult;
                    errorMsg = "数据包大小超出最大限制.[Channel:" + this.Token + ",接口" + q.Interface.Name + ",方法" + q.Method.Name + ",方向Request]";

                    m.Error = RpcError.MessageSizeOverLimit;
                    m.ErrorMsg = "服务端调用完成，但是响应的" + errorMsg;
                    m.CompresResponse = false;
                    m.Size = ContentSize.SizeBasic4K;
                    this.SendAsync(m, null);
                }
                this.Server.tracer?.RaiseTrace(errorMsg);
                this.OnError?.Invoke(new ChannelErrorEventArgs() { Channel = this, Level = ChannelErrorLevel.Warn, ErrorMessage = errorMsg });
            }
            else
            {
                string errorMsg = string.Empty;
                if (args.Message.MsgType == MBServerMsgType.Invoke)
                {
                    var m = (IInvokeMessage)args.Message;
                    errorMsg = $"[Channel:{this.Token},接口{m.Type},方法{m.MethodName}]RequestSize设定为{args.MarkSize},实际为{args.RealSize}";
                }
                else if (args.Message.MsgType == MBServerMsgType.CommandInvoked)
                {
                    var q = ((ServerInvokeResultMsg)args.Message).QueryResult;
                    errorMsg = $"[Channel:{this.Token},接口{q.Interface.Name},方法{q.Method.Name}]ResponseSize设定为{args.MarkSize},实际为{args.RealSize}";
                }
                this.Server.tracer?.RaiseTrace(errorMsg);
                this.OnError?.Invoke(new ChannelErrorEventArgs() { Channel = this, Level = ChannelErrorLevel.Warn, ErrorMessage = errorMsg });
            }
        }

        /// <summary>
        /// Assigns the specified channel socket.
        /// </summary>
        /// <param name="channelSocket">The channel socket.</param>
        internal void Assign(Socket channelSocket)
        {
            if (this.socket != null)
                this.socket.Dispose();

            this.socket = channelSocket ?? throw new ArgumentNullException(nameof(channelSocket));

            this.remoteEndpoint = this.socket.RemoteEndPoint;
            this.isConnected = true;

            //设置KeepAlive,服务器端先等待20秒客户端的消息，超过20秒就发送一个确认包去验证客户端是否存在，
            //如果发送之后对方没有响应那么等待2秒再次发送,，发送10次还没有响应则认为客户端断开连接。

            //检测系统是否为Windows系统
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                socket.IOControl(IOControlCode.KeepAliveValues, inValue, null);
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
            }
            else
            {
                socket.IOControl(IOControlCode.KeepAliveValues, inValue, null);
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
            }

            this.StartReceive();
        }

        internal void SetRemoteTypes(_RealInstance[] types)
        {
            if (types == null)
                return;

            this.instanceReturnTypes = new Dictionary<string, Type>();
            foreach (var ri in types)
            {
                if (ri.Methods != null)
                {
                    foreach (var m in ri.Methods)
                    {
                        var k = ri.Name + "," + m.Key;
                        var infos = m.Value.Split(';');
                        // Only an assembly this process has already loaded is searched; the peer's list loads none.
                        var rt = infos.Length < 2 || infos[1].Length == 0 ? null : Array.Find(AppDomain.CurrentDomain.GetAssemblies(), a => a.FullName == infos[0])?.GetType(infos[1]);
                        if(rt == null)
                        {
                            this.executor.SetMethodReturnTypeUnload(ri.Name, m.Key);
                        }
                        this.instanceReturnTypes[k] = rt;
                    }
                }

                if (ri.AllMethods != null)
                {
                    if(this.remoteMethodCaches == null)
                    {
                        this.remoteMethodCaches = new Dictionary<string, Dictionary<string, byte>>();
                    }

                    var dict = new Dictionary<string, byte>();
                    foreach (var m in ri.AllMethods)
                    {
                        dict.Add(m, 0);
                    }
                    this.remoteMethodCaches[ri.Name] = dict;
                }
            }
        }

        Type IBaseChannel.GetReturnType(string typeName, string methodName)
        {
            if (this.instanceReturnTypes == null)
                return null;

            var k = typeName + "," + methodName;
            if (this.instanceReturnTypes.TryGetValue(k, out var t))
                return t;

            return null;
        }

        public RemoteCapicityFlag HasCapicity(string typeName, string methodName)
        {
            //服务器端程序需要等待运程端返回支持接口/方法后才可以进行判断
            if (this.remoteMethodCaches == null)
                return RemoteCapicityFlag.Unknown;

            if (this.remoteMethodCaches.TryGetValue(typeName, out var funcs) && funcs != null)
            {
                if (!funcs.ContainsKey(methodName))
                {
                    return RemoteCapicityFlag.False;
                }

                return RemoteCapicityFlag.True;
            }

            return RemoteCapicityFlag.False;
        }

        public override bool Equals(object obj)
        {
            var c = obj as RpcChannel;
            if (c == null)
                return false;

            return this.channelId == c.channelId;
        }

        public override int GetHashCode()
        {
            return this.channelId;
        }

        public ServiceType GetRemoteProxy<ServiceType>() where ServiceType : class
        {
            return this.proxy.GetRemoteProxy<ServiceType>(this);
        }

        private void OnMessageReceived(ClientMsg msg)
        {
            if (msg.MsgType == MBClientMsgType.Handshake)
            {
                SendAsync(ServerMsg.CreateHandShakeResponse(), null);
                return;
            }
            else if (msg.MsgType == MBClientMsgType.Invoke)
            {
                InvokeMethod((IInvokeMessage)msg);
            }

            OnMessage?.Invoke(this, msg);
        }

        #region 代理模式
        private void InvokeMethod(IInvokeMessage msg)
        {
            if (msg.MethodQuery.Error != MethodCacheQueryError.Success)
            {
                var einfo = msg.MethodQuery.Error == MethodCacheQueryError.InterfaceNotFound ? "远程对象没有加载指定接口{0}" : "远程接口{0}没有指定的方法{1}";
                var rpcEx = msg.MethodQuery.Error == MethodCacheQueryError.InterfaceNotFound ? RpcError.InterfaceNotFound : RpcError.MethodNotFound;
                string msg2 = string.Format(einfo, msg.Type, msg.MethodName);
                ServerMsg serverMsg = ServerMsg.CreateCommandInvoked(msg.InvokeId, rpcEx, msg2);
                this.Server.tracer?.RaiseTrace("MethodQuery Error " + msg2);
                if (OnError != null)
                {
                    string msg3 = msg.MethodQuery.Error == MethodCacheQueryError.InterfaceNotFound ? "Channel({0})调用,找不到指定接口{1}" : "Channel({0})调用, 在接口{1}找不到指定的方法{2}";
                    OnError(new ChannelErrorEventArgs { Channel = this, Level = ChannelErrorLevel.Warn, ErrorMessage = string.Format(msg3, this.Token, msg.Type, msg.MethodName)});
                }
                SendAsync(serverMsg, null);
                return;
            }

            var mc = msg.MethodQuery.Method;
            var tid = Thread.CurrentThread.ManagedThreadId;
            channelThreads[tid] = this;

            //执行本地化方法
            executor.InvokeAsync(msg, mc.IsAsync)
                .ContinueWith(async t => {
                    ServerMsg serverMsg;
                    channelThreadCollection.Remove(new KeyValuePair<int,RpcChannel>(tid, this));
                    if (!t.IsFaulted)
                    {
                        this.Server.tracer?.RaiseTrace("Method Invoked " + msg.Type + "." + msg.MethodName);
                        serverMsg = ServerMsg.CreateCommandInvoked(msg.InvokeId, t.Result, mc.CompressResponse, mc.ResponseSize);
                    }
                    else
                    {
                        string em = t.Exception.ExtractMessage(this.Server.ReplyDetailInvokeErrorMessage);
                        this.Server.tracer?.RaiseTrace("Method Invoke error: " + (em ?? "未知错误"));
                        serverMsg = ServerMsg.CreateCommandInvoked(msg.InvokeId, RpcError.ExecuteError, em ?? "未知错误");
                        if (this.OnInvokeError != null)
                        {
                            var args = new ChannelInvokeErrorEventArgs()
                            {
                                Channel = this,
                                Exception = t.Exception,
                                TypeName = msg.Type,
                                MethodName = msg.MethodName
                            };
                            this.OnInvokeError(args);
                        }
                    }
                    ((IInvokeResultMessage)serverMsg).MethodQuery = msg.MethodQuery;
                    await this.SendAsync(serverMsg, mc.ReturnType);
                });
        }
        #endregion

        /// <summary>
        /// Sends an RPC message asynchronously. This is a non-blocking call.
        /// </summary>
        /// <param name="msg">Message.</param>
        internal Task<bool> SendAsync(ServerMsg msg, object tag)
        {
            return this.DoSendAsync(msg, tag)
                .ContinueWith(t=> {
                    if(t.IsFaulted)
                    {
                        this.Server.tracer?.RaiseTrace("SendAsync Error: " + t.Exception.ExtractMessage(true));
                        this.HandleError(SocketError.Success, t.Exception);
                        return false;
                    }
                    else
                    {
                        return t.Result;
                    }
                });
        }

        internal bool Send(ServerMsg msg, object tag)
        {
            try
            {
                return this.DoSend(msg, tag);
            }
            catch(Exception ex)
            {
                this.Server.tracer?.RaiseTrace("Send Error: " + ex.ExtractMessage(true));
                this.HandleError(SocketError.Success, ex);
                return false;
            }
        }

        public Task<InvokeJsonResponse> InvokeRawJsonAsync(string type, string methodName, string json)
        {
            return ProxyBuilder.InvokeWithRawJsonAsync(this, type, methodName, json);
        }

        public InvokeJsonResponse InvokeRawJson(string type, string methodName, string json)
        {
            return ProxyBuilder.InvokeWithRawJson(this, type, methodName, json);
        }

        private async Task<bool> DoSendAsync(ServerMsg msg, object tag)
        {
            if (this.socket == null || !this.socket.Connected)
            {
                return false;
            }

            await Tasks.Run(() =>
            {
                this.threadLock.Wait();
            })
            .ConfigureAwait(false);

            this.currentWriteStream = this.defaultWriteStream;
            if (!this.currentWriteStream.CanWrite)
            {
                var streamBuffer = this.currentWriteStream.GetBuffer();
                this.currentWriteStream = new MemoryStream(streamBuffer,0,streamBuffer.Length, true, true);
            }

            if (msg.MessageSize > this.writeBufferSize)
            {
                this.currentWriteStream = this.memoryFactory.GetMemory(msg.MessageSize);
            }

            var len = this.encoder.Encode(ref this.currentWriteStream, this.currentWriteStream != this.defaultWriteStream, (int)msg.MsgType, msg, tag);
            this.Server.tracer?.RaiseTrace($"Async Prepare Send {msg.MsgType}: {len} bytes");
            if (len == -1)
            {
                if (msg.MsgType == MBServerMsgType.Invoke)
                {
                    var ic = ProxyBuilder.GetInvokeCacheAndRemove(((IInvokeMessage)msg).InvokeId);
                    if (ic != null)
                    {
                        ic.SetError(RpcConstants.MessageSizeOverLimitException);
                    }
                }
                //return failed
                this.TryReturnStream();
                this.ReleaseSendLock();
                return false;
            }

            var buffer = this.currentWriteStream.GetBuffer();

            if (buffer.Length < len)
            {
                this.Server.tracer?.RaiseTrace($"Exception: buffer.Length {buffer.Length} < len {len}");
            }


            this.writerArgs.SetBuffer(buffer, 0, len);

            if (!this.socket.SendAsync(this.writerArgs))
            {
                this.TryReturnStream();
                this.ReleaseSendLock();
            }

            this.Server.tracer?.RaiseTrace($"Async Sent: {len} bytes");
            return true;
        }

        private bool DoSend(ServerMsg msg, object tag)
        {
            if (this.socket == null || !this.socket.Connected)
            {
                return false;
            }

            this.threadLock.Wait();

            this.currentWriteStream = this.defaultWriteStream;
            if (msg.MessageSize > this.writeBufferSize)
            {
                this.currentWriteStream = this.memoryFactory.GetMemory(msg.MessageSize);
            }
            
            var len = this.encoder.Encode(ref this.currentWriteStream, this.currentWriteStream != this.defaultWriteStream, (int)msg.MsgType, msg, tag);
            this.Server.tracer?.RaiseTrace($"Prepare Send {msg.MsgType}: {len} bytes");
            if (len == -1)
            {
                if (msg.MsgType == MBServerMsgType.Invoke)
                {
                    var ic = ProxyBuilder.GetInvokeCacheAndRemove(((IInvokeMessage)msg).InvokeId);
                    if (ic != null)
                    {
                        ic.SetError(RpcConstants.MessageSizeOverLimitException);
                    }
                }
                //return failed
                this.TryReturnStream();
                this.ReleaseSendLock();
                return false;
            }

            var buffer = this.currentWriteStream.GetBuffer();

            if(buffer.Length < len)
            {
                this.Server.tracer?.RaiseTrace($"Exception: buffer.Length {buffer.Length} < len {len}");
            }

            this.writerArgs.SetBuffer(buffer, 0, len);

            if (!this.socket.SendAsync(this.writerArgs))
            {
                this.TryReturnStream();
                this.ReleaseSendLock();
            }

            this.Server.tracer?.RaiseTrace($"Sent: {len} bytes");

            return true;
        }

        private void TryReturnStream()
        {
            if (this.currentWriteStream != null && this.currentWriteStream != this.defaultWriteStream)
            {
                this.memoryFactory.Return(this.currentWriteStream);
            }
        }

        private void ReleaseSendLock()
        {
            try
            {
                if (this.threadLock.CurrentCount == 0)
                    this.threadLock.Release();
            }
            catch { }
        }

        private void StartReceive()
        {
            if (this.socket == null)
            {
                this.HandleError(SocketError.SocketError, null);
                return;
            }

#if !NETWORKS_20
            if (!this.socket.ReceiveAsync(this.readerArgs))
#endif
            {
                this.OnReceived();
            }
        }

        private void OnReceived()
        {
            try
            {
                this.Server.tracer?.RaiseTrace($"OnReceived : {this.readerArgs.BytesTransferred} bytes");
                if (this.readerArgs.BytesTransferred == 0 || this.readerArgs.SocketError != SocketError.Success)
                {
                    this.HandleError(this.readerArgs.SocketError, null);
                    return;
                }
                
                this.decoder.ProcessReceive(this.readBuffer, 0, this.readerArgs.BytesTransferred);

                this.StartReceive();
            }
            catch(SocketException ex)
            {
                this.Server.tracer?.RaiseTrace($"OnReceived Error: {ex}");
                this.HandleError(ex.SocketErrorCode, ex);
            }
            catch(Exception ex)
            {
                this.Server.tracer?.RaiseTrace($"OnReceived Error: {ex}");
                this.HandleError(SocketError.ProtocolNotSupported, ex);
            }
        }
        private void WriterArgs_Completed(object sender, SocketAsyncEventArgs e)
        {
            this.TryReturnStream();
            this.ReleaseSendLock();
        }

        private void ReaderArgs_Completed(object sender, SocketAsyncEventArgs e)
        {
            this.OnReceived();
        }

        /// <summary>
        /// Handles the error.
        /// </summary>
        /// <param name="error">Error.</param>
        internal void HandleError(SocketError error, Exception ex)
        {
            this.OnClose(error, ex);
        }

        private void OnClose(SocketError? socketError, Exception ex = null, bool raiseError = true, bool raiseDisconnect = true)
        {
            if (ex != null)
            {
                this.Server.tracer?.RaiseTrace($"OnClose: {ex}");
            }
            else
            {
                this.Server.tracer?.RaiseTrace("OnClose");
            }

            lock(this.locker)
            {
                if (!this.isConnected)
                {
                    //补充一下，已经关闭过一次了，无需再处理
                    return;
                }

                this.isConnected = false;
                try
                {
                    this.socket?.Shutdown(SocketShutdown.Both);
                    this.socket?.Dispose();
                }
                finally
                {
                    this.socket = null;
                }
            }

            if (raiseDisconnect)
                this.OnDisconnect?.Invoke(this);

            var list = proxy.OnChannelClosed();
            if(list != null)
            {
                foreach(var mId in list)
                {
                    ProxyBuilder.RemoveServerInvokeMessage(mId);
                }
            }
            proxy.Clear();

            if (raiseError && this.OnError != null)
            {
                this.OnError(new ChannelErrorEventArgs
                {
                    Channel = this,
                    SocketError = socketError,
                    Level = ChannelErrorLevel.Error,
                    ErrorMessage = ex != null ? ex.Message : null
                });
            }

            this.Dispose(false);
        }

        internal void DisposeAfterRemovedFromChannel()
        {
            Ixdenex.Abstracts.Tasks.Run(()=> {
                OnClose(null, null, false, false);
            });
        }

        public void Dispose()
        {
            OnClose(null, null, false, true);
        }

        public void Close()
        {
            OnClose(null, null, false, true);
        }
    }
}
