/*
 * Fixed ports and service names shared across components: the server listening port, the local
 * middleware port, the web area name, and the client and management service names.
 */
namespace Ixdenex.ZenbeRia.Abstracts
{
    public class MBConstants
    {
        public const int ServerListenPort = 9997;
        public const int MiddlewareLocalPort = 9998;
        /// <summary>
		/// 管理端服务名称
		/// </summary>
        public const string WebArea = "ZenbeRia";

        /// <summary>
		/// 客户端服务名称
		/// </summary>
        public const string PluginParam_LocalService = "ZenbeRiaClientService";

        /// <summary>
		/// 管理端服务名称
		/// </summary>
        public const string PluginParam_ManagementService = "ZenbeRiaManagement";
    }
}
