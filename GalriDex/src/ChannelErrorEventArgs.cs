/*
 * Carries a channel error to event handlers: its severity level, an optional socket error code,
 * the message text and the channel it came from.
 */
using System;
using System.Net.Sockets;

namespace GalriDex
{
	public class ChannelErrorEventArgs : EventArgs
	{
		public ChannelErrorLevel Level { get; set; }

		public SocketError? SocketError { get; set; }

		public string ErrorMessage { get; set; }

		public RpcChannel Channel { get; set; }
	}
}
