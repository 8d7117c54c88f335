using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    /// <summary>
    /// Shrinks stored item images before they are sent to the eShop server (JPEG output).
    /// </summary>
    static class ImageCompressor
    {
        /// <summary>
        /// Scales the image down so that its longer side is maxSide pixels; a smaller image is
        /// returned unchanged.
        /// </summary>
        public static byte[] ResizeImageIfLargerThan(byte[] data, int maxSide)
        {
            using (var src = Image.FromStream(new MemoryStream(data)))
            {
                int longer = Math.Max(src.Width, src.Height);
                if (longer <= maxSide)
                {
                    return data;
                }
                int width = Math.Max(1, src.Width * maxSide / longer);
                int height = Math.Max(1, src.Height * maxSide / longer);
                using (var dest = new Bitmap(src, width, height))
                {
                    return Encode(dest, 90);
                }
            }
        }

        /// <summary>
        /// Encodes the image as JPEG at the given quality (0-100).
        /// </summary>
        public static byte[] CompressImageToByte(byte[] data, int quality)
        {
            using (var src = Image.FromStream(new MemoryStream(data)))
            {
                return Encode(src, quality);
            }
        }

        private static byte[] Encode(Image image, int quality)
        {
            var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            using (var parameters = new EncoderParameters(1))
            using (var ms = new MemoryStream())
            {
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                image.Save(ms, codec, parameters);
                return ms.ToArray();
            }
        }
    }
}
