using System.Threading.Tasks;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    /// <summary>
    /// 数据库更新插件
    /// </summary>
    public interface IDbService
    {
        /// <summary>
        /// 标记插件是否已经更新数据库
        /// </summary>
        bool Updated { get; }
        /// <summary>
        /// 系统类型(本地客户端或服务器端)
        /// </summary>
        SystemType SystemType { get; }
        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <returns>更新成功或者已经更新过，返回true。</returns>
        Task<bool> UpdateDbAsync();
    }
}
