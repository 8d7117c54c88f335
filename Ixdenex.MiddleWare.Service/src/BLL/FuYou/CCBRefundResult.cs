/*
 * Holds a refund result as six string properties, each a plain get/set over its own private field;
 * nothing is validated, and any value never set stays null.
 */
namespace Ixdenex.MiddleWare.Service.BLL.FuYou
{
	public class CCBRefundResult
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
		private string recall;
		/// <summary>
		/// RECALL is stored as raw text like the other fields, and this class imposes no format on
		/// it.
		/// </summary>
		public string RECALL
		{
			get
			{
				return recall;
			}
			set
			{
				recall = value;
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
