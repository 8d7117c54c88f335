/*
 * Publishes trace text through the Trace event; RaiseTrace does nothing when there are no
 * subscribers.
 */
using System;

namespace GalriDex
{
	public class RpcTcpTracer : IRpcTcpTracer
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
