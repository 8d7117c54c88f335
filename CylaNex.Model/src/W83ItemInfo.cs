/*
 * Holds one product record as plain auto-properties with no logic. Each property carries two
 * attributes. ObjectDoc gives a display name, a type name, a Chinese description of the backing
 * column, a colour and a size. DefaultCustom repeats the snake_case column name and then passes a
 * text value and flags. Attributes only matter to code that reads them through reflection, so text
 * values such as "0.17" or "true" change nothing inside this class. A new instance holds the C#
 * defaults: null strings, zero numbers, false bools and DateTime.MinValue.
 */
using System;

namespace CylaNex.Model
{
    /// <summary>
    /// The class-level DefaultCustom names item twice. [Serializable] marks instances for the
    /// runtime's serializers, and it is the only class among these model files that carries it.
    /// </summary>
    [ObjectDoc("W83ItemInfo", "class", "商品信息对象", "Blue", 22, "", typeof(W83ItemInfo))]
    [DefaultCustom("item", "item")]
    [Serializable]
    public class W83ItemInfo
    {
        #region  商品信息对象
        /// <summary>
        /// ItemNo, ItemSubNo, ItemName and ClassNo are the only properties here whose DefaultCustom
        /// adds a fifth true and an ordinal. The ordinals run 1, 2, 3, 4 in declaration order.
        /// </summary>
        [ObjectDoc("ItemNo", "string", "商品编号(char(13)，主键)不允许修改", "Black", 18, "", typeof(string))]
        [DefaultCustom("item_no", "item_no", "", true, true, true, true,true,1)]
        public string ItemNo { get; set; }
        /// <summary>
        /// The description marks this column not null, yet the property stays null on a new
        /// instance until it is assigned, because nothing in the class sets strings.
        /// </summary>
        [ObjectDoc("ItemSubNo", "string", "商品条码(varchar类型18位，not null) ", "Black", 18, "", typeof(string))]
        [DefaultCustom("item_subno", "item_subno", "", true, true, true, true, true, 2)]
        public string ItemSubNo { get; set; }
        [ObjectDoc("ItemName", "string", "商品名称(varchar(50)，not null)", "Black", 18, "", typeof(string))]
        [DefaultCustom( "item_name", "item_name", "", true, true, true, true, true, 3)]
        public string ItemName { get; set; }
        [ObjectDoc("ItemSubName", "string", "商品简称(varchar(20)， null)", "Black", 18, "", typeof(string))]
        [DefaultCustom("item_subname", "item_subname", "", true, true, true, true)]
        public string ItemSubName { get; set; }
        [ObjectDoc("PYM", "string", "拼音码(varchar(20)， null)", "Black", 18, "", typeof(string))]
        [DefaultCustom("pym", "pym", "", true, true, true, true)]
        public string PYM { get; set; }
        /// <summary>
        /// ClassNo, BrandNo and UnitNo pass the text values 99, PP and 01 as their third argument.
        /// Most other string properties pass an empty string there.
        /// </summary>
        [ObjectDoc("ClassNo", "string", "类别编码(varchar类型12位，not null)", "Black", 18, "", typeof(string))]
        [DefaultCustom("class_no", "class_no","99",true, true, true, true, true, 4)]
        public string ClassNo { get; set; }
        [ObjectDoc("BrandNo", "string", "品牌编码(char类型6位， null)", "Black", 18, "", typeof(string))]
        [DefaultCustom("brand_no", "brand_no", "PP", true, true, true, true)]
        public string BrandNo { get; set; }
        [ObjectDoc("UnitNo", "string", "单位编码(char(4)， null)", "Black", 18, "", typeof(string))]
        [DefaultCustom("unit_no", "unit_no", "01", true, true, true, true)]
        public string UnitNo { get; set; }
        [ObjectDoc("ItemSize", "string", "商品规格(char类型30位， null)", "Black", 18, "", typeof(string))]
        [DefaultCustom("item_size", "item_size", "", true, true, true, true)]
        public string ItemSize { get; set; }
        [ObjectDoc("ProductArea", "string", " 产地(varchar类型30位， null)", "Black", 18, "", typeof(string))]
        [DefaultCustom("product_area", "product_area", "", true, true, true, true)]
        public string ProductArea { get; set; }
        [ObjectDoc("CounterNo", "string", " 专柜号(varchar类型8位， null)", "Black", 18, "", typeof(string))]
        [DefaultCustom("counter_no", "counter_no", "", true, true, true, true)]
        public string CounterNo { get; set; }
        [ObjectDoc("SupNo", "string", "  供应商编号(char类型8位， null)", "Black", 18, "", typeof(string))]
        [DefaultCustom("sup_no", "sup_no", "", true, true, true, true)]
        public string SupNo { get; set; }
        /// <summary>
        /// Prices are decimal, so a value such as 0.17 keeps exact digits. The descriptions give
        /// the column scale, for example eight decimal places for InPrice and BasePrice but four
        /// for SalePrice and VipPrice.
        /// </summary>
        [ObjectDoc("InPrice", "decimal", "  进价(decimal类型16位，8位小数位)", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("in_price", "in_price", "0", true, true, true, true)]
        public decimal InPrice { get; set; }
        [ObjectDoc("BasePrice", "decimal", "  批发价(decimal类型16位，8位小数位)", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("base_price", "base_price", "0", true, true, true, true)]
        public decimal BasePrice { get; set; }
        [ObjectDoc("SalePrice", "decimal", "  零售价(decimal(16,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("sale_price", "sale_price", "0", true, true, true, true)]
        public decimal SalePrice { get; set; }
        [ObjectDoc("VipPrice", "decimal", "  会员价(decimal(16,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("vip_price", "vip_price", "0", true, true, true, true)]
        public decimal VipPrice { get; set; }
        /// <summary>
        /// Every bool property here is described as a char(1) column. Where a text value is given,
        /// this class writes it in lower case as "true" or "false".
        /// </summary>
        [ObjectDoc("SubPriceFlag", "bool", " 是否不同店不同价（char(1) null）", "Black", 18, "", typeof(bool))]
        [DefaultCustom("sub_price_flag", "sub_price_flag", "false", true, true, true, true)]
        public bool SubPriceFlag { get; set; }
        [ObjectDoc("InStockUnit", "string", " 大单位编号(char(4)， null)", "Black", 18, "", typeof(string))]
        [DefaultCustom("in_stock_unit", "in_stock_unit", "", true, true, true, true)]
        public string InStockUnit { get; set; }
        /// <summary>
        /// InStockFactor's text value is 1, not 0. A new instance still reads 0 until the attribute
        /// text or an assignment sets it.
        /// </summary>
        [ObjectDoc("InStockFactor", "decimal", "  大单位包装数(numeric类型长度16位，保留8位小数位)", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("in_stock_factor", "in_stock_factor", "1", true, true, true, true)]
        public decimal InStockFactor { get; set; }
        [ObjectDoc("InStockSize", "string", " 大单位规格(varchar(20)，NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("in_stock_size", "in_stock_size", "", true, true, true, true)]
        public string InStockSize { get; set; }
        /// <summary>
        /// BuyTax and SaleTax carry their text value as the fraction 0.17, not as 17. They are the
        /// only decimals here besides InStockFactor with a non-zero text value.
        /// </summary>
        [ObjectDoc("BuyTax", "decimal", "  进项税(decimal(14,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("buy_tax", "buy_tax", "0.17", true, true, true, true)]
        public decimal BuyTax { get; set; }
        [ObjectDoc("SaleTax", "decimal", "  销项税(decimal(14,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("sale_tax", "sale_tax", "0.17", true, true, true, true)]
        public decimal SaleTax { get; set; }
        [ObjectDoc("BuyCycle", "decimal", "  采购周期(decimal(14,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("buy_cycle", "buy_cycle", "0", true, true, true, true)]
        public decimal BuyCycle { get; set; }
        [ObjectDoc("ArriveCycle", "decimal", "  到货周期(decimal(14,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("arrive_cycle", "arrive_cycle", "0", true, true, true, true)]
        public decimal ArriveCycle { get; set; }
        /// <summary>
        /// ShelfDay is a non-nullable int. The description allows NULL, but an unset value reads 0,
        /// and the attribute's text value is 30.
        /// </summary>
        [ObjectDoc("ShelfDay", "int", "  保质期（天）(int类型) null", "Black", 18, "", typeof(int))]
        [DefaultCustom("shelf_day", "shelf_day", "30", true, true, true, true)]
        public int ShelfDay { get; set; }
        [ObjectDoc("WasteRate", "decimal", "  损耗率(numeric(14,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("waste_rate", "waste_rate", "0", true, true, true, true)]
        public decimal WasteRate { get; set; }
        [ObjectDoc("BranchBuy", "bool", " 是否允许分店采购（char(1) null）", "Black", 18, "", typeof(bool))]
        [DefaultCustom("branch_buy", "branch_buy", "true", true, true, true, true)]
        public bool BranchBuy { get; set; }
        [ObjectDoc("StopBuy", "bool", " 是否禁止采购（char(1) null）", "Black", 18, "", typeof(bool))]
        [DefaultCustom("stop_buy", "stop_buy", "false", true, true, true, true)]
        public bool StopBuy { get; set; }
        [ObjectDoc("DisplayFlag", "bool", " 是否禁用（char(1) null）", "Black", 18, "", typeof(bool))]
        [DefaultCustom("display_flag", "display_flag", "false", true, true, true, true)]
        public bool DisplayFlag { get; set; }
        /// <summary>
        /// SaleType and WeightFlag keep single-character codes as strings, not enums. The
        /// descriptions list the codes: 1 to 4 for SaleType and 0 to 2 for WeightFlag. Nothing in
        /// this class rejects other text.
        /// </summary>
        [ObjectDoc("SaleType", "string", " 销售方式（1:购销,2：代销按入库单进价结,3:联营按专柜扣点率结,4:代销按售出日进价结）(char(1)NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("sale_type", "sale_type", "1", true, true, true, true)]
        public string SaleType { get; set; }
        [ObjectDoc("WeightFlag", "string", " 称重标志（0:普通,1:称重,2:计数）(char(1)NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("weight_flag", "weight_flag", "0", true, true, true, true)]
        public string WeightFlag { get; set; }
        [ObjectDoc("StockFlag", "bool", " 是否管理库存（char(1) null）", "Black", 18, "", typeof(bool))]
        [DefaultCustom("stock_flag", "stock_flag", "true", true, true, true, true)]
        public bool StockFlag { get; set; }
        /// <summary>
        /// For ChangepxFlag through ItemSonQty, and for CreateDate, DefaultCustom takes only the
        /// two name arguments, with no text value and no flags.
        /// </summary>
        [ObjectDoc("ChangepxFlag", "bool", " 商品是否允许折扣（char(1) null）", "Black", 18, "", typeof(bool))]
        [DefaultCustom("changepx_flag", "changepx_flag")]
        public bool ChangepxFlag { get; set; }
        [ObjectDoc("Grade", "string", " 商品等级(carchar类型10位， null)", "Black", 18, "", typeof(string))]
        [DefaultCustom("grade", "grade")]
        public string Grade { get; set; }
        /// <summary>
        /// BindFlag, ItemSonNo and ItemSonQty hold one child item number and one quantity, so a
        /// record can name at most one child item.
        /// </summary>
        [ObjectDoc("BindFlag", "bool", " 是否捆绑子商品（char(1) null）", "Black", 18, "", typeof(bool))]
        [DefaultCustom("bind_flag", "bind_flag")]
        public bool BindFlag { get; set; }
        [ObjectDoc("ItemSonNo", "string", " 子商品货号(varchar(13)NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("item_son_no", "item_son_no")]
        public string ItemSonNo { get; set; }
        [ObjectDoc("ItemSonQty", "decimal", " 子商品数量(decimal(20,8)NULL)", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("item_son_qty", "item_son_qty")]
        public decimal ItemSonQty { get; set; }
        [ObjectDoc("OperID", "string", " 操作员(char(20)NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", "oper_id", "", true, true, true, true)]
        public string OperID { get; set; }
        /// <summary>
        /// OperDate and CreateDate are non-nullable DateTime, although the descriptions allow NULL.
        /// An instance that is never given a date holds DateTime.MinValue, and the empty third
        /// argument supplies no date text.
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", " 操作日期(DateTime NULL)", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("oper_date", "oper_date", "", true, true, true, true)]
        public DateTime OperDate { get; set; }
        /// <summary>
        /// Num1 to Num5 are five further sale prices, described with six decimal places, and each
        /// passes 0 as its text value.
        /// </summary>
        [ObjectDoc("Num1", "decimal", " 售价1 (numeric(16,6))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("num1", "num1", "0", true, true, true, true)]
        public decimal Num1 { get; set; }
        [ObjectDoc("Num2", "decimal", " 售价2 (numeric(16,6))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("num2", "num2", "0", true, true, true, true)]
        public decimal Num2 { get; set; }
        [ObjectDoc("Num3", "decimal", " 售价3 (numeric(16,6))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("num3", "num3", "0", true, true, true, true)]
        public decimal Num3 { get; set; }
        [ObjectDoc("Num4", "decimal", " 售价4 (numeric(16,6))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("num4", "num4", "0", true, true, true, true)]
        public decimal Num4 { get; set; }
        [ObjectDoc("Num5", "decimal", " 售价5 (numeric(16,6))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("num5", "num5", "0", true, true, true, true)]
        public decimal Num5 { get; set; }
        /// <summary>
        /// Flag1 and Flag2 pass "true" as their text value, but like every bool they read false on
        /// a new instance until set.
        /// </summary>
        [ObjectDoc("Flag1", "bool", " 新品标志（char(1) null）", "Black", 18, "", typeof(bool))]
        [DefaultCustom("flag1", "flag1", "true", true, true, true, true)]
        public bool Flag1 { get; set; }
        [ObjectDoc("Flag2", "bool", " 是否积分（char(1) null）", "Black", 18, "", typeof(bool))]
        [DefaultCustom("flag2", "flag2", "true", true, true, true, true)]
        public bool Flag2 { get; set; }
        [ObjectDoc("Other1", "string", " 备注1(varchar(50)NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("other1", "other1", "", true, true, true, true)]
        public string Other1 { get; set; }
        [ObjectDoc("Other2", "string", " 备注2(varchar(50)NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("other2", "other2", "", true, true, true, true)]
        public string Other2 { get; set; }
        [ObjectDoc("DepartNo", "string", " 部门编号(varchar(25)NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("depart_no", "depart_no", "", true, true, true, true)]
        public string DepartNo { get; set; }
        /// <summary>
        /// PoMinQty passes 0 as its text value. The description gives two decimal places, fewer
        /// than the prices above.
        /// </summary>
        [ObjectDoc("PoMinQty", "decimal", " 最小采购量(decimal(10,2)NULL)", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("po_min_qty", "po_min_qty", "0", true, true, true, true)]
        public decimal PoMinQty { get; set; }
        [ObjectDoc("CreateID", "string", " 创建人编号(varchar(20)NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("create_id", "create_id", "", true, true, true, true)]
        public string CreateID { get; set; }
        [ObjectDoc("CreateDate", "DateTime", " 创建日期(DateTime NULL)", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("create_date", "create_date")]
        public DateTime CreateDate { get; set; }
        #endregion
    }
}
