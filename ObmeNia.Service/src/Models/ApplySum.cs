namespace ObmeNia.Service.Models
{
    /// <summary>
    /// 门店不配货柜组商品统计
    /// </summary>
    public class ApplySum
    {
        /// <summary>
        /// Parent row key; each ApplySumDetaills entry repeats the item fields per store. order_qty
        /// and real_qty are nullable, so a missing quantity stays null rather than zero.
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 柜组编号
        /// </summary>
        public string item_subno { get; set; }
        /// <summary>
        /// 柜组名称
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
        /// 子对象
        /// </summary>
        public ApplySumDetaill[] ApplySumDetaills { get; set; }
    }
}
