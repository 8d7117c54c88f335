namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums
{
    /// <summary>
    /// 拓展类型
    /// </summary>
    public enum ExtendType
    {
        /// <summary>
        /// 无拓展信息
        /// </summary>
        None = 0,
        /// <summary>
        /// 拓展1
        /// 优惠券类型
        /// </summary>
        Extend1,

        /// <summary>
        /// 拓展2
        /// </summary>
        Extend2,
        /// <summary>
        /// 3
        /// </summary>
        Extend3,
        /// <summary>
        /// 4
        /// </summary>
        Extend4,
        /// <summary>
        /// 5
        /// </summary>
        Extend5,
        /// <summary>
        /// 6
        /// </summary>
        Extend6,
        /// <summary>
        /// 7
        /// </summary>
        Extend7,
        /// <summary>
        /// 8
        /// </summary>
        Extend8,
        /// <summary>
        /// 9
        /// </summary>
        Extend9,
        /// <summary>
        /// 10
        /// </summary>
        Extend10,
    }
}
