using System;

namespace Ixdenex.eShopCore.CommModels.Domain.Report
{
    /// <summary>
    /// 报表数据
    /// </summary>
    public class ReportData
    {
        /// <summary>
        /// 表体的各行数据信息
        /// CommModels.Domain.Report.ReportTotal 列统计实体
        /// </summary>
        public object Dtable { get; set; }

        /// <summary>
        /// 表头统计数据
        /// CommModels.Domain.Report.ReportHeadTotal 表头统计实体
        /// </summary>
        public object BasicMess { get; set; }

        /// <summary>
        /// 报表打印参数
        /// </summary>
        public Foottable Foottable { get; set; }
    }

    /// <summary>
    /// 打印时的页脚信息
    /// </summary>
    public struct Foottable
    {
        /// <summary>
        /// 打印标题
        /// </summary>
        public string PrintTitle { get; set; }

        /// <summary>
        /// 打印机名称
        /// </summary>
        public string PrinterName { get; set; }

        /// <summary>
        /// 打印日期
        /// </summary>
        public DateTime PrinterDate { get; set; }
    }
}
