/*
 * Implements an RPC client over TCP that keeps reconnecting to one host and port until it is
 * stopped. Once a socket connects, it repeats a handshake until the server answers. It then sends
 * a ConnectRequest carrying the token and the local service descriptions. Incoming bytes are
 * decoded into server messages, and MsgReceived uses them to drive the handshake, connect, close
 * and invoke handling. Server invocations run on the local executor and their results are sent
 * back. Outgoing proxy calls reach TcpClientImpl through the IBaseChannel members, where sends are
 * serialized by a single-permit semaphore. Every close path ends in OnDisconnect, which discards
 * the connection, resets the handshake state, may raise Disconnected and schedules a reconnect
 * unless StopService was called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GalriDex.Models;
using GalriDex._Proxies;
using Ixdenex.Abstracts;

namespace GalriDex
{
    /// <summary>
    /// Socket TCP客户端
    /// </summary>
    public class RpcTcpClient : IBaseChannel, IDisposable
    {
        #region 内部类型

        /// <summary>
        /// Owns one connection: the TcpClient, a read buffer reused for every read, and a fixed
        /// write buffer. The parent creates a new instance for each connect cycle and compares
        /// instances, so once this one is disposed it is never reused.
        /// </summary>
        private class TcpClientImpl : IDisposable
        {
            /// <summary>
            /// The owning client, used for host, port, the stopped flag, the codec, the tracer and
            /// the memory pool, and to report received bytes and disconnects.
            /// </summary>
            private RpcTcpClient Parent;
            private TcpClient tcpClient=null;
            /// <summary>
            /// Becomes true only after the first read has been started, not when the TCP connect
            /// succeeds.
            /// </summary>
            private bool socketConnected=false;
            public bool SocketConnected => socketConnected;
            /// <summary>
            /// Every BeginRead fills this same array, so each chunk must be decoded before the next
            /// read is issued.
            /// </summary>
            private byte[] readBuffer;
            private byte[] writeBuffer;
            /// <summary>
            /// Wraps writeBuffer with publiclyVisible set to true, so GetBuffer can return the
            /// encoded bytes without a copy.
            /// </summary>
            private MemoryStream writeStream;
            /// <summary>
            /// The stream used by the send in progress. It is writeStream, a fresh wrapper over
            /// writeBuffer, or a pooled stream. It is shared instance state, so only the holder of
            /// sendlocker may touch it.
            /// </summary>
            private MemoryStream currentWriteStream;
            /// <summary>
            /// Milliseconds to wait before the first handshake packet.
            /// </summary>
            private const int FirstSendDelay = 2;
            #region 构造及链接方法
            /// <summary>
            /// Buffer byte counts come from MemoryFactory.GetSize applied to the configured
            /// ContentSize values.
            /// </summary>
            public TcpClientImpl(RpcTcpClient parent,ContentSize readBufferSize, ContentSize writeBufferSize)
            {
                this.Parent = parent;
                this.readBuffer = new byte[MemoryFactory.GetSize(readBufferSize)];
                this.writeBuffer = new byte[MemoryFactory.GetSize(writeBufferSize)];
                this.writeStream =new MemoryStream(writeBuffer, 0, writeBuffer.Length, true, true);
            }

            /// <summary>
            /// Has one permit, so only one Send or SendAsync at a time encodes into writeBuffer and
            /// writes to the socket.
            /// </summary>
            private SemaphoreSlim sendlocker = new SemaphoreSlim(1, 1);
            /// <summary>
            /// Closes the socket and nulls the fields. A later send sees tcpClient as null and
            /// reports a close. The null-conditional calls let a second Dispose pass without error.
            /// </summary>
            public void Dispose()
            {
                this.socketConnected = false;
                this.tcpClient?.Close();
                this.writeStream?.Dispose();
                this.sendlocker?.Dispose();
                this.writeStream = null;
                this.sendlocker = null;
                this.tcpClient = null;

            }
            /// <summary>
            /// 连接服务端
            /// </summary>
            public void Connect()
            {

                // This retries until StopService. Each attempt waits at most 5 seconds for the
                // connect, and any exception is traced and retried, so this call only returns once
                // a socket connects, starting the read fails, or the client is stopped.
                while (!Parent.stopped)
                {
                    // Each attempt starts from a new TcpClient. A permit still held by a send
                    // interrupted on the old socket is returned here, so the next send is not
                    // blocked.
                    if (tcpClient != null) { tcpClient.Close(); }
                    socketConnected = false;
                    tcpClient = new TcpClient();
                    if (sendlocker.CurrentCount != 1)
                        sendlocker.Release();
                    // Drops any partly decoded frame left over from the previous connection.
                    Parent.Decoder.Reset();
                    try
                    {
                        // Waits up to 5 seconds for the connect. On timeout the attempt is
                        // abandoned and the client is closed at the top of the next iteration.
                        var async=tcpClient.BeginConnect(Parent.RemoteHost, Parent.RemotePort, null, null);
                        if(!async.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(5)))
                        {
                            Parent.tracer?.RaiseTrace("连接失败，重试");
                            continue;
                        }
                        // Throws if the connect failed; the catch below traces it and retries.
                        tcpClient.EndConnect(async);
                        // Enables TCP keep-alive through IOControl with inValue and the KeepAlive
                        // socket option. Both branches apply the same two calls.
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                        {
                            tcpClient.Client.IOControl(IOControlCode.KeepAliveValues, inValue, null);
                            tcpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                        }
                        else
                        {
                            tcpClient.Client.IOControl(IOControlCode.KeepAliveValues, inValue, null);
                            tcpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                        }

                    }
                    catch (Exception ex)
                    {
                        Parent.tracer?.RaiseTrace($"Connect: {ex}");

                        continue;
                    }
                    break;
                }
                // If StopService came during the loop, no read is started and no handshake is
                // sent.
                if (Parent.stopped) { return; }
                try
                {
                    // Starts the receive chain; ReadCallback issues each following read.
                    tcpClient.GetStream().BeginRead(readBuffer, 0, readBuffer.Length, ReadCallback, null);
                    socketConnected = true;

                }
                catch (Exception ex)
                {
                    Parent.tracer?.RaiseTrace($"Connect start read: {ex}");

                    // Reports the failure through OnClose, which lets the parent schedule another
                    // connect.
                    OnClose(CloseError.ClientClose);
                    return;
                }
                
                //连接成功，发送握手包,延迟2ms好像能避免握手包发送失败的问题
                AfterSocketConnected();
            }

            /// <summary>
            /// The input bytes passed to IOControl for KeepAliveValues in Connect.
            /// </summary>
            static byte[] inValue = new byte[] {1,0,0,0, 32, 78, 0, 0, 208, 7, 0,0};
            /// <summary>
            /// Sends the handshake up to 15 times, 200 ms apart, until MsgReceived sets
            /// gotHandshakeResonse. With no answer it closes after about 2 ms + 15 × (send + 200
            /// ms), roughly 3 s. Connect starts it without awaiting, so it runs on after Connect
            /// returns.
            /// </summary>
            private async Task AfterSocketConnected()
            {
                await Tasks.Delay(FirstSendDelay);

                for (var i = 0; i < 15; i++)
                {
                    Parent.tracer?.RaiseTrace($"SendAsync(ClientMsg.CreateHandshakeRequest(), null)");
                    await SendAsync(ClientMsg.CreateHandshakeRequest(), null);
                    await Tasks.Delay(200);
                    // The flag is checked after each wait, so a response that arrives during the
                    // 200 ms stops further handshake sends.
                    if(Parent.gotHandshakeResonse) { break; }
                    // After the 15th unanswered handshake, closing lets the parent drop this
                    // connection and reconnect.
                    if(i== 14)
                    {
                        Parent.tracer?.RaiseTrace($"15次握手包后，仍未得到响应，关闭连接");
                        OnClose(CloseError.ClientClose);
                    }
                }

            }
            #endregion

            #region 读取数据
            /// <summary>
            /// 读取远程调用报文
            /// </summary>
            /// <param name="result"></param>
            private void ReadCallback(IAsyncResult result)
            {
                // Runs on an I/O thread for each completed read. The guard catches a callback
                // arriving after Dispose; OnDisconnect then returns early if the parent already
                // holds a different impl.
                try
                {
                    if (tcpClient == null || tcpClient.Client == null || !tcpClient.Connected)
                    {
                        Parent.tracer?.RaiseTrace($"OnClose tcpClient == null || tcpClient.Client == null || !tcpClient.Connected");
                        OnClose(CloseError.Network);
                        return;
                    }

                    NetworkStream ns = tcpClient.GetStream();
                    int bytesRead = ns.EndRead(result);
                    // A read of zero bytes means the remote side closed the connection.
                    if (bytesRead == 0)
                    {
                        Parent.tracer?.RaiseTrace($"OnClose bytesRead == 0");
                        OnClose(CloseError.Network);
                        return;
                    }
                    // Decoding happens before the next BeginRead because readBuffer is overwritten
                    // by that read. If this impl is no longer current, ProcessReceive disposes it
                    // and discards the bytes.
                    Parent.ProcessReceive(this, readBuffer, 0, bytesRead);
                    Parent.tracer?.RaiseTrace($"bytesRead: {bytesRead}");
                    ns.BeginRead(readBuffer, 0, readBuffer.Length, ReadCallback, null);
                    Parent.tracer?.RaiseTrace($" ns.BeginRead");

                }
                catch (Exception ex)
                {
                    Parent.tracer?.RaiseTrace($"OnClose Exception:{ex}");
                    // Any exception, from EndRead, the decoder or BeginRead, is reported as a
                    // DecodeError with the exception attached.
                    OnClose(CloseError.DecodeError, ex);
                }
            }
            #endregion

            #region 发送数据
            /// <summary>
            /// Picks the target stream, encodes msg, writes the first len bytes of its buffer to
            /// the socket, and then returns a pooled stream and the send permit. On an encoder size
            /// rejection it returns false. It also returns false if there is no socket.
            /// </summary>
            public async Task<bool> SendAsync(ClientMsg msg,object tag)
            {
                if (tcpClient == null) { Parent.tracer?.RaiseTrace("OnClose tcpClient == null"); OnClose(CloseError.Unknown); return false; }

                // Waits for the permit on a pool thread, so the caller's thread is not blocked
                // while another send runs.
                await Task.Factory.StartNew(()=>sendlocker.Wait());

                currentWriteStream = writeStream;
                // If writeStream can no longer be written, this send uses a new stream over the
                // same writeBuffer instead.
                if (!currentWriteStream.CanWrite)
                {
                    var buffer = currentWriteStream.GetBuffer();
                    currentWriteStream = new MemoryStream(buffer, 0, buffer.Length,true,true);
                }

                // A message whose declared size is larger than the configured write size is
                // encoded into a pooled stream, which TryReturnStream gives back in finally.
                if (msg.MessageSize>Parent.writeBufferSize)
                {
                    currentWriteStream = Parent.memFactory.GetMemory(msg.MessageSize);
                }
                try
                {
                    var ns = tcpClient.GetStream();

                    // The encoder receives the stream by ref and may replace it. The flag tells it
                    // whether the stream is not the fixed writeStream. It returns the encoded
                    // length, or -1 when it rejects the message.
                    var len = Parent.Encoder.Encode(ref currentWriteStream, currentWriteStream != writeStream, (int)msg.MsgType, msg, tag);
                    Parent.tracer?.RaiseTrace($"Async Prepare Send {msg.MsgType}: {len} bytes");
                    if (len==-1)
                    {
                        // When an Invoke is rejected, its pending call is removed from the proxy
                        // and failed with MessageSizeOverLimitException, so the waiting caller
                        // gets an error instead of no reply. The finally block still releases the
                        // permit.
                        if (msg.MsgType == MBClientMsgType.Invoke)
                        {
                            var invokeMsg = (IInvokeMessage)msg;
                            var callInfo = Parent.proxy.TryRemoveInvokeCache(invokeMsg.InvokeId);
                            if (callInfo != null)
                            {
                                callInfo.SetError(RpcConstants.MessageSizeOverLimitException);
                            }
                        }
                        return false;
                    }
                    // GetBuffer returns the whole backing array; only its first len bytes are
                    // written.
                    var buffer=currentWriteStream.GetBuffer();
                    if (buffer.Length<len)
                    {
                        Parent.tracer?.RaiseTrace($"Exception: buffer.Length {buffer.Length} < len {len}");
                    }
                    // The blocking Write runs on a pool thread while the permit is held.
                    await Tasks.Run(() => ns.Write(buffer, 0, len));
                    Parent.tracer?.RaiseTrace($"Async Sent: {len} bytes");

                }
                catch(Exception ex)
                {
                    Parent.tracer?.RaiseTrace($"SendAsync Error, trigger OnClose: {ex}");
                    // A write failure closes this connection through OnClose, and the parent may
                    // then reconnect.
                    OnClose(CloseError.Network, ex);
                }
                finally
                {
                    // Runs on every path, including the -1 return, so the permit and any pooled
                    // stream are never kept.
                    TryReturnStream();
                    ReleaseSendLock();
                }
                return true;
            }

            /// <summary>
            /// Does the same steps as SendAsync, but blocks the calling thread on the permit and on
            /// the socket write.
            /// </summary>
            public bool Send(ClientMsg msg,object tag)
            {
                if (tcpClient == null) { OnClose(CloseError.Unknown); return false; }

                sendlocker.Wait();

                currentWriteStream = writeStream;
                if (!currentWriteStream.CanWrite)
                {
                    var buffer = currentWriteStream.GetBuffer();
                    currentWriteStream = new MemoryStream(buffer, 0, buffer.Length, true, true);
                }

                if (msg.MessageSize > Parent.writeBufferSize)
                {
                    currentWriteStream = Parent.memFactory.GetMemory(msg.MessageSize);
                }
                try
                {
                    var ns = tcpClient.GetStream();

                    var len = Parent.Encoder.Encode(ref currentWriteStream, currentWriteStream != writeStream, (int)msg.MsgType, msg, tag);
                    Parent.tracer?.RaiseTrace($"Prepare Send {msg.MsgType}: {len} bytes");
                    if (len == -1)
                    {
                        if (msg.MsgType == MBClientMsgType.Invoke)
                        {
                            var invokeMsg = (IInvokeMessage)msg;
                            var callInfo = Parent.proxy.TryRemoveInvokeCache(invokeMsg.InvokeId);
                            if (callInfo != null)
                            {
                                callInfo.SetError(RpcConstants.MessageSizeOverLimitException);
                            }
                        }
                        return false;
                    }
                    var buffer = currentWriteStream.GetBuffer();
                    if (buffer.Length < len)
                    {
                        Parent.tracer?.RaiseTrace($"Exception: buffer.Length {buffer.Length} < len {len}");
                    }
                    ns.Write(buffer, 0, len);
                    Parent.tracer?.RaiseTrace($"Sent: {len} bytes");

                }
                catch (Exception ex)
                {
                    Parent.tracer?.RaiseTrace($"Send Error, trigger OnClose {ex}");
                    OnClose(CloseError.Network, ex);
                }
                finally
                {
                    TryReturnStream();
                    ReleaseSendLock();
                }
                return true;
            }
            /// <summary>
            /// Only streams other than the fixed writeStream go back to memFactory.
            /// </summary>
            private void TryReturnStream()
            {
                if (currentWriteStream != null && currentWriteStream != writeStream)
                {
                    Parent.memFactory.Return(currentWriteStream);
                }
            }
            /// <summary>
            /// Releases only when the permit is actually taken, because Connect may already have
            /// returned it. Also skips the release after Dispose has nulled the semaphore.
            /// </summary>
            private void ReleaseSendLock()
            {
                if (this.sendlocker != null && this.sendlocker.CurrentCount == 0)
                    this.sendlocker.Release();
            }
            #endregion

            /// <summary>
            /// Disposes first, then lets the parent decide about events and reconnecting.
            /// </summary>
            private void OnClose(CloseError error, Exception ex = null)
            {
                Dispose();
                
                Parent.OnDisconnect(this, error, ex);
            }
        }

        #endregion
        
        #region 私有

        /// <summary>
        /// 写入流缓冲区大小
        /// </summary>
        private ContentSize writeBufferSize;
        /// <summary>
        /// 读取流缓冲区大小
        /// </summary>
        private ContentSize readBufferSize;

        /// <summary>
        /// 远程服务器地址
        /// </summary>
        private string RemoteHost;
        /// <summary>
        /// 远程服务器端口
        /// </summary>
        private int RemotePort;
        /// <summary>
        /// 客户端唯一Token Id
        /// </summary>
        private string TokenId;

        /// <summary>
        /// 已建立客户端都服务器连接
        /// </summary>
        private bool isConnected = false;

        /// <summary>
        /// 获得服务器的握手响应
        /// </summary>
        private bool gotHandshakeResonse = false;


        /// <summary>
        /// 报文编码器
        /// </summary>
        private MBClientMsgEncoder Encoder = new MBClientMsgEncoder();
        /// <summary>
        /// 报文解码器
        /// </summary>
        private MBClientMsgDecoder Decoder;

        /// <summary>
        /// executor runs services attached with AttachService when the server invokes them. proxy
        /// tracks outstanding calls this client has made to the server.
        /// </summary>
        private LocalServiceExecutor executor = new LocalServiceExecutor();
        private RemoteProxyExecutor proxy = new RemoteProxyExecutor();
        /// <summary>
        /// 获取服务器已注册的类型对应的返回类型
        /// </summary>
        private Dictionary<string, Type> instanceReturnTypes;

        /// <summary>
        /// The current connection. It is replaced under connectLocker and cleared under
        /// disConnectLocker. Callbacks compare their own impl with it to spot stale connections.
        /// </summary>
        private TcpClientImpl tcpImpl;

        private RpcTcpClientTracer tracer;

        /// <summary>
        /// Supplies the larger pooled streams used for oversized outgoing messages.
        /// </summary>
        private MemoryFactory memFactory = MemoryFactory.MinimumFactory;

        /// <summary>
        /// authObj guards the handshake flag, connectLocker serializes connection creation, and
        /// disConnectLocker serializes teardown.
        /// </summary>
        private object authObj = new object();
        private object connectLocker = new object();
        private object disConnectLocker = new object();
        #endregion

        /// <summary>
        /// 记录服务器返回的类型和member的返回类型信息
        /// </summary>
        /// <param name="types"></param>
        ///
        private void SetRemoteTypes(_RealInstance[] types)
        {

            // A null array keeps the previous map. Otherwise the map is rebuilt from scratch with
            // keys of the form "TypeName,Method". Each value is split at ';' into an assembly name
            // and a type name; for example "Lib;Lib.Foo" loads assembly Lib and looks up Lib.Foo.
            // An unknown type throws, which ends processing of that ConnectResponse.
            if (types == null) { return; }
            instanceReturnTypes = new Dictionary<string, Type>();
            foreach (var typeInfo in types)
            {
                if (typeInfo.Methods != null)
                {
                    foreach (var reType in typeInfo.Methods)
                    {
                        var key = typeInfo.Name + "," + reType.Key;
                        var st = reType.Value.Split(';');
                        var retype = Assembly.Load(st[0]).GetType(st[1]);
                        if (retype == null)
                        {
                            throw new Exception($"无法加载类型{reType.Value}");
                        }
                        instanceReturnTypes[key] = retype;
                    }
                }
            }
        }

        #region 事件
        /// <summary>
        /// 已连接服务器
        /// </summary>
        public event EventHandler Connected;
        /// <summary>
        /// 已断开服务器连接
        /// </summary>
        public event EventHandler<DisconnectEventArgs> Disconnected;

        /// <summary>
        /// 收到服务器的远程调用
        /// </summary>
        public event EventHandler<InvokeMsgEventArgs> InvokedMessage;

        /// <summary>
        /// 客户端错误
        /// </summary>
        public event EventHandler<RpcClientErrorEventArgs> Error;
        /// <summary>
        /// 客户端错误
        /// </summary>
        public event EventHandler<RpcClientInvokeErrorEventArgs> InvokeError;
        /// <summary>
        /// Exceptions thrown by Error handlers are swallowed, so user code cannot break the send or
        /// receive path.
        /// </summary>
        private void RaiseErrorEvent(RpcClientErrorEventArgs args)
        {
            try { Error?.Invoke(this, args); } catch { }
        }

        /// <summary>
        /// Called by the encoder. For OverMaxSize, an Invoke only produces a warning. An oversized
        /// CommandInvoked result is rewritten into a small uncompressed error reply and sent again,
        /// so the server still gets an answer. Any other error is reported as a
        /// declared-versus-actual size warning. In every case a Warn Error event is raised; for
        /// other message types its text is empty.
        /// </summary>
        private void OnEncodeError(EncodeErrorEventArgs<ClientMsg> args)
        {
            if (args.Error == EncodeErrorType.OverMaxSize)
            {
                var warnMsg = string.Empty;
                if (args.Message.MsgType == MBClientMsgType.Invoke)
                {
                    var invokeMsg = (IInvokeMessage)args.Message;
                    
                    warnMsg = $"数据包大小超出最大限制.[接口{invokeMsg.Type},方法{invokeMsg.MethodName},方向Request]";
                    
                }
                else if (args.Message.MsgType == MBClientMsgType.CommandInvoked)
                {
                    var commandInvokedMsg = (ClientInvokeResultMsg)args.Message;
                    var queryRes = commandInvokedMsg.QueryResult;
                    warnMsg = $"数据包大小超出最大限制.[接口{queryRes.Interface.Name},方法{queryRes.Method.Name},方向Request]";
                    commandInvokedMsg.Error = RpcError.MessageSizeOverLimit;
                    commandInvokedMsg.ErrorMsg = $"服务端调用完成，但是响应的{warnMsg}";
                    commandInvokedMsg.CompresResponse = false;
                    commandInvokedMsg.Size = ContentSize.SizeBasic4K;
                    // The rewritten reply is sent without awaiting.
                    tcpImpl.SendAsync(commandInvokedMsg,null);
                }
                
                RaiseErrorEvent(new RpcClientErrorEventArgs(ChannelErrorLevel.Warn, warnMsg));
            }
            else
            {
                var warnMsg = string.Empty;
                
                if (args.Message.MsgType==MBClientMsgType.Invoke)
                {
                    var invokeMsg = (IInvokeMessage)args.Message;
                    warnMsg = $"[接口{invokeMsg.Type},方法{invokeMsg.MethodName}]RequestSize设定为{args.MarkSize},实际为{args.RealSize}";
                }
                else if (args.Message.MsgType == MBClientMsgType.CommandInvoked)
                {
                    var commandInvokedMsg = (ClientInvokeResultMsg)args.Message;
                    var queryRes = commandInvokedMsg.QueryResult;
                    warnMsg = $"[接口{queryRes.Interface.Name},方法{queryRes.Method.Name}]ResponseSize设定为{args.MarkSize},实际为{args.RealSize}";
                }
                RaiseErrorEvent(new RpcClientErrorEventArgs(ChannelErrorLevel.Warn, warnMsg));
            }
        }
        #endregion

        /// <summary>
        /// 传输栈消息事件的响应过程
        /// </summary>
        /// <param name="message"></param>
        private void MsgReceived(ServerMsg message)
        {
            // Handles decoded server messages. The Close or refused-connect branch must be tested
            // before the plain ConnectResponse branch; otherwise a response with Value 0 would be
            // treated as success.
            if (message.MsgType== MBServerMsgType.HandshakeResponse)
            {
                //握手比连接日，等待连接清求
                lock(authObj) {
                    // Handshake retries can bring several responses. The lock and flag make only
                    // the first one per connection send a ConnectRequest. OnDisconnect clears the
                    // flag.
                    if (gotHandshakeResonse) { return; }
                    gotHandshakeResonse = true;

                    tracer?.RaiseTrace("Got Message HandshakeResponse");
                    // Describes the locally attached services; this is sent with the token.
                    var types = executor.GetRealInstances(false,true);
                    tcpImpl?.SendAsync(ClientMsg.CreateConnectRequest(TokenId, types),null);
                    tracer?.RaiseTrace("Send Message ConnectRequest");
                }
 

            }
            else if(message.MsgType==MBServerMsgType.Close || (message.MsgType == MBServerMsgType.ConnectResponse && message.Value==0) )
            {
                tracer?.RaiseTrace("Got Message Close||ConnectResponse");
                // A server close or a refused connect disconnects with ServerClose and no
                // reconnect, so the client stays down until StartService is called again.
                OnDisconnect(tcpImpl,CloseError.ServerClose,reConnect:false);
            }
            else if(message.MsgType == MBServerMsgType.ConnectResponse)
            {
                tracer?.RaiseTrace("Got Message ConnectResponse");
                // Only here does IsConnected become true. Remote return types are recorded before
                // Connected is raised, so handlers can already make calls.
                isConnected = true;
                var responseMsg = (ServerConnectRespMsg)message;
                if (responseMsg.Types != null)
                {
                    SetRemoteTypes(responseMsg.Types);
                }
                try { Connected?.Invoke(this, EventArgs.Empty); } catch { }

            }
            else if(message.MsgType == MBServerMsgType.Invoke)
            {
                // The decoder has already resolved the target method into MethodQuery.
                var invokeMsg=(ServerInvokeMessage)message;
                tracer?.RaiseTrace($"Got Message Invoke: {invokeMsg.Type}.{invokeMsg.MethodName}");
                InvokeMethod(invokeMsg);
            }
        }
        /// <summary>
        /// 执行远程调用,
        /// </summary>
        /// <param name="msg"></param>
        private void InvokeMethod(IInvokeMessage msg)
        {

            // A failed lookup is answered with an error reply carrying the same InvokeId, so the
            // server's pending call completes.
            if (msg.MethodQuery.Error != MethodCacheQueryError.Success)
            {
                ClientMsg replyMsg = null;
                if (msg.MethodQuery.Error== MethodCacheQueryError.MethodOnlyAllowJsonInvoke)
                {
                    var errorMsg = $"类型{msg.MethodQuery.Interface.InstanceType.Name}方法{msg.MethodQuery.Method.Name}, 返回值ReturnType特征类型，其类型{msg.MethodQuery.Method.ReturnType}不是继承自接口定义的返回类型{msg.MethodQuery.Method.SourceReturnType}";
                    replyMsg = ClientMsg.CreateCommandInvoked(msg.InvokeId, RpcError.OnlyAllowJsonInvoke, errorMsg);
                    RaiseErrorEvent(new RpcClientErrorEventArgs(ChannelErrorLevel.Warn, errorMsg));
                    tracer?.RaiseTrace(errorMsg);
                }
                else
                {
                    // Any lookup error other than InterfaceNotFound or MethodOnlyAllowJsonInvoke
                    // is answered as MethodNotFound. For example, InterfaceNotFound fills only {0}
                    // with msg.Type.
                    var msgTemp = msg.MethodQuery.Error== MethodCacheQueryError.InterfaceNotFound ? "远程对象没有加载指定接口{0}": "远程接口{0}没有指定的方法{1}";
                    var replyError = msg.MethodQuery.Error == MethodCacheQueryError.InterfaceNotFound ? RpcError.InterfaceNotFound : RpcError.MethodNotFound;

                    var errorMsg = $"{string.Format(msgTemp, msg.Type, msg.MethodName)}";
                    replyMsg = ClientMsg.CreateCommandInvoked(msg.InvokeId, replyError, errorMsg);
                    tracer?.RaiseTrace(errorMsg);

                    // The second, shorter message is only built when an Error handler is attached.
                    if (Error != null)
                    {
                        var msgTemp2 = msg.MethodQuery.Error == MethodCacheQueryError.InterfaceNotFound ? "找不到指定接口{0}" : "在接口{0}找不到指定的方法{1}";
                        RaiseErrorEvent(new RpcClientErrorEventArgs(ChannelErrorLevel.Warn, $"{string.Format(msgTemp2, msg.Type, msg.MethodName)}"));
                    }
                }
                // The reply is sent without awaiting; the method returns without invoking
                // anything.
                tcpImpl?.SendAsync(replyMsg,null);
                
                return;
            }
            // The cached method supplies the async flag, the compression and size settings, and
            // the return type used when sending the result.
            LocalMethodCache mc = msg.MethodQuery.Method;
            // The result, or the service exception as ExecuteError, is sent back first.
            // InvokedMessage is raised only after that send.
            executor.InvokeAsync(msg, mc.IsAsync).ContinueWith(async t =>
            {
                // Runs after the local service completes, on a pool thread.
                ClientMsg resultMsg;
                if (!t.IsFaulted)
                {
                    tracer?.RaiseTrace("Invoke Succed");
                    // The method cache's compression and response-size settings are carried into
                    // the reply.
                    resultMsg = ClientMsg.CreateCommandInvoked(msg.InvokeId, msg.IsJson, t.Result, mc.CompressResponse, mc.ResponseSize);
                }
                else
                {
                    // ReplyDetailInvokeErrorMessage decides how much of the exception is sent. A
                    // null result becomes "未知错误".
                    var error = t.Exception.ExtractMessage(ReplyDetailInvokeErrorMessage);
                    tracer?.RaiseTrace("Invoke Error: " + error);

                    resultMsg = ClientMsg.CreateCommandInvoked(msg.InvokeId,  RpcError.ExecuteError, error ?? "未知错误");
                    if (InvokeError != null)
                    {
                        var args = new RpcClientInvokeErrorEventArgs() { TypeName = msg.Type, MethodName = msg.MethodName, Exception = t.Exception };
                        try { InvokeError?.Invoke(this, args); } catch { }
                    }
                }

                ((IInvokeResultMessage)resultMsg).MethodQuery = msg.MethodQuery;
                // Reads tcpImpl once, so a disconnect that clears the field between the check and
                // the call cannot matter. If there is no connection, the result is dropped.
                var impl = tcpImpl;
                if (impl != null)
                {
                    // The method's return type is passed as the tag for the encoder.
                    await impl.SendAsync(resultMsg, mc.ReturnType);
                }

                // Raised even when the result could not be sent. Handler exceptions are swallowed.
                try { InvokedMessage?.Invoke(this, new InvokeMsgEventArgs(msg)); } catch { }
            });

        }

        #region IBaseChannel 实现

        /// <summary>
        /// These members are what the proxies use to send calls and to match replies with pending
        /// calls.
        /// </summary>
        void IBaseChannel.SetInvokeCache(InvokeCache ic) => proxy.SetInvokeCache(ic);

        bool IBaseChannel.IsServerChannel => false;
        
        bool IBaseChannel.EnableInvoke => true;

        void IBaseChannel.RemoveInvokeCache(int msgId) => proxy.RemoveInvokeCache(msgId);

        /// <summary>
        /// Returns false when there is no connection. Otherwise it casts to ClientMsg and forwards.
        /// </summary>
        async Task<bool> IBaseChannel.SendAsync(Msg msg, object tag)
        {
            return tcpImpl != null && await tcpImpl.SendAsync((ClientMsg)msg,tag);
        }
        bool IBaseChannel.Send(Msg msg, object tag)
        {
            return tcpImpl != null && tcpImpl.Send((ClientMsg)msg,tag);
        }
        /// <summary>
        /// Uses the same "TypeName,Method" key as SetRemoteTypes. Returns null before a
        /// ConnectResponse with types has arrived, or for an unknown pair.
        /// </summary>
        Type IBaseChannel.GetReturnType(string typeName, string methodName)
        {
            if (instanceReturnTypes == null) { return null; }
            var key = typeName + "," + methodName;
            if (instanceReturnTypes.TryGetValue(key, out Type t))
            {
                return t;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// 构造一个客户端实例
        /// </summary>
        /// <param name="clientToken">客户端认证的Token,</param>
        /// <param name="hostName">远程服务器地址</param>
        /// <param name="port">远程服务器端口</param>
        /// <param name="readBufferSize">读缓冲区大小</param>
        /// <param name="writeBufferSize">写缓冲区大小</param>
        /// 
        public RpcTcpClient(string clientToken, string hostName, int port,ContentSize readBufferSize = ContentSize.Size200K, ContentSize writeBufferSize = ContentSize.Size200K)
        {
            // Only the token is checked; host and port are used as given.
            this.TokenId = clientToken ?? throw new ArgumentNullException("clientToken");
            this.RemotePort = port;
            this.RemoteHost = hostName;
            // The decoder resolves invocations against executor and proxy and hands each server
            // message to MsgReceived.
            this.Decoder = new MBClientMsgDecoder(this.executor, this.proxy, this.MsgReceived);
            // Routes encoder size problems to OnEncodeError.
            this.Encoder.EncodeError = OnEncodeError;
            //读写缓冲区大小设定
            this.writeBufferSize = writeBufferSize;
            this.readBufferSize = readBufferSize;
        }
        /// <summary>
        /// 监控客户端的Socket通信及服务端调用信息
        /// </summary>
        /// <param name="tracer"></param>
        public void SetTracer(RpcTcpClientTracer tracer)
        {
            // Set it before StartService to see connection tracing.
            this.tracer=tracer;
        }

        /// <summary>
        /// 本地服务执行器
        /// </summary>
        public ILocalService localService =>executor;
        /// <summary>
        /// 已与服务器握手
        /// </summary>
        public bool IsConnected { get => this.isConnected; }
        /// <summary>
        /// 已建立客户端都服务器连接
        /// </summary>
        public bool SocketConnected { get=> tcpImpl != null && tcpImpl.SocketConnected; }

        /// <summary>
        /// 支持以call，callAsync返回值调用远程方法
        /// </summary>
        public bool SupportSynchronizeInvoke { get; set; } = false;
        /// <summary>
        /// 远程方法调用中抛出异常时，发送详细的错误信息到客户端
        /// </summary>
        public bool ReplyDetailInvokeErrorMessage { get; set; } = false;

        /// <summary>
        /// 在调用远程服务方法前，需要先注册远程方法
        /// </summary>
        /// <typeparam name="service"></typeparam>
        public void RegisterRemote<ServiceType>() where ServiceType : class
        {
            // Only interfaces are accepted. SupportSynchronizeInvoke is read at this call, so set
            // it beforehand.
            Type st = typeof(ServiceType);
            if (!st.IsInterface) { throw new ArgumentOutOfRangeException("ServiceType", "注册的类型必须是接口"); }
            ProxyBuilder.CreateProxyType<ServiceType>(SupportSynchronizeInvoke);
        }
        /// <summary>
        /// 内部调用
        /// </summary>
        /// <typeparam name="service"></typeparam>
        public void AttachService<ServiceType>(ServiceType instance) where ServiceType:class
        {
            // The service becomes available to server invokes. Register before StartService so it
            // is included in the ConnectRequest.
            Type st = typeof(ServiceType);
            if (!st.IsInterface) { throw new ArgumentOutOfRangeException("ServiceType", "注册的类型必须是接口"); }
            executor.AttachService(st, instance, this.SupportSynchronizeInvoke);
        }

        /// <summary>
        /// 执行调用远程服务接口
        /// </summary>
        /// <typeparam name="service"></typeparam>
        /// <returns></returns>
        public ServiceType GetRemoteProxy<ServiceType>() where ServiceType : class
        {
            // Registers the interface on every call, then asks proxy for an instance bound to this
            // channel.
            RegisterRemote<ServiceType>();
            return proxy.GetRemoteProxy<ServiceType>(this);
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        public Task StartServiceAsync() => Tasks.Run(StartService);
        /// <summary>
        /// 启动服务
        /// </summary>
        public void StartService()
        {
            // Clears stopped and connects on the calling thread. This blocks until a socket
            // connects or StopService is called; StartServiceAsync runs it on a pool thread
            // instead.
            stopped = false;
            Connect();
        }

        /// <summary>
        /// Set by StopService: a reconnect scheduled before it, or a connect loop running when it
        /// came, ends instead of connecting again.
        /// </summary>
        private volatile bool stopped;

        /// <summary>
        /// Holds connectLocker through the whole retry loop. An existing impl makes it return at
        /// once, so a reconnect that races with another produces no second connection.
        /// </summary>
        private void Connect()
        {
            lock (this.connectLocker)
            {
                tracer?.RaiseTrace("Socket Connect");
                if (tcpImpl != null) { return; }
                isConnected = false;
                tcpImpl = new TcpClientImpl(this, readBufferSize, writeBufferSize);
                tcpImpl.Connect();
            }
        }
        /// <summary>
        /// 接收字节流处理过程
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="length"></param>
        private void ProcessReceive(TcpClientImpl impl, byte[] buffer, int offset, int length)
        {
            // Bytes from a connection that is no longer current are discarded, and that impl is
            // disposed.
            if(tcpImpl != impl) {
                impl.Dispose(); 
                return;
            }
            this.Decoder.ProcessReceive(buffer, offset, length);
        }

        

        /// <summary>
        /// 停止服务
        /// </summary>
        public void StopService()
        {
            // Sets stopped before disconnecting, so any scheduled reconnect and the connect loop
            // both end. If there is no connection, OnDisconnect returns immediately.
            stopped = true;
            OnDisconnect(tcpImpl, CloseError.ClientClose,null,false);
        }
        /// <summary>
        /// 断开事件响应过程
        /// </summary>
        private void OnDisconnect(TcpClientImpl impl, CloseError error, Exception exception = null,bool reConnect=true)
        {
            // Disposes the impl and, only if it is still current, clears it and resets the
            // connection state. It then may raise Disconnected outside the lock and may schedule a
            // reconnect.
            if (impl == null) { return; }
            
            //判断是否已完成连接
            var needRaiseDisConnected=false;
            lock (this.disConnectLocker)
            {


                // Dispose runs even for a stale impl, so its socket is closed in every case.
                impl.Dispose();//可能是发送消息的数据有问题,先已断开处理

                // Only the current impl resets state. A late report from an older connection stops
                // here, with no event and no reconnect.
                if(tcpImpl != impl) { return; }
                tcpImpl = null;

                // Disconnected is raised only if the connection was completed or the server closed
                // it. Failed attempts in the retry loop stay silent.
                needRaiseDisConnected = isConnected || error== CloseError.ServerClose;
                isConnected = false;
                gotHandshakeResonse = false;
                // Notifies proxy that the channel is closed, while still under the lock.
                proxy.OnChannelClosed();
            }

            if (needRaiseDisConnected)
            {
                // Raised outside the lock. Handler exceptions are swallowed.
                try { Disconnected?.Invoke(this, new DisconnectEventArgs() { CloseReason = error, Exception = exception }); } catch { }

            }
            //100毫秒后重新启动连接
            if (reConnect) {
                // Reconnects after 100 ms on a pool thread, unless StopService came meanwhile;
                // Connect returns at once if another impl has already been created meanwhile.
                Tasks.Delay(TimeSpan.FromMilliseconds(100)).ContinueWith(t => { if (!stopped) Connect(); });
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Stops the service first, so no reconnect runs while the maps and codec are released.
            StopService();
            instanceReturnTypes?.Clear();
            Encoder.Dispose();
            Decoder?.Dispose();
        }
    }
}
