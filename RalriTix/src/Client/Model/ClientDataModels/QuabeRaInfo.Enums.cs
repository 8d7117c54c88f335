namespace RalriTix.Client.Model.ClientDataModels
{
    /// <summary>
    /// 软件类型
    /// </summary>
    public enum QuabeRaType
    {
        /// <summary>
        /// 中间件
        /// </summary>
        中间件 = 1,
        /// <summary>
        /// 泰格支付插件
        /// </summary>
        泰格支付插件 = 2,
        /// <summary>
        /// 泰格支付中转服务器
        /// </summary>
        泰格支付中转服务器 = 3,
        /// <summary>
        /// 泰格业务控制程序
        /// </summary>
        泰格业务控制程序 = 4,
        /// <summary>
        /// 手机助手供应链数据端
        /// </summary>
        手机助手供应链数据端 = 5,
        /// <summary>
        /// 泰格扫码购
        /// </summary>
        泰格扫码购 = 6,
        /// <summary>
        /// 泰格新中间件
        /// </summary>
        泰格新中间件 = 7,
        /// <summary>
        /// 泰格通用支付程序
        /// </summary>
        泰格通用支付程序 = 8,
        /// <summary>
        /// 泰格中间件终端
        /// </summary>
        泰格中间件终端 = 9,
        /// <summary>
        /// 其他文件
        /// </summary>
        泰格其他文件 = 99,
    }

    /// <summary>
    /// 文件类型
    /// </summary>
    public enum TigerFileType
    {
        微信证书 = 1,
        服务自定义业务DLL = 2,
        中间件更新包 = 3
    }

    /// <summary>
    /// 自动执行状态
    /// </summary>
    public enum TigerAutoActionType
    {
        正常 = 1,
        禁止使用 = 2,
    }

    /// <summary>
    /// 公告状态
    /// </summary>
    public enum TigerAnnounceType
    {
        正常 = 1,
        禁止使用 = 2,
    }

    /// <summary>
    /// 弹出方式
    /// </summary>
    public enum TigerAnnounceShowType
    {
        右下角升降 = 1,
        中间淡入淡出 = 2,
    }

    /// <summary>
    /// 停用功能设置
    /// </summary>
    public enum TigerStopFunctionType
    {
        正常 = 1,
        禁止使用 = 2,
    }
}
