using System;
using System.Threading.Tasks;

namespace Ixdenex.Abstracts.ValudAddedPlugins
{
    /// <summary>
    /// 增值插件。插件宿主（Ixdenex.Middleware.CorePlugin）在本程序集中按名称找到此接口，
    /// 创建插件库中实现它的类，以启动参数的 JSON 调用 Init，再调用 RunAsync。
    /// </summary>
    public interface IValueAddPlugin : IDisposable
    {
        /// <summary>
        /// 是否正在运行
        /// </summary>
        bool IsRunning { get; }

        /// <summary>
        /// 初始化插件
        /// </summary>
        void Init(StartupOptions startupOptions);

        /// <summary>
        /// 运行插件
        /// </summary>
        Task RunAsync();

        /// <summary>
        /// 停止插件
        /// </summary>
        void Stop();
    }
}
