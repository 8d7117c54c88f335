using System;
using System.Net;
using Communication.Core.Socket.Enums;
using Communication.Core.Socket.HandlerEvent;

namespace Communication.Core.Socket
{
    using Socket = System.Net.Sockets.Socket;

    /// <summary>
    /// 通讯基类：CommunicationServer 与 CommunicationClient 共用的套接字、地址、接收缓冲区和事件。
    /// </summary>
    public abstract class CommunicationBase
    {
        #region 事件
        public event EventHandler<StartEventArgs> Started;
        public event EventHandler<StopEventArgs> Stoped;
        public event EventHandler<ConnectedEventArgs> Connected;
        public event EventHandler<DisconnectedEventArgs> Disconnected;
        public event EventHandler<ReceiveDatadEventArgs> Received;
        public event EventHandler<SendDatadEventArgs> Sended;
        public event EventHandler<ErrorEventArgs> Errored;
        #endregion

        #region 属性
        /// <summary>
        /// 远程（客户端）或监听（服务端）地址
        /// </summary>
        public IPAddress Address { get; set; }

        /// <summary>
        /// 远程（客户端）或监听（服务端）端口
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// 当前套接字
        /// </summary>
        public Socket NetSocket { get; protected set; }

        /// <summary>
        /// 是否正在运行
        /// </summary>
        public bool IsRunning { get; protected set; }

        /// <summary>
        /// 套接字是否已连接
        /// </summary>
        public bool IsConnected
        {
            // Socket.Connected reflects the most recent I/O operation, not a live check of the
            // peer.
            get { return NetSocket != null && NetSocket.Connected; }
        }

        /// <summary>
        /// 接收缓冲区大小
        /// </summary>
        protected int BufferSize { get; private set; }

        /// <summary>
        /// 接收缓冲区
        /// </summary>
        protected byte[] Buffer { get; private set; }
        #endregion

        protected CommunicationBase()
        {
            // 1024 * 1024 = 1,048,576 bytes. Buffer is allocated from BufferSize right after, and
            // both setters are private, so Buffer.Length always equals BufferSize.
            BufferSize = 1024 * 1024;
            Buffer = new byte[BufferSize];
        }

        /// <summary>
        /// The base class holds no lifecycle logic; each derived class decides what Start, Stop and
        /// ReStart do to NetSocket and IsRunning.
        /// </summary>
        public abstract void Start();

        public abstract void Stop();

        public abstract void ReStart();

        /// <summary>
        /// 远程地址（不含端口），作为会话的键
        /// </summary>
        protected string GetRemoteAddress(EndPoint endPoint)
        {
            IPEndPoint ipEndPoint = endPoint as IPEndPoint;
            return ipEndPoint == null ? Convert.ToString(endPoint) : ipEndPoint.Address.ToString();
        }

        #region 触发事件
        protected void OnStarted(Socket socket)
        {
            Started?.Invoke(this, new StartEventArgs(socket));
        }

        protected void OnStoped(Socket socket)
        {
            Stoped?.Invoke(this, new StopEventArgs(socket));
        }

        protected void OnConnected(Socket socket)
        {
            Connected?.Invoke(this, new ConnectedEventArgs(socket));
        }

        protected void OnDisconnected(Socket socket, int disconnectedMode)
        {
            Disconnected?.Invoke(this, new DisconnectedEventArgs(socket, disconnectedMode));
        }

        /// <summary>
        /// Forwards the enum as its integer value, so both overloads raise the same Disconnected
        /// event.
        /// </summary>
        protected void OnDisconnected(Socket socket, DisconnectionType disconnectionType)
        {
            OnDisconnected(socket, (int)disconnectionType);
        }

        protected void OnReceived(Socket socket, byte[] data)
        {
            Received?.Invoke(this, new ReceiveDatadEventArgs(socket, data));
        }

        protected void OnSended(Socket socket, SendState state)
        {
            Sended?.Invoke(this, new SendDatadEventArgs(socket, state));
        }

        protected void OnErrored(Socket socket, string message)
        {
            Errored?.Invoke(this, new ErrorEventArgs(socket, message));
        }
        #endregion
    }
}
