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
		/// <summary> 单店版 </summary>
		SingleStore = 1 << 7,
		/// <summary> 连锁版 </summary>
		Chain = 1 << 8,
		RalroTra = 1 << 9,
		Plcc = 1 << 10,
		/// <summary> 门店Pos </summary>
		Pos = 1 << 11,
		Net365 = 1 << 12,
		CyleZaSystemAdmin = 1 << 13,
		Enterprise = 1 << 14,
		Franchisee = 1 << 15,
		Ecommerce = 1 << 16,
		Supplier = 1 << 17,
		MobilePos = 1 << 18,
		/// <summary> 零售类版本 </summary>
		零售类版本 = SingleStore | Chain | RalroTra,
		/// <summary> 旗舰版: every edition </summary>
		旗舰版 = Inventory | FreeAssist | BossAssist | PosAssist | SupplierChain | Full | SelfCheckout | SingleStore | Chain | RalroTra | Plcc | Pos | Net365 | CyleZaSystemAdmin | Enterprise | Franchisee | Ecommerce | Supplier | MobilePos,
	}
}
