using Communication.Core.Net.Enums;
using Communication.Core.Net.Events;
using System;
using System.Net;
using System.Net.Sockets;

namespace Communication.Core.Net
{
    using Socket = System.Net.Sockets.Socket;

    /// <summary>
    /// 网络通信基类（NetworkServer / NetworkClient 共用），已过期
    /// 请使用 Communication.Core.Socket.CommunicationBase
    /// </summary>
    [Obsolete("请使用 Communication.Core.Socket.CommunicationBase")]
    public abstract class NetworkBase
    {
        #region "事件"
        public event EventHandler<NetworkSockStateChangedEventArgs> StateChanged;
        public event EventHandler<NetworkSocketConnectedEventArgs> Connected;
        public event EventHandler<NetworkSocketDisconnectedEventArgs> Disconnected;
        public event EventHandler<NetworkSockDataArrivalEventArgs> DataArrival;
        public event EventHandler<NetworkSockErrorReceivedEventArgs> ErrorReceived;
        #endregion

        /// <summary>
        /// 当前套接字
        /// </summary>
        public Socket NetSocket { get; protected set; }

        /// <summary>
        /// 当前状态
        /// </summary>
        public SocketState NetState { get; private set; }

        /// <summary>
        /// 接收缓冲区
        /// </summary>
        protected byte[] ByteBuffer { get; private set; }

        protected NetworkBase()
        {
            // The 1 MB buffer is reused by every receive on this instance, so only one
            // BeginReceive may be outstanding at a time; each callback copies its bytes out before
            // posting the next receive.
            ByteBuffer = new byte[1024 * 1024];
        }

        /// <summary>
        /// 更改状态并引发 StateChanged
        /// </summary>
        protected void OnChangeState(SocketState newState)
        {
            // The old state is read before it is overwritten, so StateChanged handlers get both
            // the new and the previous value.
            SocketState prevState = NetState;
            NetState = newState;
            StateChanged?.Invoke(this, new NetworkSockStateChangedEventArgs(newState, prevState));
        }

        protected void OnConnected(Socket socket)
        {
            // If RemoteEndPoint is not an IPEndPoint, the Connected event carries a null address.
            IPEndPoint remote = socket.RemoteEndPoint as IPEndPoint;
            Connected?.Invoke(this, new NetworkSocketConnectedEventArgs(remote == null ? null : remote.Address));
        }

        protected void OnErrorReceived(string function, Exception ex)
        {
            ErrorReceived?.Invoke(this, new NetworkSockErrorReceivedEventArgs(function, ex));
        }

        /// <summary>
        /// 开启 TCP KeepAlive
        /// </summary>
        protected void SetKeepAlive()
        {
            NetSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
        }

        /// <summary>
        /// 开始异步接收数据，收到的数据由 DataArrival 引发
        /// </summary>
        protected void Receive()
        {
            // The socket is captured and passed as the async state, so the callback finishes on
            // this socket even after Close has set NetSocket to null.
            Socket socket = NetSocket;
            socket.BeginReceive(ByteBuffer, 0, ByteBuffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), socket);
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            Socket socket = (Socket)ar.AsyncState;
            // An ObjectDisposedException from a socket that Close already closed is swallowed. Any
            // other error closes the connection first and then reports it, so ErrorReceived
            // handlers already see the Closed state.
            try
            {
                int read = socket.EndReceive(ar);
                // Zero bytes means the remote side shut the connection down in an orderly way.
                if (read <= 0)
                {
                    Close("远程主机已关闭连接");
                    return;
                }
                // The bytes are copied because the shared buffer is overwritten by the next
                // receive. That receive is posted only after the DataArrival handlers return.
                byte[] data = new byte[read];
                Array.Copy(ByteBuffer, data, read);
                DataArrival?.Invoke(this, new NetworkSockDataArrivalEventArgs(data));
                socket.BeginReceive(ByteBuffer, 0, ByteBuffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), socket);
            }
            catch (ObjectDisposedException) { }
            catch (Exception e)
            {
                Close("接收数据异常");
                OnErrorReceived("NetError002", e);
            }
        }

        /// <summary>
        /// 关闭套接字，状态改为 Closed 并引发 Disconnected
        /// </summary>
        public void Close(string reason)
        {
            // A repeated Close raises no further events. This covers the receive callback calling
            // it after a local close.
            if (NetState == SocketState.Closed)
            {
                return;
            }
            // Handlers see Closing before the socket is closed, then Closed, then Disconnected
            // with the reason.
            OnChangeState(SocketState.Closing);
            // Errors from closing the socket are ignored, so the state always ends at Closed and
            // Disconnected is always raised.
            try
            {
                if (NetSocket != null)
                {
                    NetSocket.Close();
                }
            }
            catch { }
            NetSocket = null;
            OnChangeState(SocketState.Closed);
            Disconnected?.Invoke(this, new NetworkSocketDisconnectedEventArgs(reason));
        }
    }
}
