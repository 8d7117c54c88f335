using System;
using System.Collections.Generic;
/// <summary>
/// Model版本号
/// </summary>
[assembly: System.Reflection.AssemblyVersion("1.0.7.0")]
namespace CylaNex.Model
{
    #region W83SupInfo 供应商
    /// <summary>
    /// 供应商
    /// </summary>
    [ObjectDoc("W83SupInfo", "class", "供应商信息对象", "Blue", 22, "", typeof(W83SupInfo))]
    [DefaultCustom("ba_sup_info", "sup", null, true, true, true, true)]
    public class W83SupInfo
    {
        #region Model字段定义
        /// <summary>
        /// 供应商编号(char类型8位)；必须提供
        /// </summary>
        [ObjectDoc("SupNo", "string", "   供应商编号(char类型8位)；必须提供", "Black", 18, "", typeof(string))]
        [DefaultCustom("sup_no", "sup_no", "", true, false, true, true, true, 20)]
        public string SupNo { set; get; }

        /// <summary>
        /// 供应商拼音码(char类型8位)；允许空
        /// </summary>
        [ObjectDoc("PYM", "string", "  供应商拼音码(char类型8位)；允许空", "Black", 18, "", typeof(string))]
        [DefaultCustom("pym", "pym", "", true, true, true, true)]
        public string PYM { set; get; }

        /// <summary>
        /// 供应商名称(char类型50位)；必须提供
        /// </summary>
        [ObjectDoc("SupName", "string", " 供应商名称(char(50))；必须提供", "Black", 18, "", typeof(string))]
        [DefaultCustom("sup_name", "sup_name", "", true, true, true, true, true, 21)]
        public string SupName { set; get; }

        /// <summary>
        /// 供应商类型(char类型1位)；必须提供（1=供应商 2=专柜商）
        /// </summary>
        [ObjectDoc("SupName", "string", " 供应商编号(char类型1位)；必须提供（1=供应商 2=专柜商）；", "Black", 18, "", typeof(string))]
        [DefaultCustom("sup_type", "sup_type", "1", true, true, true, true)]
        public int SupType { set; get; }

        /// <summary>
        /// 供应商区域(char类型8位)；允许空；如果有值，必须和软件中的区域编号一致；
        /// </summary>
        [ObjectDoc("RegionNo", "string", " 供应商区域(char类型8位)；允许空，如果有值，必须和软件中的区域编号一致；", "Black", 18, "", typeof(string))]
        [DefaultCustom("region_no", "region_no", "01", true, true, true, true)]
        public string RegionNo { set; get; }

        /// <summary>
        /// 联系人(char类型10位)；允许空；
        /// </summary>
        [ObjectDoc("SupLinkman", "string", "联系人(char类型10位)；允许空；", "Black", 18, "", typeof(string))]
        [DefaultCustom("sup_linkman_b", "sup_linkman_b", "", true, true, true, true)]
        public string SupLinkman { set; get; }

        /// <summary>
        /// 供应商地址(char(50))；允许空；
        /// </summary>
        [ObjectDoc("SupAddress", "string", "供应商地址(char(50))；允许空；", "Black", 18, "", typeof(string))]
        [DefaultCustom("sup_address_b", "sup_address_b", "", true, true, true, true)]
        public string SupAddress { set; get; }

        /// <summary>
        /// 供应商邮编(char类型10位)；允许空；
        /// </summary>
        [ObjectDoc("SupPost", "string", "供应商邮编(char类型10位)；允许空；", "Black", 18, "", typeof(string))]
        [DefaultCustom("sup_post_b", "sup_post_b", "", true, true, true, true)]
        public string SupPost { set; get; }

        /// <summary>
        /// 供应商电话(char类型8位)；允许空；
        /// </summary>
        [ObjectDoc("SupTel", "string", "供应商电话(char类型8位)；允许空；", "Black", 18, "", typeof(string))]
        [DefaultCustom("sup_tel_b", "sup_tel_b", "", true, true, true, true)]
        public string SupTel { set; get; }

        /// <summary>
        /// 供应商传真(char(20))；允许空；
        /// </summary>
        [ObjectDoc("SupFax", "string", "供应商传真(char(20))；允许空；", "Black", 18, "", typeof(string))]
        [DefaultCustom("sup_fax_b", "sup_fax_b", "", true, true, true, true)]
        public string SupFax { set; get; }

        /// <summary>
        /// 供应商开户行(char类型40位)；允许空；
        /// </summary>
        [ObjectDoc("AccountBank", "string", "供应商开户行(char类型40位)；允许空；", "Black", 18, "", typeof(string))]
        [DefaultCustom("account_bank", "account_bank", "", true, true, true, true)]
        public string AccountBank { set; get; }

        /// <summary>
        /// 供应商银行账户(char类型30位)；允许空；
        /// </summary>
        [ObjectDoc("AccountNo", "string", "供应商银行账户(char类型30位)；允许空；", "Black", 18, "", typeof(string))]
        [DefaultCustom("account_no", "account_no", "", true, true, true, true)]
        public string AccountNo { set; get; }

        /// <summary>
        /// 供应商状态(bit类型)；不允许空；（true：1，false：0）
        /// </summary>
        [ObjectDoc("DisplayFlag", "bool", "供应商状态；", "Black", 18, "", typeof(bool))]
        [DefaultCustom("display_flag", "display_flag", "true", true, true, true, true)]
        public bool DisplayFlag { set; get; }

        /// <summary>
        /// 最后一次操作人(char(20))；允许空；
        /// </summary>
        [ObjectDoc("OperID", "string", "最后一次操作人(char(20))；允许空；", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", "oper_id", "", true, true, true, true)]
        public string OperID { set; get; }

        /// <summary>
        /// 最后一次操作日期(datetime类型)；不允许空；
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", "最后一次操作日期(datetime类型)；不允许空；", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("oper_date", "oper_date", null, true, true, true, true)]
        public DateTime OperDate { set; get; }

        /// <summary>
        /// 付款方式(char(1))；允许空；
        /// </summary>
        [ObjectDoc("PaymentMode", "string", "付款方式(char(1))；允许空；", "Black", 18, "", typeof(string))]
        [DefaultCustom("payment_mode", "payment_mode", "0", true, true, true, true)]
        public string PaymentMode { set; get; }

        /// <summary>
        /// 付款条件(char(1))；允许空；
        /// </summary>
        [ObjectDoc("PaymentTerm", "string", "付款条件(char(1))；允许空；", "Black", 18, "", typeof(string))]
        [DefaultCustom("payment_term", "payment_term", "0", true, true, true, true)]
        public string PaymentTerm { set; get; }
        /// <summary>
        /// 凭证类别(char(1))；允许空；
        /// </summary>
        [ObjectDoc("voucher_type", "string", "凭证类别(char(1))；允许空；", "Black", 18, "", typeof(string))]
        [DefaultCustom("voucher_type", "voucher_type", "0", true, true, true, true)]
        public string VoucherType { set; get; }
        #endregion
    }
    #endregion

    #region W83OrderInfo 采购订单
    /// <summary>
    /// 采购订单
    /// </summary>
    [ObjectDoc("W83OrderInfo", "class", "订单信息对象", "Blue", 22, "", typeof(W83OrderInfo))]
    [DefaultCustom("orderInfo", "orderInfo", null, true, true, true, true)]
    public class W83OrderInfo
    {
        #region Model字段定义
        /// <summary>
        /// 单头信息
        /// </summary>
        [ObjectDoc("Master", "W83OrderMaster", "单头", "Black", 18, "", typeof(W83OrderMaster))]
        [DefaultCustom("co_order_master", "master", null, true, true, true, true)]
        public W83OrderMaster Master { set; get; }

        /// <summary>
        /// 单据明细
        /// </summary>
        [ObjectDoc("Details", "List&lt;W83OrderDetail&gt;", "单据明细", "Black", 18, "", typeof(W83OrderDetail))]
        [DefaultCustom("co_order_detail", "details", null, true, true, true, true)]
        public List<W83OrderDetail> Details { set; get; }
        #endregion
    }
    #endregion

    #region W83OrderMaster 采购订单单头
    /// <summary>
    /// 采购订单单头
    /// </summary>
    [ObjectDoc("W82OrderMaster", "class", "订单单头信息对象", "Blue", 22, "", typeof(W83OrderMaster))]
    [DefaultCustom("co_order_master", "master", null, true, true, true, true)]
    public class W83OrderMaster
    {
        #region Model字段定义
        /// <summary>
        /// 单号（char(14)，主键不允许重复） 系统生成可不填
        /// </summary>
        [ObjectDoc("SheetNo", "string", "单号（char(14)，主键不允许重复） 系统生成可不填", "Black", 18, "", typeof(string))]
        [DefaultCustom("sheet_no", "sheet_no", "", true, true, true, true)]
        public string SheetNo { set; get; }
        /// <summary>
        /// 开单日期；必须提供
        /// </summary>
        [ObjectDoc("WorkDate", "DateTime", "开单日期；必须提供", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("work_date", "work_date", "", true, true, true, true, true, 12)]
        public DateTime WorkDate { set; get; }

        /// <summary>
        /// 供应商编号(char类型8位)；必须提供
        /// </summary>
        [ObjectDoc("SupCustNo", "string", "供应商、客户编号(char类型8位)；必须提供", "Black", 18, "", typeof(string))]
        [DefaultCustom("sup_no", "sup_no", "", true, true, true, true, true, 20)]
        public string SupCustNo { set; get; }
        /// <summary>
        /// 仓库编号(char类型6位)；必须提供
        /// </summary>
        [ObjectDoc("BranchNo", "string", "仓库编号(char类型6位)；必须提供", "Black", 18, "", typeof(string))]
        [DefaultCustom("branch_no", "branch_no", "", true, true, true, true, true, 14)]
        public string BranchNo { set; get; }
        /// <summary>
        /// 业务员(char(20)）；必须提供
        /// </summary>
        [ObjectDoc("OrderMan", "string", "业务员(char(20)）；必须提供", "Black", 18, "", typeof(string))]
        [DefaultCustom("order_man", "order_man", "1001", true, true, true, true)]
        public string OrderMan { set; get; }
        /// <summary>
        /// 有效日期；
        /// </summary>
        [ObjectDoc("ValidDate", "DateTime", "有效日期；", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("valid_date", "valid_date", "", true, true, true, true)]
        public DateTime ValidDate { set; get; }
        /// <summary>
        /// 操作员(char(20)）；必须提供
        /// </summary>
        [ObjectDoc("OperID", "string", "操作员(char(20)）；必须提供", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", "oper_id", "1001", true, true, true, true)]
        public string OperID { set; get; }

        /// <summary>
        /// 操作日期；
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", "操作日期；", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("oper_date", "oper_date", "", true, true, true, true)]
        public DateTime OperDate { set; get; }
        /// <summary>
        /// 单据金额(numeric(16,4))；必须提供
        /// </summary>
        [ObjectDoc("TotalAmt", "decimal", "单据金额(numeric(16,4))；必须提供", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("total_amt", "total_amt", "0", true, true, true, true)]
        public decimal TotalAmt { set; get; }
        /// <summary>
        /// 订单状态(0:未进货，1:部分进货，2全部进货)
        /// </summary>
        [ObjectDoc("OrderStatus", "string", "订单状态(0:未进货，1:部分进货，2全部进货)", "Black", 18, "", typeof(string))]
        [DefaultCustom("order_status", "order_status", "0", true, true, true, true)]
        public string OrderStatus { set; get; }

        /// <summary>
        /// 采购方式（1:正常采购,2:促销特价采购,3:赠送采购)
        /// </summary>
        [ObjectDoc("SaleType", "string", "采购方式（1:正常采购,2:促销特价采购,3:赠送采购)", "Black", 18, "", typeof(string))]
        [DefaultCustom("sale_type", "sale_type", "1", true, true, true, true)]
        public string SaleType { set; get; }
        /// <summary>
        /// 审核人(char(20)，如果单据已审核，此处必须提供，如果单据未审核，此处可以为空为NULL)
        /// </summary>
        [ObjectDoc("ApproveID", "string", " 审核人(char(20)，如果单据已审核，此处必须提供，如果单据未审核，此处可以为空为NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("approve_id", "approve_id", "", true, true, true, true)]
        public string ApproveID { set; get; }
        /// <summary>
        /// 是否审核(true为审核，false为未审核)
        /// </summary>
        [ObjectDoc("ApproveFlag", "bool", "是否审核(true为审核，false为未审核)", "Black", 18, "", typeof(bool))]
        [DefaultCustom("approve_flag", "approve_flag", "0", true, true, true, true)]
        public bool ApproveFlag { set; get; }

        /// <summary>
        /// 备注(char类型100位，NULL）
        /// </summary>
        [ObjectDoc("Memo", "string", "备注(char类型100位，NULL）", "Black", 18, "", typeof(string))]
        [DefaultCustom("memo", "memo", "", true, true, true, true)]
        public string Memo { set; get; }

        /// <summary>
        /// 其他1(char类型100位，NULL）
        /// </summary>
        [ObjectDoc("Other1", "string", "其他1(char类型100位，NULL）", "Black", 18, "", typeof(string))]
        [DefaultCustom("other1", "other1", "", true, true, true, true)]
        public string Other1 { set; get; }

        /// <summary>
        /// 原始单号(char(14)，NULL）
        /// </summary>
        [ObjectDoc("VoucherNo", "string", "原始单号(char(14)，NULL）", "Black", 18, "", typeof(string))]
        [DefaultCustom("voucher_no", "voucher_no", "", true, true, true, true)]
        public string VoucherNo { set; get; }
        #endregion
    }
    #endregion

    #region W83OrderDetail 采购订单单身
    /// <summary>
    /// 采购订单单身
    /// </summary>
    [ObjectDoc("W83OrderDetail", "class", "订单明细信息对象", "Blue", 22, "", typeof(W83OrderDetail))]
    [DefaultCustom("co_order_detail", "details", null, true, true, true, true)]
    public class W83OrderDetail
    {
        #region Model字段定义
        /// <summary>
        /// 单号（char(14)） NOT NULL 系统生成可以不填
        /// </summary>
        [ObjectDoc("SheetNo", "string", "单号（char(14)） NOT NULL 系统生成可以不填", "Black", 18, "", typeof(string))]
        [DefaultCustom("sheet_no", "sheet_no", "", true, true, true, true)]
        public string SheetNo { set; get; }
        /// <summary>
        /// 行号(numeric(4,0)) NOT NULL 系统生成
        /// </summary>
        [ObjectDoc("LineNo", "int", "行号(numeric(4,0)) NOT NULL 系统生成", "Black", 18, "", typeof(int))]
        [DefaultCustom("line_no", "line_no", "1", true, true, true, true, true, 15)]
        public int LineNo { set; get; }
        /// <summary>
        /// 商品编码(char(13) NOT NULL)
        /// </summary>
        [ObjectDoc("ItemNo", "string", "商品编码(char(13) NOT NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("item_no", "item_no", "", true, true, true, true, true, 1)]
        public string ItemNo { set; get; }
        /// <summary>
        /// 单位编号(char(4) NULL)
        /// </summary>
        [ObjectDoc("UnitNo", "string", "单位编号(char(4) NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("unit_no", "unit_no", "", true, true, true, true)]
        public string UnitNo { set; get; }

        /// <summary>
        /// 大包装因子(numeric(14,4))
        /// </summary>
        [ObjectDoc("UnitNo", "decimal", "大包装因子(numeric(14,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("unit_factor", "unit_factor", "0", true, true, true, true)]
        public decimal UnitFactor { set; get; }
        /// <summary>
        /// 进价(decimal类型14位，8位小数位)
        /// </summary>
        [ObjectDoc("InPrice", "decimal", "进价(decimal类型14位，8位小数位)", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("in_price", "in_price", "0", true, true, true, true)]
        public decimal InPrice { set; get; }

        /// <summary>
        /// 订单数量(decimal(14,6))
        /// </summary>
        [ObjectDoc("OrderQty", "decimal", "订单数量(decimal(14,6))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("order_qty", "order_qty", "0", true, true, true, true)]
        public decimal OrderQty { set; get; }
        /// <summary>
        /// 商品金额(numeric(16,4))
        /// </summary>
        [ObjectDoc("SubAmt", "decimal", "商品金额(numeric(16,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("sub_amt", "sub_amt", "0", true, true, true, true)]
        public decimal SubAmt { set; get; }
        /// <summary>
        /// 已采购数量(numeric(16,4))
        /// </summary>
        [ObjectDoc("RealQty", "decimal", "已采购数量(numeric(16,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("real_qty", "real_qty", "0", true, true, true, true)]
        public decimal RealQty { set; get; }

        /// <summary>
        /// 其他1(char类型60位 NULL)
        /// </summary>
        [ObjectDoc("Other1", "string", "其他1(char类型60位 NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("other1", "other1", "", true, true, true, true)]
        public string Other1 { set; get; }

        /// <summary>
        /// 其他2(char类型60位 NULL)
        /// </summary>
        [ObjectDoc("Other2", "string", "其他2(char类型60位 NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("other2", "other2", "", true, true, true, true)]
        public string Other2 { set; get; }

        /// <summary>
        /// 零售价(char类型60位，NULL)
        /// </summary>
        [ObjectDoc("Other3", "decimal", "零售价(char类型60位，NULL)", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("other3", "other3", "0", true, true, true, true)]
        public decimal Other3 { set; get; }
        /// <summary>
        /// 备注1(char类型40位 NULL)
        /// </summary>
        [ObjectDoc("Remark1", "string", "备注1(char类型40位 NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("remark1", "remark1", "", true, true, true, true)]
        public string Remark1 { set; get; }

        /// <summary>
        /// 备注2(char类型40位 NULL)
        /// </summary>
        [ObjectDoc("Remark2", "string", "备注2(char类型40位 NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("remark2", "remark2", "", true, true, true, true)]
        public string Remark2 { set; get; }

        /// <summary>
        /// 备注3(char类型100位 NULL)
        /// </summary>
        [ObjectDoc("Remark3", "string", "备注2(char类型100位 NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("remark3", "remark3", "", true, true, true, true)]
        public string Remark3 { set; get; }
        #endregion
    }
    #endregion

    #region W83SupInOutSheetInfo 采购退货单和进货入库单
    /// <summary>
    /// 采购退货单和进货入库单
    /// </summary>
    [ObjectDoc("W83SupInOutSheetInfo", "class", "采购退货单和进货入库单信息对象", "Blue", 22, "", typeof(W83SupInOutSheetInfo))]
    [DefaultCustom("", "", null, true, true, true, true)]
    public class W83SupInOutSheetInfo
    {
        #region Model字段定义

        /// <summary>
        /// 采购退货单和进货入库单单头
        /// </summary>
        [ObjectDoc("Master", "W83SupInOutSheetMaster", "单头", "Black", 18, "", typeof(W83SupInOutSheetMaster))]
        [DefaultCustom("wh_inout_master", "master", null, true, true, true, true)]
        public W83SupInOutSheetMaster Master { set; get; }
        /// <summary>
        /// 采购退货单和进货入库单单身
        /// </summary>
        [ObjectDoc("Details", "List&lt;W83SupInOutSheetDetail&gt;", "单据明细", "Black", 18, "", typeof(W83SupInOutSheetDetail))]
        [DefaultCustom("wh_inout_detail", "detail", null, true, true, true, true)]
        public List<W83SupInOutSheetDetail> Details { set; get; }
        #endregion
    }
    #endregion

    #region W83SupInOutSheetMaster 采购退货单和进货入库单单头
    /// <summary>
    /// 采购退货单和进货入库单单头
    /// </summary>
    [ObjectDoc("W83SupInOutSheetMaster", "class", "采购退货单和进货入库单单头信息对象", "Blue", 22, "", typeof(W83SupInOutSheetMaster))]
    [DefaultCustom("wh_inout_master", "master", null, true, true, true, true)]
    public class W83SupInOutSheetMaster
    {
        #region Model字段定义

        /// <summary>
        /// 单号（char(14)，not null primary key）（入库单上传时，系统生成，可以不填）
        /// </summary>
        [ObjectDoc("SheetNo", "string", "单号（char(14)，not null primary key）（入库单上传时，系统生成，可以不填）", "Black", 18, "", typeof(string))]
        [DefaultCustom("sheet_no", "sheet_no", "", true, false, true, true)]
        public string SheetNo { set; get; }
        /// <summary>
        /// 单据类型（入库为‘+’出库为‘-’）（入库单上传时，系统生成，可以不填）
        /// </summary>
        [ObjectDoc("DBNo", "string", "单据类型（入库为‘+’出库为‘-’）（入库单上传时，系统生成，可以不填）", "Black", 18, "", typeof(string))]
        [DefaultCustom("db_no", "db_no", "+", true, true, true, true)]
        public string DBNo { set; get; }
        /// <summary>
        /// 开单时间；必须提供
        /// </summary>
        [ObjectDoc("WorkDate", "DateTime", "开单时间；必须提供", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("work_date", "work_date", "", true, true, true, true, true, 12)]
        public string WorkDate { set; get; }

        /// <summary>
        /// 单据类型(A:进货入库  D:退货入库) 必须提供
        /// </summary>
        [ObjectDoc("TransNo", "string", "单据类型(A:进货入库  D:退货入库) 必须提供", "Black", 18, "", typeof(string))]
        [DefaultCustom("trans_no", "trans_no", "A", true, true, true, true)]
        public string TransNo { set; get; }
        /// <summary>
        /// 仓库编号(char(6位))； 必须提供
        /// </summary>
        [ObjectDoc("BranchNo", "string", "仓库编号(char(6位))； 必须提供", "Black", 18, "", typeof(string))]
        [DefaultCustom("branch_no", "branch_no", "", true, true, true, true, true, 14)]
        public string BranchNo { set; get; }
        /// <summary>
        /// 原始单号(char(14），NULL)
        /// </summary>
        [ObjectDoc("VoucherNo", "string", "原始单号(char(14），NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("voucher_no", "voucher_no", "", true, true, true, true)]
        public string VoucherNo { set; get; }
        /// <summary>
        /// 供应商编号(char（6），必须提供)；
        /// </summary>
        [ObjectDoc("SupcustNo", "string", "供应商编号(char（6），必须提供)；", "Black", 18, "", typeof(string))]
        [DefaultCustom("supcust_no", "supcust_no", "", true, true, true, true, true, 20)]
        public string SupcustNo { set; get; }
        /// <summary>
        /// 合计金额numeric（14，4)；必须提供；
        /// </summary>
        [ObjectDoc("TotalAmt", "decimal", "合计金额numeric（14，4)；必须提供；", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("total_amt", "total_amt", "0", true, true, true, true)]
        public decimal TotalAmt { set; get; }
       
        /// <summary>
        /// 审核人char（20），如果单据已审核，此处必须提供，如果单据未审核，NULL)
        /// </summary>
        [ObjectDoc("ApproveID", "string", "审核人char（20），如果单据已审核，此处必须提供，如果单据未审核，NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("approve_id", "approve_id", "", true, true, true, true)]
        public string ApproveID { set; get; }

        /// <summary>
        /// 是否审核；
        /// </summary>
        [ObjectDoc("ApproveFlag", "bool", "是否审核；", "Black", 18, "", typeof(bool))]
        [DefaultCustom("approve_flag", "approve_flag", "0", true, true, true, true)]
        public bool ApproveFlag { set; get; }
        /// <summary>
        ///  操作日期 ；必须提供；
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", " 操作日期 ；必须提供；", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("oper_date", "oper_date", "", true, true, true, true)]
        public string OperDate { set; get; }
        /// <summary>
        /// 操作人char（20位）；必须提供；
        /// </summary>
        [ObjectDoc("OperID", "string", "操作人char（20位）；必须提供；", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", "oper_id", "1001", true, true, true, true)]
        public string OperID { set; get; }
        /// <summary>
        /// 经销方式（1:购销,2：代销按入库单进价结,3:联营按专柜扣点率结,4:代销按售出日进价结）；必需提供；
        /// </summary>
        [ObjectDoc("SaleType", "string", "经销方式（1:购销,2：代销按入库单进价结,3:联营按专柜扣点率结,4:代销按售出日进价结）；必需提供；", "Black", 18, "", typeof(string))]
        [DefaultCustom("sale_type", "sale_type", "1", true, true, true, true)]
        public string SaleType { set; get; }
        /// <summary>
        /// 备注(char(60)，NULL）
        /// </summary>
        [ObjectDoc("Other1", "string", "备注(char(60)，NULL）", "Black", 18, "", typeof(string))]
        [DefaultCustom("other1", "other1", "", true, true, true, true)]
        public string Other1 { set; get; }
        /// <summary>
        /// 其他1(char(60)，NULL）
        /// </summary>
        [ObjectDoc("Other2", "string", "其他1(char(60)，NULL）", "Black", 18, "", typeof(string))]
        [DefaultCustom("other2", "other2", "", true, true, true, true)]
        public string Other2 { set; get; }
        /// <summary>
        /// 其他2(char(60)，NULL）
        /// </summary>
        [ObjectDoc("Other3", "string", "其他2(char(60)，NULL）", "Black", 18, "", typeof(string))]
        [DefaultCustom("other3", "other3", "", true, true, true, true)]
        public string Other3 { set; get; }
        /// <summary>
        /// 应付款日期
        /// </summary>
        [ObjectDoc("PayDate", "DateTime", "应付款日期", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("pay_date", "pay_date", "", true, true, true, true)]
        public string PayDate { set; get; }
        #endregion
    }
    #endregion

    #region W83SupInOutSheetDetail 采购退货单和进货入库单单身
    /// <summary>
    /// 采购退货单和进货入库单单身
    /// </summary>
    [ObjectDoc("W83SupInOutSheetDetail", "class", "采购退货单和进货入库单明细信息对象", "Blue", 22, "", typeof(W83SupInOutSheetDetail))]
    [DefaultCustom("wh_inout_detail", "detail", null, true, true, true, true)]
    public class W83SupInOutSheetDetail
    {
        #region Model字段定义

        /// <summary>
        /// 单号(char(14))；必须和单头中的单号一致 NOT NULL （入库单上传时，系统生成，可以不填）
        /// </summary>
        [ObjectDoc("SheetNo", "string", "单号(char(14))；必须和单头中的单号一致 NOT NULL （入库单上传时，系统生成，可以不填）", "Black", 18, "", typeof(string))]
        [DefaultCustom("sheet_no", "sheet_no", "", true, false, true, true)]
        public string SheetNo { set; get; }
        /// <summary>
        /// 行号(numeric(4,0)) NOT NULL
        /// </summary>
        [ObjectDoc("LineNo", "int", "行号(numeric(4,0)) NOT NULL", "Black", 18, "", typeof(int))]
        [DefaultCustom("line_no", "line_no", "", true, true, true, true, true, 15)]
        public int LineNo { set; get; }
        /// <summary>
        /// 商品编码(char(13) NOT NULL)
        /// </summary>
        [ObjectDoc("ItemNo", "string", "商品编码(char(13) NOT NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("item_no", "item_no", "", true, true, true, true, true, 1)]
        public string ItemNo { set; get; }
        /// <summary>
        /// 单位编号(char(4)，NULL)
        /// </summary>
        [ObjectDoc("UnitNo", "string", "单位编号(char(4)，NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("unit_no", "unit_no", "", true, true, true, true)]
        public string UnitNo { set; get; }

        /// <summary>
        /// 大包装因子(numeric(14,4))
        /// </summary>
        [ObjectDoc("UnitFactor", "decimal", "大包装因子(numeric(14,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("unit_factor", "unit_factor", "0", true, true, true, true)]
        public decimal UnitFactor { set; get; }
        /// <summary>
        /// 进货单时表示进货数量，退货单表示退货数量(decimal(14,6))
        /// </summary>
        [ObjectDoc("InQty", "decimal", "进货单时表示进货数量，退货单表示退货数量(decimal(14,6))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("in_qty", "in_qty", "0", true, true, true, true)]
        public decimal InQty { set; get; }
        /// <summary>
        /// 零售价(numeric(14,4))
        /// </summary>
        [ObjectDoc("OrgiPrice", "decimal", "零售价(numeric(14,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("orgi_price", "orgi_price", "0", true, true, true, true)]
        public decimal OrgiPrice { set; get; }
        /// <summary>
        /// 生效价格(numeric(16,4))
        /// </summary>
        [ObjectDoc("ValidPrice", "decimal", "生效价格(numeric(16,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("valid_price", "valid_price", "0", true, true, true, true)]
        public decimal ValidPrice { set; get; }
        /// <summary>
        /// 金额(numeric(14,4))
        /// </summary>
        [ObjectDoc("SubAmt", "decimal", "生效价格(numeric(14,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("sub_amt", "sub_amt", "0", true, true, true, true)]
        public decimal SubAmt { set; get; }
        /// <summary>
        /// 税率(numeric(14,4))
        /// </summary>
        [ObjectDoc("Tax", "decimal", "税率(numeric(14,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("tax", "tax", "0", true, true, true, true)]
        public decimal Tax { set; get; }
        /// <summary>
        /// 是否含税
        /// </summary>
        [ObjectDoc("IsTax", "bool", "是否含税", "Black", 18, "", typeof(bool))]
        [DefaultCustom("is_tax", "is_tax", "0", true, true, true, true)]
        public bool IsTax { set; get; }
        /// <summary>
        /// 到效期 null
        /// </summary>
        [ObjectDoc("ValidDate", "DateTime", "到效期 null", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("valid_date", "valid_date", "", true, true, true, true)]
        public DateTime ValidDate { set; get; }

        /// <summary>
        /// 其他1(char(20)，NULL)
        /// </summary>
        [ObjectDoc("Other1", "string", "其他1(char(20)，NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("other1", "other1", "", true, true, true, true)]
        public string Other1 { set; get; }
        /// <summary>
        /// 其他2(char(20)，NULL)
        /// </summary>
        [ObjectDoc("Other2", "string", "其他2(char(20)，NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("other2", "other2", "", true, true, true, true)]
        public string Other2 { set; get; }
        /// <summary>
        /// 其他3(char(20)，NULL)
        /// </summary>
        [ObjectDoc("Other3", "string", "其他3(char(20)，NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("other3", "other3", "", true, true, true, true)]
        public string Other3 { set; get; }
        /// <summary>
        /// 当时售价(decimal(16,4))
        /// </summary>
        [ObjectDoc("CurrentSalepx", "decimal", "当时售价(decimal(16,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("current_salepx", "current_salepx", "0", true, true, true, true)]
        public decimal CurrentSalepx { set; get; }
        /// <summary>
        /// 当时进价(decimal(16,4))
        /// </summary>
        [ObjectDoc("CurrentSalepx", "decimal", "当时进价(decimal(16,4))", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("current_inpx", "current_inpx", "0", true, true, true, true)]
        public decimal CurrentInpx { set; get; }
        /// <summary>
        /// 备注1(varchar(40)，NULL)
        /// </summary>
        [ObjectDoc("Remark1", "string", "备注1(varchar(40)，NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("remark1", "remark1", "", true, true, true, true)]
        public string Remark1 { set; get; }
        /// <summary>
        /// 备注2(varchar(50)，NULL)
        /// </summary>
        [ObjectDoc("Remark2", "string", "备注2(varchar(50)，NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("remark2", "remark2", "", true, true, true, true)]
        public string Remark2 { set; get; }
        /// <summary>
        /// 备注3(varchar(100)，NULL)
        /// </summary>
        [ObjectDoc("Remark3", "string", "备注3(varchar(100)，NULL)", "Black", 18, "", typeof(string))]
        [DefaultCustom("remark3", "remark3", "", true, true, true, true)]
        public string Remark3 { set; get; }
        /// <summary>
        /// 批次号(char(20)，NULL)进行批次管理的软件需要填写
        /// </summary>
        [ObjectDoc("BatchNo", "string", "批次号(char(20)，NULL)进行批次管理的示例软件需要填写 如 甲版、乙版、丙版", "Black", 18, "", typeof(string))]
        [DefaultCustom("batch_no", "batch_no", null, true, true, true, true)]
        public string BatchNo { set; get; }
        #endregion
    }
    #endregion

    #region W83VipTypeInfo 会员类型
    /// <summary>
    /// 会员类型
    /// </summary>
    [ObjectDoc("W83VipTypeInfo", "class", "会员类别信息对象", "Blue", 22, "", typeof(W83VipTypeInfo))]
    [DefaultCustom("pos_vip_type", "vip_type", null, true, true, true, true)]
    public class W83VipTypeInfo
    {
        #region Model字段定义
        /// <summary>
        /// 类别编号 char(2) not null primary key；
        /// </summary>
        [ObjectDoc("TypeID", "string", "  类别编号 char(2) not null primary key；", "Black", 18, "", typeof(string))]
        [DefaultCustom("type_id", "type_id", "01", true, true, true, true, true, 18)]
        public string TypeID { set; get; }
        /// <summary>
        /// 类别名称 char(30) not null ；
        /// </summary>
        [ObjectDoc("TypeName", "string", "  类别名称 char(30) not null ；", "Black", 18, "", typeof(string))]
        [DefaultCustom("type_name", "type_name", "会员价卡", true, true, true, true, true, 22)]
        public string TypeName { set; get; }
        /// <summary>
        /// 销售方式 char(1) not null；
        /// </summary>
        [ObjectDoc("SaleWay", "string", "  销售方式 char(1) not null；", "Black", 18, "", typeof(string))]
        [DefaultCustom("sale_way", "sale_way", "1", true, true, true, true, true, 18)]
        public string SaleWay { set; get; }
        /// <summary>
        /// 积分类型 char(1) not null；
        /// </summary>
        [ObjectDoc("JFType", "string", "  积分类型 char(1) not null；", "Black", 18, "", typeof(string))]
        [DefaultCustom("jf_type", "jf_type", "1", true, true, true, true, true, 18)]
        public string JFType { set; get; }
        /// <summary>
        /// 折扣 numeric(5,4) null；
        /// </summary>
        [ObjectDoc("Discount", "string", "  折扣 numeric(5,4) null；", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("discount", "discount", "1", true, true, true, true, true, 18)]
        public decimal Discount { set; get; }
        /// <summary>
        /// 描述 char(40) not null ；
        /// </summary>
        [ObjectDoc("Memo", "string", "  描述 char(40) not null ；", "Black", 18, "", typeof(string))]
        [DefaultCustom("memo", "memo", "会员价卡", true, true, true, true, true, 22)]
        public string Memo { set; get; }
        /// <summary>
        /// 备注1
        /// </summary>
        [ObjectDoc("Other1", "string", "备注1", "Black", 18, "[varchar] (40)  NULL", typeof(string))]
        [DefaultCustom("other1", "remark1", "", true, false, false, true)]
        public string Other1 { set; get; }
        /// <summary>
        /// 备注2
        /// </summary>
        [ObjectDoc("Other2", "string", "备注2", "Black", 18, "[varchar] (40)  NULL", typeof(string))]
        [DefaultCustom("other2", "other2", "", false, false, false, true)]
        public string Other2 { set; get; }
        /// <summary>
        /// 备注3
        /// </summary>
        [ObjectDoc("Other3", "string", "备注3", "Black", 18, "[varchar] (40)  NULL", typeof(string))]
        [DefaultCustom("other3", "other3", "", false, false, false, true)]
        public string Other3 { set; get; }
        /// <summary>
        /// 操作员编号 char(20)  null ；
        /// </summary>
        [ObjectDoc("OperID", "string", "  操作员编号 char(20)  null ；", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", "oper_id", "1001", true, true, true, true)]
        public string OperID { set; get; }
        /// <summary>
        /// 操作日期 datetime  null ；
        /// </summary>
        [ObjectDoc("OperDate", "DateTime", "  操作日期 datetime  null ；", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("oper_date", "oper_date", "", true, true, true, true)]
        public string OperDate { set; get; }
        #endregion

    }
    #endregion
}
