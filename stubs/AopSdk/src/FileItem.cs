// Stand-in for the Alipay SDK's FileItem (Aop.Api.Util): a file sent
// as one part of a multipart gateway call.
using System.IO;

namespace Aop.Api.Util
{
    public class FileItem
    {
        public FileItem(string filePath)
        {
            FileName = Path.GetFileName(filePath);
            Content = File.ReadAllBytes(filePath);
        }

        public string FileName { get; private set; }
        public byte[] Content { get; private set; }

        public string MimeType
        {
            get
            {
                switch (Path.GetExtension(FileName).ToLowerInvariant())
                {
                    case ".jpg":
                    case ".jpeg": return "image/jpeg";
                    case ".png": return "image/png";
                    case ".gif": return "image/gif";
                    case ".bmp": return "image/bmp";
                    default: return "application/octet-stream";
                }
            }
        }
    }
}
