namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 申请单打印
    /// </summary>
    public class apply_sum_print_condition
    {
        /// <summary>
        /// 机构
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string order_status { get; set; }

        /// <summary>
        /// 查询(货号,款号)
        /// </summary>
        public string search { get; set; }

        /// <summary>
        /// 供应商
        /// </summary>
        public string sup_no { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public string class_no { get; set; }

        /// <summary>
        /// 品牌
        /// </summary>
        public string brand_no { get; set; }

        /// <summary>
        /// 单据开始日
        /// </summary>
        public string start_date { get; set; }

        /// <summary>
        /// 单据结束日
        /// </summary>
        public string end_date { get; set; }
    }

    /// <summary>
    /// 申请单打印-文本框
    /// </summary>
    public class apply_sum_print_condition_text
    {
        /// <summary>
        /// 机构-文本
        /// </summary>
        public string branch_name { get; set; }

        /// <summary>
        /// 状态-文本
        /// </summary>
        public string order_status { get; set; }

        /// <summary>
        /// 供应商-文本
        /// </summary>
        public string sup_name { get; set; }

        /// <summary>
        /// 类型-文本
        /// </summary>
        public string class_name { get; set; }

        /// <summary>
        /// 品牌
        /// </summary>
        public string brand_name { get; set; }

        /// <summary>
        /// 单据开始日
        /// </summary>
        public string start_date { get; set; }

        /// <summary>
        /// 单据结束日
        /// </summary>
        public string end_date { get; set; }
    }

}
