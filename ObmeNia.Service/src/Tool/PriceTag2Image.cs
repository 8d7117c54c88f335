/*
 * Renders a price-tag layout into a Bitmap. ToImage makes a white canvas of price_tag_size and
 * walks the elements in elss whose display flag matches GetText(670). It draws each one by
 * ele_type as text, a barcode, a QR code, a Base64 image, a line or a rectangle. Positions, sizes
 * and font sizes arrive as comma-separated key=value strings and are multiplied by rate. Text
 * values are looked up in SourceData by getMemberValue and shaped by formatString. The finished
 * canvas is rotated by print_rotate and returned to the caller.
 */
using Globals;
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObmeNia.Service.Tool;


namespace ObmeNia.Service.Tool
{
    public partial class PriceTag2Image
    {
        /// <summary>
        /// Canvas that every element is drawn on; initialization replaces it on each ToImage call,
        /// and ToImage returns it.
        /// </summary>
        private Bitmap originImg;
        private Bitmap finishImg;
        /// <summary>
        /// Graphics over originImg, created in initialization and disposed at the end of ToImage.
        /// </summary>
        private Graphics g;
        /// <summary>
        /// Shared pen whose width is set again before each line, rectangle or border, so one
        /// element's width never carries over unset to the next.
        /// </summary>
        private Pen p = new Pen(Color.Black, 1f);
        public Size price_tag_size { get; set; }//整体json布局的标记大小
        /// <summary>
        /// Layout elements, drawn in list order, so later elements paint over earlier ones where
        /// they overlap.
        /// </summary>
        public List<PriceEle> elss { get; set; }
        /// <summary>
        /// Passed to ZXing as PureBarcode = !mw_barcode, so true prints the human-readable text
        /// under the bars.
        /// </summary>
        public bool mw_barcode { get; set; }
        /// <summary>
        /// Proxies the pen colour, so one setting drives lines, borders and the text brushes built
        /// from it.
        /// </summary>
        public Color draw_color
        {
            get { return this.p.Color; }
            set { this.p.Color = value; }
        }
        /// <summary>
        /// Only 90, 180 and 270 rotate the output; any other value leaves it as drawn.
        /// </summary>
        public int print_rotate { get; set; }
        /// <summary>
        /// AnalysisPoint and AnalysisSize overwrite a zero rate with 1, so the property itself
        /// changes after the first parse.
        /// </summary>
        public double rate { get; set; } // 根据实际的标签尺寸与标准值比例，同比调整

        /// <summary>
        /// Maps a table name to one DataRow; unqualified members read from the first row in the
        /// dictionary's enumeration order.
        /// </summary>
        public Dictionary<string, DataRow> SourceData { get; set; }

        /// <summary>
        /// Sets round pen caps, allocates a blank white canvas of price_tag_size and binds g to it;
        /// it must run before any drawing.
        /// </summary>
        private void initialization()
        {
            p.StartCap = LineCap.Round;
            p.EndCap = LineCap.Round;
            originImg = new Bitmap(price_tag_size.Width, price_tag_size.Height);
            g = Graphics.FromImage(originImg);
            g.Clear(Color.White);
            finishImg = (Bitmap)originImg.Clone();
        }


        /// <summary>
        /// Draws every displayed element in turn, then rotates the canvas and hands it back.
        /// Changes made to pri.member below are written into the PriceEle objects, so they persist
        /// for later calls on the same list.
        /// </summary>
        public Bitmap ToImage()
        {
            try
            {

                this.initialization();
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // ToList takes a snapshot of the filtered elements, so the member edits inside the
                // loop do not disturb the enumeration.
                foreach (PriceEle pri in this.elss.Where(w => w.display == GetText(670)).ToList())
                {
                    // A member equal to GetText(292662) is replaced in place by GetText(292684)
                    // before any lookup.
                    if (pri.member == GetText(292662))
                    {
                        pri.member = GetText(292684);
                    }
                    Point showPoint;
                    Font font;
                    string text;
                    Size showsize;
                    // Types 1, 2 and 7 are text, 3 a barcode, 4 a QR code, 5 a Base64 image, 6 a
                    // line and 8 a rectangle; any other type draws nothing.
                    switch (pri.ele_type)
                    {
                        case 1:
                        case 2:
                        case 7:
                            //文本
                            if (pri.ele_type == 1)
                            {
                                // With member cleared, getMemberValue returns "" and formatString
                                // turns that into "", so a type-1 element shows only pri.text.
                                pri.member = "";
                            }
                            StringAlignment sat = this.getAlignmen(pri.format);
                            text = "";
                            if (pri.ele_type == 7)
                            {
                                // Type 7 skips the data lookup; calculateString yields text only
                                // for the member "NOW()".
                                text = calculateString(pri.member, pri.format);
                            }
                            else
                            {
                                text = formatString(getMemberValue(pri), pri.format) + pri.text;
                            }
                            showsize = AnalysisSize(pri.size);
                            showPoint = AnalysisPoint(pri.position);
                            font = this.AnalysisFont(pri.font, pri.font_bold);
                            StringFormat sf = new StringFormat();
                            sf.Alignment = sat;
                            // Folding grows the box by one box height per whole multiple of the
                            // box width the text covers. Example: a 100x20 box with text measuring
                            // 250 wide gives 250/100 = 2, so the height becomes 20 + 2*20 = 60.
                            if (pri.folding == GetText(670))
                            {
                                SizeF textsize = g.MeasureString(text, font);
                                if (textsize.Width > showsize.Width)
                                {
                                    showsize.Height = showsize.Height + Convert.ToInt32(textsize.Width) / showsize.Width * showsize.Height;
                                }
                            }
                            // With a size string the text wraps and clips inside the rectangle;
                            // without one, AnalysisSize's 10x10 default is ignored and the text is
                            // drawn from the point, unclipped.
                            if (!string.IsNullOrEmpty(pri.size))
                            {
                                g.DrawString(text, font, new System.Drawing.SolidBrush(this.draw_color), new RectangleF(showPoint, showsize), sf);
                            }
                            else
                            {
                                g.DrawString(text, font, new System.Drawing.SolidBrush(this.draw_color), showPoint, sf);
                            }
                            // The border uses showsize after folding, so it encloses the grown
                            // box.
                            if (pri.font_border == GetText(670))
                            {
                                p.Width = 1f;
                                g.DrawRectangle(p, new Rectangle(showPoint, showsize));
                            }
                            break;
                        case 3:
                            //条形码
                            string str = this.getMemberValue(pri).ToString() + pri.text;
                            if (!string.IsNullOrEmpty(str))
                            {
                                // The pixel size comes from the parsed size string; an empty size
                                // string gives AnalysisSize's 10x10 default.
                                g.DrawImage(this.CreateBarcode(str, AnalysisSize(pri.size).Width, AnalysisSize(pri.size).Height,
                                    BaFormat(pri.barcode_format, str.Length)), this.AnalysisPoint(pri.position));
                            }
                            break;
                        case 4:
                            //qrcode
                            string str1 = getMemberValue(pri).ToString() + pri.text;
                            if (!string.IsNullOrEmpty(str1))
                            {
                                g.DrawImage(CreateQRcode(str1, AnalysisSize(pri.size).Width, AnalysisSize(pri.size).Height), this.AnalysisPoint(pri.position));
                            }
                            break;
                        case 5:
                            // The decoded image is drawn at its own pixel size; rate scales only
                            // its position.
                            Image img = Globals.TigerConver.Base64StringToImage(pri.text);
                            g.DrawImage(img, this.AnalysisPoint(pri.position));
                            break;
                        case 6:
                            // Line width comes from linewidth as it is and is not multiplied by
                            // rate.
                            p.Width = pri.linewidth;
                            g.DrawLine(p, this.AnalysisPoint(pri.position), this.AnalysisPoint(pri.position2));
                            break;
                        case 8:
                            p.Width = pri.linewidth;
                            g.DrawRectangle(p, new Rectangle(this.AnalysisPoint(pri.position), this.AnalysisSize(pri.size)));
                            break;
                        default:
                            break;

                    }
                }
                // g is released before rotating; RotateFlip works on the bitmap itself and needs
                // no Graphics.
                g.Dispose();

                // A 90 or 270 turn swaps the bitmap's width and height.
                if (print_rotate == 90)
                {
                    originImg.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                }
                if (print_rotate == 180)
                {
                    originImg.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                }
                if (print_rotate == 270)
                {
                    originImg.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                }
                return originImg;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills the canvas behind g with white, erasing everything drawn on it.
        /// </summary>
        public void Clear()
        {
            g.Clear(Color.White);
        }

        /// <summary>
        /// 解析字体
        /// </summary>
        /// <param name="_s"></param>
        /// <returns></returns>
        private Font AnalysisFont(string _s, string font_bold)
        {
            if (string.IsNullOrEmpty(_s))
            {
                // An empty spec is replaced with the default spec from GetText(292706) and is then
                // parsed like any other.
                _s = GetText(292706);
            }
            string fontname = "";
            bool B = false;
            bool A = false;
            bool underline = false;
            float emSize = 9f;
            FontStyle fsy = FontStyle.Regular;

            _s = _s.Replace(GetText(284432), "");
            _s = _s.Replace(GetText(292852), "");
            _s = _s.Replace(GetText(292858), "");
            string[] fon = _s.Split(',');

            for (int i = 0; i < fon.Length; i++)
            {
                string[] fonstr = fon[i].Split('=');

                if (fonstr[0].Contains("family"))
                {
                    fontname = fonstr[1];
                }
                if (fonstr[0].Contains("size"))
                {
                    emSize = (float)Convert.ToDecimal(Convert.ToDouble(fonstr[1]) * rate);
                }
                if (fonstr[0].Contains("italic"))
                {
                    A = fonstr[1] != GetText(292900);
                }
                if (fonstr[0].Contains("underline"))
                {
                    underline = fonstr[1] != GetText(292900);
                }
                if (fonstr[0].Contains("bold"))
                {
                    B = fonstr[1] != GetText(292900);
                }
            }
            if (font_bold == GetText(670))
            {
                B = true;
            }
            fsy = FontStyle.Regular;
            if (B) { fsy |= FontStyle.Bold; }
            if (A) { fsy |= FontStyle.Italic; }
            if (underline) { fsy |= FontStyle.Underline; }
            return new Font(fontname, emSize, fsy);
        }
        /// <summary>
        /// 解析坐标
        /// </summary>
        /// <param name="_s"></param>
        /// <returns></returns>
        private Point AnalysisPoint(string _s)
        {
            Point point = new Point();
            if (rate == 0)
            {
                rate = 1;
            }
            if (string.IsNullOrEmpty(_s))
            {
                return new Point(0, 0);
            }
            _s = _s.Replace(GetText(464), "");
            _s = _s.Replace(GetText(598), "");
            string[] pairs = _s.Split(',');
            for (int j = 0; j < pairs.Length; j++)
            {
                string[] pair = pairs[j].Split('=');
                if (pair[0].Trim().ToLower() == "x")
                {
                    point.X = Convert.ToInt32(Convert.ToDouble(pair[1]) * rate);
                }
                if (pair[0].Trim().ToLower() == "y")
                {
                    point.Y = Convert.ToInt32(Convert.ToDouble(pair[1]) * rate);
                }
            }
            return point;
        }
        /// <summary>
        /// 解析尺寸
        /// </summary>
        /// <param name="_s"></param>
        /// <returns></returns>
        private Size AnalysisSize(string _s)
        {
            Size size = new Size();
            if (rate == 0)
            {
                rate = 1;
            }
            if (string.IsNullOrEmpty(_s))
            {
                return new Size(10, 10);
            }
            _s = _s.Replace(GetText(464), "");
            _s = _s.Replace(GetText(598), "");
            string[] pairs = _s.Split(',');
            for (int i = 0; i < pairs.Length; i++)
            {
                string[] pair = pairs[i].Split('=');
                if (pair[0].Trim().ToLower() == "width")
                {
                    size.Width = Convert.ToInt32(Convert.ToDouble(pair[1]) * rate);
                }
                else if (pair[0].Trim().ToLower() == "height")
                {
                    size.Height = Convert.ToInt32(Convert.ToDouble(pair[1]) * rate);
                }
            }
            return size;
        }
        /// <summary>
        /// 格式化字符串
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private Bitmap GetStringImage(PriceEle p)
        {
            var sty = this.getAlignmen(p.format);
            string showStr = formatString(this.getMemberValue(p), p.format) + p.text;
            Label lab = new Label();
            lab.BackColor = Color.White;
            lab.ForeColor = this.draw_color;
            lab.Size = this.AnalysisSize(p.size);
            lab.Text = showStr;
            lab.Font = this.AnalysisFont(p.font, p.font_bold);
            lab.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            if (sty == StringAlignment.Center)
            {
                lab.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            }
            if (sty == StringAlignment.Far)
            {
                lab.TextAlign = System.Drawing.ContentAlignment.TopRight;
            }
            Bitmap tBitmap = new Bitmap(lab.Width, lab.Height);

            lab.DrawToBitmap(tBitmap, new Rectangle(0, 0, lab.Width, lab.Height));
            return tBitmap;
        }
        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private object getMemberValue(PriceEle p)
        {
            if (string.IsNullOrEmpty(p.member)) return "";
            if (this.SourceData == null || this.SourceData.Count == 0)
            {
                return "";
            }
            List<object> mem = new List<object>();
            string[] members = p.member.Split('|');
            for (int i = 0; i < members.Length; i++)
            {
                string memb = members[i];
                mem.Add(getMemberValue(memb));
            }

            object returnvalue = "";
            foreach (var item in mem)
            {
                if (string.IsNullOrEmpty(item.ToString())) continue;
                returnvalue = item;
                break;
            }

            return returnvalue;
        }

        /// <summary>
        /// A member containing GetText(1000) is split on '.' into table and column; otherwise the
        /// column is read from the first DataRow. A missing table, a missing column or DBNull all
        /// give "". Otherwise the raw column object is returned, not a string.
        /// </summary>
        private object getMemberValue(string member)
        {
            string table = "";
            if (string.IsNullOrEmpty(member)) return "";
            if (this.SourceData == null) return "";
            if (this.SourceData.Count == 0) return "";
            DataRow row = null;
            string column = member;
            if (member.Contains(GetText(1000)))
            {
                table = member.Split('.')[0];
                column = member.Split('.')[1];
                if (this.SourceData.ContainsKey(table))
                {
                    row = this.SourceData[table];
                }
            }
            else
            {
                row = this.SourceData.Values.First();
            }
            if (row == null)
            {
                return "";
            }
            if (row.Table.Columns.IndexOf(column) < 0)
            {
                return "";
            }
            if (row[column] == DBNull.Value)
            {
                return "";
            }
            return row[column];
        }
        /// <summary>
        /// 格式化值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        private string formatString(object value, string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                return value.ToString();
            }
            if (string.IsNullOrEmpty(value.ToString())) return "";

            int len = 0;
            string txt = "";
            if (format.Substring(0, 2) == GetText(292990))
            {
                // The pattern is used only when format splits on ':' into exactly two parts and
                // the part after it, with '}' trimmed, contains GetText(44836).
                bool hasPattern = format.Contains(GetText(676));
                bool isDecimal = false;
                string pattern = string.Empty;
                if (hasPattern)
                {
                    string[] format1 = format.Split(':');
                    if (format1.Length == 2)
                    {
                        pattern = format1[1].TrimEnd('}');
                        if (pattern.Contains(GetText(44836)))
                        {
                            isDecimal = true;
                        }
                    }
                }
                if (hasPattern && isDecimal)
                {
                    int decimalPlaces = 0;
                    if (pattern.Contains(GetText(1000)))
                    {
                        // Counts the characters after the first '.' of the pattern; a value that
                        // fails to parse is formatted as 0. This branch leaves len at 0, so
                        // nothing is padded.
                        decimalPlaces = pattern.Split('.')[1].Length;
                    }
                    decimal number;
                    decimal.TryParse(value.ToString(), out number);
                    txt = FormatWithoutRounding(number, decimalPlaces);
                }
                else
                {
                    // Width is the first match of GetText(292998); when the GetText(293052) match
                    // is 0, the number is cut to an integer before string.Format applies format.
                    len = Convert.ToInt32(Regex.Match(format, GetText(292998)).Value);
                    double number = Convert.ToDouble(value);
                    if (Convert.ToInt32(Regex.Match(format, GetText(293052)).Value) == 0)
                    {
                        number = (int)number;
                    }
                    txt = string.Format(format, number);
                }
            }
            else if (format.Substring(0, 2) == GetText(293106))
            {
                // Keeps only the fractional part and scales it up one digit at a time, then cuts
                // it to an integer like the decimal pattern, rounding away only float noise.
                // Example: 12.345 with 2 digits gives 0.345, then 34.5, shown as ".34".
                double fraction = Convert.ToDouble(value);
                fraction -= (int)Convert.ToDouble(value);
                int digits = Convert.ToInt32(Regex.Match(format, GetText(293052)).Value);
                for (int i = 1; i <= digits; i++)
                {
                    fraction = fraction * 10d;
                }
                len = Convert.ToInt32(Regex.Match(format, GetText(292998)).Value);
                txt = GetText(1000) + Math.Truncate(Math.Round(fraction, 6)).ToString().PadLeft(digits, '0');
                // Padding uses |len| + 1, so a length of -3 pads to 4 characters.
                len = Math.Abs(len) + 1;
            }
            else if (format.Substring(0, 2) == GetText(293114))
            {
                // Width is the first match of GetText(293122); the value's text is used
                // unformatted.
                len = Convert.ToInt32(Regex.Match(format, GetText(293122)).Value);
                txt = value.ToString();
            }
            // The sign of len affects only alignment in getAlignmen; padding always adds spaces on
            // the left. Example: len -5 on "12" gives "   12".
            return txt.PadLeft(Math.Abs(len));
        }

        /// <summary>
        /// Scales by 10^decimalPlaces, truncates toward zero and scales back, so digits are cut,
        /// not rounded. Example: 3.789 at 2 places gives 378.9, then 378, then "3.78"; -3.789 gives
        /// "-3.78".
        /// </summary>
        public static string FormatWithoutRounding(decimal value, int decimalPlaces)
        {
            decimal carryFactor = (decimal)Math.Pow(10, decimalPlaces);
            return (Math.Truncate(value * carryFactor) / carryFactor).ToString("0." + new string('0', decimalPlaces));
        }

        /// <summary>
        /// 获得格式
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        private StringAlignment getAlignmen(string format)
        {
            StringAlignment smt = StringAlignment.Near;
            int len = 0;
            if (string.IsNullOrEmpty(format))
            {
                return smt;
            }
            if (format.Substring(0, 2) == GetText(292990) || format.Substring(0, 2) == GetText(293106))
            {
                len = Convert.ToInt32(Regex.Match(format, GetText(292998)).Value);
            }
            else if (format.Substring(0, 2) == GetText(293114))
            {
                len = Convert.ToInt32(Regex.Match(format, GetText(293122)).Value);
            }

            if (len > 0)
            {
                smt = StringAlignment.Far;
            }
            else if (len == 0)
            {
                smt = StringAlignment.Center;
            }
            else
            {
                smt = StringAlignment.Near;
            }

            return smt;

        }
        /// <summary>
        /// 计算value+加减法 时间
        /// </summary>
        /// <param name="member"></param>
        /// <param name="format"></param>
        /// <returns></returns>

        private string calculateString(string member, string format)
        {
            DateTime result;
            if (member != "NOW()")
            {
                return "";
            }
            result = DateTime.Now;
            result = result.Date;
            return result.ToString();
        }
        /// <summary>
        /// 调用二维码字符
        /// </summary>
        /// <param name="text"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private Bitmap CreateQRcode(string text, int width, int height)
        {
            ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter();
            writer.Format = ZXing.BarcodeFormat.QR_CODE;
            ZXing.QrCode.QrCodeEncodingOptions options = new ZXing.QrCode.QrCodeEncodingOptions
            {
                DisableECI = true,
                CharacterSet = GetText(293196),
                Width = width,
                Height = height,
                Margin = 1
            };
            writer.Options = options;
            return writer.Write(text);
        }
        /// <summary>
        /// 调用条码生成
        /// </summary>
        /// <param name="code">字符</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <param name="barformat">格式</param>
        /// <returns></returns>
        private Image CreateBarcode(string code, int width, int height, BarcodeLib.TYPE barformat)
        {
            ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter();

            // The symbology follows the configured barcode format.
            writer.Format = ZxFormat(barformat);

            ZXing.Common.EncodingOptions options = new ZXing.Common.EncodingOptions
            {
                Width = width,
                Height = height,
                Margin = 10,
                PureBarcode = !mw_barcode
            };

            writer.Options = options;
            return writer.Write(code);
        }
        /// <summary>
        /// Maps the BarcodeLib type onto the matching ZXing format; CODE128 and any unmapped type
        /// become CODE_128.
        /// </summary>
        private static ZXing.BarcodeFormat ZxFormat(BarcodeLib.TYPE t)
        {
            switch (t)
            {
                case BarcodeLib.TYPE.CODE39: return ZXing.BarcodeFormat.CODE_39;
                case BarcodeLib.TYPE.EAN13: return ZXing.BarcodeFormat.EAN_13;
                case BarcodeLib.TYPE.EAN8: return ZXing.BarcodeFormat.EAN_8;
                case BarcodeLib.TYPE.UPCA: return ZXing.BarcodeFormat.UPC_A;
                case BarcodeLib.TYPE.UPCE: return ZXing.BarcodeFormat.UPC_E;
                default: return ZXing.BarcodeFormat.CODE_128;
            }
        }
        //条形码格式
        private BarcodeLib.TYPE BaFormat(string format, int len)
        {
            if (format == GetText(293210))
            {
                return BarcodeLib.TYPE.CODE39;
            }
            if (format == GetText(293226))
            {
                return BarcodeLib.TYPE.CODE128;
            }
            if (format == GetText(293244))
            {
                return BarcodeLib.TYPE.EAN13;
            }
            if (format == GetText(293258))
            {
                return BarcodeLib.TYPE.EAN8;
            }
            if (format == GetText(293270))
            {
                return BarcodeLib.TYPE.UPCA;
            }
            if (format == GetText(293284))
            {
                return BarcodeLib.TYPE.UPCE;
            }
            return BarcodeLib.TYPE.CODE128;

        }
    }
}
