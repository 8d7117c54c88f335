using System;

using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// Header row of the bulk-purchase order sheet, tied to the co_big_buy_sheet_master table
    /// through AttributeInfo. The DateTime members cannot hold null, so an unset date is
    /// DateTime.MinValue even where DefaultValue is null. approve_id is a DataMember, so a
    /// DataContract serializer transmits it with approve_flag. Column defaults declared here are oper_id
    /// "1001", other3 "1", paid_amount "0", sale_way "A", and tel and address empty. other1 and
    /// other2 hold instalment amounts as strings, not decimals.
    /// </summary>
    [DataContract]
    [AttributeInfo(ColumnsName = "co_big_buy_sheet_master")]
    public struct W82CoBigBuySheetMaster
    {
        /// <summary>
        /// 单号
        /// </summary>
        [AttributeInfo(ColumnsName = "sheet_no", IsSelect = true)]
        [DataMember]
        public string sheet_no { get; set; }
        /// <summary>
        /// 仓别
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "branch_no", IsSelect = true)]
        public string branch_no { get; set; }
        /// <summary>
        /// 订购日期
        /// </summary>
        [AttributeInfo(ColumnsName = "order_date", DefaultValue = null, IsSelect = true)]
        [DataMember]
        public DateTime order_date { get; set; }
        /// <summary>
        /// 要求送货日期
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "require_deliver_date", DefaultValue = null, IsSelect = true)]
        public DateTime require_deliver_date { get; set; }
        /// <summary>
        /// 实际送货日期
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "actual_deliver_date", IsSelect = true)]
        public DateTime actual_deliver_date { get; set; }
        /// <summary>
        /// 收货人
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "reciever_id", IsSelect = true)]
        public string reciever_id { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        [AttributeInfo(ColumnsName = "oper_id", DefaultValue = "1001", IsSelect = true)]
        [DataMember]
        public string oper_id { get; set; }
        /// <summary>
        /// 建单日期
        /// </summary>
        [AttributeInfo(ColumnsName = "oper_date", IsSelect = true)]
        [DataMember]
        public DateTime oper_date { get; set; }
        /// <summary>
        /// 经手人编码
        /// </summary>
        [AttributeInfo(ColumnsName = "saleman_no", IsSelect = true)]
        [DataMember]
        public string saleman_no { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "vip_card", IsSelect = true)]
        public string vip_card { get; set; }
        /// <summary>
        /// 第一期款数
        /// </summary>
        [AttributeInfo(ColumnsName = "other1", IsSelect = true)]
        [DataMember]
        public string other1 { get; set; }
        /// <summary>
        /// 第二期款数
        /// </summary>
        [AttributeInfo(ColumnsName = "other2", IsSelect = true)]
        [DataMember]
        public string other2 { get; set; }
        /// <summary>
        /// 是否安装
        /// </summary>
        [AttributeInfo(ColumnsName = "other3", DefaultValue="1", IsSelect = true)]
        [DataMember]
        public string other3 { get; set; }
        /// <summary>
        /// 审核否
        /// </summary>
        [AttributeInfo(ColumnsName = "approve_flag", IsSelect = true)]
        [DataMember]
        public bool approve_flag { get; set; }
        
        /// <summary>
        /// 审核人
        /// </summary>
        [AttributeInfo(ColumnsName = "approve_id", IsSelect = true)]
        [DataMember]
        public string approve_id { get; set; }
        
        /// <summary>
        /// 已付金额
        /// </summary>
        [AttributeInfo(ColumnsName = "paid_amount", DefaultValue = "0", IsSelect = true)]
        [DataMember]
        public decimal paid_amount { get; set; }

        /// <summary>
        /// 销售方式 A：送货 B:铺装
        /// </summary>
        [AttributeInfo(ColumnsName = "sale_way", DefaultValue = "A", IsSelect = true)]
        [DataMember]
        public string sale_way { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        [AttributeInfo(ColumnsName = "tel", DefaultValue = "", IsSelect = true)]
        [DataMember]
        public string tel { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        [AttributeInfo(ColumnsName = "address", DefaultValue = "", IsSelect = true)]
        [DataMember]
        public string address { get; set; }
    }
}
