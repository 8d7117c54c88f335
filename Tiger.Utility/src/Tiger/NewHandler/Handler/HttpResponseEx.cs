using System.IO;

namespace Tiger.NewHandler.Handler
{
    /// <summary>
    /// The reply of <see cref="TigerIsolatedService.HttpGetStringOrStream"/>: text for a text
    /// content type, else the bytes as a stream.
    /// </summary>
    public class HttpResponseEx
    {
        public bool IsBinaryResponse { get; set; }
        public string ResponseText { get; set; }
        public MemoryStream ResponseStream { get; set; }
    }
}
