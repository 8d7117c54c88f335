// Stand-in for the AopSdk helper namespace (the middleware service's ObmeNiaService reads a
// posted JSON body with StreamToString).
using System.IO;
using System.Text;

namespace AopSdk
{
    public static class AopSdkUtils
    {
        /// <summary>Reads the whole stream as UTF-8 text.</summary>
        public static string StreamToString(Stream stream)
        {
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
