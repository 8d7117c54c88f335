
/*
 * Describes one line of a wholesale order as plain properties, with attributes that name the
 * co_order_detail columns. SheetNo uses the same sheet_no name as the header's SheetNo. Every
 * DefaultCustom here passes an empty text value. Quantities, prices and amounts are independent
 * decimals, and no property derives one from another.
 */
namespace CylaNex.Model
{
    /// <summary>
    /// 功能:批发销售单明细对象
    /// </summary>
    [ObjectDoc("W83WholeSaleOrderDetail", "class", "批发销售单明细对象", "Blue", 22, "", typeof(W83WholeSaleSheetDetail))]
    [DefaultCustom("co_order_detail", "", "", true, true, true, true)]
    public class W83WholeSaleOrderDetail
    {
        #region 批发销售单明细对象

        #region   批发销售单明细对象由特征代码自动生成
        /// <summary>
        /// FlowId is the only property in this class whose DefaultCustom flags end false, false,
        /// false. All the others end false, false, true. FlowId and LineNo are decimal, even though
        /// the descriptions give whole-number columns.
        /// </summary>
        [ObjectDoc("FlowId", "decimal", "流水号 numeric(9) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("flow_id", "flow_id", "", true, false, false, false)]
        public decimal FlowId { get; set; }
        [ObjectDoc("LineNo", "decimal", "行号 numeric(5) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("line_no", "line_no", "", true, false, false, true)]
        public decimal LineNo { get; set; }
        [ObjectDoc("ItemNo", "string", "货号 char(13) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("item_no", "item_no", "", true, false, false, true)]
        public string ItemNo { get; set; }
        /// <summary>
        /// Nothing here computes SubAmt from OrderQty and InPrice. Whoever fills a line sets all
        /// three separately.
        /// </summary>
        [ObjectDoc("OrderQty", "decimal", "数量 decimal(9) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("order_qty", "order_qty", "", true, false, false, true)]
        public decimal OrderQty { get; set; }
        [ObjectDoc("InPrice", "decimal", "单价 decimal(9) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("in_price", "in_price", "", true, false, false, true)]
        public decimal InPrice { get; set; }
        [ObjectDoc("SubAmt", "decimal", "金额 numeric(9) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("sub_amt", "sub_amt", "", true, false, false, true)]
        public decimal SubAmt { get; set; }
        [ObjectDoc("PackUnit", "string", "包装单位 char(4) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("pack_unit", "pack_unit", "", true, false, false, true)]
        public string PackUnit { get; set; }
        [ObjectDoc("SheetNo", "string", "单据编号 char(14) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("sheet_no", "sheet_no", "", true, false, false, true)]
        public string SheetNo { get; set; }
        [ObjectDoc("UnitNo", "string", "单位 char(4) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("unit_no", "unit_no", "", true, false, false, true)]
        public string UnitNo { get; set; }
        /// <summary>
        /// UnitFactor and RealQty are stored apart from OrderQty, and no property here converts
        /// between units.
        /// </summary>
        [ObjectDoc("UnitFactor", "decimal", "单位数量 numeric(9) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("unit_factor", "unit_factor", "", true, false, false, true)]
        public decimal UnitFactor { get; set; }
        [ObjectDoc("RealQty", "decimal", "发生数量 numeric(9) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("real_qty", "real_qty", "", true, false, false, true)]
        public decimal RealQty { get; set; }
        [ObjectDoc("Other1", "string", "其它1 varchar(60) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("other1", "other1", "", true, false, false, true)]
        public string Other1 { get; set; }
        [ObjectDoc("Other2", "string", "其它2 varchar(60) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("other2", "other2", "", true, false, false, true)]
        public string Other2 { get; set; }
        [ObjectDoc("Other3", "string", "其它3 varchar(60) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("other3", "other3", "", true, false, false, true)]
        public string Other3 { get; set; }
        /// <summary>
        /// TaxRate has no text value, unlike the item's BuyTax and SaleTax, which pass 0.17. An
        /// unset line therefore reads 0.
        /// </summary>
        [ObjectDoc("TaxRate", "decimal", "税率 numeric(9) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("tax_rate", "tax_rate", "", true, false, false, true)]
        public decimal TaxRate { get; set; }
        #endregion


        #endregion
    }
}
