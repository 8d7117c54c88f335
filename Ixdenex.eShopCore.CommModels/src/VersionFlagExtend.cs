namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 系统版本渠道类型扩展枚举
    /// </summary>
    public enum VersionFlagExtend : short
    {
        /// <summary>
        /// 零售
        /// </summary>
        RetailFlag = 1,

        /// <summary>
        /// 批发
        /// </summary>
        WholesaleFlag = 2,
    }
}
