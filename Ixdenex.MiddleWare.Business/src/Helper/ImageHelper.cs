/*
 * Turns base64 text, which may start with a PNG data-URI header, into an Image. It returns null
 * for null or empty input and for any decode failure.
 */
using System;
using System.Linq;
using System.Drawing;
using System.IO;

namespace Ixdenex.MiddleWare.Business.Helper
{
    public static class ImageHelper
    {
        public static Image Base64ToImage(string base64String)
        {
            if (string.IsNullOrEmpty(base64String)) return null;

            try
            {
                // Only the PNG header is removed, so other data-URI prefixes make FromBase64String
                // throw and the method returns null.
                if (base64String.Contains("data:image/png;base64,"))
                {
                    base64String = base64String.Substring(base64String.IndexOf(',') + 1);
                }
                // The stream is not disposed, because GDI+ needs it open for as long as the image
                // is used.
                MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64String));
                {
                    return Image.FromStream(ms);
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
