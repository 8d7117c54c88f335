using System.ComponentModel;

namespace Ixdenex.ZenbeRia.SystemModels
{
	/// <summary>
	/// 按钮类型
	/// </summary>
	public enum ZenbeRiaButton
	{
		/// <summary> 添加 </summary>
		[Description("新增")]
		Add = 1 << 0,
		/// <summary> 编辑 </summary>
		[Description("修改")]
		Edit = 1 << 1,
		/// <summary> 删除 </summary>
		[Description("删除")]
		Delete = 1 << 2,
		/// <summary> 保存 </summary>
		[Description("保存")]
		Save = 1 << 3,
		/// <summary> 审核 </summary>
		[Description("审核")]
		Approve = 1 << 4,
		/// <summary> 反审 </summary>
		[Description("反审核")]
		UnApprove = 1 << 5,
		/// <summary> 打印 </summary>
		[Description("打印")]
		Print = 1 << 6,
		/// <summary> 导出 </summary>
		[Description("导出")]
		Export = 1 << 7,
		/// <summary> 查看 </summary>
		[Description("查看")]
		Query = 1 << 8,
		/// <summary> 显示 </summary>
		[Description("显示")]
		Show = 1 << 9,
		/// <summary> 新增, as Add </summary>
		Create = Add,
		/// <summary> 审核, as Approve </summary>
		Verify = Approve,
		/// <summary> 反审核, as UnApprove </summary>
		CanceledVerify = UnApprove,
		/// <summary> 所有按钮 </summary>
		All = Add | Edit | Delete | Save | Approve | UnApprove | Print | Export | Query | Show,
	}
}
