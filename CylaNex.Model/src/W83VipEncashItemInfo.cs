using System;
using System.Linq;

namespace CylaNex.Model
{ 
    /// <summary>
	/// 实体类W83VipEncashItemInfo
	/// </summary>
	[ObjectDoc("W83VipEncashItemInfo", "class", "会员积分兑赠品明细报表（只允许查询）", ObjectDocForeColor.Blue, 22, typeof(W83VipEncashItemInfo))] 
	[DefaultCustom(@"(select vip_encash_item_info_vip_id=a.vip_id,
       pos_vip_info_vip_name=vip.vip_name,
       vip_encash_item_info_oper_date=a.oper_date,
       'item_item_no'=a.item_no, 
       'item_item_name'=bi.item_name,
       'item_sale_price'=bi.sale_price,
       vip_encash_item_info_branch_no = a.branch_no,
       vip_encash_item_info_encash_qty = a.encash_qty,
       vip_encash_item_info_one_share_qty = a.one_share_qty,
       vip_encash_item_info_vip_qty= a.vip_qty,
       c_sum_jf = a.encash_qty * a.vip_qty,
       c_sum_qty = a.encash_qty * a.one_share_qty,
       vip_encash_item_info_dj_branch_no=dj_branch_no
 from vip_encash_item_info a,
      pos_vip_info vip,
      item bi
where  vip.card_id=a.vip_id and bi.item_no=a.item_no) as vipencash ", "vipencash", null, true, false, false, false)] 
	public class W83VipEncashItemInfo
	{
		#region field

		/// <summary>
		/// BranchNo
		/// </summary>
		[ObjectDoc("BranchNo", "string", "出库仓库", ObjectDocForeColor.Black, 18, "")] 
		[DefaultCustom("vip_encash_item_info_branch_no", "vip_encash_item_info_branch_no", "", true, false, false, false)] 
		public string BranchNo { get; set; }
		/// <summary>
		/// DjBranchNo
		/// </summary>
		[ObjectDoc("DjBranchNo", "string", "兑奖仓库", ObjectDocForeColor.Black, 18, "")] 
		[DefaultCustom("vip_encash_item_info_dj_branch_no", "vip_encash_item_info_dj_branch_no", "", true, false, false, false)] 
		public string DjBranchNo { get; set; }
		/// <summary>
		/// VipNo
		/// </summary>
		[ObjectDoc("VipNo", "string", "会员卡号", ObjectDocForeColor.Black, 18, "")] 
		[DefaultCustom("vip_encash_item_info_vip_id", "vip_encash_item_info_vip_id", "", true, false, false, false)] 
		public string VipNo { get; set; }
		/// <summary>
		/// VipName
		/// </summary>
		[ObjectDoc("VipName", "string", "会员名称", ObjectDocForeColor.Black, 18, "")] 
		[DefaultCustom("pos_vip_info_vip_name", "pos_vip_info_vip_name", "", true, false, false, false)] 
		public string VipName { get; set; }
		/// <summary>
		/// ItemName
		/// </summary>
		[ObjectDoc("ItemName", "string", "奖品名称", ObjectDocForeColor.Black, 18, "")] 
		[DefaultCustom("item_item_name", "item_item_name", "", true, false, false, false)] 
		public string ItemName { get; set; }
		/// <summary>
		/// SalePrice
		/// </summary>
		[ObjectDoc("SalePrice", "decimal", "零售价", ObjectDocForeColor.Black, 18, "")] 
		[DefaultCustom("item_sale_price", "item_sale_price", "", true, false, false, false)] 
		public decimal SalePrice { get; set; }
		/// <summary>
		/// EncashQty
		/// </summary>
		[ObjectDoc("EncashQty", "decimal", "领奖份数", ObjectDocForeColor.Black, 18, "")] 
		[DefaultCustom("vip_encash_item_info_encash_qty", "vip_encash_item_info_encash_qty", "", true, false, false, false)] 
		public decimal EncashQty { get; set; }
		/// <summary>
		/// OperDate
		/// </summary>
		[ObjectDoc("OperDate", "DateTime", "领奖时间", ObjectDocForeColor.Black, 18, "")] 
		[DefaultCustom("vip_encash_item_info_oper_date", "vip_encash_item_info_oper_date", "", true, false, false, false)] 
		public DateTime OperDate { get; set; }
		/// <summary>
		/// CSumQty
		/// </summary>
		[ObjectDoc("CSumQty", "decimal", "领奖数量", ObjectDocForeColor.Black, 18, "")] 
		[DefaultCustom("c_sum_qty", "c_sum_qty", "", true, false, false, false)] 
		public decimal CSumQty { get; set; }
		/// <summary>
		/// VOneShareQty
		/// </summary>
		[ObjectDoc("OneShareQty", "decimal", "每份数量", ObjectDocForeColor.Black, 18, "")] 
		[DefaultCustom("vip_encash_item_info_one_share_qty", "vip_encash_item_info_one_share_qty", "", true, false, false, false)] 
		public decimal VOneShareQty { get; set; }
		/// <summary>
		/// VipQty
		/// </summary>
		[ObjectDoc("VipQty", "decimal", "每份需积分", ObjectDocForeColor.Black, 18, "")] 
		[DefaultCustom("vip_encash_item_info_vip_qty", "vip_encash_item_info_vip_qty", "", true, false, false, false)] 
		public decimal VipQty { get; set; }
		/// <summary>
		/// CSumJf
		/// </summary>
		[ObjectDoc("CSumJf", "decimal", "实扣积分", ObjectDocForeColor.Black, 18, "")] 
		[DefaultCustom("c_sum_jf", "c_sum_jf", "", true, false, false, false)] 
		public decimal CSumJf { get; set; }
		#endregion
	}
}
