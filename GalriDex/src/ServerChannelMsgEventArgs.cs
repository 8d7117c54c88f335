/*
 * Extends the channel event data with the ClientMsg received on that channel, and both values are
 * fixed at construction.
 */
using GalriDex;

namespace GalriDex
{
    public class ServerChannelMsgEventArgs : ServerChannelEventArgs
    {
        public ServerChannelMsgEventArgs (RpcChannel channel, ClientMsg msg):base(channel)
        {
            this.Msg = msg;
        }

        public ClientMsg Msg
        {
            get;
            private set;
        }
    }
}
