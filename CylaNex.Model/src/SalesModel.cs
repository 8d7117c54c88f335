/*
 * Describes a wholesale sales sheet as a master record plus a list of detail rows. Each property
 * carries an ObjectDoc attribute for generated documentation and a DefaultCustom attribute that
 * maps it to a column. The master maps to the co_salesheet table with alias sheet, and the details
 * map to co_salesheet_detail, while the sheet class itself carries an empty table and alias. Every
 * master column has all four operation flags on, except SheetNo, whose update flag is off.
 * WorkDate, TransDate, BranchNo and CustNo use the nine-argument form with not-null codes 12, 13,
 * 14 and 11, so each gets its own validation message.
 */
using System;
using System.Collections.Generic;

namespace CylaNex.Model
{
    /// <summary>
    /// 销售单模型
    /// </summary>
    [ObjectDoc("W83WholeSaleSheet", "class", "批发销售单对象", "Blue", 22, "", typeof(W83WholeSaleSheet))]
    [DefaultCustom("", "", "", true, true, true, true)]
    public class W83WholeSaleSheet
    {
        /// <summary>
        /// 单主信息
        /// </summary>
        [ObjectDoc("Master", "W83WholeSaleSheetMaster", "单头信息", "Black", 18, "", typeof(W83WholeSaleSheetMaster))]
        [DefaultCustom("co_salesheet", "sheet", "", true, true, true, true)]
        public W83WholeSaleSheetMaster Master { get; set; }
        /// <summary>
        /// 单明细信息
        /// </summary>
        [ObjectDoc("Details", "List&lt;W83WholeSaleSheetDetail&gt;", "明细信息", "Black", 18, "", typeof(W83WholeSaleSheetDetail))]
        [DefaultCustom("co_salesheet_detail", "", "", true, true, true, true)]
        public List<W83WholeSaleSheetDetail> Details
        {
            // Details is mapped with an empty alias. Its ObjectDoc passes the row type
            // W83WholeSaleSheetDetail rather than the list type, while the documented type string
            // spells out the list with escaped angle brackets.
            get;
            set;
        }
    }
    /// <summary>
    /// 销售单主信息
    /// </summary>
    [ObjectDoc("W83WholeSaleSheetMaster", "class", "批发销售单单头对象", "Blue", 22, "", typeof(W83WholeSaleSheetMaster))]
    [DefaultCustom("co_salesheet", "sheet", "", true, true, true, true)]
    public class W83WholeSaleSheetMaster
    {
        /// <summary>
        /// 单据编号
        /// </summary>
        [ObjectDoc("SheetNo", "string", "单据编号[char] (14)  NOT NULL Primary key", "Black", 18, "", typeof(string))]
        [DefaultCustom("sheet_no", "sheet_no", "", true, false, true,true)]
        public String SheetNo { get; set; }
        /// <summary>
        /// 开单日期
        /// </summary>
        [ObjectDoc("WorkDate", "DateTime", "开单日期  [datetime] NOT NULL ", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("work_date", "work_date", "", true, true, true, true, true, 12)]
        public DateTime WorkDate { get; set; }

        /// <summary>
        /// 原始单号
        /// </summary>
         [ObjectDoc("VoucherNo", "string", "原始单号[char] (14)  NULL", "Black", 18, "", typeof(string))]
         [DefaultCustom("voucher_no", "voucher_no", "", true, true, true, true)]
        public String VoucherNo { get; set; }

        /// <summary>
        /// 生效日期
        /// </summary>
        [ObjectDoc("TransDate", "DateTime", "生效日期  [datetime] NOT NULL", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("trans_date", "trans_date", "", true, true, true, true, true, 13)]
        public DateTime TransDate { get; set; }
       
        /// <summary>
        /// 门店编号 
        /// </summary>
         [ObjectDoc("BranchNo", "string", "门店编号 [char] (6)  NOT NULL", "Black", 18, "", typeof(string))]
         [DefaultCustom("branch_no", "branch_no", "", true, true, true, true, true, 14)]
        public String BranchNo { get; set; }
        /// <summary>
        /// 客户编号 
        /// </summary>
        [ObjectDoc("CustNo", "string", "客户编号 [char] (8)  NOT NULL", "Black", 18, "", typeof(string))]
        [DefaultCustom("cust_no", "cust_no", "", true, true, true, true, true, 11)]
        public String CustNo { get; set; }
        /// <summary>
        /// 付款方式 
        /// </summary>
         [ObjectDoc("PayWay", "string", "付款方式 [char] (2)  NOT NULL ,｛A：销售、 B：退货、 C：赠送", "Black", 18, "", typeof(string))]
         [DefaultCustom("pay_way", "pay_way", "A", true, true, true, true)]
        public String PayWay { get; set; }
        /// <summary>
        /// 折扣(提供实际金额:{实际金额=实际金额*折扣})
        /// </summary>
         [ObjectDoc("Discount", "decimal", "折扣 [numeric](5, 4) NULL ,默认为1.00", "Black", 18, "", typeof(decimal))]
         [DefaultCustom("discount", "discount", "1", true, true, true, true)]
        public decimal Discount { get; set; }
        /// <summary>
        /// 币种 
        /// </summary>
         [ObjectDoc("CoinNo", "string", "币种[char] (3)  NULL ,默认为RMB ", "Black", 18, "", typeof(string))]
         [DefaultCustom("coin_no", "coin_no", "RMB", true, true, true, true)]
        public String CoinNo { get; set; }

        /// <summary>
        /// The amount columns all default to the text "0". DefaultValue is a string, so decimal
        /// defaults such as this one and the Discount default "1" stay as text inside the
        /// attribute.
        /// </summary>
        [ObjectDoc("RealAmt", "decimal", "实际金额[numeric](14, 4) NULL", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("real_amt", "real_amt", "0", true, true, true, true)]
        public decimal RealAmt { get; set; }
        /// <summary>
        /// 剩余金额
        /// </summary>
        [ObjectDoc("TotalAmt", "decimal", "剩余金额[numeric](14, 4) NULL", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("total_amt", "total_amt", "0", true, true, true, true)]
        public decimal TotalAmt { get; set; }

       /// <summary>
       /// 已收金额
       /// </summary>
        [ObjectDoc("PaidAmt", "decimal", "支付金额[numeric](14, 4) NULL", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("paid_amt", "paid_amt", "0", true, true, true, true)]
        public decimal PaidAmt { get; set; }
        
        /// <summary>
        /// 审核标自 
        /// </summary>
         [ObjectDoc("PaidAmt", "bool", "是否审核[char] (1)  NULL", "Black", 18, "", typeof(bool))]
         [DefaultCustom("approve_flag", "approve_flag", "false", true, true, true, true)]
        public bool ApproveFlag
        {
            // The mapping default is the text "false", while the documented column is char(1). As
            // a bool, the property itself is false whenever it has not been assigned.
            get;
            set;
        }
        
        /// <summary>
        /// 是否引用原单 
        /// </summary>
         [ObjectDoc("SourceFlag", "bool", "是否原订单引用[char] (1)  NULL", "Black", 18, "", typeof(bool))]
         [DefaultCustom("source_flag", "source_flag", "false", true, true, true, true)]
        public bool SourceFlag
        {
            // Like ApproveFlag, this is a bool in the model but is documented as a char(1) column,
            // with the default text "false".
            get;
            set;
        }
        /// <summary>
        /// 操作员 
        /// </summary>
        [ObjectDoc("OperID", "string", "操作人编号[char] (20)  NULL", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", "oper_id", "", true, true, true, true)]
        public String OperID { get; set; }

        /// <summary>
        /// 业务员编号 
        /// </summary>
         [ObjectDoc("SaleMan", "string", "业务员[char] (20)  NULL", "Black", 18, "", typeof(string))]
         [DefaultCustom("sale_man", "sale_man", "", true, true, true, true)]
        public String SaleMan { get; set; }
        /// <summary>
        /// 审核人 
        /// </summary>
         [ObjectDoc("ApproveID", "string", "审核人编号[char] (20)  NULL", "Black", 18, "", typeof(string))]
         [DefaultCustom("approve_id", "approve_id", "", true, true, true, true)]
        public String ApproveID { get; set; }
        
        /// <summary>
        /// 操作日期 
        /// </summary>
         [ObjectDoc("OperDate", "DateTime", "操作时间 [datetime] NULL ", "Black", 18, "", typeof(DateTime))]
         [DefaultCustom("oper_date", "oper_date", "", true, true, true, true)]
        public DateTime OperDate
        {
            // The mapping gives an empty default for this DateTime. Because DateTime is not
            // nullable, an unassigned OperDate holds DateTime.MinValue rather than null.
            get;
            set;
        }
        /// <summary>
        /// 付款日期
        /// </summary>
         [ObjectDoc("PayDate", "DateTime", "付款时间  [datetime] NULL ", "Black", 18, "", typeof(DateTime))]
         [DefaultCustom("pay_date", "pay_date", "", true, true, true, true)]
        public DateTime PayDate
        {
            // Follows the same pattern as OperDate: the documented column allows NULL, but the
            // property is a non-nullable DateTime with an empty mapping default.
            get;
            set;
        }

        /// <summary>
        /// 其他1 
        /// </summary>
         [ObjectDoc("Other1", "string", "其他1[varchar] (100)  NULL", "Black", 18, "", typeof(string))]
         [DefaultCustom("other1", "other1", "", true, true, true, true)]
        public String Other1 { get; set; }
        /// <summary>
        /// 其他2
        /// </summary>
         [ObjectDoc("Other2", "string", "其他2[varchar] (100)  NULL", "Black", 18, "", typeof(string))]
         [DefaultCustom("other2", "other2", "", true, true, true, true)]
        public String Other2 { get; set; }
        /// <summary>
        /// 其他3 
        /// </summary>
         [ObjectDoc("Other3", "string", "账款描述 [varchar] (100) NULL （软件生成无需输入）", "Black", 18, "", typeof(string))]
         [DefaultCustom("other3", "other3", "", true, true, true, true)]
        public String Other3 { get; set; }
        
        /// <summary>
        /// 司机编号 
        /// </summary>
         [ObjectDoc("DriverNo", "string", "[varchar] (20) NULL", "Black", 18, "", typeof(string))]
         [DefaultCustom("driver_no", "driver_no", "", true, true, true, true)]
        public String DriverNo { get; set; }

        /// <summary>
        /// 备注 
        /// </summary>
         [ObjectDoc("Remark", "string", "备注[varchar] (200) NULL", "Black", 18, "", typeof(string))]
         [DefaultCustom("remark", "remark", "", true, true, true, true)]
        public String Remark { get; set; }

    }
}
