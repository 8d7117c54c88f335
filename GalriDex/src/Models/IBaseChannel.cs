using System;
using System.Threading.Tasks;
using GalriDex;

namespace GalriDex.Models
{
    /// <summary>
    /// 客户端端信道
    /// </summary>
    public interface IBaseChannel : IDisposable
    {
        /// <summary>
        /// 获取是否为服务端信道对象
        /// </summary>
        bool IsServerChannel { get; }
        /// <summary>
        /// 获取能够接收调用的通道状态
        /// </summary>
        bool EnableInvoke { get; }

        /// <summary>
        /// 获取是否已连接
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// 异步发送一个消息。消息发送一般情况下会立即完成
        /// </summary>
        /// <param name="msg">消息</param>
        /// <param name="tag">此参数调用一般为null。写入消息发送失败回调参数</param>
        internal Task<bool> SendAsync(Msg msg, object tag);

        /// <summary>
        /// 发送一个消息到指定客户端
        /// </summary>
        internal bool Send(Msg msg, object tag);

        /// <summary>
        /// Registers a pending call so the response with the same id can complete it.
        /// </summary>
        internal void SetInvokeCache(InvokeCache ic);

        /// <summary>
        /// Drops a pending call, for example after a timeout or a failed send.
        /// </summary>
        internal void RemoveInvokeCache(int invokeId);

        /// <summary>
        /// 根据接口类型名和方法名获取返回值类型
        /// </summary>
        Type GetReturnType(string typeName, string methodName);
    }
}
