using System;

namespace GalriDex
{
    /// <summary>
    /// TCP消息跟踪对象
    /// </summary>
    public interface IRpcTcpTracer
    {
        /// <summary>
        /// TCP消息触发事件
        /// </summary>
        event EventHandler<RpcTcpTracerEventArgs> Trace;
    }
}
