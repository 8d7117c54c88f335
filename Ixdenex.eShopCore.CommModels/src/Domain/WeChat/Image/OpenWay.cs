using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Domain.WeChat.Image
{
    /// <summary>
    /// 开门方式
    /// </summary>
    public enum OpenWay
    {
        /// <summary>
        /// 进
        /// </summary>
        [Description("进")]
        Enter = 1,
        
        /// <summary>
        /// 出
        /// </summary>
        [Description("出")]
        GoOut = 0
    }
}
