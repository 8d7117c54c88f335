/*
 * Forwards trace text to any Trace subscribers; when none are subscribed, RaiseTrace does nothing.
 */
using System;

namespace GalriDex
{
	public class RpcTcpClientTracer : IRpcTcpTracer
	{
		public event EventHandler<RpcTcpTracerEventArgs> Trace;

		public void RaiseTrace(string msg)
		{
			if (Trace != null)
			{
				Trace(this, new RpcTcpTracerEventArgs(msg));
			}
		}
	}
}
