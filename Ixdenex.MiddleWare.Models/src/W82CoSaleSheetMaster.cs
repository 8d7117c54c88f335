/*
 * Holds one row of the co_salesheet table as a mutable value type, where each private field backs
 * a plain get/set property. Every property carries a DataMember mark for data-contract
 * serialization and an AttributeInfo giving its column name, a default text and whether it takes
 * part in select, insert and update. The struct does no validation or conversion, so dates stay
 * strings and amounts stay decimals as given. Because it is a struct, assigning it or passing it
 * by value copies all its fields, and setting a property on such a copy leaves the original
 * unchanged.
 */
using Tiger.Utility;
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
	/// <summary>
	/// The type-level AttributeInfo names the table co_salesheet, while the marks on each property
	/// name the columns. DataContract limits serialization to the members marked DataMember, which
	/// here are the public properties rather than the private fields.
	/// </summary>
	[DataContract]
	[AttributeInfo(DefaultValue = "", ColumnsName = "co_salesheet", IsSelect = true, IsInsert = true, IsUpdate = true)]
	public struct W82CoSaleSheetMaster
	{
		/// <summary>
		/// The struct never applies the AttributeInfo defaults to its fields.
		/// default(W82CoSaleSheetMaster) has null strings, 0 in every decimal and false in both
		/// flags, so discount is 0 rather than the "1" its mark lists.
		/// </summary>
		private string _sheet_no;
		private string _work_date;
		private string _voucher_no;
		private string _trans_date;
		private string _branch_no;
		private string _cust_no;
		private string _pay_way;
		private decimal _discount;
		private string _coin_no;
		private decimal _real_amt;
		private decimal _total_amt;
		private decimal _paid_amt;
		private bool _approve_flag;
		private bool _source_flag;
		private string _oper_id;
		private string _sale_man;
		private string _approve_id;
		private string _oper_date;
		private string _pay_date;
		private string _other1;
		private string _other2;
		private string _other3;
		private string _driver_no;
		private string _remark;

		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "sheet_no", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string sheet_no { get { return _sheet_no; } set { _sheet_no = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "work_date", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string work_date { get { return _work_date; } set { _work_date = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "voucher_no", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string voucher_no { get { return _voucher_no; } set { _voucher_no = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "trans_date", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string trans_date { get { return _trans_date; } set { _trans_date = value; } }

		/// <summary>
		/// branch_no, cust_no and remark are the only columns whose listed default is null rather
		/// than a string value.
		/// </summary>
		[DataMember]
		[AttributeInfo(DefaultValue = null, ColumnsName = "branch_no", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string branch_no { get { return _branch_no; } set { _branch_no = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = null, ColumnsName = "cust_no", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string cust_no { get { return _cust_no; } set { _cust_no = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "A", ColumnsName = "pay_way", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string pay_way { get { return _pay_way; } set { _pay_way = value; } }

		/// <summary>
		/// The default is written as the text "1" although the property is decimal, and the struct
		/// itself never converts it.
		/// </summary>
		[DataMember]
		[AttributeInfo(DefaultValue = "1", ColumnsName = "discount", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public decimal discount { get { return _discount; } set { _discount = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "RMB", ColumnsName = "coin_no", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string coin_no { get { return _coin_no; } set { _coin_no = value; } }

		/// <summary>
		/// The three amounts are independent fields, and nothing here computes real_amt, total_amt
		/// or paid_amt from one another or from discount.
		/// </summary>
		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "real_amt", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public decimal real_amt { get { return _real_amt; } set { _real_amt = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "total_amt", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public decimal total_amt { get { return _total_amt; } set { _total_amt = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "paid_amt", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public decimal paid_amt { get { return _paid_amt; } set { _paid_amt = value; } }

		/// <summary>
		/// Both bool flags list the empty string as their default, but a defaulted struct holds
		/// false in them.
		/// </summary>
		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "approve_flag", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public bool approve_flag { get { return _approve_flag; } set { _approve_flag = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "source_flag", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public bool source_flag { get { return _source_flag; } set { _source_flag = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "oper_id", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string oper_id { get { return _oper_id; } set { _oper_id = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "sale_man", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string sale_man { get { return _sale_man; } set { _sale_man = value; } }

		/// <summary>
		/// approve_id and driver_no are the only columns flagged IsInsert = false while still
		/// flagged for select and update.
		/// </summary>
		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "approve_id", IsSelect = true, IsInsert = false, IsUpdate = true)]
		public string approve_id { get { return _approve_id; } set { _approve_id = value; } }

		/// <summary>
		/// oper_date, pay_date, work_date and trans_date are all held as plain strings, so no date
		/// format is checked here.
		/// </summary>
		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "oper_date", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string oper_date { get { return _oper_date; } set { _oper_date = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "pay_date", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string pay_date { get { return _pay_date; } set { _pay_date = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "other1", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string other1 { get { return _other1; } set { _other1 = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "other2", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string other2 { get { return _other2; } set { _other2 = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "other3", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string other3 { get { return _other3; } set { _other3 = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = "", ColumnsName = "driver_no", IsSelect = true, IsInsert = false, IsUpdate = true)]
		public string driver_no { get { return _driver_no; } set { _driver_no = value; } }

		[DataMember]
		[AttributeInfo(DefaultValue = null, ColumnsName = "remark", IsSelect = true, IsInsert = true, IsUpdate = true)]
		public string remark { get { return _remark; } set { _remark = value; } }
	}
}
