/*
 * Holds a query result as seven string properties, each a plain get/set over its own private
 * field, with no checks, conversion or defaults beyond null.
 */
namespace Ixdenex.MiddleWare.Service.BLL.FuYou
{
	public class CCBQueryResult
	{
		private string result;
		public string RESULT
		{
			get
			{
				return result;
			}
			set
			{
				result = value;
			}
		}
		private string orderId;
		public string ORDERID
		{
			get
			{
				return orderId;
			}
			set
			{
				orderId = value;
			}
		}
		private string amount;
		/// <summary>
		/// AMOUNT is kept as text rather than a number, so any parsing or arithmetic falls to the
		/// code that reads it, and an unset amount is null.
		/// </summary>
		public string AMOUNT
		{
			get
			{
				return amount;
			}
			set
			{
				amount = value;
			}
		}
		private string waitTime;
		public string WAITTIME
		{
			get
			{
				return waitTime;
			}
			set
			{
				waitTime = value;
			}
		}
		private string errCode;
		public string ERRCODE
		{
			get
			{
				return errCode;
			}
			set
			{
				errCode = value;
			}
		}
		private string errMsg;
		public string ERRMSG
		{
			get
			{
				return errMsg;
			}
			set
			{
				errMsg = value;
			}
		}
		private string sign;
		public string SIGN
		{
			get
			{
				return sign;
			}
			set
			{
				sign = value;
			}
		}
	}
}
