using System;

namespace GalriDex
{
    /// <summary>
    /// Tcp拦截事件参数
    /// </summary>
    public class RpcTcpTracerEventArgs : EventArgs
    {
        /// <summary>
        /// 拦截事件参数
        /// </summary>
        /// <param name="msg"></param>
        public RpcTcpTracerEventArgs(string msg)
        {
            // Stored as given, with no null check; the public setter lets listeners replace it
            // later.
            this.Message = msg;
        }
        /// <summary>
        /// 主数据
        /// </summary>
        public string Message { get; set; }
    }
}
