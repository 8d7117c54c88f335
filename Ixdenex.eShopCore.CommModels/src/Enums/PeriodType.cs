using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 限制时段类型
    /// </summary>
    public enum PeriodType
    {
        /// <summary>
        /// 不限制
        /// </summary>
        [Description("不限制")]
        Default = 0,
        /// <summary>
        /// 某时段限制
        /// </summary>
        [Description("某时段限制")]
        PeriodLimit = 1,
        /// <summary>
        /// 每周几限制
        /// </summary>
        [Description("每周几限制")]
        WeekLimit = 2,
        /// <summary>
        /// 每月几号限制
        /// </summary>
        [Description("每月几号限制")]
        MonthLimit = 3
    }
}
