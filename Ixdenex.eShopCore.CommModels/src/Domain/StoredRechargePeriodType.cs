/*
 * Lists how a stored-value bonus period can be limited, with explicit values 0–3 and a Chinese
 * Description label on each.
 */
using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 储值赠送时段类型
    /// </summary>
    public enum StoredRechargePeriodType
    {
        /// <summary>
        /// Zero, so an unset field of this type means no limit.
        /// </summary>
        [Description("不限制")]
        Default = 0,
        [Description("某时段限制")]
        PeriodLimit = 1,
        [Description("每周几限制")]
        WeekLimit = 2,
        [Description("每月几号限制")]
        MonthLimit = 3
    }
}
