/*
 * Holds three independent string values, each property simply reading or writing its own private
 * field with no validation, so unset values stay null.
 */
namespace Ixdenex.MiddleWare.Service.BLL
{
	public class UserInfo
	{
		private string branchNo;

		private string posId;

		private string guid;

		public string BranchNo
		{
			// NoInlining stops the JIT inlining these accessors, so each get or set stays a real
			// method call.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get	{ return branchNo; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set {	branchNo = value; }
		}

		public string PosID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get	{ return posId; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set {	posId = value; }
		}

		/// <summary>
		/// Stores a string, not a System.Guid, and accepts any text unchecked.
		/// </summary>
		public string Guid
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get	{ return guid; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set {	guid = value; }
		}
	}
}
