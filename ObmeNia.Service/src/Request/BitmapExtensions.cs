/*
 * Packs a bitmap into one bit per pixel, row by row. A pixel becomes a 1 bit when its weighted
 * gray level is below 128, with the leftmost pixel of each group of eight in the high bit.
 * Draw2PxPoint2 returns one flat array, and Draw2PxPointToBytes returns each row split into
 * chunks. Both report the height and the width in bytes through their ref parameters.
 */
using System.Collections.Generic;
using System.Drawing;
namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 图形抽象操作类
    /// </summary>
    public static class BitmapExtensions 
    {
        /// <summary>
        /// 将图片转换成二进制数据
        /// </summary>
        public static byte[] Draw2PxPoint2(this Bitmap source, ref int width, ref int height)
        {
            var data = new List<byte>();

            height = source.Height;

            for (var i = 0; i < source.Height; i++)
            {
                // Width / 8 rounds down, so a 20-pixel row gives 2 bytes and its last 4 pixels are
                // not read.
                for (var j = 0; j < source.Width / 8; j++)
                {
                    var str = "";
                    for (var t = 0; t < 8; t++)
                    {
                        str += Px2Byte(j * 8 + t, i, source).ToString();
                    }

                    // Parses the eight-character bit string in base 2, so "10000001" becomes 129.
                    data.Add(System.Convert.ToByte(str, 2));
                }
            }
            width = source.Width / 8;

            return data.ToArray();
        }


        /// <summary>
        /// 转换为bytes
        /// </summary>
        public static List<List<byte>> Draw2PxPointToBytes(this Bitmap source, ref int width, ref int height)
        {
            var result = new List<List<byte>>();
            height = source.Height;

            width = source.Width / 8;

            for (var i = 0; i < source.Height; i++)
            {
                var lineData = new List<byte>();
                for (var j = 0; j < source.Width / 8; j++)
                {
                    var str = "";
                    for (var t = 0; t < 8; t++)
                    {
                        str += Px2Byte(j * 8 + t, i, source).ToString();
                    }
                    // Runs before the add, so a full chunk is saved only when another byte
                    // arrives; a 100-byte row gives chunks of 45, 45 and 10.
                    if (lineData.Count >= 45)
                    {
                        result.Add(lineData);
                        lineData = new List<byte>();
                    }
                    lineData.Add(System.Convert.ToByte(str, 2));

                }
                // Saves the row's last chunk here, so no chunk holds bytes from two rows.
                if (lineData.Count > 0)
                {
                    result.Add(lineData);
                }

            }

            return result;
        }



        public static byte Px2Byte(int x, int y, Bitmap bitmap)
        {
            byte result;

            // Coordinates past the right or bottom edge give 0.
            if (x < bitmap.Width && y < bitmap.Height)
            {
                var pixel = bitmap.GetPixel(x, y);

                var color1 = ((byte)((RGB2Gray(pixel.R, pixel.G, pixel.B) < 128) ? 1 : 0));
                result = color1;
                return result;
            }

            return result = 0;
        }

        private static int RGB2Gray(int r, int g, int b)
        {
            // Pure red (255, 0, 0) gives 76, which is below 128, so it becomes a 1 bit.
            return (int)(0.299 * r + 0.587 * g + 0.114 * b);
        }
    }
}
