/*
 * Describes a bulk purchase order in three linked parts: W83BigBuySheet bundles one
 * W83BigBuySheetMaster header with lists of W83BigBuySheetDetail lines and W83BigBuySheetPayRecord
 * payments. Every property pairs an ObjectDoc attribute, whose text gives the storage type, length
 * and blank rule, with a DefaultCustom attribute. That attribute names a snake_case field and,
 * where present, a default value string. The header and detail classes also carry class-level
 * DefaultCustom names co_big_buy_sheet_master/master and co_big_buy_sheet_detail/detail. None of
 * the length or not-blank rules in the descriptions are enforced by these classes.
 */
using System;
using System.Collections.Generic;

namespace CylaNex.Model
{
    /// <summary>
    /// All three parts are auto-properties without initializers, so a new W83BigBuySheet has
    /// Master, Details and PayRecords null. Callers create the lists before adding lines or
    /// payments.
    /// </summary>
    [ObjectDoc("W83BigBuySheet", "class", "大宗购物单信息", "Blue", 22, "", typeof(W83BigBuySheet))]
    public class W83BigBuySheet
    {
        [ObjectDoc("Master", "W83BigBuySheetMaster", " 单头(单据审核时必须有付款记录，否则不能审核)", "Black", 18, "", typeof(W83BigBuySheetMaster))]
        [DefaultCustom("", "", "", true, true, true, true)]
        public W83BigBuySheetMaster Master { get; set; }

        /// <summary>
        /// Each detail carries its own SheetNo, bound to the same sheet_no name as the header's.
        /// This class does not copy Master.SheetNo into the lines, so keep them equal when building
        /// a sheet.
        /// </summary>
        [ObjectDoc("Details", "List&lt;W83BigBuySheetDetail&gt;", "单据明细", "Black", 18, "", typeof(W83BigBuySheetDetail))]
        [DefaultCustom("", "", "", true, true, true, true)]
        public List<W83BigBuySheetDetail> Details { get; set; }

        /// <summary>
        /// These are the payment records that Master's description makes a condition of approval. A
        /// sheet with ApproveFlag true is described as needing entries here.
        /// </summary>
        [ObjectDoc("PayRecords", "List&lt;W83BigBuySheetPayRecord&gt;", "付款明细", "Black", 18, "", typeof(W83BigBuySheetPayRecord))]
        [DefaultCustom("", "", "", true, true, true, true)]
        public List<W83BigBuySheetPayRecord> PayRecords { get; set; }
    }

    [ObjectDoc("W83BigBuySheetMaster", "class", "大宗购物单单头信息", "Blue", 22, "", typeof(W83BigBuySheetMaster))]
    [DefaultCustom("co_big_buy_sheet_master", "master", "", true, true, true, true)]
    public class W83BigBuySheetMaster
    {
        [ObjectDoc("SheetNo", "string", "单号（varchar类型，14个长度）系统生成，可不填", "Black", 18, "", typeof(string))]
        [DefaultCustom("sheet_no", "sheet_no", "", true, true, true, true)]
        public string SheetNo { get; set; }//单号（varchar类型，14个长度）

        /// <summary>
        /// BranchNo, ActualDeliverDate and Other2 are the only header properties whose
        /// DefaultCustom has two extra arguments: true plus 14, 16 or 17. They are exactly the
        /// header fields described as not allowing blanks that also have no default string. OperID
        /// and Other3, also described as non-blank, get the default strings "1001" and "1" instead.
        /// </summary>
        [ObjectDoc("BranchNo", "string", "门店编号（varchar类型，6个长度）不允许空", "Black", 18, "", typeof(string))]
        [DefaultCustom("branch_no", "branch_no", "", true, true, true, true, true, 14)]
        public string BranchNo { get; set; }//门店编号（varchar类型，6个长度）

        /// <summary>
        /// OrderDate is a non-nullable DateTime, so when never set it reads as DateTime.MinValue,
        /// never null. The "allowed empty" case in its description can only appear as that value
        /// here. The same holds for RequireDeliverDate, ActualDeliverDate and OperDate.
        /// </summary>
        [ObjectDoc("OrderDate", "DateTime", "定货时间（datetime类型）允许空", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("order_date", "order_date", "", true, true, true, true)]
        public DateTime OrderDate { get; set; }//定货时间（datetime类型）

        [ObjectDoc("RequireDeliverDate", "DateTime", "要求送货时间（datetime类型）允许空", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("require_deliver_date", "require_deliver_date", "", true, true, true, true)]
        public DateTime RequireDeliverDate { get; set; }//要求送货时间（datetime类型）

        [ObjectDoc("ActualDeliverDate", "DateTime", "实际送货时间（datetime类型）不允许空", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("actual_deliver_date", "actual_deliver_date", "", true, true, true, true, true, 16)]
        public DateTime ActualDeliverDate { get; set; }//实际送货时间（datetime类型）

        /// <summary>
        /// May stay null on an unapproved sheet, but its description requires a value when a sheet
        /// is uploaded with ApproveFlag already true.
        /// </summary>
        [ObjectDoc("RecieverID", "string", "收款人编号（varchar类型，10个长度）允许空（上传已审核单据时不能为空）", "Black", 18, "", typeof(string))]
        [DefaultCustom("reciever_id", "reciever_id", "", true, true, true, true)]
        public string RecieverID { get; set; }//收款人编号（varchar类型，10个长度）

        [ObjectDoc("OperID", "string", "操作人编号（varchar类型，10个长度）不允许空", "Black", 18, "", typeof(string))]
        [DefaultCustom("oper_id", "oper_id", "1001", true, true, true, true)]
        public string OperID { get; set; }//操作人编号（varchar类型，10个长度）

        [ObjectDoc("OperID", "DateTime", "操作时间（datetime类型）允许空", "Black", 18, "", typeof(DateTime))]
        [DefaultCustom("oper_date", "oper_date", "", true, true, true, true)]
        public DateTime OperDate { get; set; }//操作时间（datetime类型）

        [ObjectDoc("SalemanNo", "string", "销售员编号（varchar类型，10个长度）允许空", "Black", 18, "", typeof(string))]
        [DefaultCustom("saleman_no", "saleman_no", "", true, true, true, true)]
        public string SalemanNo { get; set; }//销售员编号（varchar类型，10个长度）

        [ObjectDoc("VipCard", "string", "会员卡号（varchar类型，20个长度）允许空", "Black", 18, "", typeof(string))]
        [DefaultCustom("vip_card", "vip_card", "", true, true, true, true)]
        public string VipCard { get; set; }//会员卡号（varchar类型，20个长度）

        [ObjectDoc("Other1", "string", "单头备注1（varchar类型，80个长度）允许空", "Black", 18, "", typeof(string))]
        [DefaultCustom("other1", "other1", "", true, true, true, true)]
        public string Other1 { get; set; }//，单头备注1（varchar类型，80个长度）

        [ObjectDoc("Other2", "string", "顾客姓名（varchar类型，80个长度）不允许空", "Black", 18, "", typeof(string))]
        [DefaultCustom("other2", "other2", "", true, true, true, true, true, 17)]
        public string Other2 { get; set; }//，顾客姓名（varchar类型，80个长度）

        /// <summary>
        /// The DefaultCustom default is just "1", while the description lists each choice as a
        /// digit followed by a label. The listed digits are 1, 2, 3, 5, 6, 7 and 8.
        /// </summary>
        [ObjectDoc("Other3", "string", "单头备注2（varchar类型，20个长度）不允许空(内容默认为  '1 新单' 所有选择项为 '1 新单','2 调度到分店','3 调度到配送员','5 回单重新调度','6 仓库审核','7 无效单','8 财务审核')", "Black", 18, "", typeof(string))]
        [DefaultCustom("other3", "other3", "1", true, true, true, true)]
        public string Other3 { get; set; }//，单头备注2（varchar类型，20个长度）

        /// <summary>
        /// A new header has ApproveFlag false in C#, whatever the DefaultCustom default string "0"
        /// is used for.
        /// </summary>
        [ObjectDoc("ApproveFlag", "bool", "是否审核(true为审核，false为未审核)", "Black", 18, "", typeof(bool))]
        [DefaultCustom("approve_flag", "approve_flag", "0", true, true, true, true)]
        public bool ApproveFlag { get; set; }

        [ObjectDoc("ApproveID", "string", " 审核人编号（varchar类型，10个长度）允许空", "Black", 18, "", typeof(string))]
        [DefaultCustom("approve_id", "approve_id", "", true, true, true, true)]
        public string ApproveID { get; set; }//审核人编号（varchar类型，10个长度）

        /// <summary>
        /// The description allows ten integer and four fractional digits, so up to 9999999999.9999.
        /// A C# decimal holds more scale: for example, 12.34567 has a fifth fractional digit the
        /// described column does not.
        /// </summary>
        [ObjectDoc("PaidAmount", "decimal", " 订金（decimal类型，整数十位，小数四位）", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("paid_amount", "paid_amount", "0", true, true, true, true)]
        public decimal PaidAmount { get; set; }//订金（decimal类型，整数十位，小数四位）

        [ObjectDoc("SaleWay", "string", " 销售方式（A为销售 B为退货）", "Black", 18, "", typeof(string))]
        [DefaultCustom("sale_way", "sale_way", "A", true, true, true, true)]
        public string SaleWay { get; set; }//销售方式（A为销售 B为退货）

        [ObjectDoc("Tel", "string", "电话（varchar类型，20个长度）允许空", "Black", 18, "", typeof(string))]
        [DefaultCustom("tel", "tel", "", true, true, true, true)]
        public string Tel { get; set; }//，电话（varchar类型，20个长度）

        [ObjectDoc("Address", "string", "地址（varchar类型，80个长度）允许空", "Black", 18, "", typeof(string))]
        [DefaultCustom("address", "address", "", true, true, true, true)]
        public string Address { get; set; }//，地址（varchar类型，80个长度）

    }

    /// <summary>
    /// SaleMoney and SaleTax are plain settable values. Nothing in this class derives them from
    /// BuyQty and the prices, which all default to the string "0".
    /// </summary>
    [ObjectDoc("W83BigBuySheetDetail", "class", "大宗购物单单据明细信息", "Blue", 22, "", typeof(W83BigBuySheetDetail))]
    [DefaultCustom("co_big_buy_sheet_detail", "detail", "", true, true, true, true)]
    public class W83BigBuySheetDetail
    {
        [ObjectDoc("SheetNo", "string", "单号（char类型，14个长度）不允许空 系统生成可不填", "Black", 18, "", typeof(string))]
        [DefaultCustom("sheet_no", "sheet_no", "", true, true, true, true)]
        public string SheetNo { get; set; }//单号（char类型，14个长度）

        /// <summary>
        /// ItemNo is the only detail property with the extra DefaultCustom pair (true, 1), matching
        /// its not-blank description, as with BranchNo in the header.
        /// </summary>
        [ObjectDoc("ItemNo", "string", "商品货号（varchar类型，13个长度）不允许空", "Black", 18, "", typeof(string))]
        [DefaultCustom("item_no", "item_no", "", true, true, true, true, true, 1)]
        public string ItemNo { get; set; }//商品货号（varchar类型，13个长度）

        [ObjectDoc("UnitNo", "string", "单位编号（char类型，4个长度）允许空", "Black", 18, "", typeof(string))]
        [DefaultCustom("unit_no", "unit_no", "", true, true, true, true)]
        public string UnitNo { get; set; }//单位编号（char类型，4个长度）

        /// <summary>
        /// The property is BuyQty, but its DefaultCustom name is spelled buy_qnty, so lookups by
        /// the snake_case name need that spelling.
        /// </summary>
        [ObjectDoc("BuyQty", "decimal", "销售数量（decimal类型，整数十位，小数四位）", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("buy_qnty", "buy_qnty", "0", true, true, true, true)]
        public decimal BuyQty { get; set; }//销售数量（decimal类型，整数十位，小数四位）

        [ObjectDoc("RealPrice", "decimal", "实际价（decimal类型，整数十位，小数四位）", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("real_price", "real_price", "0", true, true, true, true)]
        public decimal RealPrice { get; set; }//实际价（decimal类型，整数十位，小数四位）

        [ObjectDoc("SalePrice", "decimal", "零售价（decimal类型，整数十位，小数四位）", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("sale_price", "sale_price", "0", true, true, true, true)]
        public decimal SalePrice { get; set; }//零售价（decimal类型，整数十位，小数四位）

        [ObjectDoc("VipPrice", "decimal", "会员价（decimal类型，整数十位，小数四位）", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("vip_price", "vip_price", "0", true, true, true, true)]
        public decimal VipPrice { get; set; }//会员价（decimal类型，整数十位，小数四位）

        [ObjectDoc("SaleMoney", "decimal", "本商品销售金额（decimal类型，整数十位，小数四位）", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("sale_money", "sale_money", "0", true, true, true, true)]
        public decimal SaleMoney { get; set; }//本商品销售金额（decimal类型，整数十位，小数四位）

        [ObjectDoc("Other1", "string", "备注（char类型，20个长度）允许空", "Black", 18, "", typeof(string))]
        [DefaultCustom("other1", "other1", "", true, true, true, true)]
        public string Other1 { get; set; }//备注（char类型，20个长度）

        [ObjectDoc("SaleTax", "decimal", "销项税（decimal类型，整数十位，小数四位）", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("sale_tax", "sale_tax", "0", true, true, true, true)]
        public decimal SaleTax { get; set; }//销项税（decimal类型，整数十位，小数四位）

        [ObjectDoc("SaleTax", "bool", "是否含税（char类型，1个长度）允许空", "Black", 18, "", typeof(bool))]
        [DefaultCustom("is_tax", "is_tax", "false", true, true, true, true)]
        public bool IsTax { get; set; }//是否含税（char类型，1个长度
    }
}
