using System.ServiceModel.Channels;

namespace Ixdenex.Abstracts.ValudAddedPlugins.Middleware.Json
{
    /// <summary>
    /// Message body that carries raw bytes (written as one base64 element by OnWriteBodyContents).
    /// </summary>
    public partial class RawBodyWriter : BodyWriter
    {
        private readonly byte[] _content;

        public RawBodyWriter(byte[] content) : base(true)
        {
            _content = content;
        }
    }
}
