/*
 * Carries the close reason and any exception when a connection ends.
 */
using System;

namespace GalriDex
{
	public class DisconnectEventArgs : EventArgs
	{
		public CloseError CloseReason { get; set; }

		public Exception Exception { get; set; }
	}
}
