using System.Threading.Tasks;
using GalriDex.Models;
namespace GalriDex.PluginSupport
{
    /// <summary>
    /// 插件服务端
    /// </summary>
    public interface IPluginServer
    {
        /// <summary>
        /// 获取插件
        /// </summary>
        Task<PluginFileMeta[]> GetPluginMetas();

        /// <summary>
        /// 下载文件
        /// </summary>
        [Method(ResponseSize = ContentSize.Size20K)]
        Task<byte[]> GetPluginFileBody(string dir, string name, int offset, int count);

        /// <summary>
        /// 报告插件已同步完成
        /// </summary>
        Task ReportPluginSynced();
    }
}
