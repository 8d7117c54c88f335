using System.ComponentModel;

namespace Ixdenex.eShop.DbSchema.Models
{
    /// <summary>
    /// 数据库数据类型-初始化
    /// </summary>
    public enum InitializeCenterDataType
    {
        /// <summary>
        /// 签到记录
        /// </summary>
        [Description("签到记录")]
        SignInRecord = 1
    }

    /// <summary>
    /// 数据库数据类型-下载
    /// </summary>
    public enum CenterDataDownloadType
    {
        /// <summary>
        /// 签到记录
        /// </summary>
        [Description("签到记录")]
        SignInRecord = 1
    }
}
