/*
 * Describes a failed method call on a channel: the target type and method names, the exception
 * raised, and a helper that expands that exception into a detailed message.
 */
using System;

namespace GalriDex
{
	public class ChannelInvokeErrorEventArgs : EventArgs
	{
		public RpcChannel Channel { get; set; }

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
