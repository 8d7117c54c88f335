/*
 * Models one stock movement row for an item. DBNo gives the direction ('+' in, '-' out), and
 * DBranchNo's meaning depends on it. SheetNo through memo each carry a single DefaultCustom with
 * flags true, false, false, false. From BatchNo on, every property except SaleType instead carries
 * four attributes: TigerV26, TigerV25 and TigerV61 each name a field with those same flags, and
 * Gallatra puts the text '' where a name would go, with all flags false. The class only holds
 * values; SheetNo is described as auto-increment and is not supplied when adding.
 */
using System;

namespace CylaNex.Model
{
    /// <summary>
    /// Every date property is a non-nullable DateTime and every numeric one a non-nullable decimal,
    /// so an unset value is DateTime.MinValue or 0, never null, even where the description says
    /// Null. The described scales differ: InPrice has eight fractional digits, RealQty six,
    /// CurrentCostpx eight in sixteen, and most prices four. For example, 1.23456789 fits InPrice
    /// but exceeds what SalePrice describes. For a '-' row DBranchNo names the source warehouse,
    /// for a '+' row the destination.
    /// </summary>
    public class W83ItemInOutFlow
    {
        /// <summary>
        /// 流水号 numeric(14,0 ) not null 自增长列，添加操作时不需提供
        /// </summary>
        [ObjectDoc("SheetNo", "decimal ", "流水号 numeric(14,0 ) not null 自增长列，添加操作时不需提供", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("sheet_no", "sheet_no", "", true, false, false, false)]
        public decimal SheetNo { get; set; }

        /// <summary>
        /// 原始单号 char(14) Null
        /// </summary>
        [ObjectDoc("VoucherNo", "string ", "原始单号 char(14) Null", "Black", 18, "", typeof(string))]
        [DefaultCustom("voucher_no", "voucher_no", "", true, false, false, false)]
        public string VoucherNo { get; set; }

        /// <summary>
        /// 操作时间 datetime(8 ) Null
        /// </summary>
        [ObjectDoc("OperDate", "datetime ", "操作时间 datetime(8 ) Null", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("oper_date", "oper_date", "", true, false, false, false)]
        public DateTime OperDate { get; set; }

        /// <summary>
        /// 商品货号 char(13) not null
        /// </summary>
        [ObjectDoc("ItemNo", "string ", "商品货号 char(13) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("item_no", "item_no", "", true, false, false, false)]
        public string ItemNo { get; set; }

        /// <summary>
        /// 单位编号 char(4 ) Null
        /// </summary>
        [ObjectDoc("UnitNo", "string ", "单位编号 char(4 ) Null", "Black", 18, "", typeof(string))]
        [DefaultCustom("unit_no", "unit_no", "", true, false, false, false)]
        public string UnitNo { get; set; }

        /// <summary>
        /// 大单位因子 numeric(14,4 ) Null
        /// </summary>
        [ObjectDoc("UnitFactor", "decimal ", "大单位因子 numeric(14,4 ) Null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("unit_factor", "unit_factor", "", true, false, false, false)]
        public decimal UnitFactor { get; set; }

        /// <summary>
        /// 实际数量 decimal(14,6 ) Null
        /// </summary>
        [ObjectDoc("RealQty", "decimal ", "实际数量 decimal(14,6 ) Null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("real_qty", "real_qty", "", true, false, false, false)]
        public decimal RealQty { get; set; }

        /// <summary>
        /// 进价 decimal(14,8 ) Null
        /// </summary>
        [ObjectDoc("InPrice", "decimal ", "进价 decimal(14,8 ) Null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("in_price", "in_price", "", true, false, false, false)]
        public decimal InPrice { get; set; }

        /// <summary>
        /// 售价 numeric(14,4 ) Null
        /// </summary>
        [ObjectDoc("SalePrice", "decimal ", "售价 numeric(14,4 ) Null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("sale_price", "sale_price", "", true, false, false, false)]
        public decimal SalePrice { get; set; }

        /// <summary>
        /// 当前进价 numeric(14,4 ) Null
        /// </summary>
        [ObjectDoc("CurrentInPx", "decimal ", "当前进价 numeric(14,4 ) Null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("current_inpx", "current_inpx", "", true, false, false, false)]
        public decimal CurrentInpx { get; set; }

        /// <summary>
        /// 当前售价 numeric(14,4 ) Null
        /// </summary>
        [ObjectDoc("CurrentSalepx", "decimal ", "当前售价 numeric(14,4 ) Null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("current_salepx", "current_salepx", "", true, false, false, false)]
        public decimal CurrentSalepx { get; set; }

        /// <summary>
        /// 当前成本价 decimal(16,8 ) Null
        /// </summary>
        [ObjectDoc("CurrentCostpx", "decimal ", "当前成本价 decimal(16,8 ) Null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("current_costpx", "current_costpx", "", true, false, false, false)]
        public decimal CurrentCostpx { get; set; }

        /// <summary>
        /// 本条记录金额 numeric(14,4 ) Null
        /// </summary>
        [ObjectDoc("SheetAmt", "decimal ", "本条记录金额 numeric(14,4 ) Null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("sheet_amt", "sheet_amt", "", true, false, false, false)]
        public decimal SheetAmt { get; set; }

        /// <summary>
        /// 仓库编号 char(6 ) Null
        /// </summary>
        [ObjectDoc("BranchNo", "string ", "仓库编号 char(6 ) Null", "Black", 18, "", typeof(string))]
        [DefaultCustom("branch_no", "branch_no", "", true, false, false, false)]
        public string BranchNo { get; set; }

        /// <summary>
        /// 出库记录时表示源仓库，入库记录时表示目的仓库 char(6 ) Null
        /// </summary>
        [ObjectDoc("DBranchNo", "string ", "出库记录时表示源仓库，入库记录时表示目的仓库 char(6 ) Null", "Black", 18, "", typeof(string))]
        [DefaultCustom("d_branch_no", "d_branch_no", "", true, false, false, false)]
        public string DBranchNo { get; set; }

        /// <summary>
        /// 单据类型 char(1 ) not null
        /// </summary>
        [ObjectDoc("TransNo", "string ", "单据类型 char(1 ) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("trans_no", "trans_no", "", true, false, false, false)]
        public string TransNo { get; set; }

        /// <summary>
        /// 出入库标志 +为入库 -为出库 char(1) not null
        /// </summary>
        [ObjectDoc("DBNo", "string ", "出入库标志 +为入库 -为出库 char(1) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("db_no", "db_no", "", true, false, false, false)]
        public string DBNo { get; set; }

        /// <summary>
        /// 供应商或客户编号 char(8 ) Null
        /// </summary>
        [ObjectDoc("SupCustNo", "string ", "供应商或客户编号 char(8 ) Null", "Black", 18, "", typeof(string))]
        [DefaultCustom("supcust_no", "supcust_no", "", true, false, false, false)]
        public string SupCustNo { get; set; }

        /// <summary>
        /// 销售方式 char(1 ) Null
        /// </summary>
        [ObjectDoc("SaleWay", "string ", "销售方式 char(1 ) Null", "Black", 18, "", typeof(string))]
        [DefaultCustom("sale_way", "sale_way", "", true, false, false, false)]
        public string SaleWay { get; set; }

        /// <summary>
        /// 操作员编号 描述 char(20) not null
        /// </summary>
        [ObjectDoc("OperID", "string ", "操作员编号 描述 char(20) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", "oper_id", "", true, false, false, false)]
        public string OperID { get; set; }

        /// <summary>
        /// 结存数量 描述 numeric(14,4 ) Null
        /// </summary>
        [ObjectDoc("PreQty", "decimal ", "结存数量 描述 numeric(14,4 ) Null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("pre_qty", "pre_qty", "", true, false, false, false)]
        public decimal PreQty { get; set; }

        /// <summary>
        /// 到效期 描述 datetime(8 ) Null
        /// </summary>
        [ObjectDoc("ValidDate", "DateTime ", "到效期 描述 datetime(8 ) Null", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("valid_date", "valid_date", "", true, false, false, false)]
        public DateTime ValidDate { get; set; }

        /// <summary>
        /// 描述 varchar(20) Null
        /// </summary>
        [ObjectDoc("Memo", "string ", "描述 varchar(20) Null", "Black", 18, "", typeof(string))]
        [DefaultCustom("memo", "memo", "", true, false, false, false)]
        public string memo { get; set; }

        /// <summary>
        /// 批次号 描述 varchar(20) not null
        /// </summary>
        [ObjectDoc("BatchNo", "string ", "批次号 描述 varchar(20) not null", "Black", 18, "", typeof(string))]
        [Gallatra("''", "batch_no", "", false, false, false, false)]
        [TigerV26("batch_no", "batch_no", "", true, false, false, false)]
        [TigerV25("batch_no", "batch_no", "", true, false, false, false)]
        [TigerV61("batch_no", "batch_no", "", true, false, false, false)]
        public string BatchNo { get; set; }

        /// <summary>
        /// 特售价 描述 numeric(14,6 ) Null
        /// </summary>
        [ObjectDoc("SpecinSalePrice", "decimal ", "特售价 描述 numeric(14,6 ) Null", "Black", 18, "", typeof(decimal))]
        [Gallatra("''", "specin_sale_price", "", false, false, false, false)]
        [TigerV26("specin_sale_price", "specin_sale_price", "", true, false, false, false)]
        [TigerV25("specin_sale_price", "specin_sale_price", "", true, false, false, false)]
        [TigerV61("specin_sale_price", "specin_sale_price", "", true, false, false, false)]
        public decimal SpecinSalePrice { get; set; }

        /// <summary>
        /// 特价开始时间 描述 datetime(8 ) Null
        /// </summary>
        [ObjectDoc("SpecinStartDate", "DateTime ", "特价开始时间 描述 datetime(8 ) Null", "Black", 18, "", typeof(DateTime))]
        [Gallatra("''", "specin_start_date", "", false, false, false, false)]
        [TigerV26("specin_start_date", "specin_start_date", "", true, false, false, false)]
        [TigerV25("specin_start_date", "specin_start_date", "", true, false, false, false)]
        [TigerV61("specin_start_date", "specin_start_date", "", true, false, false, false)]
        public DateTime SpecinStartDate { get; set; }

        /// <summary>
        /// 特价结束时间 描述 datetime(8 ) Null
        /// </summary>
        [ObjectDoc("SpecinEndDate", "DateTime ", "特价结束时间 描述 datetime(8 ) Null", "Black", 18, "", typeof(DateTime))]
        [Gallatra("''", "specin_end_date", "", false, false, false, false)]
        [TigerV26("specin_end_date", "specin_end_date", "", true, false, false, false)]
        [TigerV25("specin_end_date", "specin_end_date", "", true, false, false, false)]
        [TigerV61("specin_end_date", "specin_end_date", "", true, false, false, false)]
        public DateTime SpecinEndDate { get; set; }

        /// <summary>
        /// 生成日期 datetime(8 ) Null
        /// </summary>
        [ObjectDoc("ComDate", "DateTime ", "生成日期 datetime(8 ) Null", "Black", 18, "", typeof(DateTime))]
        [Gallatra("''", "com_date", "", false, false, false, false)]
        [TigerV26("com_date", "com_date", "", true, false, false, false)]
        [TigerV25("com_date", "com_date", "", true, false, false, false)]
        [TigerV61("com_date", "com_date", "", true, false, false, false)]
        public DateTime ComDate { get; set; }

        /// <summary>
        /// 项目时间 描述 datetime(8 ) Null
        /// </summary>
        [ObjectDoc("ProduceDate", "DateTime ", "项目时间 描述 datetime(8 ) Null", "Black", 18, "", typeof(DateTime))]
        [Gallatra("''", "produce_date", "", false, false, false, false)]
        [TigerV26("produce_date", "produce_date", "", true, false, false, false)]
        [TigerV25("produce_date", "produce_date", "", true, false, false, false)]
        [TigerV61("produce_date", "produce_date", "", true, false, false, false)]
        public DateTime ProduceDate { get; set; }

        /// <summary>
        /// 描述 varchar(50) Null
        /// </summary>
        [ObjectDoc("Sphgzh", "string ", "描述 varchar(50) Null", "Black", 18, "", typeof(string))]
        [Gallatra("''", "sphgzh", "", false, false, false, false)]
        [TigerV26("sphgzh", "sphgzh", "", true, false, false, false)]
        [TigerV25("sphgzh", "sphgzh", "", true, false, false, false)]
        [TigerV61("sphgzh", "sphgzh", "", true, false, false, false)]
        public string Sphgzh { get; set; }

        /// <summary>
        /// 描述 varchar(50) Null
        /// </summary>
        [ObjectDoc("Jyjyhgzm", "string ", "描述 varchar(50) Null", "Black", 18, "", typeof(string))]
        [Gallatra("''", "jyjyhgzm", "", false, false, false, false)]
        [TigerV26("jyjyhgzm", "jyjyhgzm", "", true, false, false, false)]
        [TigerV25("jyjyhgzm", "jyjyhgzm", "", true, false, false, false)]
        [TigerV61("jyjyhgzm", "jyjyhgzm", "", true, false, false, false)]
        public string Jyjyhgzm { get; set; }

        /// <summary>
        /// 描述 varchar(50) Null
        /// </summary>
        [ObjectDoc("Jcbg", "string ", "描述 varchar(50) Null", "Black", 18, "", typeof(string))]
        [Gallatra("''", "jcbg", "", false, false, false, false)]
        [TigerV26("jcbg", "jcbg", "", true, false, false, false)]
        [TigerV25("jcbg", "jcbg", "", true, false, false, false)]
        [TigerV61("jcbg", "jcbg", "", true, false, false, false)]
        public string Jcbg { get; set; }

        /// <summary>
        /// 描述 varchar(50) Null
        /// </summary>
        [ObjectDoc("Sjzm", "string ", "描述 varchar(50) Null", "Black", 18, "", typeof(string))]
        [Gallatra("''", "sjzm", "", false, false, false, false)]
        [TigerV26("sjzm", "sjzm", "", true, false, false, false)]
        [TigerV25("sjzm", "sjzm", "", true, false, false, false)]
        [TigerV61("sjzm", "sjzm", "", true, false, false, false)]
        public string Sjzm { get; set; }

        /// <summary>
        /// 描述 datetime(8 ) Null
        /// </summary>
        [ObjectDoc("ScbgRatify", "DateTime ", "描述 datetime(8 ) Null", "Black", 18, "", typeof(DateTime))]
        [Gallatra("''", "scbg_ratify", "", false, false, false, false)]
        [TigerV26("scbg_ratify", "scbg_ratify", "", true, false, false, false)]
        [TigerV25("scbg_ratify", "scbg_ratify", "", true, false, false, false)]
        [TigerV61("scbg_ratify", "scbg_ratify", "", true, false, false, false)]
        public DateTime ScbgRatify { get; set; }

        /// <summary>
        /// 销售方式 char(1 ) Null
        /// </summary>
        [ObjectDoc("SaleType", "string ", "销售方式 char(1 ) Null", "Black", 18, "", typeof(string))]
        [DefaultCustom("sale_type", "sale_type", "", true, false, false, false)]
        public string SaleType { get; set; }

        /// <summary>
        /// 备注1 varchar(20) Null
        /// </summary>
        [ObjectDoc("Other1", "string ", "备注1 varchar(20) Null", "Black", 18, "", typeof(string))]
        [Gallatra("''", "other1", "", false, false, false, false)]
        [TigerV26("other1", "other1", "", true, false, false, false)]
        [TigerV25("other1", "other1", "", true, false, false, false)]
        [TigerV61("other1", "other1", "", true, false, false, false)]
        public string Other1 { get; set; }

        /// <summary>
        /// 备注2 char(40) Null
        /// </summary>
        [ObjectDoc("Other2", "string ", "备注2 char(40) Null", "Black", 18, "", typeof(string))]
        [Gallatra("''", "other2", "", false, false, false, false)]
        [TigerV26("other2", "other2", "", true, false, false, false)]
        [TigerV25("other2", "other2", "", true, false, false, false)]
        [TigerV61("other2", "other2", "", true, false, false, false)]
        public string Other2 { get; set; }

        /// <summary>
        /// 备注3 char(40) Null
        /// </summary>
        [ObjectDoc("Other3", "string ", "备注3 char(40) Null", "Black", 18, "", typeof(string))]
        [Gallatra("''", "other3", "", false, false, false, false)]
        [TigerV26("other3", "other3", "", true, false, false, false)]
        [TigerV25("other3", "other3", "", true, false, false, false)]
        [TigerV61("other3", "other3", "", true, false, false, false)]
        public string Other3 { get; set; }
        /// <summary>
        /// 是否有账款 char(1) Null
        /// </summary>
        [ObjectDoc("是否有账款", "string ", "是否有账款 char(1) Null", "Black", 18, "", typeof(string))]
        [Gallatra("''", "havebill", "", false, false, false, false)]
        [TigerV26("havebill", "havebill", "", true, false, false, false)]
        [TigerV25("havebill", "havebill", "", true, false, false, false)]
        [TigerV61("havebill", "havebill", "", true, false, false, false)]
        public string Havebill { get; set; }
    }
}
