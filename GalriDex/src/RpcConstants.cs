/*
 * Holds the error message texts and prebuilt exceptions used when an RPC call cannot be served.
 * The message strings are composite format strings: the _ForRemote, _ForLocalServer and
 * _ForLocalClient variants take the interface and method names. The server variants also take a
 * channel as {0}, which shifts the other placeholders by one.
 */
namespace GalriDex
{
    internal static class RpcConstants
    {
        public const string UnknownRemoteError = "远程发生未知错误";
       

        public const string InterfaceNotFound_ForRemote = "远程对象没有加载指定接口{0}";
        public const string MethodNotFound_ForRemote = "远程接口{0}没有指定的方法{1}";


        public const string InterfaceNotFound_ForLocalServer = "Channel({0})调用,找不到指定接口{1}";
        public const string MethodNotFound_ForLocalServer = "Channel({0})调用, 在接口{1}找不到指定的方法{2}";


        public const string InterfaceNotFound_ForLocalClient = "找不到指定接口{0}";
        public const string MethodNotFound_ForLocalClient = "在接口{0}找不到指定的方法{1}";


        /// <summary>
        /// Json调用时,用到
        /// </summary>
        public static RpcException JsonMethodNotFoundException = new RpcException( RpcError.MethodNotFound, "找不到指定的方法");



        /// <summary>
        /// Each of these exceptions is a single shared instance, so every throw reuses the same
        /// object and replaces its stack trace.
        /// </summary>
        public static RpcException NotConnectedException = new RpcException( RpcError.ConnectionDisconnected,"RPC远程连接中断");
        public static RpcException RpcUpgradingException = new RpcException(RpcError.RpcUpgrading, "RPC远程连接正在升级,稍后提供服务");
        public static RpcException MessageSizeOverLimitException = new RpcException(RpcError.MessageSizeOverLimit, "要发送的数据包超出了最大限制");
    }
}
