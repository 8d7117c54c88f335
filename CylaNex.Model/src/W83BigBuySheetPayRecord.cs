/*
 * Holds one payment line of a bulk pre-purchase sheet as a mutable class. Its auto-properties
 * carry ObjectDoc and DefaultCustom metadata that ties each one to a column of table
 * co_big_buy_payrecord, aliased record. There are no methods, so values enter and leave only
 * through the setters and getters, and each instance keeps its own copy. SheetNo and lineNo are
 * both flagged IsPrimaryKey and IsAutoNumber, so a row is identified by the pair. The class-level
 * attribute turns on all four load and save flags.
 */
using System; 

namespace CylaNex.Model
{
    /* 描述-开始内码：大宗预购单单据明细信息
     * 内码        外码                     名称                 类型  长度  是否必录 备注
     * 30102801	00000006	Flow_id     	流水号		        int			    否	        IDENTITY (1, 1) NOT NULL 
     * 30102802	==04		sheet_no    	单号	  	char          14          是          系统生成
     * 30102803	00000001	line_no		    行号		numeric       4           是          系统生成
     * 30102804	00000001	oper_date	    操作日期		datetime      8           是         
     * 30102805	00000002	sale_amt     	销售金额	  	numeric(14,4) 9           是      
     * 30102806	==03		sale_way    	销售方式	 	char(1)		  1            是          'A'=销售,'B'=退货
     * 30102807	==03		pay_way     	付款方式	  	char(2)		  2            是          '现金' 等
     * 30102808	==03		coin_no     	币种	  	char(3)		  3            是          'RMB'
     * 30102809	00000002	coin_rate   	汇率	  	numeric(8,4)  6            否          Tigerdefault ((1)
     * 30102810	00000002	pay_amt     	付款金额	    numeric(14,4) 9           是  
     * 30102811		        CardNo      	卡号	    varchar(14)         14           否
     * 30102812	==04		oper_id     	操作员	    varchar(20)         20           是
     * 30102813		        memo    	备注	        varchar(50)	        50          否
     * 30102814		        other1       	其他1	    varchar(50)	        50           否
     * 30102815		        other2       	行备注	    varchar(50)	        50           否
     * 30102816		        other3       	行备注	    varchar(50)	        50           否
     * 描述-结束
     */
    [ObjectDoc("W83BigBuySheetPayRecord", "class", "大宗购物单单据明细信息", "Blue", 22, "", typeof(W83BigBuySheetPayRecord))]
    [DefaultCustom(TableName = "co_big_buy_payrecord", TableAlias = "record",
      IsLoadBefore = true, IsSaveBefore = true, IsLoadAfter = true, IsSaveAfter = true)]
    public class  W83BigBuySheetPayRecord
    {

        #region 属性定义

        /// <summary>
        /// This is the only property here declared with IsLoadFieldRelation = false. The header
        /// records the column as an identity, yet it carries no key flag; the key flags sit on
        /// SheetNo and lineNo.
        /// </summary>
        [ObjectDoc("FlowID", "int", "流水号[int] IDENTITY (1, 1) NOT NULL ", "Black", 18, "", typeof(int))]
        [DefaultCustom("flow_id", LogicName = "flow_id", IsLoadFieldRelation = false)]
        public int FlowID { get; set; }

        /// <summary>
        /// First half of the composite key. The property has no initializer, so a new instance
        /// holds null until it is set, whatever empty-string default the attribute declares. A
        /// value longer than 14 characters exceeds char(14).
        /// </summary>
        [ObjectDoc("SheetNo", "string", "单号（char类型，14个长度）不允许空 系统生成可不填", "Black", 18, "", typeof(string))]
        [DefaultCustom("sheet_no", LogicName = "sheet_no", DefaultValue = "", IsRequired = true, IsPrimaryKey = true, IsAutoNumber = true)]
        public string SheetNo { get; set; }

        /// <summary>
        /// Second half of the composite key, so two lines of the same sheet must differ here. The
        /// column is numeric(4), so only values up to 9999 in magnitude fit, and 10000 does not.
        /// </summary>
        [ObjectDoc("LineNo", "int", "行号(numeric(4,0)) NOT NULL 系统生成", "Black", 18, "", typeof(int))]
        [DefaultCustom("line_no", LogicName = "line_no", DefaultValue = "", IsPrimaryKey=true,IsAutoNumber=true)]
        public int lineNo { get; set; }


        /// <summary>
        /// DateTime is a value type, so an unset instance holds DateTime.MinValue rather than null,
        /// and the empty DefaultValue on the attribute does not alter that.
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", "操作日期 [datetime] NOT NULL", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("oper_date", LogicName = "oper_date", IsRequired=true,DefaultValue="")]
        public DateTime OperDate { get; set; }

        /// <summary>
        /// numeric(14,4) leaves ten digits before the point and four after, so 1234567890.1234 is
        /// the widest value that fits. decimal holds such amounts exactly, with no binary rounding.
        /// </summary>
        [ObjectDoc("SaleAmount", "decimal", "销售金额 [decimal](14, 4)", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("sale_amt", LogicName = "sale_amt", IsRequired = true,DefaultValue="0")]
        public decimal SaleAmount { get; set; }

        /// <summary>
        /// A one-character code: 'A' for a sale and 'B' for a return, per the header. The declared
        /// default is 'A', but the property itself starts as null.
        /// </summary>
        [ObjectDoc("SaleWay", "string", "销售方式[char] (1)（A为销售 B为退货）", "Black", 18, "", typeof(string))]
        [DefaultCustom("sale_way", LogicName = "sale_way", IsRequired = true, DefaultValue = "A")]
        public string SaleWay { get; set; }

        /// <summary>
        /// A code from the letter list in the description, for example 'C' for bank card. The
        /// declared default 'A' is the cash code, while a new instance holds null.
        /// </summary>
        [ObjectDoc("PayWay", "string", "付款方式[char] (2)付款方式(char(2)，不允许为空)('A'=现金,'B'=支票,'C'=银行卡,'D'=外卡,'E'=储值卡,'F'=消费卡,'G'=赠送,'J'=现金收支,'N'=购物券,'V'=积分付款)", "Black", 18, "", typeof(string))]
        [DefaultCustom("pay_way", LogicName = "pay_way", IsRequired = true, DefaultValue = "A")]
        public string PayWay { get; set; }

        /// <summary>
        /// Three-character currency code. The declared default 'RMB' goes with CoinRate's declared
        /// default of 1, but both properties start unset on a new instance.
        /// </summary>
        [ObjectDoc("CoinNo", "string", "币种[char] (3) DEFAULT ('RMB')", "Black", 18, "", typeof(string))]
        [DefaultCustom("coin_no", LogicName = "coin_no", IsRequired = true, DefaultValue = "RMB")]
        public string CoinNo { get; set; }

        /// <summary>
        /// numeric(8,4) caps the rate at 9999.9999. Being a decimal, a new instance holds 0, not
        /// the declared 1.
        /// </summary>
        [ObjectDoc("CoinRate", "decimal", "汇率 [decimal](8, 4) DEFAULT (1)", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("coin_rate", LogicName = "coin_rate", DefaultValue = "1",IsRequired=true)]
        public decimal CoinRate { get; set; }

        /// <summary>
        /// Uses the same numeric(14,4) range as SaleAmount. The two are separate properties, and
        /// nothing in the class keeps them equal or relates either one to CoinRate.
        /// </summary>
        [ObjectDoc("PayAmount", "decimal", "付款金额 [decimal](14, 4) NOT NULL", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("pay_amt", LogicName = "pay_amt", IsRequired = true, DefaultValue = "0")]
        public decimal PayAmount { get; set; }

        /// <summary>
        /// Column card_no, varchar(14), flagged IsRequired with an empty-string default. A new
        /// instance holds null.
        /// </summary>
        [ObjectDoc("CardNo", "string", "卡号[varchar](14)  NULL", "Black", 18, "", typeof(string))]
        [DefaultCustom("card_no", LogicName = "card_no", IsRequired = true, DefaultValue = "")]
        public string CardNo { get; set; }

        [ObjectDoc("OperID", "string", "操作员编号 [char](4) NOT  NULL", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", LogicName = "oper_id", IsRequired = true, DefaultValue = "")]
        public string OperID { get; set; }

        /// <summary>
        /// Memo and the three Other properties share one shape: varchar(50), IsRequired with an
        /// empty-string default, and null on a new instance. A value over 50 characters exceeds the
        /// column.
        /// </summary>
        [ObjectDoc("Memo", "string", "备注 [varchar](50) NOT  NULL", "Black", 18, "", typeof(string))]
        [DefaultCustom("memo", LogicName = "memo", IsRequired = true, DefaultValue = "")]
        public string Memo { get; set; }

        [ObjectDoc("Other1", "string", "其他1 [varchar](50) NOT  NULL", "Black", 18, "", typeof(string))]
        [DefaultCustom("other1", LogicName = "other1", IsRequired = true, DefaultValue = "")]
        public string Other1 { get; set; }

        [ObjectDoc("Other2", "string", "其他2 [varchar](50) NOT  NULL", "Black", 18, "", typeof(string))]
        [DefaultCustom("other2", LogicName = "other2", IsRequired = true, DefaultValue = "")]
        public string Other2 { get; set; }

        [ObjectDoc("Other3", "string", "其他3 [varchar](50) NOT  NULL", "Black", 18, "", typeof(string))]
        [DefaultCustom("other3", LogicName = "other3", IsRequired = true, DefaultValue = "")]
        public string Other3 { get; set; }

        #endregion
    }
}
