/*
 * Runs a TCP listener on every local IPv4 address at Port and hands each accepted client to
 * subscribers of ConnectionRequested. Start replaces any existing NetSocket, then binds and
 * listens. It sets the state to Listening and begins an asynchronous accept. AcceptCallback
 * records the client in socketDic, raises the event and re-arms itself while NetState stays
 * Listening. A handler may pass the client to Accept, which closes the current NetSocket, puts the
 * client in its place and moves the state to Connected. watchconnecting and receive form a
 * separate blocking path with one thread per client, keyed by the remote endpoint string.
 */
using Communication.Core.Net.Enums;
using Communication.Core.Net.Events;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Communication.Core.Net
{
    using Socket = System.Net.Sockets.Socket;

    /// <summary>
    /// 服务端网络通信类
    /// 已过期
    /// 请使用 Communication.Core.Socket.CommunicationServer
    /// </summary>
    [Obsolete("请使用 Communication.Core.Socket.CommunicationServer")]
    public class NetworkServer : NetworkBase
    {
        /// <summary>
        /// 客户端Socket列表
        /// </summary>
        private Dictionary<string, Socket> socketDic = new Dictionary<string, Socket>();

        /// <summary>
        /// 监听端口
        /// </summary>
        private int port;
        /// <summary>
        /// 监听端口
        /// </summary>
        public int Port
        {
            get { return port; }
            set { port = value; }
        }


        #region "事件"

        /// <summary>
        /// 有连接请求
        /// </summary>
        public event EventHandler<NetworkSockConnectionRequestEventArgs> ConnectionRequested;

        #endregion

        #region "通讯"
        /// <summary>
        /// Any failure while creating, binding or listening is passed to OnErrorReceived as
        /// NetError001 instead of being thrown, for example when the port is already in use.
        /// </summary>
        public void Start()
        {

            try
            {

                // 如果已存在套接字，先关闭
                if (this.NetSocket != null)
                {
                    // Errors from closing the old socket are ignored so that a restart can go on.
                    try
                    {
                        this.NetSocket.Close();
                    }
                    catch { }
                }

                this.NetSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // 将ipe绑定到监听套接字上
                IPEndPoint ipe = new IPEndPoint(IPAddress.Any, this.Port);
                // IPAddress.Any accepts connections on every local IPv4 interface, and a Port of 0
                // lets the OS pick a free port.
                this.NetSocket.Bind(ipe);

                /**指示监听套接字挂起请求队列的最大长度
                 *挂起请求队列的上限值是500
                 */
                this.NetSocket.Listen(500);
                // The state is set before BeginAccept because AcceptCallback raises the event and
                // re-arms only while NetState is Listening.
                this.OnChangeState(SocketState.Listening);
                // The listener itself is passed as AsyncState, so the callback can tell whether
                // NetSocket has been replaced since.
                this.NetSocket.BeginAccept(new AsyncCallback(AcceptCallback), this.NetSocket);
            }
            catch (Exception e)
            {
                this.OnErrorReceived("NetError001", e);
            }

        }

        /// <summary>
        /// 等待客户端连接
        /// </summary>
        private void watchconnecting()
        {
            Socket socket = null;
            IPAddress ip = null;
            int port = 0;

            // Blocks on Accept in a loop, and the loop ends when closing NetSocket makes Accept
            // throw.
            while (true)
            {
                try
                {
                    socket = this.NetSocket.Accept();
                }
                catch (Exception)
                {
                    // 主动断开连接触发异常，中止等待
                    return;
                }
                ip = (socket.RemoteEndPoint as IPEndPoint).Address;
                port = (socket.RemoteEndPoint as IPEndPoint).Port;

                // Each new client is first sent its own ip:port as UTF-8 text, behind a fixed
                // prefix.
                string str = "客户端：" + ip + ":" + port;
                byte[] buffer = Encoding.UTF8.GetBytes(str);
                socket.Send(buffer);

                string remote = socket.RemoteEndPoint.ToString();
                Console.WriteLine("客户端【" + remote + "】已加入连接列表");
                // Keys are the remote ip:port string, which receive uses to remove the entry when
                // the client drops.
                socketDic.Add(remote, socket);

                Thread thread = new Thread(receive);
                // Background threads do not keep the process alive when it exits.
                thread.IsBackground = true; //设置为后台线程
                thread.Start(socket);
            }

        }

        /// <summary>
        /// 接受客户端请求
        /// </summary>
        /// <param name="obj"></param>
        private void receive(object obj)
        {
            Socket socket = obj as Socket;

            while (true)
            {
                // A new 1 MiB buffer is allocated on every pass. One Receive can return part of a
                // message or several messages at once, since TCP keeps no message boundaries.
                byte[] buffer = new byte[1024 * 1024];

                try
                {
                    int r = socket.Receive(buffer);
                    string msgReceived = Encoding.UTF8.GetString(buffer, 0, r);
                    Console.WriteLine("收到客户端【" + socket.RemoteEndPoint?.ToString() + " 】发来的消息：" + DateTime.Now.ToString() + "\r\n\t内容：" + msgReceived + "\r\n\t数据长度：");

                    // 向客户端返回接收成功
                    socket.Send(Encoding.UTF8.GetBytes("success"));
                }
                catch (Exception ex)
                {
                    // Any receive or reply failure ends this connection: the entry is removed by
                    // its endpoint key, the socket is closed and the thread leaves the loop.
                    socketDic.Remove(socket.RemoteEndPoint.ToString());
                    Console.WriteLine("剩余socket:" + socketDic.Count);
                    Console.WriteLine("客户端【" + socket?.RemoteEndPoint?.ToString() + "】下线连接断开>>异常信息-" + ex.Message + "\r\n" + ex.StackTrace + "\r\n");
                    socket.Close();
                    break;
                }
            }

        }


        /// <summary>
        /// 开启线程异步接收来自客户端的连接请求
        /// </summary>
        /// <param name="state"></param>
        private void StartAcceptClient(Object state)
        {
            // Accepts clients one at a time on the given listener until Accept throws. Each client
            // is recorded, announced through ConnectionRequested and then queued to the thread
            // pool for ReceiveData.
            Socket client = (Socket)state;
            while (true)
            {
                try
                {
                    Socket client1 = client.Accept();
                    socketDic.Add(client1.RemoteEndPoint.ToString(), client1);
                    ConnectionRequested?.Invoke(this, new NetworkSockConnectionRequestEventArgs(client1));
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ReceiveData), client1);
                }
                catch (Exception)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 接收客户端发送的数据
        /// </summary>
        /// <param name="state"></param>
        private void ReceiveData(Object state)
        {
        }

        /// <summary>
        /// 异步接收连接请求后 <see cref="NetworkServer.ConnectionRequested"/> 引发连接请求事件
        /// </summary>
        /// <param name="ar"></param>
        private void AcceptCallback(IAsyncResult ar)
        {
            try
            {
                // Runs when BeginAccept completes. EndAccept returns the connected client, or
                // throws if the listener has been closed.
                var serverSocket = (Socket)ar.AsyncState;
                Socket client = (Socket)serverSocket.EndAccept(ar);
                string remote = (client.RemoteEndPoint as IPEndPoint).Address.ToString();
                // This path keys socketDic by IP address only and uses the indexer. A second
                // connection from the same address therefore overwrites the first entry instead of
                // throwing.
                socketDic[remote] = client;

                if (NetState == SocketState.Listening)
                {
                    // A mismatch means Start ran again after this accept began. The callback then
                    // belongs to a discarded listener, so Close is called and the accept is not
                    // re-armed.
                    if (NetSocket != serverSocket)
                    {
                        // 在异常断开连接后又建立了新的连接
                        this.Close("socket已经重新创建连接，正在结束上一个异步连接");
                        return;
                    }
                    ConnectionRequested?.Invoke(this, new NetworkSockConnectionRequestEventArgs(client));
                }

                // The state is read again because a ConnectionRequested handler may have called
                // Accept, which calls OnChangeState(SocketState.Connected). In that case the old
                // listener is closed rather than re-armed.
                if (NetState == SocketState.Listening)
                {
                    // 继续异步连接客户端
                    NetSocket.BeginAccept(new AsyncCallback(AcceptCallback), serverSocket);
                }
                else
                {
                    try
                    {
                        serverSocket.Close();

                    }
                    catch (Exception closeError)
                    {
                        // Errors while closing the listener are reported as NetError005.
                        this.OnErrorReceived("NetError005", closeError);
                    }
                }

            }
            // 不做处理 ObjectDisposedException
            catch (ObjectDisposedException) { }
            catch (SocketException e)
            {
                // ObjectDisposedException is ignored above. A SocketException calls Close with a
                // reason string and is then reported as NetError006, the same code used for any
                // other exception.
                this.Close("AcceptCallback SocketException");
                this.OnErrorReceived("NetError006", e);
            }
            catch (Exception e)
            {
                this.OnErrorReceived("NetError006", e);
            }
        }

        /// <summary>
        /// 接受某个客户端的连接请求
        /// </summary>
        /// <param name="client"></param>
        public void Accept(Socket client)
        {
            try
            {
                // Accepting is allowed only while listening. Otherwise the exception thrown here
                // is caught below and reported as NetError007, with the current state in its
                // message.
                if (this.NetState != SocketState.Listening)
                {
                    throw new Exception("状态：" + this.NetState.ToString());
                }

                // 在建立连接前，如果已经存在连接，则先关闭（不允许同时存在两个连接）
                if (this.NetSocket != null)
                {
                    try
                    {
                        // The current NetSocket, normally the listener from Start, is closed so
                        // that only one connection exists at a time. This also stops further
                        // accepts on it.
                        this.NetSocket.Close();
                    }
                    catch { }
                }

                this.NetSocket = client;


                // Both OS buffers are sized to ByteBuffer, so an 8192-byte ByteBuffer gives 8192
                // bytes for receiving and for sending.
                this.NetSocket.ReceiveBufferSize = this.ByteBuffer.Length;
                this.NetSocket.SendBufferSize = this.ByteBuffer.Length;
                this.SetKeepAlive();


                //更改当前状态
                this.OnChangeState(SocketState.Connected);

                // The state is already Connected when OnConnected runs, and receiving starts only
                // after it returns.
                this.OnConnected(this.NetSocket);

                //开始接收数据
                this.Receive();

            }
            catch (Exception e)
            {
                // Any failure in the steps above is reported as NetError007 and not thrown to the
                // caller.
                this.OnErrorReceived("NetError007", e);
            }
        }
        #endregion
    }
}
