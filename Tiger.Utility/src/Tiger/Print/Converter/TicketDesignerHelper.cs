/*
 * Draws a label from its template rows and a value dictionary onto a bitmap, then encodes that
 * bitmap for the printer. GenerateTicketImage parses the millimetre size, scales each element box
 * by dots per millimetre, draws text or ZXing codes, and rotates the result. It leaves CommandType
 * at its default, Normal, so BitmapConvertToPrintCommand gives the raw raster unless the caller
 * changes it. Number and ParseSize turn database text into floats and give 0 or an empty size on
 * bad text, so a bad field shrinks an element instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using ZXing;
using ZXing.Common;

namespace Tiger.Print.Converter
{
    /// <summary>
    /// Draws a label from its template and values, and turns a label into what the printer takes.
    /// Text, barcodes (ZXing) and QR codes are drawn at their millimetre positions; the printer
    /// command is the plain ESC/POS raster image (GS v 0), one bit a dot.
    /// </summary>
    public static class TicketDesignerHelper
    {
        /// <summary>
        /// The label, dpi dots to the inch; defaultFontSize (points) serves elements without a
        /// font size. An element of type 2 shows the value its member names in values, then its
        /// text. Returns null when the template has no usable size.
        /// </summary>
        public static TicketObject GenerateTicketImage(TagMaster master, List<TagDetail> details, Dictionary<string, object> values, int dpi, int defaultFontSize)
        {
            // A null master, or a tag_size that does not split into exactly two parts, gives
            // SizeF.Empty and a null result here. This also guarantees master is not null at the
            // rotate switch.
            SizeF size = ParseSize(master == null ? null : master.tag_size);
            if (size.Width <= 0 || size.Height <= 0)
                return null;
            // At 203 dpi this is about 7.99 dots per millimetre, so a 40*30 label becomes 320 by
            // 240 dots (319.7 and 239.8, rounded). Math.Max keeps at least one pixel.
            float dots = dpi / 25.4f;
            var bmp = new Bitmap(Math.Max(1, (int)Math.Round(size.Width * dots)), Math.Max(1, (int)Math.Round(size.Height * dots)));
            // The Graphics takes its dpi from the bitmap, so fonts sized in points come out at
            // printer scale: 10 pt at 203 dpi is about 28 dots.
            bmp.SetResolution(dpi, dpi);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // A new bitmap starts fully transparent; clearing it gives an opaque white ground
                // in both the PNG and the raster.
                g.Clear(Color.White);
                g.SmoothingMode = SmoothingMode.None;
                foreach (TagDetail ele in details ?? new List<TagDetail>())
                {
                    if (ele.display == "0")
                        continue;
                    var box = new RectangleF(Number(ele.x) * dots, Number(ele.y) * dots, Number(ele.width) * dots, Number(ele.height) * dots);
                    // Type 1 shows only its text; every other type, the codes included, puts the
                    // member's value first. Member "price" holding 12.5 with text " kg" gives
                    // "12.5 kg".
                    string text = ele.ele_type == "1" ? (ele.text ?? "") : Value(values, ele.member) + ele.text;
                    switch (ele.ele_type)
                    {
                        case "3":
                        case "4":
                            // A code is skipped when there is nothing to encode, or when either
                            // side of its box is under one dot, because ZXing is given the
                            // whole-dot size.
                            if (text.Length > 0 && box.Width >= 1 && box.Height >= 1)
                            {
                                // Code 128 is drawn as bare bars with no caption. The code is made
                                // at the truncated size and then stretched to the exact float box.
                                using (Bitmap code = Code(text, ele.ele_type == "4" ? BarcodeFormat.QR_CODE : BarcodeFormat.CODE_128, (int)box.Width, (int)box.Height))
                                    g.DrawImage(code, box.X, box.Y, box.Width, box.Height);
                            }
                            break;
                        default:
                            // A font size of 0, an empty one or one that does not parse falls back
                            // to defaultFontSize.
                            float pt = Number(ele.font_size);
                            using (var font = new Font(string.IsNullOrEmpty(ele.founts) ? FontFamily.GenericSansSerif.Name : ele.founts,
                                pt > 0 ? pt : defaultFontSize, ele.font_bold == "1" ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point))
                            {
                                // With a real box the text wraps and clips inside it. An element
                                // without width or height is drawn from its corner and does not
                                // wrap.
                                if (box.Width >= 1 && box.Height >= 1)
                                    g.DrawString(text, font, Brushes.Black, box);
                                else
                                    g.DrawString(text, font, Brushes.Black, box.Location);
                            }
                            if (ele.font_border == "1")
                                g.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
                            break;
                    }
                }
            }
            // Values other than 90, 180 and 270 leave the label as drawn. A turn of 90 or 270
            // swaps the bitmap's sides, but the page size still records the template's width and
            // height.
            switch ((int)Number(master.print_rotate))
            {
                case 90: bmp.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
                case 180: bmp.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
                case 270: bmp.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
            }
            return new TicketObject { Image = bmp, PageWidthMM = size.Width, PageHeightMM = size.Height };
        }

        /// <summary>
        /// The label in the form its CommandType names. A dot prints where the picture is darker
        /// than threshold (0-255).
        /// </summary>
        public static byte[] BitmapConvertToPrintCommand(TicketObject ticket, int threshold)
        {
            // The PNG form ignores threshold.
            if (ticket.CommandType == BuildCommandType.DirectImage)
            {
                using (var ms = new MemoryStream())
                {
                    ticket.Image.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
            byte[] raster = Raster(ticket.Image, threshold);
            if (ticket.CommandType != BuildCommandType.Compressed)
                return raster;
            using (var ms = new MemoryStream())
            {
                // The gzip stream is closed before ToArray so that its last block is written into
                // ms.
                using (var gz = new GZipStream(ms, CompressionMode.Compress))
                    gz.Write(raster, 0, raster.Length);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// ESC @, then GS v 0 with the picture's width in bytes and height in dots, the rows of
        /// dots (most significant bit leftmost), and a line feed.
        /// </summary>
        private static byte[] Raster(Bitmap image, int threshold)
        {
            // Rows are padded to whole bytes: 300 dots need 38 bytes, and the last 4 bits stay 0,
            // which leaves them unprinted.
            int widthBytes = (image.Width + 7) / 8;
            int height = image.Height;
            var ms = new MemoryStream();
            // Width and height are sent low byte first; a height of 240 is sent as 0xF0, 0x00.
            ms.Write(new byte[] { 0x1B, 0x40, 0x1D, 0x76, 0x30, 0x00,
                (byte)(widthBytes & 0xFF), (byte)(widthBytes >> 8), (byte)(height & 0xFF), (byte)(height >> 8) }, 0, 10);
            for (int y = 0; y < height; y++)
            {
                for (int xb = 0; xb < widthBytes; xb++)
                {
                    int b = 0;
                    for (int bit = 0; bit < 8; bit++)
                    {
                        int x = xb * 8 + bit;
                        if (x < image.Width)
                        {
                            Color c = image.GetPixel(x, y);
                            // Integer luma weights: pure red (255,0,0) gives 76 and prints at
                            // threshold 128.
                            int grey = (c.R * 299 + c.G * 587 + c.B * 114) / 1000;
                            // A fully transparent pixel never prints, whatever its colour.
                            if (c.A > 0 && grey < threshold)
                                b |= 0x80 >> bit;
                        }
                    }
                    ms.WriteByte((byte)b);
                }
            }
            ms.WriteByte(0x0A);
            return ms.ToArray();
        }

        private static Bitmap Code(string text, BarcodeFormat format, int width, int height)
        {
            var writer = new BarcodeWriter
            {
                Format = format,
                Options = new EncodingOptions { Width = width, Height = height, Margin = 0, PureBarcode = format != BarcodeFormat.QR_CODE }
            };
            return writer.Write(text);
        }

        private static string Value(Dictionary<string, object> values, string member)
        {
            object v;
            // A missing dictionary, an empty member, an absent key or a null value each show as
            // nothing.
            if (values == null || string.IsNullOrEmpty(member) || !values.TryGetValue(member, out v) || v == null)
                return "";
            return v.ToString();
        }

        private static SizeF ParseSize(string tagSize)
        {
            // "40*30", "40x30" and "40,30" read alike; "40" alone gives an empty size.
            string[] parts = (tagSize ?? "").Split(new[] { '*', 'x', 'X', '×', ',' }, StringSplitOptions.RemoveEmptyEntries);
            return parts.Length == 2 ? new SizeF(Number(parts[0]), Number(parts[1])) : SizeF.Empty;
        }

        private static float Number(string s)
        {
            float f;
            // Invariant culture keeps "40.5" readable under comma-decimal locales; null or
            // non-numeric text gives 0.
            return float.TryParse((s ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0;
        }
    }
}
