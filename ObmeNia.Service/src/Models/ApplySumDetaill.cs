namespace ObmeNia.Service.Models
{
    /// <summary>
    /// 门店不配货柜组商品统计细单
    /// </summary>
    public class ApplySumDetaill
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string branch_name { get; set; }
        /// <summary>
        /// 柜组编号
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public string item_subno { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string item_name { get; set; }
        /// <summary>
        /// 申领量
        /// </summary>
        public decimal? order_qty { get; set; }

        /// <summary>
        /// 不配量
        /// </summary>
        public decimal? real_qty { get; set; }
        /// <summary>
        /// 配送日期
        /// </summary>
        public string work_date { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
    }
}
