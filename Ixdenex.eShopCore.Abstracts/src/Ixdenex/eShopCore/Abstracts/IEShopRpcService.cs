using System.Threading.Tasks;
using GalriDex;

namespace Ixdenex.eShopCore.Abstracts
{
    /// <summary>
    /// Entry point for the RPC layer. It resolves remote service proxies per channel, probes
    /// whether a remote method exists, starts the service, and exposes the sync helpers.
    /// </summary>
    public interface IEShopRpcService
    {
        /// <summary>
        /// 根据channelToekn获取远程服务的接口
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="channelToken"></param>
        /// <returns></returns>
        T GetRemoteServiceByChannelToken<T>(string channelToken) where T : class;

        /// <summary>
        /// 检测远程的接口对象是否存在
        /// </summary>
        /// <param name="channelToken"></param>
        /// <param name="typeName"></param>
        /// <param name="methodName"></param>
        /// <returns></returns>
        RemoteCapicityFlag HasCapicityRemoteServiceMethed(string channelToken, string typeName, string methodName);

        /// <summary>
        /// 在此开启服务
        /// </summary>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        Task StartAsync(RpcServiceType serviceType);

        /// <summary>
        /// 数据访问提供者
        /// </summary>
        /// <returns></returns>
        IDataSyncPathResolver GetSyncPathResolver();

        /// <summary>
        /// Provides SyncInfo lookups used by the sync contract.
        /// </summary>
        ISyncInfoProvider GetSyncInfoProvider();
    }

    /// <summary>
    /// The explicit values 1 and 2 may be stored or sent over the wire, so renumbering them would
    /// break existing callers.
    /// </summary>
    public enum RpcServiceType
    {
        BackEnd = 1,
        FrontEnd =2
    }
}
