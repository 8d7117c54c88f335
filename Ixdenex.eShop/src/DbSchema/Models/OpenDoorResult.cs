/*
 * Holds a success flag and error message text, both freely settable.
 */
namespace Ixdenex.eShop.DbSchema.Models
{
	public class OpenDoorResult
	{
		bool _succed;
		string _errorMsg;

		public bool Succed { get => _succed; set => _succed = value; }
		public string ErrorMsg { get => _errorMsg; set => _errorMsg = value; }
	}
}
