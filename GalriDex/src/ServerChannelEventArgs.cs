/*
 * Event data naming the RpcChannel a server event concerns; the channel is set once in the
 * constructor and is read-only afterwards.
 */
using System;


namespace GalriDex
{
    public class ServerChannelEventArgs : EventArgs
    {
        public ServerChannelEventArgs(RpcChannel channel)
        {
            this.Channel = channel;
        }

        public RpcChannel Channel
        {
            get;
            private set;
        }
    }
}
