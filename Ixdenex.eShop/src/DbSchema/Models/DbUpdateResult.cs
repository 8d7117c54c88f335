/*
 * Carries a success flag and an error message, both freely settable.
 */
namespace Ixdenex.eShop.DbSchema.Models
{
	public class DbUpdateResult
	{
		bool _succed;
		string _errorMsg;

		public bool Succed { get => _succed; set => _succed = value; }
		public string ErrorMsg { get => _errorMsg; set => _errorMsg = value; }
	}
}
