/*
 * Holds one item line of a register sale as a struct mapped by DefaultCustom to table
 * pos_t_saleflow, and the type description marks it query-only. Four properties are flagged
 * IsPrimaryKey: FlowID, FlowNo, BranchNo and ItemNo. ComNo carries only a column name, and every
 * other property sets IsRequired true and IsAutoNumber false. As a struct it is copied whole on
 * assignment, so changing a copy, such as one read from a collection, leaves the stored entry as
 * it was.
 */
using System;
namespace CylaNex.Model
{
      /* 描述-开始内码：销售流水对象
       * 内码        外码                     名称                       类型    长度   是否必录 备注
       * 30104801	                            Com_No	                 收银流水号	numeric(16,0);主键
       * 30104802	                            Flow_ID	                 商品流水号	int，不NULL;主键
       * 30104803	                            Flow_No	                 单号	    char(14)，不NULL;主键
       * 30102804  00000004    BranchNo   仓库编号	    char类型6位，不NULL;主键
       * 30102805  00000005	    ItemNo     商品编码	char(13)，不NULL;主键
       * 30104806	                            Source_Price	        原价	    numeric(14,4)，不NULL
       * 30104807	                            Sale_Price  	        售价	    numeric(14,4)，不NULL

       * 30104808 00000008   Sale_Qty	 销售数量	        numeric(14,4)，不NULL
       * 30104809 00000009   Sale_Amt    商品销售金额	    numeric(14,4)，不NULL
       * 30104810 000000010  Sale_Way    销售方式	        char类型1位，不NULL    (A:销售,B:退货,C:赠送)
       * 30104811 000000011  OperID      收银员	        char(20)，不NULL
       * 30104812 000000012  Sale_Man    营业员	        char(20)，NULL
       * 30104813 000000013  Counter_No  专柜编号	        char类型8位，NULL
       * 30104814 000000014  Oper_Date   操作时间	        datetime(8)，不NULL
       * 30104815 000000015  Reason_No   退货原因编号	    char类型10位，NULL
       * 30104816 000000016  Spec_Flag   特价标志	        char类型1位，NULL   (4:零售物价;5:固定时间特价;6:超量购买特价;7:会员特价;8:促销调价;G:贵宾会员特价;T:阶梯价促销;V:会员价;X:促销赠送方案;Z:促销赠送方案）
       * 30104817 000000017  Item_Remark 备注	            char类型250位，NULL

       * 描述-结束
       */
    [ObjectDoc( "W83SaleFlow", "class", "销售流水对象(只允许查询)主键：仓库编号+单号+行号", "Blue", 22, "", typeof(W83SaleFlow) )]
    [DefaultCustom( TableName = "pos_t_saleflow" )]
    public struct W83SaleFlow
    {
        /// <summary>
        /// numeric(16,0) held as a decimal, which keeps every 16-digit integer exact. It is not
        /// part of the key.
        /// </summary>
        [ObjectDoc( "ComNo", "decimal", "收银流水号(numeric(16,0))；", "Black", 18, "", typeof( decimal ) )]
        [DefaultCustom( LogicName = "com_no" )]
        public decimal ComNo { get; set; }

        /// <summary>
        /// Item line number within the document and part of the four-field key. Unlike the
        /// same-named property in W83PayFlow, it is an int.
        /// </summary>
        [ObjectDoc( "FlowID", "int", "商品流水号(numeric(3,0))；", "Black", 18, "", typeof(int) )]
        [DefaultCustom( LogicName = "flow_id", IsRequired = true, IsPrimaryKey = true, IsAutoNumber = false )]
        public int FlowID { get; set; }

        /// <summary>
        /// The char(14) document number, part of the key. A fixed-width char column pads shorter
        /// values with trailing spaces.
        /// </summary>
        [ObjectDoc( "FlowNo", "decimal", "单号(char(14)，不NULL)；", "Black", 18, "", typeof(decimal) )]
        [DefaultCustom( LogicName = "flow_no", IsRequired = true, IsPrimaryKey = true, IsAutoNumber = false )]
        public string FlowNo { get; set; }

        /// <summary>
        /// Six-character branch code, part of the key, so equal document numbers in different
        /// branches stay distinct.
        /// </summary>
        [ObjectDoc( "BranchNo", "string", "仓库编号(char类型6位，不NULL)；", "Black", 18, "", typeof(string) )]
        [DefaultCustom( LogicName = "branch_no", IsRequired = true, IsPrimaryKey = true, IsAutoNumber = false )]
        public string BranchNo { get; set; }

        /// <summary>
        /// char(13) item code, part of the key, so a document can hold several lines that differ
        /// only in item.
        /// </summary>
        [ObjectDoc( "ItemNo", "string", "商品编码(char(13)，不NULL)；", "Black", 18, "", typeof(string) )]
        [DefaultCustom( LogicName = "item_no", IsRequired = true, IsPrimaryKey = true, IsAutoNumber = false )]
        public string ItemNo { get; set; }

        /// <summary>
        /// Original price before any special pricing. For example, an original price of 12.0000
        /// sold at 9.9000 gives a per-unit difference of 2.1000, and SpecFlag records which pricing
        /// rule applied.
        /// </summary>
        [ObjectDoc( "SourcePrice", "decimal", "原价(numeric(14,4))；", "Black", 18, "", typeof( decimal ) )]
        [DefaultCustom( LogicName = "source_price", IsRequired = true, IsPrimaryKey = false, IsAutoNumber = false )]
        public decimal SourcePrice { get; set; }

        /// <summary>
        /// Actual unit selling price, numeric(14,4).
        /// </summary>
        [ObjectDoc( "SourcePrice", "decimal", "售价(numeric(14,4))；", "Black", 18, "", typeof( decimal ) )]
        [DefaultCustom( LogicName = "sale_price", IsRequired = true, IsPrimaryKey = false, IsAutoNumber = false )]
        public decimal SalePrice { get; set; }
        /// <summary>
        /// numeric(14,4) allows fractional quantities such as 1.2500.
        /// </summary>
        [ObjectDoc( "SaleQty", "decimal", "销售数量(numeric(14,4))；", "Black", 18, "", typeof( decimal ) )]
        [DefaultCustom( LogicName = "sale_qty", IsRequired = true, IsPrimaryKey = false, IsAutoNumber = false )]
        public decimal SaleQty { get; set; }

        /// <summary>
        /// Stored on its own; nothing in the struct derives it from SalePrice times SaleQty. So
        /// 9.9000 × 2 appears here as 19.8000 only if the writer stored it that way.
        /// </summary>
        [ObjectDoc( "SaleAmt", "decimal", "商品销售金额(numeric(14,4))；", "Black", 18, "", typeof( decimal ) )]
        [DefaultCustom( LogicName = "sale_amt", IsRequired = true, IsPrimaryKey = false, IsAutoNumber = false )]
        public decimal SaleAmt { get; set; }

        /// <summary>
        /// 'A' sale, 'B' return, 'C' gift. Unlike W83PayFlow, this type has no 'D' change code.
        /// </summary>
        [ObjectDoc( "SaleWay", "string", "销售方式(A:销售,B:退货,C:赠送)；", "Black", 18, "", typeof(string) )]
        [DefaultCustom( LogicName = "sale_way", IsRequired = true, IsPrimaryKey = false, IsAutoNumber = false )]
        public string SaleWay { get; set; }

        [ObjectDoc( "OperID", "string", " 收银员(char(20)，不NULL)；", "Black", 18, "", typeof(string) )]
        [DefaultCustom( LogicName = "oper_id", IsRequired = true, IsPrimaryKey = false, IsAutoNumber = false )]
        public string OperID { get; set; }

        /// <summary>
        /// Per the description, '9999' stands in when no salesperson was chosen at sale time. The
        /// property itself still starts as null.
        /// </summary>
        [ObjectDoc( "SaleMan", "string", " 营业员（销售时没有选择营业员默认是9999）(char(20)，NULL)；", "Black", 18, "", typeof(string) )]
        [DefaultCustom( LogicName = "sale_man", IsRequired = true, IsPrimaryKey = false, IsAutoNumber = false )]
        public string SaleMan { get; set; }

        /// <summary>
        /// Per the description, '9999' is also used here when no counter was chosen. Width is
        /// char(8).
        /// </summary>
        [ObjectDoc( "CounterNo", "string", " 专柜编号（销售时没有选择专柜默认是9999）(char类型8位，NULL)；", "Black", 18, "", typeof(string) )]
        [DefaultCustom( LogicName = "counter_no", IsRequired = true, IsPrimaryKey = false, IsAutoNumber = false )]
        public string CounterNo { get; set; }

        [ObjectDoc( "OperDate", "DateTime", " 操作时间", "Black", 18, "", typeof( DateTime ) )]
        [DefaultCustom( LogicName = "oper_date", IsRequired = true, IsPrimaryKey = false, IsAutoNumber = false )]
        public DateTime OperDate { get; set; }

        /// <summary>
        /// Return reason code, char(10). Its description ties it to return lines, meaning SaleWay
        /// 'B'.
        /// </summary>
        [ObjectDoc( "ReasonNo", "string", " 退货原因编号(char类型10位，NULL)", "Black", 18, "", typeof(string) )]
        [DefaultCustom( LogicName = "reason_no", IsRequired = true, IsPrimaryKey = false, IsAutoNumber = false )]
        public string ReasonNo { get; set; }

        /// <summary>
        /// One-character pricing-rule code. Per the list, 'X' and 'Z' both name promotional gift
        /// schemes.
        /// </summary>
        [ObjectDoc( "SpecFlag", "string", " 特价标志（4:零售物价;5:固定时间特价;6:超量购买特价;7:会员特价;8:促销调价;G:贵宾会员特价;T:阶梯价促销;V:会员价;X:促销赠送方案;Z:促销赠送方案）", "Black", 18, "", typeof(string) )]
        [DefaultCustom( LogicName = "spec_flag", IsRequired = true, IsPrimaryKey = false, IsAutoNumber = false )]
        public string SpecFlag { get; set; }

        /// <summary>
        /// Item note in a char(250) column, so short notes come back padded to full width.
        /// </summary>
        [ObjectDoc( "ItemRemark", "string", " 备注(char类型250位，NULL)", "Black", 18, "", typeof(string) )]
        [DefaultCustom( LogicName = "item_remark", IsRequired = true, IsPrimaryKey = false, IsAutoNumber = false )]
        public string ItemRemark { get; set; }
    }
}
