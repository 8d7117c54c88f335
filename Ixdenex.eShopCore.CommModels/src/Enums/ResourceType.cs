namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 资源类型
    /// </summary>
    public enum ResourceType : byte
    {
        /// <summary>
        /// 主图
        /// </summary>
        Master = 1,
        /// <summary>
        /// 详情
        /// </summary>
        Content = 2,
        /// <summary>
        /// 视频资源
        /// </summary>
        Video = 3
    }

}
