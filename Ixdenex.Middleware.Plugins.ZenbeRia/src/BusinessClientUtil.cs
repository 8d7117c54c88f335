/*
 * Static helpers with no shared state: an HTTP POST that returns the response body and reports
 * failures through a ref string, two GDI+ resizers that keep the aspect ratio (by pixel width or
 * by physical width from the image's DPI), an EAN-13 check-digit appender, PNG encoding to bytes,
 * and GZip plus binary deserialization. The only internal call is ByteToObject using
 * GZipCompression to decompress, so bytes passed with isCompress true must be GZip data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Ixdenex.Middleware.Plugins.ZenbeRia
{
    public class BusinessClientUtil
    {
        /// <summary>
        /// Returns the response body on success with message left empty; on a WebException it
        /// returns an empty string and puts the error text in message. Any other exception reaches
        /// the caller.
        /// </summary>
        public static string PostHttpNew(string url, string jsonRequest, ref string message, string ContentType = "application/x-www-form-urlencode")
        {
            message = "";
            // Created before the try, so an unusable URL throws to the caller instead of being
            // reported through message.
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "POST";
            request.ContentType = ContentType;
            try
            {
                // Disposing the writer closes the request stream, which must happen before
                // GetResponse is called.
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(jsonRequest);
                }
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream()))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch (WebException ex) //response 返回 500 抛出异常
            {
                // No response object means the request never got an HTTP reply (for example a
                // connection failure), so only the exception text is available.
                if (ex.Response == null)
                {
                    message = ex.Message;
                    return "";
                }
                // The server answered with an error status; its body becomes message so the caller
                // can see the server's explanation.
                using (System.IO.StreamReader sr = new System.IO.StreamReader(ex.Response.GetResponseStream()))
                {
                    message = sr.ReadToEnd();
                    return "";
                }
            }
        }

        /// <summary>
        /// 按新宽度整体缩放图片
        /// </summary>
        /// <param name="originalImage">原图</param>
        /// <param name="newWidth">新宽度（像素）</param>
        /// <returns>缩放后的新图片</returns>
        public static Image ResizeImage(Image originalImage, int newWidth)
        {
            if (originalImage == null)
            {
                throw new ArgumentNullException("originalImage");
            }

            if (newWidth <= 0)
            {
                throw new ArgumentException("新宽度必须大于0", "newWidth");
            }

            // 获取原图尺寸
            int originalWidth = originalImage.Width;
            int originalHeight = originalImage.Height;

            // 防止除零错误
            if (originalWidth == 0)
            {
                // Returns the same instance rather than a new bitmap, so the caller must not
                // dispose both the result and the original in this case.
                return originalImage;
            }

            // 计算等比缩放的高度
            // 公式：原高度 / 原宽度 = 新高度 / 新宽度
            float aspectRatio = (float)originalHeight / originalWidth;
            // The cast truncates: 800x600 scaled to width 400 gives ratio 0.75 and height 300,
            // while 1000x333 to width 100 gives 33.3, so 33.
            int newHeight = (int)(newWidth * aspectRatio);

            // 4. 创建合适像素格式的新位图
            // 推荐使用 Format32bppArgb 格式以获得最佳质量和透明度支持
            Bitmap newBitmap = new Bitmap(newWidth, newHeight, PixelFormat.Format32bppArgb);

            // 5. 使用 Graphics 类进行高质量的重绘
            using (Graphics g = Graphics.FromImage(newBitmap))
            {
                // 设置图像质量
                g.Clear(Color.Transparent); // 清除背景（透明）
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic; // 设置高质量插值
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality; // 设置图像平滑处理的呈现品质
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality; // 设置绘制图像的呈现品质
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality; // 设置图像合成的呈现品质

                // 定义目标矩形（在新图中的绘制区域）
                Rectangle destRect = new Rectangle(0, 0, newWidth, newHeight);

                // 执行绘制，实现缩放
                g.DrawImage(originalImage, destRect, 0, 0, originalWidth, originalHeight, GraphicsUnit.Pixel);
            }

            // The new bitmap belongs to the caller, who disposes it; the original is left
            // unchanged.
            return newBitmap;
        }

        /// <summary>
        /// 按新的宽度尺寸 （毫米） 整体缩放图片
        /// </summary>
        /// <param name="originalImage">原图</param>
        /// <param name="widthInMillimeters">新宽度（毫米）</param>
        /// <returns>缩放后的新图片</returns>
        public static Image ResizeImageByMillimeters(Image originalImage, float widthInMillimeters)
        {

            // 5. 缩放图片
            // 获取图片的物理DPI
            float horizontalDpi = originalImage.HorizontalResolution;
            float verticalDpi = originalImage.VerticalResolution;

            // At 96 DPI this is about 3.78 px per mm, so 50 mm becomes about 188.98 px.
            float pixelsPerMillimeter = horizontalDpi / 25.4f; // 25.4 mm = 1 inch

            // 计算新的像素宽度和高度
            float newWidthPx = widthInMillimeters * pixelsPerMillimeter;

            // 注意：这里需要根据原图的宽高比来计算新的高度，以避免图片变形
            float aspectRatio = (float)originalImage.Height / originalImage.Width;
            // Only the horizontal DPI sets the pixel width; height follows the pixel aspect ratio,
            // so a 4:3 image at 188.98 px wide gets about 141.73 px high.
            float newHeightPx = newWidthPx * aspectRatio;

            // 6. 创建一个新的Bitmap对象，尺寸为目标尺寸
            Bitmap resizedImage = new Bitmap((int)newWidthPx, (int)newHeightPx);

            // 7. 【关键步骤】将新Bitmap的物理DPI设置为原始图片的DPI
            //    这一步确保新图片在标准上也是”96DPI”（或设备DPI），但其物理尺寸我们已经严格控制
            resizedImage.SetResolution(horizontalDpi, verticalDpi);

            // 8. 使用Graphics对象进行高质量的重绘
            using (Graphics g = Graphics.FromImage(resizedImage))
            {
                // 设置图像插值模式以获得高质量的缩放效果
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                // 绘制原始图像，并缩放到新Bitmap的尺寸
                g.DrawImage(originalImage,
                            new Rectangle(0, 0, resizedImage.Width, resizedImage.Height),
                            new Rectangle(0, 0, originalImage.Width, originalImage.Height),
                            GraphicsUnit.Pixel);
            }
            return resizedImage;
        }

        /// <summary>
        /// Appends one check digit using alternating weights 1 and 3 from the left. Input must be
        /// digits only and at most 13 long; a non-digit throws FormatException and a longer string
        /// overruns the weights array.
        /// </summary>
        public static string GenerateEAN13(string barcode)
        {
            // 计算校验位
            int sum = 0;
            int[] weights = { 1, 3, 1, 3, 1, 3, 1, 3, 1, 3, 1, 3, 1 };
            for (int i = 0; i < barcode.Length; i++)
            {
                int digit = int.Parse(barcode[i].ToString());
                sum += digit * weights[i];
            }
            // The outer modulo turns a remainder of 0 into digit 0 rather than 10. Example:
            // "400638133393" sums to 89, 10 - 9 = 1, giving "4006381333931".
            int checkDigit = (10 - (sum % 10)) % 10;
            return barcode + checkDigit.ToString();
        }

        /// <summary>
        /// Returns null for a null image; otherwise the PNG-encoded bytes of a Bitmap copy of it.
        /// </summary>
        public static byte[] GetByteImage(Image img)
        {
            byte[] byteArray = null;
            if (img != null)
            {
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    Bitmap camImg = new Bitmap(img);
                    camImg.Save(ms, ImageFormat.Png);
                    byteArray = new byte[ms.Length];
                    // Save leaves the position at the end of the stream, so it is rewound before
                    // reading the bytes back.
                    ms.Position = 0;
                    ms.Read(byteArray, 0, Convert.ToInt32(byteArray.Length));
                }
            }
            return byteArray;
        }

        /// <summary>
        /// When isCompress is true the input is first GZip-decompressed; the cast throws
        /// InvalidCastException if the stored object is not a T.
        /// </summary>
        public static T ByteToObject<T>(byte[] obj, bool isCompress = false)
        {
            if (isCompress)
            {
                obj = GZipCompression(obj, System.IO.Compression.CompressionMode.Decompress);
            }
            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream(obj))
            {
                BinaryFormatter bf = new BinaryFormatter();
                return (T)bf.Deserialize(memStream);
            }
        }

        public static byte[] GZipCompression(byte[] bytes, System.IO.Compression.CompressionMode mode)
        {
            if (bytes == null) { throw new ArgumentNullException("bytes"); }
            // Rejects any integer cast to CompressionMode that is neither defined value.
            if (mode != System.IO.Compression.CompressionMode.Compress && mode != System.IO.Compression.CompressionMode.Decompress)
            {
                throw new ArgumentOutOfRangeException("mode", "Mode must be Compress or Decompress.");
            }

            byte[] bytes2;
            if (mode == System.IO.Compression.CompressionMode.Compress)
            {
                using (System.IO.MemoryStream memoryStreamOut = new System.IO.MemoryStream())
                {
                    // The GZip stream is disposed before ToArray so its final block and footer are
                    // written to the output; reading earlier would give truncated data.
                    using (System.IO.Compression.GZipStream gZipStream = new System.IO.Compression.GZipStream(memoryStreamOut,
                        System.IO.Compression.CompressionMode.Compress)) { gZipStream.Write(bytes, 0, bytes.Length); }
                    bytes2 = memoryStreamOut.ToArray();
                }
            }
            else
            {
                using (System.IO.MemoryStream memoryStreamOut = new System.IO.MemoryStream())
                {
                    using (System.IO.MemoryStream memoryStreamIn = new System.IO.MemoryStream(bytes))
                    {
                        using (System.IO.Compression.GZipStream gZipStream = new System.IO.Compression.GZipStream(memoryStreamIn,
                            System.IO.Compression.CompressionMode.Decompress))
                        {
                            // Decompresses the whole input into memory; data that is not valid
                            // GZip makes the stream throw here.
                            gZipStream.CopyTo(memoryStreamOut);
                        }
                    }
                    bytes2 = memoryStreamOut.ToArray();
                }
            }
            return bytes2;
        }



    }

}
