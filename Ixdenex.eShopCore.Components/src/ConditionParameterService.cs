using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.eShopCore.Components
{
    /// <summary>
    /// Row range of one page, as the paged queries use it: "row_number() ... between @rowstart
    /// and @rowrend", both ends inclusive and counted from 1.
    /// </summary>
    public class RowRange
    {
        public int RowStart { get; set; }

        public int RowEnd { get; set; }
    }

    /// <summary>
    /// 查询条件的分页计算
    /// </summary>
    public static class ConditionParameterService
    {
        /// <summary>
        /// Page PageNum of PageSize rows: page 2 of 10 gives rows 11 to 20.
        /// </summary>
        public static RowRange GetRowRange(this ConditionParameterBase parameter)
        {
            return new RowRange
            {
                RowStart = (parameter.PageNum - 1) * parameter.PageSize + 1,
                RowEnd = parameter.PageNum * parameter.PageSize
            };
        }
    }
}
