/*
 * Describes a failed remote call on the client side: the type and method names, the exception, and
 * a helper that returns its detailed message.
 */
using System;

namespace GalriDex
{
	public class RpcClientInvokeErrorEventArgs : EventArgs
	{
		public string TypeName { get; set; }

		public string MethodName { get; set; }

		/// <summary>
		/// 如果是在服务器端发生的错误，则Exception可能是RpcException类型
		/// </summary>
		public Exception Exception { get; set; }

		public string ExtractDetailErrorMessage()
		{
			return this.Exception.ExtractMessage(true);
		}
	}
}
