namespace Ixdenex.Abstracts.ValudAddedPlugins
{
    /// <summary>
    /// 插件启动参数。宿主把自己的启动参数序列化为 JSON，再按 Init 的参数类型反序列化成本类，
    /// 所以属性名与宿主的启动参数一致。
    /// </summary>
    public class StartupOptions
    {
        /// <summary>
        /// 系统编号
        /// </summary>
        public int SystemType { get; set; }

        /// <summary>
        /// 产品序列号
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// 升级插件
        /// </summary>
        public bool Upgrade { get; set; }

        /// <summary>
        /// 工作目录
        /// </summary>
        public string Directory { get; set; }

        /// <summary>
        /// 要加载的Dll
        /// </summary>
        public string Library { get; set; }

        /// <summary>
        /// 远程服务器地址
        /// </summary>
        public string HostServer { get; set; }
    }
}
