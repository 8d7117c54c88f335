/*
 * Holds one payment entry of a register transaction as a struct whose properties carry ObjectDoc
 * and DefaultCustom metadata for table pos_t_payflow, aliased payflow. Every load and save hook
 * flag is false at both the type and the property level, and the type description marks the type
 * query-only. Five properties are flagged IsPrimaryKey: FlowID, FlowNo, BranchNo, PayWay and
 * VoucherNo. Because it is a struct, every assignment or argument pass copies all fields, so
 * changing a copy leaves the original untouched. default(W83PayFlow) has zero numbers, null
 * strings and DateTime.MinValue dates.
 */
using System;

namespace CylaNex.Model
{
    /* 描述-开始内码：销售付款流水对象
        * 内码      外码                    名称       类型    长度   是否必录    备注
        * 30105801   Com_No	             收银流水号	      numeric(16,0)
        * 30105802   Flow_ID               收银流水号  	Id	    numeric(3,0)
        * 30105803   Flow_No               单号	        char(14)，不NULL
        * 30105804   Sale_Amt              销售金额   	numeric(14,4)，不NULL
        * 30105805   BranchNo              仓库编号	    char类型6位，不NULL
        * 30105806   Pay_Way               付款方式	    char(2)，不允许为空
        *                                                  ('A'=现金,'B'=支票,'C'=银行卡,
        *                                                  'D'=外卡,'E'=储值卡,'F'=消费卡,
        *                                                  'G'=赠送,'J'=现金收支,'N'=购物券,'V'=积分付款)
        * 30105807   Sale_Way              销售方式	    char类型1位，不允许为空
        *                                                  ('A'=销售,'B'=退货,'C'=赠送,'D'=找零)
        * 30105808   Card_No               储值卡号	    varchar(20)，允许为空
        * 30105809   Vip_No                会员卡号	    varchar(20)，允许为空
        * 30105810   Coin_NO               币种	        char类型3位，不允许为空
        *                                                  ('RMB'=人民币,'HKD'=港币,'USD'=美金)
        * 30105811   Coin_Rate             币种汇率	    numeric(6,4)
        * 30105812   Pay_amt               付款金额	    numeric(14,4)，
        *                                                  销售方式为 'D' 时表示找零金额
        * 30105813   Oper_Date             操作日期	    datetime
        * 30105814   Shift_Date            收银日期	    datetime
        * 30105815   OperID                收银员编号  	char(20)，不允许为空
        * 30105816   Counter_No            专柜编号	    varchar(8)，允许为空
        * 30105817   Sale_Man              营业员编号	    char(20)，允许为空
        * 30105818   Memo                  备注	        varchar(40)，null
        * 30105819   Voucher_No            退货原单据	    char(14)，允许为空
        * 30105820   Other1                备注1	        varchar(40)，null
        * 30105821   Other2                备注2	        varchar(40)，null
        * 30105822   Other3                备注3	        varchar(40)，null
        * 30105822   Integral              本单积分	    numeric(14,4)
        */
    [ObjectDoc( "W83PayFlow", "class", "收银流水对象(只允许查询)", "Blue", 22, "", typeof(W83PayFlow) )]
    [DefaultCustom( TableName = "pos_t_payflow", TableAlias = "payflow", IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false )]
    public struct W83PayFlow
    {
           
        /// <summary>
        /// numeric(16,0) is held as a decimal, which represents every 16-digit integer exactly. It
        /// is not part of the key and, unlike most properties here, is not flagged IsRequired.
        /// </summary>
        [ObjectDoc("ComNo", "string", "  收银流水号(numeric(16,0))；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "com_no",IsRequired=false, IsPrimaryKey = false, IsSaveBefore = false, IsLoadAfter = false, IsLoadBefore = false, IsSaveAfter = false)]
        public decimal ComNo { get; set; }

        /// <summary>
        /// numeric(3,0) allows values up to 999. The type is decimal rather than int, so
        /// comparisons with int values go through implicit conversion.
        /// </summary>
        [ObjectDoc("FlowID", "decimal", "  收银流水号(numeric(3,0))；", "Black", 18, "", typeof(decimal))]
        [DefaultCustom(LogicName = "flow_id", IsRequired = true, IsPrimaryKey = true, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public decimal FlowID { get; set; }


                    
        /// <summary>
        /// The char(14) document number, part of the key. A fixed-width char column pads shorter
        /// values with trailing spaces, so text read back may need trimming before it is compared.
        /// </summary>
        [ObjectDoc("FlowNo", "string", "  单号(char(14)，不NULL)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "flow_no", IsRequired = true, IsPrimaryKey = true, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string FlowNo { get; set; }


                    
        /// <summary>
        /// Neither required nor part of the key. Its numeric(14,4) range tops out at
        /// 1234567890.1234-style values, which is ten integer digits.
        /// </summary>
        [ObjectDoc("SaleAmt", "decimal", "  销售金额(numeric(14,4))；", "Black", 18, "", typeof(decimal))]
        [DefaultCustom(LogicName = "sale_amt", IsRequired = false, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public decimal SaleAmt { get; set; }


                    
        /// <summary>
        /// Six-character branch code, part of the key, so the same FlowNo under two branches yields
        /// distinct keys.
        /// </summary>
        [ObjectDoc("BranchNo", "string", "  仓库编号(char类型6位，不NULL)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "branch_no", IsRequired = true, IsPrimaryKey = true, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string BranchNo { get; set; }


                    
        /// <summary>
        /// Part of the key, so two entries that match in every other key field are still told apart
        /// by this code, for example 'A' cash versus 'E' stored-value card.
        /// </summary>
        [ObjectDoc("PayWay", "string", "  付款方式(char(2)，不允许为空)('A'=现金,'B'=支票,'C'=银行卡,'D'=外卡,'E'=储值卡,'F'=消费卡,'G'=赠送,'J'=现金收支,'N'=购物券,'V'=积分付款)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "pay_way", IsRequired = true, IsPrimaryKey = true, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string PayWay { get; set; }


                    
        /// <summary>
        /// Per the description, 'D' marks a change row, and in such a row PayAmt records change
        /// handed back rather than money received. A total of money received therefore has to treat
        /// 'D' rows apart.
        /// </summary>
        [ObjectDoc("SaleWay", "string", "  销售方式(char类型1位，不允许为空)('A'=销售,'B'=退货,'C'=赠送,'D'=找零)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "sale_way", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string SaleWay { get; set; }


                    
        /// <summary>
        /// Stored-value card number, varchar(20). It is flagged IsRequired, while the description
        /// allows it to be empty; it is null on a default struct.
        /// </summary>
        [ObjectDoc("CardNo", "string", "  储值卡号(varchar(20)，允许为空)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "card_no", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string CardNo { get; set; }


                    
        /// <summary>
        /// Member card number, varchar(20). It is null on a default struct until it is set.
        /// </summary>
        [ObjectDoc("VipNo", "string", "  会员卡号(varchar(20)，允许为空)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "vip_no", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string VipNo { get; set; }


                    
        /// <summary>
        /// Three-character currency code from the listed set 'RMB', 'HKD' and 'USD'.
        /// </summary>
        [ObjectDoc("CoinNo", "string", "  币种(char类型3位，不允许为空)('RMB'=人民币,'HKD'=港币,'USD'=美金)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "coin_no", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string CoinNo { get; set; }


                    
        /// <summary>
        /// numeric(6,4) caps the rate at 99.9999. A default struct holds a rate of 0, not 1, until
        /// it is assigned.
        /// </summary>
        [ObjectDoc("CoinRate", "decimal", " 币种汇率(numeric(6,4))；", "Black", 18, "", typeof(decimal))]
        [DefaultCustom(LogicName = "coin_rate", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public decimal CoinRate { get; set; }


                    
        /// <summary>
        /// For example, if 100 is tendered for an 85 sale, 15 is the change amount that a row with
        /// SaleWay 'D' would carry here.
        /// </summary>
        [ObjectDoc("PayAmt", "decimal", " 付款金额(numeric(14,4))；销售方式为 'D' 时表示找零金额", "Black", 18, "", typeof(decimal))]
        [DefaultCustom(LogicName = "pay_amt", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public decimal PayAmt { get; set; }

              
                    
        /// <summary>
        /// Time of the operation itself, kept apart from ShiftDate, the cashier business date. Both
        /// are DateTime.MinValue on a default struct.
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", "  操作日期；", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom(LogicName = "oper_date", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public DateTime OperDate { get; set; }

              
                    
        /// <summary>
        /// Cashier business date, described separately from the operation time in OperDate, so the
        /// two values can differ for the same entry.
        /// </summary>
        [ObjectDoc("ShiftDate", "DateTime", "  收银日期；", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom(LogicName = "shift_date", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public DateTime ShiftDate { get; set; }


                    
        /// <summary>
        /// Cashier code in a char(20) column, so shorter codes come back padded with spaces.
        /// </summary>
        [ObjectDoc("OperID", "string", " 收银员编号(char(20)，不允许为空)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "oper_id", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string OperID { get; set; }


                    
        /// <summary>
        /// Counter code, varchar(8), described as allowed to be empty.
        /// </summary>
        [ObjectDoc("CounterNo", "string", " 专柜编号(varchar(8)，允许为空)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "counter_no", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string CounterNo { get; set; }


                    
        /// <summary>
        /// Salesperson code in a char(20) column, described as allowed to be empty.
        /// </summary>
        [ObjectDoc("SaleMan", "string", " 营业员编号(char(20)，允许为空)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "sale_man", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string SaleMan { get; set; }


                    
        /// <summary>
        /// Free-text note, varchar(40). A longer value exceeds the column.
        /// </summary>
        [ObjectDoc("Memo", "string", "  备注(varchar(40) null)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "memo", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string Memo { get; set; }


                    
        /// <summary>
        /// Part of the key. It refers to the original document of a return and is described as
        /// allowed to be empty.
        /// </summary>
        [ObjectDoc("VoucherNo", "string", "  退货原单据(char(14)，允许为空)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "voucher_no", IsRequired = true, IsPrimaryKey = true, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string VoucherNo { get; set; }


                    
        /// <summary>
        /// Other1, Other2 and Other3 share the same varchar(40) spare-text shape and are null on a
        /// default struct.
        /// </summary>
        [ObjectDoc("Other1", "string", "  备注1(varchar(40) null)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "other1", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string Other1 { get; set; }


                    
        [ObjectDoc("Other2", "string", "  备注2(varchar(40) null)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "other2", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string Other2 { get; set; }


                    
        [ObjectDoc("Other3", "string", "  备注3(varchar(40) null)；", "Black", 18, "", typeof(string))]
        [DefaultCustom(LogicName = "other3", IsRequired = true, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public string Other3 { get; set; }


                    
        /// <summary>
        /// Points earned on this document, numeric(14,4). Like ComNo and SaleAmt, it is not flagged
        /// IsRequired.
        /// </summary>
        [ObjectDoc("Integral", "decimal", " 本单积分(numeric(14,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom(LogicName = "integral", IsRequired = false, IsPrimaryKey = false, IsLoadBefore = false, IsLoadAfter = false, IsSaveAfter = false, IsSaveBefore = false)]
        public decimal Integral { get; set; }
    }
}
