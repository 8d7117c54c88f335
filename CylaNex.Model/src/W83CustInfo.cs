/*
 * Describes a customer record for the ba_cust_info table, with alias cust, as plain
 * auto-properties. Each property carries an ObjectDoc attribute for generated documentation and a
 * DefaultCustom attribute for column mapping. Each property's column name and alias are the same
 * snake_case name, and all four operation flags are on, except for CustNo. CustNo turns the update
 * flag off and is the only property using the nine-argument form, with not-null code 11. Mapping
 * defaults are text even for numeric and bool properties, for example "1" for PaymentMode,
 * PaymentDay and DisplayFlag, "0" for PaymentTerm and CreditAmt, and "1001" for OperID. Value-type
 * properties such as PaymentMode, CreditAmt and OperDate are not nullable, so when unassigned they
 * hold 0, false or DateTime.MinValue rather than null.
 */
using System;

namespace CylaNex.Model
{
    /// <summary>
    /// The class-level mapping uses the seven-argument constructor, so its not-null flag is false
    /// and its message code is 0. It passes a null default and turns the update flag off, unlike
    /// the empty-string defaults on the properties. Because table and column names share one
    /// backing value, TableName and CoulumnsName both read ba_cust_info here, and TableAlias and
    /// AliasName both read cust.
    /// </summary>
    [ObjectDoc("W83CustInfo", "class", "客户信息对象", "Blue", 22, "", typeof(W83CustInfo))]
    [DefaultCustom("ba_cust_info", "cust", null, true, false, true, true)]
    public class W83CustInfo
    {
        /// <summary>
        /// 客户编号
        /// </summary>
        [ObjectDoc("CustNo", "string", "客户编号（char(8) not null primary key）", "Black", 18, "", typeof(string))]
        [DefaultCustom("cust_no", "cust_no", "", true, false, true, true, true, 11)]
        public string CustNo { get; set; }
        /// <summary>
        /// 拼音码
        /// </summary>
        [ObjectDoc("PYM", "string", "拼音码（char(8)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("pym", "pym", "", true, true, true, true)]
        public string PYM { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        [ObjectDoc("CustName", "string", "客户名称（varchar(60)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("cust_name", "cust_name", "", true, true, true, true)]
        public string CustName { get; set; }
        /// <summary>
        /// 区域编号
        /// </summary>
        [ObjectDoc("RegionNo", "string", "区域编号（char(8)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("region_no", "region_no", "", true, true, true, true)]
        public string RegionNo { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        [ObjectDoc("RegionNo", "string", "客户联系人（varchar(18)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("cust_linkman", "cust_linkman", "", true, true, true, true)]
        public string CustLinkman { get; set; }
        /// <summary>
        /// 客户地址
        /// </summary>
        [ObjectDoc("CustAddress", "string", "客户地址（varchar(60)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("cust_address", "cust_address", "", true, true, true, true)]
        public string CustAddress { get; set; }
        /// <summary>
        /// 客户邮编
        /// </summary>
        [ObjectDoc("CustZip", "string", "客户邮编（char(10)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("cust_zip", "cust_zip", "", true, true, true, true)]
        public string CustZip { get; set; }
        /// <summary>
        /// 客户邮箱
        /// </summary>
        [ObjectDoc("CustEmail", "string", "客户邮箱（char(30)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("cust_email", "cust_email", "", true, true, true, true)]
        public string CustEmail { get; set; }
        /// <summary>
        /// 客户电话
        /// </summary>
        [ObjectDoc("CustTel", "string", "客户电话（varchar(35)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("cust_tel", "cust_tel", "", true, true, true, true)]
        public string CustTel { get; set; }
        /// <summary>
        /// 客户传真
        /// </summary>
        [ObjectDoc("CustFax", "string", "客户传真（varchar(18)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("cust_fax", "cust_fax", "", true, true, true, true)]
        public string CustFax { get; set; }
        /// <summary>
        /// 客户银行卡银行
        /// </summary>
        [ObjectDoc("CustAccountBank", "string", "客户银行卡银行（varchar(30)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("cust_account_bank", "cust_account_bank", "", true, true, true, true)]
        public string CustAccountBank { get; set; }
        /// <summary>
        /// 客户银行卡帐号
        /// </summary>
        [ObjectDoc("CustAccountNo", "string", "客户银行卡帐号（varchar(18)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("cust_account_no", "cust_account_no", "", true, true, true, true)]
        public string CustAccountNo { get; set; }
        /// <summary>
        /// 付款方式
        /// </summary>
        [ObjectDoc("PaymentMode", "int", "付款方式 0:电汇 1:转帐 2:承汇 3:现金 4:支票（varchar(1)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("payment_mode", "payment_mode", "1", true, true, true, true)]
        public int PaymentMode { get; set; }
        /// <summary>
        /// 付款条件
        /// </summary>
        [ObjectDoc("PaymentTerm", "int", "付款条件 0:货到付款 1:货到N天付款 2:月结付现 3:月结N号付款 4:半月结N号付款 5:周结周几付款 6:实销实结 7:联营扣点（varchar(1)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("payment_term", "payment_term", "0", true, true, true, true)]
        public int PaymentTerm { get; set; }
        /// <summary>
        /// 付款日期
        /// </summary>
        [ObjectDoc("PaymentTerm", "decimal", "付款日期（int  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("payment_day", "payment_day", "1", true, true, true, true)]
        public int PaymentDay { get; set; }
        /// <summary>
        /// 客户状态
        /// </summary>
        [ObjectDoc("DisplayFlag", "bool", "客户状态（char(1) not null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("display_flag", "display_flag", "1", true, true, true, true)]
        public bool DisplayFlag { get; set; }
        /// <summary>
        /// 信用额度
        /// </summary>
        [ObjectDoc("CreditAmt", "decimal", "信用额度（numeric(14, 4)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("credit_amt", "credit_amt", "0", true, true, true, true)]
        public decimal CreditAmt { get; set; }
        /// <summary>
        /// 操作员编号
        /// </summary>
        [ObjectDoc("OperID", "string", "操作员编号（varchar(20)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", "oper_id", "1001", true, true, true, true)]
        public string OperID { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", "操作时间（datetime  null ）", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("oper_date", "oper_date", "", true, true, true, true)]
        public DateTime OperDate { get; set; }
        /// <summary>
        /// 手机号码
        /// </summary>
        [ObjectDoc("MobileNo", "string", "操作时间（varchar(15)  null ）", "Black", 18, "", typeof(string))]
        [DefaultCustom("mobile_no", "mobile_no", "", true, true, true, true)]
        public string MobileNo { get; set; }
    }
}
