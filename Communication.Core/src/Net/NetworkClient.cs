/*
 * Opens one asynchronous TCP connection over IPv4, using state shared with NetworkBase: NetState,
 * NetSocket and ByteBuffer. Connect checks the state, sets it to Connecting, creates the socket if
 * none exists and starts BeginConnect. ConnectCallback then finishes on the callback thread: it
 * checks that the socket and state still match, sizes the buffers, enables keep-alive, marks the
 * client Connected, raises OnConnected and starts receiving. An exception in either step reports
 * an error and calls Close.
 */
namespace Communication.Core.Net
{
    using System;
    using System.Net;
    using Communication.Core.Net.Enums;
    using System.Net.Sockets;

    /// <summary>
    /// Any use of this class is flagged as obsolete in favour of
    /// Communication.Core.Socket.CommunicationClient.
    /// </summary>
    [Obsolete("请使用 Communication.Core.Socket.CommunicationClient")]
    public class NetworkClient : NetworkBase
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkClient"/> class.
        /// </summary>
        public NetworkClient()
        {
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// 连接到远端EndPoint.
        /// </summary>
        /// <param name="endPoint">The end point.</param>
        public void Connect(IPEndPoint endPoint)
        {
            // Calling Connect while already connected does nothing.
            if (NetState == SocketState.Connected)
            {
                return;
            }

            try
            {
                // Only the Closed state may start a connection, so a call made while Connecting
                // throws, and the catch then reports the error and calls Close.
                if (NetState != SocketState.Closed)
                {
                    throw new Exception("[NetworkClient][Connect] 只有状态位Disconnect的时候，才允许调用此方法！状态位为：" + NetState.ToString());
                }

                OnChangeState(SocketState.Connecting);

                if (NetSocket == null)
                {
                    NetSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }

                // The socket is passed as the state object so the callback can compare it with the
                // current NetSocket.
                NetSocket.BeginConnect(endPoint, new AsyncCallback(ConnectCallback), NetSocket);
            }
            catch (Exception ex)
            {
                OnErrorReceived("[NetworkClient][Connect]", ex);
                Close("发生异常，强制关闭连接！");
            }
        }
        #endregion Methods

        #region Callback

        /// <summary>
        /// Connects the callback.
        /// </summary>
        /// <param name="ar">The ar.</param>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                Socket worker = (Socket)ar.AsyncState;
                worker.EndConnect(ar);

                // If NetSocket was replaced during the connect, this result belongs to an old
                // attempt, so Close is called and nothing else runs.
                if (worker != NetSocket)
                {
                    Close("状态不是SocketState.BeginConnect，强制关闭！");
                    return;
                }

                //判断是否被关闭
                if (NetState != SocketState.Connecting)
                {
                    throw new Exception("[NetworkClient][Connect] 只有状态位Disconnect的时候，才允许调用此方法！状态位为：" + NetState.ToString());
                }

                // The OS buffer sizes are set to the length of ByteBuffer.
                worker.ReceiveBufferSize = ByteBuffer.Length;
                worker.SendBufferSize = ByteBuffer.Length;

                SetKeepAlive();

                //修改状态为已经连接
                OnChangeState(SocketState.Connected);

                // The state is already Connected when handlers run, and receiving starts only
                // after they return.
                OnConnected(NetSocket);
                this.Receive();
            }
            catch (Exception ex)
            {
                // Unlike Connect, this catch closes first and reports the error second.
                Close("[NetworkClient][ConnectCallback]");
                OnErrorReceived("[NetworkClient][ConnectCallback]", ex);
            }
        }
        #endregion 
    }
}
