using GalriDex;
using GalriDex._Proxies;

namespace GalriDex
{
    /// <summary>
    /// A call request; the internal members carry lookup and size data that outside implementers
    /// cannot set.
    /// </summary>
    public interface IInvokeMessage
    {
        internal MethodCacheQueryResult MethodQuery { get; }

        /// <summary>
        /// 是否为json调用
        /// </summary>
        bool IsJson { get; set; }

        /// <summary>
        /// 接口类型名
        /// </summary>
        string Type { get; set; }

        /// <summary>
        /// 方法名
        /// </summary>
        string MethodName { get; set; }

        /// <summary>
        /// 实参列表
        /// </summary>
        object[] Args { get; set; }

        /// <summary>
        /// 获取或设置 请求长度大小
        /// </summary>
        internal ContentSize RequestSize { get; set; }

        /// <summary>
        /// 获取或设置 是否请求压缩
        /// </summary>
        internal bool CompresRequest { get; set; }

        /// <summary>
        /// 是否开启压缩
        /// </summary>
        bool Compress { get; }

        /// <summary>
        /// 消息大小
        /// </summary>
        ContentSize MessageSize { get; }

        /// <summary>
        /// Identifier that matches a response to its pending call.
        /// </summary>
        int InvokeId { get; }
    }
}
