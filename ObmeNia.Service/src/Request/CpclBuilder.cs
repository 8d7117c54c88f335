/*
 * Builds a CPCL label-printer job as a byte stream by chaining calls that each append one command
 * line and return the same builder. Text is encoded as BIG5 when that encoding is available, and
 * every command ends with a single line-feed byte. The expected order is a header from
 * createAreaSize or createA4Size, then drawing commands, then formPrint, and finally build to take
 * the bytes. The nested ImageCmdUtils packs bitmap pixels eight to a byte for the CG and EG
 * graphics commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace ObmeNia.Service.Request
{
    public class CpclBuilder
    {
        /// <summary>
        /// The single line-feed byte (10) that line() appends after each command; it is set in the
        /// static constructor.
        /// </summary>
        private static readonly byte[] LINE;

        public const string QR_CODE_ECC_H = "H";

        public const string QR_CODE_ECC_Q = "Q";

        public const string QR_CODE_ECC_M = "M";

        public const string QR_CODE_ECC_L = "L";

        public const string CMD_CG = "CG";

        public const string CMD_EG = "EG";

        /// <summary>
        /// Collects every byte of the job in append order as boxed bytes; build() turns it into a
        /// byte array.
        /// </summary>
        private ArrayList arryList;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CpclBuilder createA4Size(int offset, int qty)
        {
            // A4 preset: appends "! offset 1680 2376 2376 qty" and then "PAGE-WIDTH 1680", each on
            // its own line.
            return createAreaSize(offset, 1680, 2376, 2376, qty).pageWidth(1680);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CpclBuilder createAreaSize(int offset, int width, int height, int maxHeight, int qty)
        {
            return new CpclBuilder().area(offset, width, height, maxHeight, qty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder area(int offset, int width, int height, int maxHeight, int qty)
        {
            // Writes the CPCL session header, so it should be the first command of a job; offset,
            // width, height, maxHeight and qty appear in that order.
            return append($"! {offset} {width} {height} {maxHeight} {qty}").line();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder pageWidth(int width)
        {
            return append("PAGE-WIDTH " + width).line();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder density(int density)
        {
            return append("DENSITY " + density).line();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder text(int font, int fontSize, int x, int y, string data)
        {
            return text(0, font, fontSize, x, y, data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder text(int degree, int font, int fontSize, int x, int y, string data)
        {
            string cmd;
            // Any degree other than 90, 180 or 270 falls back to plain TEXT. Note that 270 selects
            // TEXT90 and 90 selects TEXT270.
            switch (degree)
            {
                case 270:
                    cmd = "TEXT90";
                    break;
                case 180:
                    cmd = "TEXT180";
                    break;
                case 90:
                    cmd = "TEXT270";
                    break;
                default:
                    cmd = "TEXT";
                    break;
            }
            // The data string is written exactly as given, so a line feed inside it would split
            // the command.
            return append($"{cmd} {font} {fontSize} {x} {y} {data}").line();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder line(Point fromPoint, Point toPoint, int width)
        {
            return line(fromPoint.X, fromPoint.Y, toPoint.X, toPoint.Y, width).line();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder line(int x0, int y0, int x1, int y1, int width)
        {
            return append($"LINE {x0} {y0} {x1} {y1} {width}").line();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder barCode(int width, int ratio, int height, int x, int y, string data)
        {
            return append($"BARCODE 128 {width} {ratio} {height} {x} {y} {data}").line();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder qrCode(int x, int y, string data)
        {
            return qrCode("H", x, y, data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder qrCode(string ecc, int x, int y, string data)
        {
            // Emits a three-line block: the B-QR header, then the ECC letter joined to "A," and
            // the data, then ENDQR. For example, ecc "M" with data "abc" gives the line "MA,abc".
            return append($"B-QR {x} {y} M 2 U 6").line().append(ecc + "A," + data).line().append("ENDQR").line();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder imageCG(Bitmap image, int x, int y)
        {
            return Image("CG", image, x, y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder imageEG(Bitmap image, int x, int y)
        {
            return Image("EG", image, x, y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder Image(string cmd, Bitmap image, int x, int y)
        {
            byte[] target;
            // Any command string other than "CG" or "EG" appends nothing and returns the builder
            // unchanged.
            if (cmd == "CG")
            {
                target = ImageCmdUtils.image2BitmapHex(image);
            }
            else if (cmd == "EG")
            {
                target = ImageCmdUtils.image2BitmapAscii(image);
            }
            else
            {
                return this;
            }
            // The width argument is the width in bytes, image.Width / 8 truncated. A
            // 100-pixel-wide image therefore sends 12 bytes per row, and the last 4 pixel columns
            // are dropped, matching what the packers read.
            return append($"{cmd} {image.Width / 8} {image.Height} {x} {y} ").append(target).line();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder form()
        {
            return append("FORM").line();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder print()
        {
            return append("PRINT").line();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder formPrint()
        {
            return form().print();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] build()
        {
            // Copies the collected bytes without clearing them, so calling build again returns the
            // same bytes plus anything appended since.
            return (byte[])arryList.ToArray(typeof(byte));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private CpclBuilder line()
        {
            return append(LINE);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private CpclBuilder append(string s)
        {
            byte[] bytes;
            try
            {
                // If the BIG5 encoding cannot be obtained or used, the catch falls back to
                // Encoding.Default.
                bytes = Encoding.GetEncoding("BIG5").GetBytes(s);
            }
            catch (Exception)
            {
                bytes = Encoding.Default.GetBytes(s);
            }
            return append(bytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private CpclBuilder append(byte[] bytes)
        {
            try
            {
                // Appends the bytes in order; the builder keeps no per-command boundaries.
                arryList.AddRange(bytes);
            }
            catch (IOException)
            {
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CpclBuilder()
        {
            arryList = new ArrayList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static CpclBuilder()
        {
            LINE = new byte[1]
            {
            10
            };
        }

        private static class ImageCmdUtils
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static byte[] image2BitmapHex(object image)
            {
                Bitmap bitmap = (Bitmap)image;
                List<byte> list = new List<byte>();
                // Integer division drops any trailing pixels past the last full group of 8 in each
                // row.
                int byteWidth = bitmap.Width / 8;
                int height = bitmap.Height;
                // Rows are packed top to bottom, and each row yields byteWidth bytes. A 16x2 image
                // produces 4 bytes.
                for (int i = 0; i < height; i++)
                {
                    for (int j = 0; j < byteWidth; j++)
                    {
                        int packed = 0;
                        for (int k = 0; k < 8; k++)
                        {
                            int x = j * 8 + k;
                            // Pixel k of the group goes to bit 7 - k, so the leftmost pixel is the
                            // most significant bit. If Px2Byte yields 1 only for pixels 0 and 7,
                            // packed becomes 128 | 1 = 129.
                            packed |= BitmapExtensions.Px2Byte(x, i, bitmap) << (7 - k);
                        }
                        // Convert.ToByte throws OverflowException if packed exceeds 255, which
                        // would happen if Px2Byte returned a value larger than 1.
                        list.Add(Convert.ToByte(packed));
                    }
                }
                return list.ToArray();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static byte[] image2BitmapAscii(object image)
            {
                Bitmap bitmap = (Bitmap)image;
                int width = bitmap.Width;
                int height = bitmap.Height;
                List<byte> list = new List<byte>();
                for (int i = 0; i < height; i++)
                {
                    // Uses the same row-major traversal and width truncation as image2BitmapHex.
                    for (int j = 0; j < width / 8; j++)
                    {
                        int packed = 0;
                        for (int k = 0; k < 8; k++)
                        {
                            int x = j * 8 + k;
                            packed |= BitmapExtensions.Px2Byte(x, i, bitmap) << (7 - k);
                        }
                        // Formats packed as decimal text and parses it back into a byte, so values
                        // above 255 throw here too.
                        list.Add(Convert.ToByte(string.Format("{0}", packed)));
                    }
                }
                return list.ToArray();
            }
        }
    }
}
