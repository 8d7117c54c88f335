using System;

namespace GalriDex
{
    /// <summary>
    /// 调用日志参数
    /// </summary>
    public class InvokeMsgEventArgs : EventArgs
    {
        /// <summary>
        /// 调用日志参数
        /// </summary>
        /// <param name="msg"></param>
        public InvokeMsgEventArgs(IInvokeMessage msg)
        {
            // Keeps the passed reference without copying it; null is accepted and the setter stays
            // public.
            this.Message = msg;
        }
        /// <summary>
        /// 主数据
        /// </summary>
        public IInvokeMessage Message { get; set; }
    }
}
