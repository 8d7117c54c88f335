namespace Ixdenex.ZenbeRia.SystemModels
{
	/// <summary>
	/// 系统目录
	/// </summary>
	public enum SysCategory
	{
		/// <summary> 智造 </summary>
		gallatra = 1,
		/// <summary> 进销存 </summary>
		weberp = 1 << 1,
	}
}
