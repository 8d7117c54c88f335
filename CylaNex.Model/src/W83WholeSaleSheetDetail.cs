

/*
 * Describes one line of a wholesale sales sheet named co_salesheet_detail, with price, quantity,
 * tax and batch fields. The last property, CostPrice, gives a SQL subquery as its DefaultCustom
 * source in place of a column name. ItemNo carries the trailing true and ordinal 1 used on
 * W83ItemInfo.ItemNo. Nothing here derives SaleAmt from price and quantity.
 */
namespace CylaNex.Model
{
    [ObjectDoc("W83WholeSaleSheetDetail", "class", "批发销售单明细对象", "Blue", 22, "", typeof(W83WholeSaleSheetDetail))]
    [DefaultCustom("co_salesheet_detail", "", "", true, true, true, true)]
    public class W83WholeSaleSheetDetail
    {
        #region 批发销售单明细对象

        #region  批发销售单明细对象由特征代码自动生成

		/// <summary>
		/// SheetNo and LineNo share the flags true, false, true, true. The other plain columns pass
		/// four true values.
		/// </summary>
		[ObjectDoc("SheetNo", "string", "单号[char] (14) NOT NULL  系统自动生成", "Black", 18, "", typeof(string))]
		[DefaultCustom("sheet_no", "sheet_no", "", true, false, true, true)]
        public string SheetNo { get; set; }
        /// <summary>
        /// LineNo is an int here, whereas the order-line class uses decimal. It carries the
        /// trailing true and ordinal 15.
        /// </summary>
        [ObjectDoc("LineNo", "int", "行号[numeric](4, 0) NOT NULL   系统自动生成", "Black", 18, "", typeof(int))]
        [DefaultCustom("line_no", "line_no", "", true, false, true, true,true,15)]
		public int LineNo { get; set; }
		[ObjectDoc("ItemNo", "string", "货号[char] (13) NOT NULL", "Black", 18, "", typeof(string))]
		[DefaultCustom("item_no", "item_no", "", true, true, true, true,true,1)]
        public string ItemNo { get; set; }
		[ObjectDoc("UnitNo", "string", "单位编号[char] (4) NULL", "Black", 18, "", typeof(string))]
		[DefaultCustom("unit_no", "unit_no", "", true, true, true, true)]
        public string UnitNo { get; set; }
		/// <summary>
		/// UnitFactor passes 1 as its text value, but a new instance reads 0 until it is set.
		/// </summary>
		[ObjectDoc("UnitFactor", "decimal", "大单位因子[decimal](14, 4) NULL", "Black", 18, "", typeof(decimal))]
		[DefaultCustom("unit_factor", "unit_factor", "1", true, true, true, true)]
        public decimal UnitFactor { get; set; }
		[ObjectDoc("SalePrice", "decimal", "售价[decimal](14, 4) NULL", "Black", 18, "", typeof(decimal))]
		[DefaultCustom("sale_price", "sale_price", "0", true, true, true, true)]
        public decimal SalePrice { get; set; }
		/// <summary>
		/// RealPrice is kept beside SalePrice with more decimal places, and neither is derived from
		/// the other.
		/// </summary>
		[ObjectDoc("RealPrice", "decimal", "实际价[decimal](14, 8) NULL", "Black", 18, "", typeof(decimal))]
		[DefaultCustom("real_price", "real_price", "0", true, true, true, true)]
        public decimal RealPrice { get; set; }
		[ObjectDoc("SaleQty", "decimal", "销售数量[decimal](14, 6) NULL", "Black", 18, "", typeof(decimal))]
		[DefaultCustom("sale_qty", "sale_qty", "0", true, true, true, true)]
        public decimal SaleQty { get; set; }
		[ObjectDoc("SaleAmt", "decimal", "销售金额[numeric](14, 4) NULL", "Black", 18, "", typeof(decimal))]
		[DefaultCustom("sale_amt", "sale_amt", "0", true, true, true, true)]
        public decimal SaleAmt { get; set; }
		[ObjectDoc("SaleTax", "decimal", "销项税[numeric](5, 4) NULL", "Black", 18, "", typeof(decimal))]
		[DefaultCustom("sale_tax", "sale_tax", "0", true, true, true, true)]
        public decimal SaleTax { get; set; }
		/// <summary>
		/// IsTax passes "False" with a capital F, while W83ItemInfo writes lower case. bool.Parse
		/// ignores case, so both forms parse the same way there.
		/// </summary>
		[ObjectDoc("IsTax", "bool", "是否含税[char] (1) NULL", "Black", 18, "", typeof(bool))]
		[DefaultCustom("is_tax", "is_tax", "False", true, true, true, true)]
        public bool IsTax { get; set; }
		[ObjectDoc("Other1", "string", "备注[varchar] (30) NULL ", "Black", 18, "", typeof(string))]
		[DefaultCustom("other1", "other1", "", true, true, true, true)]
        public string Other1 { get; set; }
		[ObjectDoc("Other2", "string", "备注[varchar] (30) NULL ", "Black", 18, "", typeof(string))]
		[DefaultCustom("other2", "other2", "", true, true, true, true)]
        public string Other2 { get; set; }
		[ObjectDoc("Other3", "string", "备注[varchar] (30) NULL ", "Black", 18, "", typeof(string))]
		[DefaultCustom("other3", "other3", "", true, true, true, true)]
        public string Other3 { get; set; }
		[ObjectDoc("CurrentSalepx", "decimal", "当前零售价[decimal](16, 4) NULL ", "Black", 18, "", typeof(decimal))]
		[DefaultCustom("current_salepx", "current_salepx", "0", true, true, true, true)]
        public decimal CurrentSalepx { get; set; }
		[ObjectDoc("CurrentInpx", "decimal", "当前进价[decimal](16, 4) NULL", "Black", 18, "", typeof(decimal))]
		[DefaultCustom("current_inpx", "current_inpx", "0", true, true, true, true)]
        public decimal CurrentInpx { get; set; }
		/// <summary>
		/// ValidDate is a string, not a DateTime. The description gives the expected text layout,
		/// but nothing here checks it.
		/// </summary>
		[ObjectDoc("ValidDate", "string", "到期时间 yyyy-MM-dd HH:mm:ss [datetime] NULL ", "Black", 18, "", typeof(string))]
		[DefaultCustom("valid_date", "valid_date", "", true, true, true, true)]
        public string ValidDate { get; set; }
		[ObjectDoc("BatchNo", "string", "批次号[varchar] (20) NULL 进行批次管理的泰格软件需要填写 如 天威、康王、优雅", "Black", 18, "", typeof(string))]
		[DefaultCustom("batch_no", "batch_no", "", true, true, true, true)]
        public string BatchNo { get; set; }
		/// <summary>
		/// The DefaultCustom source is a correlated SQL subquery, named cost_price by the second
		/// argument. It takes MAX(current_costpx) over wh_inout_flow rows whose voucher_no is
		/// non-null, starts with SO and equals this line's sheet_no, with the same item_no and a
		/// real_qty equal to this line's sale_qty. With no matching flow row, MAX yields NULL. Two
		/// lines on one sheet with the same item and quantity read the same value. Its flags end
		/// false, false, false, like the order line's FlowId.
		/// </summary>
		[ObjectDoc("BatchNo", "decimal", "当前成本价(只允许获取)", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("(select max(current_costpx) from wh_inout_flow where  voucher_no is not null and left(voucher_no,2)='SO' and real_qty=co_salesheet_detail.sale_qty and  wh_inout_flow.voucher_no=co_salesheet_detail.sheet_no and wh_inout_flow.item_no=co_salesheet_detail.item_no) ", "cost_price", "0", true, false, false, false)]
        public decimal CostPrice { get; set; }
        #endregion
        #endregion
    }
}
