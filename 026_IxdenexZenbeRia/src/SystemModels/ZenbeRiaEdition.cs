using System.ComponentModel;

namespace Ixdenex.ZenbeRia.SystemModels
{
	/// <summary>
	/// 蛮必川版本类型
	/// </summary>
	public enum ZenbeRiaEdition
	{
		/// <summary> 进销存 </summary>
		[Description("运营助手")]
		Inventory = 1 << 0,
		/// <summary> 小助手 </summary>
		[Description("云帆小助手")]
		FreeAssist = 1 << 1,
		/// <summary> 老板助手 </summary>
		[Description("老板助手")]
		BossAssist = 1 << 2,
		/// <summary> 移动Pos </summary>
		[Description("移动Pos")]
		PosAssist = 1 << 3,
		/// <summary> 微供应链 </summary>
		[Description("微供应链")]
		SupplierChain = 1 << 4,
		/// <summary> 全功能版 </summary>
		[Description("全功能版")]
		Full = 1 << 5,
		/// <summary> 所有版本 </summary>
		[Description("所有版本")]
		ALLEditions = 1 << 5,
		/// <summary> 自助收银 </summary>
		[Description("自助收银")]
		SelfCheckout = 1 << 6,
	}
}
