/*
 * Runs a TCP client connection on top of CommunicationBase. Start begins an asynchronous connect.
 * ConnectCallback finishes it, marks the session as refreshed, sets Connected and starts a receive
 * loop. In that loop, ReceiveCallback raises OnReceived for each chunk and posts the next receive,
 * until the peer closes or an error occurs. Send uses BeginSend and reports each outcome through
 * OnSended. Every state change goes through the SocketState setter, which clears IsRunning on
 * Closing or Closed and raises ConnectionStateChanged. A timer started in the constructor decides
 * on each tick whether to call ReStart, which is Stop followed by Start, when AutomaticReconnect
 * is on.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Timer = System.Timers.Timer;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;

using Newtonsoft.Json;

using Communication.Core.Socket.Enums;
using Communication.Core.Socket.HandlerEvent;

namespace Communication.Core.Socket.Client
{
    public class CommunicationClient : CommunicationBase
    {
        #region Event
        /// <summary>
        /// 重新连接
        /// </summary>
        public event EventHandler<ReConnectedEventArgs> Reconnected;
        /// <summary>
        /// 连接状态改变
        /// </summary>
        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        /// <summary>
        /// 连接状态
        /// </summary>
        public SocketState SocketState
        {
            get
            {
                return socketState;
            }
            private set
            {
                // Setting the current value again does nothing, so handlers only see real
                // transitions and IsRunning is left untouched.
                if (socketState == value)
                {
                    return;
                }

                // IsRunning is cleared before the new state is stored and announced, so
                // ConnectionStateChanged handlers for Closing or Closed already see IsRunning as
                // false. Connecting and Connected leave IsRunning as it is.
                switch (value)
                {
                    case SocketState.Closing:
                    case SocketState.Closed:
                        IsRunning = false;
                        break;
                }

                socketState = value;

                if (ConnectionStateChanged == null)
                {
                    return;
                }
                // The event runs synchronously on whichever thread set the state, which may be a
                // socket callback or the timer thread.
                ConnectionStateChanged(this, new ConnectionStateChangedEventArgs(SocketState));
            }
        }
        #endregion

        #region Property
        /// <summary>
        /// 状态改变
        /// </summary>
        private void ConnectionTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // When reconnect is off, the tick returns early: it raises no Reconnected event and
            // does not update connectionLastElapesdDateTime.
            if (!AutomaticReconnect)
            {
                return;
            }
            var isOutTime = false;
            // A pending connect gets about a minute. With the 30 s interval, suppose ReStart at
            // time T stamps T. The tick at T+30 s sees a 30 s span and returns, and the tick at
            // T+60 s sees 60 s and forces a restart.
            if (SocketState == SocketState.Connecting)
            {
                var span = DateTime.Now - connectionLastElapesdDateTime;
                if (span.TotalMilliseconds < 60 * 1000)
                {
                    return;
                }
                isOutTime = true;
            }
            // Not being connected also forces a restart, even if the Connecting check above did
            // not.
            if (!IsConnected)
            {
                isOutTime = true;
            }
            if (EnableExpireVerify)
            {
                // With expiry on, going more than 180000 ms without RefreshSession counts as timed
                // out. Refreshes happen on connect and on each received chunk.
                var expireSpan = DateTime.Now - LastRefreshDateTime;
                if (expireSpan.TotalMilliseconds > 3 * 60 * 1000)
                {
                    isOutTime = true;
                }
            }

            if (isOutTime)
            {
                ReStart();
            }
            // Reconnected is raised on every tick that passes the AutomaticReconnect check,
            // whether or not ReStart ran, and it carries the state as it is after any restart
            // attempt.
            if (Reconnected != null)
            {
                Reconnected(this, new ReConnectedEventArgs(SocketState));
            }
            // Stamped only on ticks that get this far, so the Connecting window is measured from
            // the last completed check.
            connectionLastElapesdDateTime = DateTime.Now;
        }

        /// <summary>
        /// The timer period in milliseconds, 30 s by default.
        /// </summary>
        private int interval = 30 * 1000;
        /// <summary>
        /// 间隔
        /// </summary>
        public int Interval
        {
            get
            {
                return interval;
            }
            set
            {
                // The minimum is 3000 ms. A value of 2999 throws NotSupportedException and leaves
                // both the field and the timer unchanged.
                if (value < 3 * 1000)
                {
                    throw new NotSupportedException("不支持3s以下间隔");
                }
                interval = value;
                // The new period is applied to the already running timer.
                ConnectionTimer.Interval = interval;
            }
        }
        /// <summary>
        /// This holds DateTime.MinValue until the first RefreshSession, so an expiry check before
        /// any connect sees a huge span.
        /// </summary>
        private DateTime LastRefreshDateTime { get; set; }

        private bool enableExpireVerify = false;
        /// <summary>
        /// 是否启用超时验证
        /// </summary>
        public bool EnableExpireVerify
        {
            get
            {
                return enableExpireVerify;
            }
            set
            {
                enableExpireVerify = value;
            }
        }

        /// <summary>
        /// This defaults to false, so timer ticks do nothing until it is turned on.
        /// </summary>
        private bool automaticReconnect = false;
        /// <summary>
        /// 自动重新连接
        /// true 是
        /// false 否
        /// </summary>
        public bool AutomaticReconnect
        {
            get
            {
                return automaticReconnect;
            }
            set
            {
                if (automaticReconnect == value)
                {
                    return;
                }
                automaticReconnect = value;
            }
        }
        #endregion

        #region 成员变量
        /// <summary>
        /// The client starts Closed, so the first Start's change to Connecting does raise
        /// ConnectionStateChanged.
        /// </summary>
        private SocketState socketState = SocketState.Closed;
        private DateTime connectionLastElapesdDateTime = DateTime.Now;
        private bool inTimerProcessStart;
        private bool inTimerProcess;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on thread-pool threads, so ticks can run at the
        /// same time as socket callbacks.
        /// </summary>
        private Timer ConnectionTimer = new Timer();

        /// <summary>
        /// The lock is static, so RefreshSession calls on all instances are serialized on one
        /// shared object.
        /// </summary>
        private static object refreshLock;

        protected ArraySegment<byte> BomBytes;
        #endregion


        static CommunicationClient()
        {
            refreshLock = new object();
        }

        public CommunicationClient()
        {
            // The timer is started here with the Interval period, and it ticks before any call to
            // Start().
            ConnectionTimer.Interval = interval;
            // Setting Enabled already starts the timer, and the later Start() keeps it running.
            // The first tick comes one Interval after construction.
            ConnectionTimer.Enabled = true;
            ConnectionTimer.Elapsed += new System.Timers.ElapsedEventHandler(ConnectionTimer_Elapsed);
            ConnectionTimer.Start();
        }

        /// <summary>
        /// This chains to the parameterless constructor so the timer is set up here as well.
        /// </summary>
        public CommunicationClient(System.Net.IPAddress address, int port) : this()
        {
            Address = address;
            Port = port;
        }
        /// <summary>
        /// 刷新会话
        /// </summary>
        public void RefreshSession()
        {
            lock (refreshLock)
            {
                LastRefreshDateTime = DateTime.Now;
            }
        }
        /// <summary>
        /// 启动
        /// </summary>
        public override void Start() 
        {
            //如果未开启，可以启动开启
            if (!IsRunning)
            {
                try
                {
                    // An existing socket is reused. Stop sets NetSocket to null, so Start after
                    // Stop creates a fresh socket.
                    if (NetSocket == null)//如果socket为空
                    {
                        //创建实例对象，并设置类型
                        NetSocket = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    }
                    // Set before BeginConnect, so a fast ConnectCallback's Connected is not
                    // overwritten by Connecting.
                    IsRunning = true;
                    SocketState = SocketState.Connecting;
                    //开始进行套接字连接
                    NetSocket.BeginConnect(Address, Port, new AsyncCallback(ConnectCallback), NetSocket);
                    // OnStarted is raised as soon as the connect is issued, before the connection
                    // completes.
                    OnStarted(NetSocket);
                }
                catch (Exception err)
                {
                    //发生错误

                    IsRunning = false;
                    // A synchronous failure, such as a bad address or port, ends as Closed with
                    // disconnect code 1 followed by an error report.
                    SocketState = SocketState.Closed;
                    //触发Disconnect主线程相关事件
                    OnDisconnected(NetSocket, 1);
                    //触发Error主线程相关事件
                    OnErrored(NetSocket, err.ToString());
                }
            }
        }
        //连接回调函数
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                //连接，并获取连接对象
                NetSocket.EndConnect(ar);
                // The expiry clock starts at the moment of connection, not at Start.
                RefreshSession();
                // Connected is set before the first receive is posted.
                SocketState = SocketState.Connected;
                // Only one receive is outstanding at a time, because the next one is posted only
                // from ReceiveCallback.
                NetSocket.BeginReceive(Buffer, 0, BufferSize, 0, new AsyncCallback(ReceiveCallback), null);
                //触发Connect
                OnConnected(NetSocket);
            }
            catch (ArgumentException)
            {

                // Disconnect codes 10, 11 and 12 tell apart argument errors, socket errors and any
                // other connect failure.
                SocketState = SocketState.Closed;
                //触发Disconnect主线程相关事件
                OnDisconnected(NetSocket, 10);
            }
            catch (SocketException)
            {


                SocketState = SocketState.Closed;
                //触发Disconnect主线程相关事件
                OnDisconnected(NetSocket, 11);
            }
            catch (Exception err)
            {
                //异常表明连接终端

                SocketState = SocketState.Closed;
                //触发Disconnect主线程相关事件
                OnDisconnected(NetSocket, 12);
                //触发Error主线程相关事件
                OnErrored(NetSocket, err.ToString());
            }
        }

        private void ChangeSocketState(SocketState state)
        {
            SocketState = state;
        }
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                // This covers a socket that Stop has nulled or closed: the callback returns
                // without EndReceive and without a state change.
                if (NetSocket == null || !NetSocket.Connected)
                {
                    return;
                }
                int read = NetSocket.EndReceive(ar);
                //if test the socket readed  is equal 0 that make error.No.29 on 2015/10/11 
                //when close the connector of socket the error make clean not send any message.
                if (read > 0)
                {
                    // The shared Buffer is reused by the next BeginReceive, so handlers get their
                    // own copy. For example, 5 bytes read gives a 5-byte array.
                    byte[] data = new byte[read];

                    System.Array.Copy(Buffer, data, read);

                    //触发Receive的主线程相关事件
                    OnReceived(NetSocket, data);
                }
                // A zero-byte read means the peer closed the connection, so receiving ends here.
                if (read == 0)
                {
                    // A peer close sets Closed without calling OnDisconnected or OnErrored.
                    SocketState = SocketState.Closed;
                    return;
                }
                if (EnableExpireVerify)
                {
                    // Receiving counts as activity only when expiry checking is on.
                    RefreshSession();
                }
                //循环接收
                NetSocket.BeginReceive(Buffer, 0, BufferSize, 0, new AsyncCallback(ReceiveCallback), null);
            }
            catch (ArgumentException argEx)
            {
                // Argument errors report code 20 before the state change, unlike the other
                // handlers.
                OnDisconnected(NetSocket, 20);
                SocketState = SocketState.Closed;
                OnErrored(NetSocket, argEx.ToString());
            }
            catch (SocketException soex)
            {
                //异常表明连接中断
                if (NetSocket != null )
                {
                    // Code 2 is reported only if the socket is no longer connected. The state
                    // becomes Closed either way.
                    if (!NetSocket.Connected)
                    {
                        OnDisconnected(NetSocket, 2);
                    }
                }
                SocketState = SocketState.Closed;

                //触发Error主线程相关事件
                OnErrored(NetSocket, soex.ToString());

            }
            catch (Exception err)
            {
                //异常表明连接中断
                OnDisconnected(NetSocket, 3);
                // Any other receive failure reports code 3, moves to Closed and reports the error.
                SocketState = SocketState.Closed;
                //触发Error主线程相关事件
                OnErrored(NetSocket, err.ToString());
            }
        }


        /// <summary>
        /// 异步发送数据
        /// </summary>
        /// <param name="data"></param>
        public void Send(byte[] data)
        {
            try
            {
                // No exception escapes Send. A null array, an empty array or a null NetSocket each
                // end in the catch as SendState.Failed plus OnErrored.
                if (data == null)
                {
                    throw new NullReferenceException("needsending.length is 0");
                }
                // A non-empty array first reports Unknown, and SendCallback later reports Success
                // or Failed. An empty array reports only Failed.
                if (data.Length != 0)
                {
                    OnSended(NetSocket, SendState.Unknown);
                }
                if (data.Length <= 0)
                {
                    throw new NullReferenceException("needsending data is null");
                }
                //异步发送数据
                NetSocket.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(SendCallback), NetSocket);
            }
            catch (Exception err)
            {
                OnSended(NetSocket, SendState.Failed);
                OnErrored(NetSocket, err.ToString());
            }
        }

        //sendHandle
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                // The send is ended on the socket captured at BeginSend, though the events report
                // the current NetSocket, which a restart may have replaced.
                System.Net.Sockets.Socket tempNetSocket = (System.Net.Sockets.Socket)ar.AsyncState;
                tempNetSocket.EndSend(ar);
                OnSended(NetSocket, SendState.Success);
            }
            catch (ArgumentException argexError)
            {
                //异常表明数据发送失败
                OnSended(NetSocket, SendState.Failed);
                OnErrored(NetSocket, argexError.ToString());
            }
            catch (ObjectDisposedException objDispo)
            {
                // A socket disposed during the send, for example by Stop, is reported only as
                // Failed, with no error event and no state change.
                OnSended(NetSocket, SendState.Failed);
            }
            catch (SocketException sockEx)
            {

                //异常表明数据发送失败
                OnSended(NetSocket, SendState.Failed);
                // A socket error while sending closes the client state and reports code 31. Other
                // errors report code 30.
                SocketState = SocketState.Closed;
                OnDisconnected(NetSocket, 31);
                OnErrored(NetSocket, sockEx.ToString());
            }
            catch (Exception err)
            {
                SocketState = SocketState.Closed;
                OnSended(NetSocket, SendState.Failed);
                //异常表明连接中断
                OnDisconnected(NetSocket, 30);
                //触发Error主线程相关事件
                OnErrored(NetSocket, err.ToString());
            }
        }



        public override void Stop()
        {
            try
            {
                // The state goes to Closed, and ConnectionStateChanged fires, before the socket is
                // shut down. OnStoped still receives the live socket.
                IsRunning = false;
                SocketState = SocketState.Closed;
                OnStoped(NetSocket);
                if (NetSocket != null)
                {
                    // Even if Shutdown throws, the socket is closed and NetSocket is set to null,
                    // so the next Start() builds a new socket.
                    try
                    {
                        NetSocket.Shutdown(SocketShutdown.Both);
                    }
                    finally
                    {
                        NetSocket.Close();
                        // Once NetSocket is null, a pending ReceiveCallback returns at its null
                        // check.
                        NetSocket = null;
                    }
                }
            }
            catch (Exception err)
            {
                // If this runs after NetSocket was set to null, the error is reported with a null
                // socket.
                OnErrored(NetSocket, err.ToString());
            }

        }


        public override void ReStart()
        {
            // Stop must come first so that Start sees IsRunning as false and a null socket, and so
            // issues a new connect.
            this.Stop();
            this.Start();
        }
    }
}
