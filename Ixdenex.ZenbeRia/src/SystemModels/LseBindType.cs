namespace Ixdenex.ZenbeRia.SystemModels
{
	/// <summary>
	/// Byte-backed so it stores in one byte; new kinds must stay within 0–255.
	/// </summary>
	public enum LseBindType : byte
	{
		/// <summary> 机器名 </summary>
		Machine = 0,
		/// <summary> UnionId </summary>
		UnionId = 1,
		/// <summary> OpenId </summary>
		OpenId = 2,
	}
}
