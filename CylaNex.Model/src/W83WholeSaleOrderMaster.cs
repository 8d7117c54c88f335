/*
 * Holds the header of one wholesale sales order, named co_order_master and sheet at class level.
 * Every property's DefaultCustom passes an empty text value and the flags true, false, false,
 * true. Values are plain auto-properties with no checks. Unset strings stay null, amounts stay 0,
 * ApproveFlag stays false and the three dates stay DateTime.MinValue. Its SheetNo uses the same
 * sheet_no name as the detail lines' SheetNo.
 */
using System;

namespace CylaNex.Model
{
    /// <summary>
    /// 功能:批发销售订单单头对象
    /// </summary>
    [ObjectDoc("W83WholeSaleOrderMaster", "class", "批发销售订单单头对象", "Blue", 22, "", typeof(W83WholeSaleOrderMaster))]
    [DefaultCustom("co_order_master", "sheet", "", true, true, true, true)]
    public class W83WholeSaleOrderMaster
    {
        #region 批发销售订单单头对象

        #region   批发销售订单单头对象由特征代码自动生成
        [ObjectDoc("BranchNo", "string", "仓库 char(6) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("branch_no", "branch_no", "", true, false, false, true)]
        public string BranchNo { get; set; }
        [ObjectDoc("OperId", "string", "操作员 char(20) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", "oper_id", "", true, false, false, true)]
        public string OperId { get; set; }
        /// <summary>
        /// OperDate, WorkDate and ValidDate are non-nullable DateTime. The descriptions allow NULL
        /// for OperDate and ValidDate, but an unset header holds DateTime.MinValue instead.
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", "操作日期 datetime(8) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_date", "oper_date", "", true, false, false, true)]
        public DateTime OperDate { get; set; }
        [ObjectDoc("SheetNo", "string", "单据编号 char(14) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("sheet_no", "sheet_no", "", true, false, false, true)]
        public string SheetNo { get; set; }
        /// <summary>
        /// TotalAmt is not summed from the detail lines here. It and PaidAmt are set independently.
        /// </summary>
        [ObjectDoc("TotalAmt", "decimal", "单据金额 numeric(9) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("total_amt", "total_amt", "", true, false, false, true)]
        public decimal TotalAmt { get; set; }
        /// <summary>
        /// CustNo is declared under the column name sup_no in both DefaultCustom arguments.
        /// </summary>
        [ObjectDoc("CustNo", "string", "客户编号 char(8) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("sup_no", "sup_no", "", true, false, false, true)]
        public string CustNo { get; set; }
        /// <summary>
        /// The description for SaleType and SaleWay says to set A on creation or leave them unset.
        /// Left unset, the string is null.
        /// </summary>
        [ObjectDoc("SaleType", "string", "经销方式(新增时设置为A 或不设) char(1) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("sale_type", "sale_type", "", true, false, false, true)]
        public string SaleType { get; set; }
        [ObjectDoc("WorkDate", "DateTime", "开单日期 datetime(8) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("work_date", "work_date", "", true, false, false, true)]
        public DateTime WorkDate { get; set; }
        [ObjectDoc("TransNo", "string", "类型 char(1) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("trans_no", "trans_no", "", true, false, false, true)]
        public string TransNo { get; set; }
        /// <summary>
        /// PSheetNo is a separate 14-character reference, distinct from SheetNo.
        /// </summary>
        [ObjectDoc("PSheetNo", "string", "流水号 char(14) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("p_sheet_no", "p_sheet_no", "", true, false, false, true)]
        public string PSheetNo { get; set; }
        [ObjectDoc("SaleWay", "string", "销售方式(新增时设置为A 或不设) char(1) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("sale_way", "sale_way", "", true, false, false, true)]
        public string SaleWay { get; set; }
        [ObjectDoc("HastenType", "string", "促销方式 char(1) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("hasten_type", "hasten_type", "", true, false, false, true)]
        public string HastenType { get; set; }
        /// <summary>
        /// CoinCode is a three-character currency code, such as RMB in the description. Nothing
        /// here supplies it automatically.
        /// </summary>
        [ObjectDoc("CoinCode", "string", "币别(RMB) char(3) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("coin_code", "coin_code", "", true, false, false, true)]
        public string CoinCode { get; set; }
        [ObjectDoc("OrderMan", "string", "业务员 char(20) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("order_man", "order_man", "", true, false, false, true)]
        public string OrderMan { get; set; }
        [ObjectDoc("PaidAmt", "decimal", "已付金额 numeric(9) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("paid_amt", "paid_amt", "", true, false, false, true)]
        public decimal PaidAmt { get; set; }
        [ObjectDoc("ValidDate", "DateTime", "有效日期 datetime(8) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("valid_date", "valid_date", "", true, false, false, true)]
        public DateTime ValidDate { get; set; }
        /// <summary>
        /// ApproveFlag and ApproveId are independent. Setting one does not set the other.
        /// </summary>
        [ObjectDoc("ApproveFlag", "bool", "审核标志 char(1) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("approve_flag", "approve_flag", "", true, false, false, true)]
        public bool ApproveFlag { get; set; }
        [ObjectDoc("ApproveId", "string", "审核人 char(20) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("approve_id", "approve_id", "", true, false, false, true)]
        public string ApproveId { get; set; }
        /// <summary>
        /// OrderStatus is a single-character code kept as a string, and this class accepts any
        /// text.
        /// </summary>
        [ObjectDoc("OrderStatus", "string", "订单状态 char(1) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("order_status", "order_status", "", true, false, false, true)]
        public string OrderStatus { get; set; }
        [ObjectDoc("Other1", "string", "其它1 varchar(100) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("other1", "other1", "", true, false, false, true)]
        public string Other1 { get; set; }
        [ObjectDoc("Other2", "string", "其它2 varchar(100) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("other2", "other2", "", true, false, false, true)]
        public string Other2 { get; set; }
        [ObjectDoc("Memo", "string", "备注 varchar(100) null", "Black", 18, "", typeof(string))]
        [DefaultCustom("memo", "memo", "", true, false, false, true)]
        public string Memo { get; set; }
        #endregion
        #endregion
    }
}
