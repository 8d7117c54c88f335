using System;

namespace Ixdenex.eShopCore.CommModels.Domain.Conditions
{
    /// <summary>
    /// 查询条件基类
    /// </summary>
    public abstract class ConditionParameterBase
    {
        /// <summary>
        /// 排序字段
        /// </summary>
        public string Sidx { get; set; }

        /// <summary>
        /// 排序方式 asc,desc
        /// </summary>
        public string Sord { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// 每页显示条数
        /// </summary>
        public int PageSize { get; set; } = 10;

        /// <summary>
        /// 页码
        /// </summary>
        public int PageNum { get; set; } = 1;
    }
}
