using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 间隔类型
    /// </summary>
    public enum IntervalType
    {
        /// <summary>
        /// 仅发放一次
        /// </summary>
        [Description("仅发放一次")]
        Onece = 0,

        /// <summary>
        /// 每周
        /// </summary>
        [Description("每周")]
        Weekly = 1,

        /// <summary>
        /// 每月
        /// </summary>
        [Description("每月")]
        Monthly = 2,

        /// <summary>
        /// 间隔N天
        /// </summary>
        [Description("间隔N天")]
        DiyNday = 3
    }
}
