namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// The other names the platform order jobs (Hiboos, Ele, the approval post) give the line's
    /// columns, handing on to them, and the values they carry that the table has no column for.
    /// None is a DataMember or a column (AttributeInfo), so the contract and the generated SQL
    /// stay as they are.
    /// </summary>
    public partial class W82CoBigBuySheetDetail
    {
        /// <summary>条目号 (item_no)</summary>
        public string detail_no { get { return item_no; } set { item_no = value; } }
        /// <summary>进货数量 (buy_qnty)</summary>
        public decimal qty { get { return buy_qnty; } set { buy_qnty = value; } }
        public decimal num { get { return buy_qnty; } set { buy_qnty = value; } }
        /// <summary>销售价 (sale_price)</summary>
        public decimal unit_price { get { return sale_price; } set { sale_price = value; } }
        public decimal price { get { return sale_price; } set { sale_price = value; } }
        public decimal shop_price { get { return sale_price; } set { sale_price = value; } }
        /// <summary>销售金额 (sale_money)</summary>
        public decimal real_amt { get { return sale_money; } set { sale_money = value; } }
        public decimal amt { get { return sale_money; } set { sale_money = value; } }
        public decimal sell_amt { get { return sale_money; } set { sale_money = value; } }

        public string bar_no { get; set; }
        public decimal org_price { get; set; }
        public decimal cost_price { get; set; }
        public decimal dis_amt { get; set; }
    }
}
