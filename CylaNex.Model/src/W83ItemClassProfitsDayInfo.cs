using System;
using System.Linq;
namespace CylaNex.Model
{
#region
	using System.ComponentModel;
#endregion
	///<summary>
	///商品类别毛利日报表（只允许查询）
	///</summary>
	[ObjectDoc(
		Name = @"W83ItemClassProfitsDayInfo",
		Type = ObjectDoc.InfoType.@class,
		Comment = "商品类别毛利日报表（只允许查询）",
		Color = "Blue",
		Size = 22,
		ViewModel = "", RealType = typeof(W83ItemClassProfitsDayInfo)
	)]
	[Sql(
		@"select
'branch_no' = branch.branch_no,
'branch_name' = branch.branch_name,
'big_class_no' = bigcls.class_no,
'big_class_name' = bigcls.class_name,
'class_no' =  midcls.class_no ,
'class_name'= midcls.class_name,
'total_salestock_qty' = sum(f.sale_qty),
'total_salestock_amt' = sum(f.sale_amt),
'total_salestock_costamt' = sum(f.cost_amt),
'c_profit_amt_notax' = sum(f.net_sheet_amt / (1 + isnull(bi.sale_tax,0)) - f.cost_amt / (1 +  isnull(bi.buy_tax,0))),
'stock_qty' = sum(s.stock_qty),
'stock_amt' = sum(s.stock_qty * s.cost_price),
'cls_qty' = (select count(1) from wh_stock aa,item bb where aa.item_no = bb.item_no and aa.branch_no = branch.branch_no and aa.stock_qty <> 0 and left(bb.class_no, 4) = midcls.class_no)
from item bi
inner join ba_stock_info branch on 1=1
left join ba_cls_info bigcls on left(bi.class_no,2) = bigcls.class_no
left join ba_cls_info midcls on left(bi.class_no, 4) = midcls.class_no
inner join (select item_no, branch_no,
	sale_qty = sum(case when trans_no = 'd' then -1 else 1 end * real_qty),
	sale_amt = sum(case when trans_no = 'd' then -sheet_amt when trans_no = 'h' then 0 else sheet_amt end),
	cost_amt = sum((case when trans_no = 'd' then -real_qty else real_qty end) * isnull(current_costpx,0)),
	net_sheet_amt = sum((case when trans_no = 'd' then -1 else 1 end) * isnull(sheet_amt,0))
	from wh_inout_flow
	where trans_no in( 's', 'i', 'd', 'h') and oper_date between @start_date and @end_date
	group by item_no, branch_no) f on bi.item_no = f.item_no and branch.branch_no = f.branch_no
inner join wh_stock s on bi.item_no = s.item_no and branch.branch_no = s.branch_no
where 0=0
and (@class_no='****' or bi.class_no=@class_no)
and (@counter_no='****' or bi.counter_no=@counter_no) 
and (@depart_no='****' or bi.depart_no=@depart_no) 
and (@sup_no='****' or bi.sup_no=@sup_no)
and (@branch_no='****' or branch.branch_no=@branch_no)
and (@item_no='****' or (bi.item_no like '%'+@item_no+'%' or bi.item_subno like '%'+@item_no+'%'))
and (left(branch.branch_no,2) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=2)  or left(branch.branch_no,4) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=4)  
or not exists(select branch_no from sys_user_ckbranch where oper_id = '1001')) and (left(bi.class_no,2) in (select class_no from sys_user_ckcls where oper_id = '1001')  or left(bi.class_no,4) in (select class_no from sys_user_ckcls where oper_id = '1001')  
or not exists(select class_no from sys_user_ckcls where oper_id = '1001'))
group by branch.branch_no,branch.branch_name,bigcls.class_no,bigcls.class_name,midcls.class_no ,midcls.class_name",
		Parameter = "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ItemNo,ClassNo",
		Alias = "sup_no,branch_no,start_date,end_date,counter_no,depart_no,item_no,class_no",
		Type = "System.String,System.String,System.DateTime,System.DateTime,System.String,System.String,System.String,System.String",
		Filter = "****,****,2015-10-31,2015-12-31,****,****,****,****"
	)]
	public class W83ItemClassProfitsDayInfo
	{
		#region Model
		///<summary>
		///不含税毛利
		///</summary>
		[ObjectDoc(
			Name = @"CProfitAmtNotax",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "不含税毛利",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"c_profit_amt_notax", FieldName = @"c_profit_amt_notax",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public decimal CProfitAmtNotax { get; set; }
		///<summary>
		///仓库
		///</summary>
		[ObjectDoc(
			Name = @"BranchNo",
			Type = ObjectDoc.InfoType.@string,
			Comment = "仓库",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"branch_no", FieldName = @"branch_no",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string BranchNo { get; set; }
		///<summary>
		///仓库名称
		///</summary>
		[ObjectDoc(
			Name = @"BranchName",
			Type = ObjectDoc.InfoType.@string,
			Comment = "仓库名称",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"branch_name", FieldName = @"branch_name",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string BranchName { get; set; }
		///<summary>
		///成本金额
		///</summary>
		[ObjectDoc(
			Name = @"TotalSalestockCostamt",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "成本金额",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"total_salestock_costamt", FieldName = @"total_salestock_costamt",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public decimal TotalSalestockCostamt { get; set; }
		///<summary>
		///大类
		///</summary>
		[ObjectDoc(
			Name = @"BigClassNo",
			Type = ObjectDoc.InfoType.@string,
			Comment = "大类",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"big_class_no", FieldName = @"big_class_no",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string BigClassNo { get; set; }
		///<summary>
		///大类名称
		///</summary>
		[ObjectDoc(
			Name = @"BigClassName",
			Type = ObjectDoc.InfoType.@string,
			Comment = "大类名称",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"big_class_name", FieldName = @"big_class_name",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string BigClassName { get; set; }
		///<summary>
		///单品数量(有库存)
		///</summary>
		[ObjectDoc(
			Name = @"ClsQty",
			Type = ObjectDoc.InfoType.@int,
			Comment = "单品数量(有库存)",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"cls_qty", FieldName = @"cls_qty",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public int ClsQty { get; set; }
		///<summary>
		///库存金额
		///</summary>
		[ObjectDoc(
			Name = @"StockAmt",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "库存金额",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"stock_amt", FieldName = @"stock_amt",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public decimal StockAmt { get; set; }
		///<summary>
		///库存数量
		///</summary>
		[ObjectDoc(
			Name = @"StockQty",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "库存数量",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"stock_qty", FieldName = @"stock_qty",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public decimal StockQty { get; set; }
		///<summary>
		///销售金额
		///</summary>
		[ObjectDoc(
			Name = @"TotalSalestockAmt",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "销售金额",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"total_salestock_amt", FieldName = @"total_salestock_amt",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public decimal TotalSalestockAmt { get; set; }
		///<summary>
		///销售数量
		///</summary>
		[ObjectDoc(
			Name = @"TotalSalestockQty",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "销售数量",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"total_salestock_qty", FieldName = @"total_salestock_qty",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public decimal TotalSalestockQty { get; set; }
		///<summary>
		///中类名称
		///</summary>
		[ObjectDoc(
			Name = @"ClassName",
			Type = ObjectDoc.InfoType.@string,
			Comment = "中类名称",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"class_name", FieldName = @"class_name",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string ClassName { get; set; }
		#endregion
	}
}
