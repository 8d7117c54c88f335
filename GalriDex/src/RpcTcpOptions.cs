/*
 * Holds the server settings: the listen endpoint, read and write buffer sizes (20K by default), an
 * optional token validator run on connect, and flags for synchronous invoke, anonymous JSON invoke
 * and minimum memory use.
 */
using System.Net;

namespace GalriDex
{
	public class RpcTcpOptions
	{

		public RpcTcpOptions(IPEndPoint addr, ChannelTokenValidate channelValidator = null)
		{
			this.ListenAddress = addr;
			this.ChannelTokenValidator = channelValidator;
			// Both invoke flags start off, so callers must turn them on explicitly.
			this.AllowSynchronizeInvoke = false;
			this.AllowAnonymousJsonInvoke = false;
		}


		public IPEndPoint ListenAddress { get; }

		public ContentSize ReadBufferSize { get; set; } = ContentSize.Size20K;

		public ContentSize WriteBufferSize { get; set; } = ContentSize.Size20K;


		/// <summary>
		/// 当客户端Connect时调用
		/// </summary>
		public ChannelTokenValidate ChannelTokenValidator { get; set; }

		/// <summary>
		/// 是否允许同步调用远程方法
		/// </summary>
		public bool AllowSynchronizeInvoke { get; set; }

		public bool AllowAnonymousJsonInvoke { get; set; }

		public bool UseMinimumMemory { get; set; }
	}
}
