/*
 * Holds one customer record as a plain value type: nineteen auto-properties, each marked
 * [DataMember] and each tagged with an AttributeInfo whose ColumnsName matches the property name,
 * under a type-level AttributeInfo naming ba_cust_info. The struct has no methods, constructor or
 * checks, so it only carries values. Range rules, such as the payment_mode codes, are left to
 * whatever fills the struct. Because every property is a DataMember, a data-contract serializer
 * writes all nineteen, under their own names, since no Name is set. Strings, ints and decimals are
 * mixed, and oper_date is kept as text, so its format is whatever the source string holds.
 */
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// All AttributeInfo tags here share the same flags: DefaultValue is empty and IsInsert,
    /// IsSelect and IsUpdate are all true. No member is marked differently for a key or a read-only
    /// column, so any new property needs its own tag with a matching ColumnsName to be treated like
    /// the rest. As a mutable struct, it is copied on assignment. Changing a copy, such as a
    /// List&lt;W82CustInfo&gt; indexer result held in a local, leaves the stored element unchanged.
    /// A default instance has null strings and zero for payment_mode, payment_term, payment_day and
    /// credit_amt.
    /// </summary>
    [DataContract]
    [AttributeInfo(ColumnsName = "ba_cust_info", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
    public struct W82CustInfo
    {
        #region Properties

        /// <summary>
        /// 客户编号
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "cust_no", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string cust_no { get; set; }

        /// <summary>
        /// 客户简称
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "pym", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string pym { get; set; }

        /// <summary>
        /// 客户名称
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "cust_name", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string cust_name { get; set; }

        /// <summary>
        /// 地区
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "region_no", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string region_no { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "cust_linkman", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string cust_linkman { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "cust_address", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string cust_address { get; set; }

        /// <summary>
        /// 邮编
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "cust_zip", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string cust_zip { get; set; }

        /// <summary>
        /// email
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "cust_email", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string cust_email { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "cust_tel", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string cust_tel { get; set; }

        /// <summary>
        /// 传真
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "cust_fax", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string cust_fax { get; set; }

        /// <summary>
        /// 开户银行
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "cust_account_bank", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string cust_account_bank { get; set; }

        /// <summary>
        /// 帐号
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "cust_account_no", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string cust_account_no { get; set; }

        /// <summary>
        /// 付款方式 0现金，1信用，2预付
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "payment_mode", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public int payment_mode { get; set; }
        /// <summary>
        /// 付款周期
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "payment_term", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public int payment_term { get; set; }

        /// <summary>
        /// 付款天数
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "payment_day", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal payment_day { get; set; }

        /// <summary>
        /// 付款额度
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "credit_amt", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public decimal credit_amt { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "oper_id", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string oper_id { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "oper_date", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string oper_date { get; set; }


        /// <summary>
        /// 手机号
        /// </summary>
        [DataMember]
        [AttributeInfo(ColumnsName = "mobile_no", DefaultValue = "", IsInsert = true, IsSelect = true, IsUpdate = true)]
        public string mobile_no { get; set; }

        #endregion
    }
}
