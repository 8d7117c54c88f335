namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 软件状态类型
    /// </summary>
    public enum SoftwareStatuType : short
    {
        /// <summary>
        /// 试用状态
        /// </summary>
        TryOn = 0,
        /// <summary>
        /// 正式状态
        /// </summary>
        Official = 1,
    }
}
