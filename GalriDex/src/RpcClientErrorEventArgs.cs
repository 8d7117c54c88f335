/*
 * Carries a client-side error's level and message, both set through the constructor and changeable
 * afterwards.
 */
using System;

namespace GalriDex
{
	public class RpcClientErrorEventArgs : EventArgs
	{
		public RpcClientErrorEventArgs(ChannelErrorLevel level, string errMsg)
		{
			this.Level = level;
			this.ErrorMessage = errMsg;
		}

		public ChannelErrorLevel Level { get; set; }

		public string ErrorMessage { get; set; }
	}
}
