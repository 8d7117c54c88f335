namespace Ixdenex.eShopCore.CommModels.Domain.WeChat
{
    /// <summary>
    /// 状态图标
    /// </summary>
    public struct MenuIcon
    {
        /// <summary>
        /// 普通
        /// </summary>
        public string Normal { get; set; }

        /// <summary>
        /// 激活
        /// </summary>
        public string Active { get; set; }
    }
}
