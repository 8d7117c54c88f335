using System;
using System.Linq;
namespace CylaNex.Model
{
#region
	using System.ComponentModel;
#endregion
	///<summary>
	///商品库存汇总报表（只允许查询）
	///</summary>
	[ObjectDoc(
		Name = @"W83StockItemStockSummaryInfo",
		Type = ObjectDoc.InfoType.@class,
		Comment = "商品库存汇总报表（只允许查询）",
		Color = "Blue",
		Size = 22,
		ViewModel = "", RealType = typeof(W83StockItemStockSummaryInfo)
	)]
	[Sql(
		@" select 'big_class_no' = left(bi.class_no, 2),
'big_class_name' = (select class_name from ba_cls_info where class_no = left(bi.class_no, 2)),
'mid_class_no' = left(rtrim(bi.class_no) + '****', 4),
'mid_class_name' = (select class_name from ba_cls_info where left(rtrim(class_no)+'****', 4) = left(rtrim(bi.class_no) + '****', 4) and len(rtrim(class_no)) <= 4),
'small_class_no' = left(rtrim(bi.class_no) + '******', 6),
'small_class_name' = (select class_name from ba_cls_info where left(rtrim(class_no)+'******', 6) = left(rtrim(bi.class_no) + '******', 6) and len(rtrim(class_no)) <= 6),
bi.class_no, ba_cls_info.class_name, bi.item_no, bi.item_subno,
bi.item_name, bi.unit_no, sum(wh_stock.stock_qty) as stock_qty,
sum(wh_stock.stock_qty * wh_stock.cost_price) as costpx_amt,
isnull(bi.sale_price, 0) as sale_price,
sum(wh_stock.stock_qty) * bi.sale_price as stock_sale,
isnull(bi.in_price, 0) as in_price,sum(wh_stock.stock_qty) * bi.in_price as inpx_amt,
bi.item_size, bi.item_subname, b.brand_name as brand_no, bi.product_area, bi.other1,
bi.other2, bi.other3, bi.vip_price,in_stock_unit = case when isnull(bi.in_stock_unit,'') = '' then bi.unit_no else bi.in_stock_unit end,
in_stock_factor = case when isnull(bi.in_stock_factor,0) = 0 then 1 else bi.in_stock_factor end,
in_stock_qty = sum(round(wh_stock.stock_qty / (case when isnull(bi.in_stock_factor,0) = 0 then 1 else bi.in_stock_factor end), 4)),
sup_no = bi.sup_no,bi.item_en_name, ba_unit_info.unit_name, shelf_no= isnull(max(ba_shelf_item.shelf_no),'未指定'), shelf_name = max(ba_shelf_info.shelf_name),
base_price = bi.base_price, bu.unit_name as b_unit_name, 			bi.in_stock_factor
from wh_stock 	
inner join item bi on wh_stock.item_no = bi.item_no 	
inner join ba_stock_info branch on branch.branch_no = wh_stock.branch_no 	 
left join ba_cls_info on bi.class_no = ba_cls_info.class_no  left join ba_brand_info b 	on bi.brand_no = b.brand_no
left join ba_unit_info 	on bi.unit_no = ba_unit_info.unit_no left join ba_unit_info bu on bu.unit_no = (case when isnull(bi.in_stock_unit,'') = '' then bi.unit_no else bi.in_stock_unit end)
left join (select item_no,branch_no,max(shelf_no) shelf_no from ba_shelf_item group by item_no,branch_no) ba_shelf_item on wh_stock.item_no = ba_shelf_item.item_no and wh_stock.branch_no = ba_shelf_item.branch_no
left join ba_shelf_info on ba_shelf_item.branch_no = ba_shelf_info.branch_no and ba_shelf_item.shelf_no = ba_shelf_info.shelf_no 
where 0=0 
and (@class_no='****' or bi.class_no=@class_no)
and (@depart_no='****' or bi.depart_no=@depart_no) 
and (@sup_no='****' or bi.sup_no=@sup_no)
and (@branch_no='****' or wh_stock.branch_no=@branch_no)
and (@item_no='****' or (bi.item_no like '%'+@item_no+'%' or bi.item_subno like '%'+@item_no+'%'))
and (left(branch.branch_no,2) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=2) or left(branch.branch_no,4) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=4) 
or not exists(select branch_no from sys_user_ckbranch where oper_id = '1001')) and bi.stock_flag = '1' and (left(bi.class_no,2) in (select class_no from sys_user_ckcls where oper_id = '1001') or left(bi.class_no,4) in (select class_no from sys_user_ckcls where oper_id = '1001') 
or not exists(select class_no from sys_user_ckcls where oper_id = '1001')) group by left(bi.class_no, 2), bi.class_no, ba_cls_info.class_name, left(rtrim(bi.class_no) + '****', 4), bi.item_no, bi.item_subno, bi.item_name, bi.unit_no, bi.in_price, bi.sale_price, bi.item_size, bi.item_subname, b.brand_name, bi.product_area, bi.other1, bi.other2, bi.other3, bi.vip_price,bi.in_stock_unit, bi.in_stock_factor, bi.sup_no ,bi.item_en_name, ba_unit_info.unit_name,bi.base_price,bu.unit_name,bi.in_stock_factor ",
		Parameter = "SupNo,BranchNo,DepartNo,ItemNo,ClassNo",
		Alias = "sup_no,branch_no,depart_no,item_no,class_no",
		Type = "System.String,System.String,System.String,System.String,System.String",
		Filter = "****,****,****,****,****"
	)]
	public class W83StockItemStockSummaryInfo
	{
		#region Model
		///<summary>
		///备注
		///</summary>
		[ObjectDoc(
			Name = @"Other3",
			Type = ObjectDoc.InfoType.@string,
			Comment = "备注",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"other3", FieldName = @"other3",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string Other3 { get; set; }
		///<summary>
		///成本价金额
		///</summary>
		[ObjectDoc(
			Name = @"CostpxAmt",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "成本价金额",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"costpx_amt", FieldName = @"costpx_amt",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public decimal CostpxAmt { get; set; }
		///<summary>
		///大单位名称
		///</summary>
		[ObjectDoc(
			Name = @"BUnitName",
			Type = ObjectDoc.InfoType.@string,
			Comment = "大单位名称",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"b_unit_name", FieldName = @"b_unit_name",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string BUnitName { get; set; }
		///<summary>
		///大单位数量
		///</summary>
		[ObjectDoc(
			Name = @"InStockQty",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "大单位数量",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"in_stock_qty", FieldName = @"in_stock_qty",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public decimal InStockQty { get; set; }
		///<summary>
		///大单位因子
		///</summary>
		[ObjectDoc(
			Name = @"InStockFactor",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "大单位因子",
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
		///单位
		///</summary>
		[ObjectDoc(
			Name = @"UnitNo",
			Type = ObjectDoc.InfoType.@string,
			Comment = "单位",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"unit_no", FieldName = @"unit_no",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string UnitNo { get; set; }
		///<summary>
		///单位名称
		///</summary>
		[ObjectDoc(
			Name = @"UnitName",
			Type = ObjectDoc.InfoType.@string,
			Comment = "单位名称",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"unit_name", FieldName = @"unit_name",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string UnitName { get; set; }
		///<summary>
		///公司名称
		///</summary>
		[ObjectDoc(
			Name = @"Other1",
			Type = ObjectDoc.InfoType.@string,
			Comment = "公司名称",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"other1", FieldName = @"other1",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string Other1 { get; set; }
		///<summary>
		///供应商
		///</summary>
		[ObjectDoc(
			Name = @"SupNo",
			Type = ObjectDoc.InfoType.@string,
			Comment = "供应商",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"sup_no", FieldName = @"sup_no",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string SupNo { get; set; }
		///<summary>
		///货号
		///</summary>
		[ObjectDoc(
			Name = @"ItemNo",
			Type = ObjectDoc.InfoType.@string,
			Comment = "货号",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"item_no", FieldName = @"item_no",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string ItemNo { get; set; }
		///<summary>
		///货架
		///</summary>
		[ObjectDoc(
			Name = @"ShelfNo",
			Type = ObjectDoc.InfoType.@string,
			Comment = "货架",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"shelf_no", FieldName = @"shelf_no",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string ShelfNo { get; set; }
		///<summary>
		///进货大单位
		///</summary>
		[ObjectDoc(
			Name = @"InStockUnit",
			Type = ObjectDoc.InfoType.@string,
			Comment = "进货大单位",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"in_stock_unit", FieldName = @"in_stock_unit",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string InStockUnit { get; set; }
		///<summary>
		///进价
		///</summary>
		[ObjectDoc(
			Name = @"InPrice",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "进价",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"in_price", FieldName = @"in_price",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public decimal InPrice { get; set; }
		///<summary>
		///进价金额
		///</summary>
		[ObjectDoc(
			Name = @"InpxAmt",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "进价金额",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"inpx_amt", FieldName = @"inpx_amt",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public decimal InpxAmt { get; set; }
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
		///类别名称
		///</summary>
		[ObjectDoc(
			Name = @"ClassName",
			Type = ObjectDoc.InfoType.@string,
			Comment = "类别名称",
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
		///<summary>
		///零售价
		///</summary>
		[ObjectDoc(
			Name = @"SalePrice",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "零售价",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"sale_price", FieldName = @"sale_price",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public decimal SalePrice { get; set; }
		///<summary>
		///批发价
		///</summary>
		[ObjectDoc(
			Name = @"BasePrice",
			Type = ObjectDoc.InfoType.@decimal,
			Comment = "批发价",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"base_price", FieldName = @"base_price",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public decimal BasePrice { get; set; }
		///<summary>
		///品牌
		///</summary>
		[ObjectDoc(
			Name = @"BrandNo",
			Type = ObjectDoc.InfoType.@string,
			Comment = "品牌",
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
		///统计时间
		///</summary>
		[ObjectDoc(
			Name = @"Other2",
			Type = ObjectDoc.InfoType.@string,
			Comment = "统计时间",
			Color = "Black",
			Size = 18,
			ViewModel = "", RealType = typeof(string)
		)]
		[DefaultCustom(
			DbName = @"other2", FieldName = @"other2",
			Comment = "",
			PrimaryKey = true,
			AutoIncrement = false,
			ReadOnly = false,
			IsTransient = false
		)]
		public string Other2 { get; set; }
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
