using System;
using System.Linq;
namespace CylaNex.Model
{
#region
	using System.ComponentModel;
#endregion
	///<summary>
	///商品毛利日报表（只允许查询）
	///</summary>
	[ObjectDoc(
		Name = @"W83ItemProfitsDayInfo",
		Type = ObjectDoc.InfoType.@class,
		Comment = "商品毛利日报表（只允许查询）",
		Color = "Blue",
		Size = 22,
		ViewModel = "", RealType = typeof(W83ItemProfitsDayInfo)
	)]
	[Sql(
		@"select item_class_no = big_cls.class_no,ba_cls_info_class_name = big_cls.class_name,mid_class_no = mid_cls.class_no,
mid_class_name = mid_cls.class_name,min_class_no = min_cls.class_no,min_class_name = min_cls.class_name,'wh_inout_flow_item_no'=wf.item_no,bi.item_subno,bi.item_name,
'total_salestock_qty' = isnull(sum(case when trans_no in ('i','h','s') then wf.real_qty when trans_no='d' then wf.real_qty * -1 end),0),
'bigunit_sale_qty' = isnull(sum(case when trans_no in('i', 'h', 's') then wf.real_qty when trans_no = 'd' then -wf.real_qty else 0 end /  case when bi.in_stock_factor is null or bi.in_stock_factor = 0 then 1 else bi.in_stock_factor end), 0), 
'total_salestock_amt' = isnull(sum(case when trans_no in ('i','s') then wf.sheet_amt when trans_no='d' then wf.sheet_amt * -1 end),0),
'total_salestock_costamt' = isnull(sum(case when trans_no in ('i','h','s') then wf.real_qty * current_costpx when trans_no='d' then wf.real_qty * current_costpx * -1 end),0),
bi.unit_no as item_unit_no,bi.item_size as item_item_size,bi.item_subname as item_item_subname,bi.product_area as item_product_area,bi.other1 as item_item_other1,bi.other2 as item_item_other2,bi.other3 as item_item_other3,
'item_buy_tax' = isnull(bi.buy_tax,0),'item_sale_tax' = isnull(bi.sale_tax,0),'item_sup_no' = bi.sup_no,ba_sup_info_sup_name = sup.sup_name,bi.brand_no,brand.brand_name,bi.in_stock_factor     
from wh_inout_flow wf
inner join item as bi on wf.item_no = bi.item_no
inner join ba_stock_info as branch on wf.branch_no = branch.branch_no
left join ba_cls_info big_cls on left(bi.class_no, 2) = big_cls.class_no and len(rtrim(big_cls.class_no)) = 2
left join ba_cls_info mid_cls on left(rtrim(bi.class_no) + '****', 4) = left(rtrim(mid_cls.class_no) + '****', 4) and len(rtrim(mid_cls.class_no)) = 4
left join ba_cls_info min_cls on left(rtrim(bi.class_no) + '******', 6) = left(rtrim(min_cls.class_no) + '******', 6) and len(rtrim(min_cls.class_no)) = 6
left join ba_brand_info brand on bi.brand_no = brand.brand_no
left join ba_sup_info sup on bi.sup_no = sup.sup_no
where wf.trans_no in ('i','h','s','d')
and wf.oper_date between @start_date and @end_date  
and (@class_no='****' or bi.class_no=@class_no)
and (@counter_no='****' or bi.counter_no=@counter_no) 
and (@depart_no='****' or bi.depart_no=@depart_no) 
and (@sup_no='****' or bi.sup_no=@sup_no)
and (@branch_no='****' or wf.branch_no=@branch_no)
and (@item_no='****' or (bi.item_no like '%'+@item_no+'%' or bi.item_subno like '%'+@item_no+'%'))
and (left(branch.branch_no,2) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=2)  or left(branch.branch_no,4) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=4)  
or not exists(select branch_no from sys_user_ckbranch where oper_id = '1001')) and (left(bi.class_no,2) in (select class_no from sys_user_ckcls where oper_id = '1001')  or left(bi.class_no,4) in (select class_no from sys_user_ckcls where oper_id = '1001')  
or not exists(select class_no from sys_user_ckcls where oper_id = '1001'))
group by
big_cls.class_no,big_cls.class_name,mid_cls.class_no,mid_cls.class_name,min_cls.class_no,min_cls.class_name,wf.item_no,bi.item_subno,bi.item_name,bi.unit_no,bi.item_size,bi.item_subname,bi.product_area,bi.other1,bi.other2,bi.other3,bi.buy_tax,bi.sale_tax,bi.sup_no,sup.sup_name,bi.brand_no,brand.brand_name,bi.in_stock_factor   
",
		Parameter = "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ItemNo,ClassNo",
		Alias = "sup_no,branch_no,start_date,end_date,counter_no,depart_no,item_no,class_no",
		Type = "System.String,System.String,System.DateTime,System.DateTime,System.String,System.String,System.String,System.String",
		Filter = "****,****,2015-10-31,2015-12-31,****,****,****,****"
	)]
	public class W83ItemProfitsDayInfo
	{
		#region Model
		///<summary>
		///包装因子
		///</summary>
		[ObjectDoc(
			Name = @"InStockFactor",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "包装因子",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"in_stock_factor", FieldName = @"in_stock_factor",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public decimal InStockFactor { get; set; }
		///<summary>
		///产地
		///</summary>
		[ObjectDoc(
			Name = @"ItemProductArea",
			Type = ObjectDoc.InfoType.@string,
			Comment = "产地",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"item_product_area", FieldName = @"item_product_area",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string ItemProductArea { get; set; }
		///<summary>
		///大单位销售数量
		///</summary>
		[ObjectDoc(
			Name = @"BigunitSaleQty",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "大单位销售数量",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"bigunit_sale_qty", FieldName = @"bigunit_sale_qty",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public decimal BigunitSaleQty { get; set; }
		///<summary>
		///大类
		///</summary>
		[ObjectDoc(
			Name = @"ItemClassNo",
			Type = ObjectDoc.InfoType.@string,
			Comment = "大类",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"item_class_no", FieldName = @"item_class_no",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string ItemClassNo { get; set; }
		///<summary>
		///大类名称
		///</summary>
		[ObjectDoc(
			Name = @"BaClsInfoClassName",
			Type = ObjectDoc.InfoType.@string,
			Comment = "大类名称",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"ba_cls_info_class_name", FieldName = @"ba_cls_info_class_name",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string BaClsInfoClassName { get; set; }
		///<summary>
		///单位
		///</summary>
		[ObjectDoc(
			Name = @"ItemUnitNo",
			Type = ObjectDoc.InfoType.@string,
			Comment = "单位",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"item_unit_no", FieldName = @"item_unit_no",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string ItemUnitNo { get; set; }
		///<summary>
		///供应商编码
		///</summary>
		[ObjectDoc(
			Name = @"ItemSupNo",
			Type = ObjectDoc.InfoType.@string,
			Comment = "供应商编码",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"item_sup_no", FieldName = @"item_sup_no",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string ItemSupNo { get; set; }
		///<summary>
		///供应商名称
		///</summary>
		[ObjectDoc(
			Name = @"BaSupInfoSupName",
			Type = ObjectDoc.InfoType.@string,
			Comment = "供应商名称",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"ba_sup_info_sup_name", FieldName = @"ba_sup_info_sup_name",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string BaSupInfoSupName { get; set; }
		///<summary>
		///规格
		///</summary>
		[ObjectDoc(
			Name = @"ItemItemSize",
			Type = ObjectDoc.InfoType.@string,
			Comment = "规格",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"item_item_size", FieldName = @"item_item_size",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string ItemItemSize { get; set; }
		///<summary>
		///品牌编号
		///</summary>
		[ObjectDoc(
			Name = @"BrandNo",
			Type = ObjectDoc.InfoType.@string,
			Comment = "品牌编号",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"brand_no", FieldName = @"brand_no",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string BrandNo { get; set; }
		///<summary>
		///品牌名称
		///</summary>
		[ObjectDoc(
			Name = @"BrandName",
			Type = ObjectDoc.InfoType.@string,
			Comment = "品牌名称",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"brand_name", FieldName = @"brand_name",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string BrandName { get; set; }
		///<summary>
		///其它1
		///</summary>
		[ObjectDoc(
			Name = @"ItemItemOther1",
			Type = ObjectDoc.InfoType.@string,
			Comment = "其它1",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"item_item_other1", FieldName = @"item_item_other1",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string ItemItemOther1 { get; set; }
		///<summary>
		///其它2
		///</summary>
		[ObjectDoc(
			Name = @"ItemItemOther2",
			Type = ObjectDoc.InfoType.@string,
			Comment = "其它2",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"item_item_other2", FieldName = @"item_item_other2",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string ItemItemOther2 { get; set; }
		///<summary>
		///其它3
		///</summary>
		[ObjectDoc(
			Name = @"ItemItemOther3",
			Type = ObjectDoc.InfoType.@string,
			Comment = "其它3",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"item_item_other3", FieldName = @"item_item_other3",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string ItemItemOther3 { get; set; }
		///<summary>
		///商品货号
		///</summary>
		[ObjectDoc(
			Name = @"WhInoutFlowItemNo",
			Type = ObjectDoc.InfoType.@string,
			Comment = "商品货号",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"wh_inout_flow_item_no", FieldName = @"wh_inout_flow_item_no",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string WhInoutFlowItemNo { get; set; }
		///<summary>
		///商品简称
		///</summary>
		[ObjectDoc(
			Name = @"ItemItemSubname",
			Type = ObjectDoc.InfoType.@string,
			Comment = "商品简称",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"item_item_subname", FieldName = @"item_item_subname",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string ItemItemSubname { get; set; }
		///<summary>
		///商品名称
		///</summary>
		[ObjectDoc(
			Name = @"ItemName",
			Type = ObjectDoc.InfoType.@string,
			Comment = "商品名称",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"item_name", FieldName = @"item_name",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string ItemName { get; set; }
		///<summary>
		///商品条码
		///</summary>
		[ObjectDoc(
			Name = @"ItemSubno",
			Type = ObjectDoc.InfoType.@string,
			Comment = "商品条码",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"item_subno", FieldName = @"item_subno",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string ItemSubno { get; set; }
		///<summary>
		///销售成本金额
		///</summary>
		[ObjectDoc(
			Name = @"TotalSalestockCostamt",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "销售成本金额",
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
		///小类
		///</summary>
		[ObjectDoc(
			Name = @"MinClassNo",
			Type = ObjectDoc.InfoType.@string,
			Comment = "小类",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"min_class_no", FieldName = @"min_class_no",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string MinClassNo { get; set; }
		///<summary>
		///小类名称
		///</summary>
		[ObjectDoc(
			Name = @"MinClassName",
			Type = ObjectDoc.InfoType.@string,
			Comment = "小类名称",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"min_class_name", FieldName = @"min_class_name",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string MinClassName { get; set; }
		///<summary>
		///中类
		///</summary>
		[ObjectDoc(
			Name = @"MidClassNo",
			Type = ObjectDoc.InfoType.@string,
			Comment = "中类",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"mid_class_no", FieldName = @"mid_class_no",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string MidClassNo { get; set; }
		///<summary>
		///中类名称
		///</summary>
		[ObjectDoc(
			Name = @"MidClassName",
			Type = ObjectDoc.InfoType.@string,
			Comment = "中类名称",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"mid_class_name", FieldName = @"mid_class_name",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string MidClassName { get; set; }
		#endregion
	}
}
