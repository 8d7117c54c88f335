/*
 * Runs a TCP listening server that accepts clients asynchronously and tracks each connection in
 * SocketAbsorberDic, keyed by the string GetRemoteAddress builds from the client's endpoint. Start
 * binds, listens and arms a chain of BeginAccept calls: each accept callback registers the client,
 * starts that client's own BeginReceive loop and re-arms the accept. A receive loop ends when a
 * read returns zero bytes or throws; it then removes the session, lowers the client count and
 * closes the socket. Two optional timers run alongside: a per-client keep-alive sender, and a
 * periodic scan that closes sessions idle longer than the expiry limit. Stop must clear IsRunning
 * before closing sockets, because every callback checks that flag first.
 */
using Newtonsoft.Json;
using Communication.Core.Compress;
using Communication.Core.Socket.Enums;
using Communication.Core.Socket.Message;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Timers;
using Timer = System.Threading.Timer;

namespace Communication.Core.Socket.Server
{
    using Socket = System.Net.Sockets.Socket;

    /// <summary>
    /// Builds on CommunicationBase, which supplies Address, Port, NetSocket, IsRunning, BufferSize,
    /// GetRemoteAddress and the On… event raisers used throughout.
    /// </summary>
    public class CommunicationServer : CommunicationBase
    {
        #region 字段
        /// <summary>
        /// 允许并发访问的客户端数量
        /// </summary>
        private int _maxClientCount;

        /// <summary>
        /// 当前并发访问的客户端数量
        /// </summary>
        private int _currentClientCount;

        /// <summary>
        /// 定时维护计时器
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// 是否自动PING
        /// </summary>
        private bool keepAlive;

        /// <summary>
        /// KeepAlive的时间
        /// </summary>
        private int _KEEPALIVE_BEATTIM;

        /// <summary>
        /// KeepAlive的最小时间
        /// </summary>
        private int _MIN_KEEPALIVE_BEATTIM;

        /// <summary>
        /// 不活跃客户端的检测间隔
        /// </summary>
        private int _BEATTIM;

        /// <summary>
        /// These lock objects are static, so every server instance in the process shares them;
        /// sessionLock guards the expiry scan in DoTask and refObj guards RefreshSession.
        /// </summary>
        private static object sessionLock = new object();
        private static object refObj = new object();
        private static object keepliveObj = new object();

        private Timer _keepliveTask;
        #endregion

        #region 属性
        /// <summary>
        /// 客户端远程session
        /// </summary>
        public Dictionary<string, SocketAbsorberManager> SocketAbsorberDic { get; private set; }

        /// <summary>
        /// 设置KeepAlive,自动PING
        /// </summary>
        public bool KeepAlive
        {
            get { return keepAlive; }
            set { keepAlive = value; }
        }

        /// <summary>
        /// 设置KeepAlive的时间
        /// </summary>
        public int KEEPALIVE_BEATTIM
        {
            get { return _KEEPALIVE_BEATTIM; }
            set
            {
                // The floor is the value the constructor sets, 3000 ms; for example, assigning
                // 2000 throws and leaves the previous value, 30000 by default, in place.
                if (value < _MIN_KEEPALIVE_BEATTIM)
                {
                    throw new NotSupportedException("KEEPALIVE_BEATTIM值不能小于默认：" + _MIN_KEEPALIVE_BEATTIM);
                }
                else
                {
                    _KEEPALIVE_BEATTIM = value;
                }
            }
        }

        /// <summary>
        /// 是否启用过期客户端验证
        /// </summary>
        public bool EnableExpireVerify { get; set; }
        #endregion

        #region 构造方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public CommunicationServer(IPAddress address, int port, int maxClientCount)
        {
            Address = address;
            Port = port;
            _maxClientCount = maxClientCount;
            // DoTask compares this value against TotalSeconds, so a session counts as idle after
            // 180 seconds without a refresh.
            _BEATTIM = 3 * 60;
            _MIN_KEEPALIVE_BEATTIM = 3 * 1000;
            _KEEPALIVE_BEATTIM = 30 * 1000;
            // A new client whose key is already present replaces the existing entry, so each
            // remote address maps to at most one session.
            SocketAbsorberDic = new Dictionary<string, SocketAbsorberManager>();
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~CommunicationServer()
        {
            // The finalizer calls Stop, which does nothing unless the server is still running.
            Stop();
        }
        #endregion

        #region 定时检测不活跃的客户端 -- void DoTask(object state)
        /// <summary>
        /// 定时检测不活跃的客户端
        /// </summary>
        private void DoTask(object state)
        {
            try
            {
                //对客户端session进行线程安全操作，防止多线程下出现异常
                lock (sessionLock)
                {
                    // The scan runs from the end because the list of values is rebuilt on every
                    // pass. DoStop only closes the socket; the entry is removed later by the
                    // receive callback that the close triggers.
                    for (int i = SocketAbsorberDic.Count - 1; i >= 0; i--)
                    {
                        SocketAbsorberManager item = SocketAbsorberDic.Values.ToList()[i];
                        //当前临时Socket存在
                        if (item != null)
                        {
                            // Example: a session last refreshed 200 s ago gives 200 > 180, so its
                            // socket is closed; one refreshed 100 s ago stays open.
                            if (DateTime.Now.Subtract(item.LastRefreshDateTime).TotalSeconds > _BEATTIM)
                            {
                                DoStop(item.CurrentSocket);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the scan are not tied to any client, so OnErrored receives a null
                // socket.
                OnErrored(null, ex.ToString());
            }
        } 
        #endregion

        #region 刷新客户端会话信息 -- void RefreshSession(string key)
        /// <summary>
        /// 刷新客户端会话信息
        /// </summary>
        public void RefreshSession(string key)
        {
            //对客户端session进行线程安全操作，防止多线程下出现异常
            lock (refObj)
            {
                // An unknown key, such as one already removed on disconnect, is ignored rather
                // than added.
                if (!SocketAbsorberDic.ContainsKey(key))
                {
                    return;
                }

                if (SocketAbsorberDic.TryGetValue(key, out SocketAbsorberManager socketAbsorberManager))
                {
                    // Moving this timestamp forward is what keeps a session from being closed by
                    // DoTask while expiry checking is enabled.
                    socketAbsorberManager.LastRefreshDateTime = DateTime.Now;
                }
            }
        } 
        #endregion

        #region 启动服务端 -- void Start()
        /// <summary>
        /// 启动服务端
        /// </summary>
        public override void Start()
        {
            // A second Start while running returns at once, so the socket is not bound twice.
            if (IsRunning)
            {
                return;
            }

            // Stop() sets the socket to null, so each start builds a new listening socket.
            if (NetSocket == null)
            {
                NetSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            //设置是否独占 Socket 。
            NetSocket.ExclusiveAddressUse = false;
            //允许地址重用
            NetSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            //绑定监听地址和端口号
            NetSocket.Bind(new IPEndPoint(Address, Port));
            //开启监听，设置最大并发客户端数量
            NetSocket.Listen(_maxClientCount);
            // Only one accept is pending at a time; each HandleAcceptClientCallback call arms the
            // next one.
            NetSocket.BeginAccept(new AsyncCallback(HandleAcceptClientCallback), NetSocket);
            IsRunning = true;

            // EnableExpireVerify is read only here, so it has to be set before Start for the idle
            // scan to run.
            if(EnableExpireVerify)
            {
                _timer = new Timer(new TimerCallback(DoTask), null, _BEATTIM, _BEATTIM);
            }

            OnStarted(NetSocket);
        } 
        #endregion

        #region 停止服务端 -- void Stop()
        /// <summary>
        /// 停止服务端
        /// </summary>
        public override void Stop()
        {
            // Stop on a server that is not running returns at once, which lets ReStart and the
            // finalizer call it unconditionally.
            if (!IsRunning)
            {
                return;
            }
            // IsRunning is cleared before any client socket is closed. The receive callbacks those
            // closes trigger then return at their IsRunning check; one already past it (a client
            // that left just before) can still remove its entry, so Stop walks a copy.
            IsRunning = false;

            //关闭所有客户端连接
            lock (SocketAbsorberDic)
            {
                foreach (SocketAbsorberManager socketAbsorber in SocketAbsorberDic.Values.ToList())
                {
                    DoStop(socketAbsorber.CurrentSocket);
                }
            }

            if (_timer != null)
            {
                // Passing -1 for both the due time and the period disables the expiry timer
                // without disposing it.
                _timer.Change(-1, -1);
            }

            //关闭服务器
            NetSocket.Close();
            // Clearing the reference makes the next Start create a new listening socket instead of
            // reusing a closed one.
            NetSocket = null;
            //将存储的会话清空
            SocketAbsorberDic.Clear();
            OnStoped(NetSocket);
        } 
        #endregion

        #region 停止客户端连接 -- void DoStop(Socket socket)
        /// <summary>
        /// 停止客户端连接
        /// </summary>
        private void DoStop(Socket socket)
        {
            // A null socket is ignored; this method closes the socket and leaves the dictionary
            // and the client count untouched.
            if (socket == null)
            {
                return;
            }

            socket.Close();
        }
        #endregion

        #region 接受客户端连接处理函数 -- void HandleAcceptClientCallback(IAsyncResult ar)
        /// <summary>
        /// 接受客户端连接处理函数
        /// </summary>
        private void HandleAcceptClientCallback(IAsyncResult ar)
        {
            //当主线程对服务端Socket处于监听中时
            if (!IsRunning)
            {
                // After Stop closes the listening socket, the pending accept completes here and
                // returns before EndAccept, which ends the accept chain.
                return;
            }

            //获取当前服务端Socket
            var serverSocket = (Socket)ar.AsyncState;

            //新客户端到来时，异步连接客户端
            Socket clientSocket = serverSocket.EndAccept(ar);

            // Example with a limit of 2: while two clients are counted, a third is accepted,
            // reported, closed at once and not registered, and listening continues.
            if (_currentClientCount >= _maxClientCount)
            {
                OnErrored(clientSocket, "当前客户端连接已超最大连接数！！");
                DoStop(clientSocket);
                //继续监听等待下一个客户端连接
                serverSocket.BeginAccept(new AsyncCallback(HandleAcceptClientCallback), serverSocket);
                return;
            }

            var socketAbsorber = new SocketAbsorberManager();
            socketAbsorber.CurrentSocket = clientSocket;
            socketAbsorber.LastRefreshDateTime = DateTime.Now;
            // The count rises here and falls in HandleDataReceiveCallback when the session ends,
            // on both the zero-byte path and the exception path.
            _currentClientCount++;

            string key = GetRemoteAddress(clientSocket.RemoteEndPoint);
            if (SocketAbsorberDic.ContainsKey(key))
            {
                SocketAbsorberDic[key] = socketAbsorber;
            }
            else
            {
                SocketAbsorberDic.Add(key, socketAbsorber);
                // A keep-alive timer starts only when the key is new; a reconnect that replaces an
                // existing entry gets no additional timer.
                if (keepAlive)
                {
                    var timer = new System.Timers.Timer();
                    timer.Interval = _KEEPALIVE_BEATTIM;
                    timer.Enabled = true;
                    //定时向客户端发送KeepAlive消息
                    timer.Elapsed += new ElapsedEventHandler((o, a) =>
                    {
                        //客户端已断开时停止KeepAlive
                        if (!clientSocket.Connected)
                        {
                            // A timer stops itself once its socket no longer reports Connected,
                            // which also covers sockets closed by Stop or DoStop.
                            timer.Stop();
                            timer.Enabled = false;
                            OnErrored(clientSocket, string.Format("{0}：KeepAlive失败，客户端已断开连接", GetRemoteAddress(clientSocket.RemoteEndPoint)));
                            return;
                        }

                        try
                        {
                            var msg = new MessageContent
                            {
                                SocketMassageType = SocketMassageType.Message,
                                Content = "Keep-alive"
                            };
                            // The keep-alive is sent in the same form as other messages: the
                            // message object serialized to JSON, encoded as UTF-8 and then
                            // compressed.
                            byte[] data = CompressByte.Compression(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(msg)));
                            SendToClient(clientSocket, data);
                        }
                        catch (SocketException e)
                        {
                            OnErrored(clientSocket, e.ToString());
                        }
                    });
                    timer.Start();
                }
            }

            OnConnected(clientSocket);

            //开启异步接收数据：每个客户端一个接收缓冲区，同时到来的数据互不覆盖
            byte[] buffer = new byte[BufferSize];
            // Each client gets its own buffer, captured by the lambda, so one client's data never
            // overwrites another's while it is being read.
            clientSocket.BeginReceive(buffer, 0, BufferSize, SocketFlags.None, a => HandleDataReceiveCallback(a, buffer), clientSocket);

            //处理完上个客户端请求，继续监听等待下一个客户端连接
            serverSocket.BeginAccept(new AsyncCallback(HandleAcceptClientCallback), serverSocket);
        }
        #endregion

        #region 异步读取客户端发来的数据函数 -- void HandleDataReceiveCallback(IAsyncResult ar)
        /// <summary>
        /// 异步读取客户端发来的数据函数
        /// </summary>
        private void HandleDataReceiveCallback(IAsyncResult ar, byte[] buffer)
        {
            // Once Stop has cleared IsRunning, the callbacks from closing client sockets return
            // here without touching the dictionary or the count.
            if (!IsRunning)
            {
                return;
            }

            var toClient = ar.AsyncState as Socket;

            try
            {
                //如果远程客户端主动关闭连接后
                //toClient.Connected属性还是true
                //应用EndReceive获取接收到的字节数
                int bytesRead = toClient.EndReceive(ar);

                // A positive count means data arrived; zero means the client shut down its side of
                // the connection in an orderly way.
                if (bytesRead > 0)
                {
                    // The client's buffer is reused by its next BeginReceive, so the received
                    // bytes are copied out before they are handed to OnReceived.
                    var recvBytes = new byte[bytesRead];
                    Array.Copy(buffer, recvBytes, bytesRead);
                    OnReceived(toClient, recvBytes);

                    //异步持续接收数据
                    toClient.BeginReceive(buffer, 0, BufferSize, SocketFlags.None, a => HandleDataReceiveCallback(a, buffer), toClient);
                }
                else
                {
                    // On this path RemoteEndPoint is still readable, so the session is removed by
                    // its address key.
                    _currentClientCount--;
                    SocketAbsorberDic.Remove(GetRemoteAddress(toClient.RemoteEndPoint));
                    //当发送的字节数为0时断开该客户端连接
                    OnDisconnected(toClient, Enums.DisconnectionType.SocketDisconnection);
                    DoStop(toClient);
                }
            }
            catch (Exception ex)
            {
                // 如果远程客户端异常退出或崩溃等
                // 将会自动释放客户端连接
                _currentClientCount--;
                // Exceptions from EndReceive, including those caused by a socket closed locally,
                // end the session the same way as a zero-byte read. The difference is the
                // ClientDisconnection type and an added OnErrored call. A socket closed locally no
                // longer gives its RemoteEndPoint, so the session is found by its socket.
                SocketAbsorberDic.Remove(SocketAbsorberDic.FirstOrDefault(p => p.Value.CurrentSocket == toClient).Key ?? string.Empty);
                // The disconnect is raised before the error, and the socket is closed last.
                OnDisconnected(toClient, Enums.DisconnectionType.ClientDisconnection);
                OnErrored(toClient, ex.ToString());
                DoStop(toClient);
            }
        }
        #endregion

        #region 立即发送数据到指定的客户端 -- void SendToClient(Socket toClient, byte[] data)
        /// <summary>
        /// 立即发送数据到指定的客户端
        /// </summary>
        public void SendToClient(Socket toClient, byte[] data)
        {
            // Sends only to a socket that reports Connected; otherwise no data is sent and a
            // ServerDisconnection event is raised instead.
            if (toClient.Connected)
            {
                try
                {
                    //异步发送数据
                    toClient.BeginSend(data, 0, data.Length, SocketFlags.None, HandleSendDataCallback, toClient);
                    // The send has only been queued at this point, so the state is Unknown;
                    // Success is reported from HandleSendDataCallback once EndSend completes.
                    OnSended(toClient, Enums.SendState.Unknown);
                }
                catch (SocketException e)
                {
                    // Only a SocketException thrown while queuing the send is caught here; it is
                    // reported as a failed send and as an error.
                    OnSended(toClient, Enums.SendState.Failed);
                    OnErrored(toClient, e.ToString());
                }
            }
            else
            {
                OnDisconnected(toClient, Enums.DisconnectionType.ServerDisconnection);
            }
        } 
        #endregion

        #region  异步发送消息函数处理 -- void HandleSendDataCallback(IAsyncResult ar)
        /// <summary>
        /// 异步发送消息函数处理
        /// </summary>
        private void HandleSendDataCallback(IAsyncResult ar)
        {
            var relay = ar.AsyncState as Socket;
            // EndSend completes the asynchronous send started in SendToClient, and it runs before
            // Success is reported.
            int wlen = relay.EndSend(ar);
            OnSended(relay, Enums.SendState.Success);
        }
        #endregion

        #region 重启服务端 -- public override void ReStart()
        /// <summary>
        /// 重启服务端
        /// </summary>

        public override void ReStart()
        {
            // Stop returns at once when the server is not running, so ReStart also starts a
            // stopped server; because Stop clears NetSocket, Start creates and binds a fresh
            // socket.
            this.Stop();
            this.Start();
        } 
        #endregion
    }
}
