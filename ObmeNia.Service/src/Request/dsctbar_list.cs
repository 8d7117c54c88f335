namespace ObmeNia.Service.Request

{
    /// <summary>
    /// One discount-barcode entry with no validation, so absent strings stay null and absent rate
    /// or price stay 0. Note that qty is a string while rate and price are decimal, so any
    /// arithmetic on quantity must parse it first.
    /// </summary>
    public class dsctbar_list
    {
        #region header properties
        /// <summary>
        /// 条码类型
        /// </summary>
        public string dsctbar_type { get; set; }
        /// <summary>
        /// 条码名称
        /// </summary>
        public string dsctbar_name { get; set; }
        /// <summary>
        /// 折扣率
        /// </summary>
        public decimal dsct_rate { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string item_name { get; set; }
        /// <summary>
        /// 实际销售价格
        /// </summary>
        public decimal sale_price { get; set; }
        /// <summary>
        /// 折扣标志
        /// </summary>
        public string dsctbar_flag { get; set; }
        /// <summary>
        /// 实际商品代码
        /// </summary>
        public string real_item_no { get; set; }
        /// <summary>
        /// 商品代码
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public string qty { get; set; }
        #endregion
    }

}
