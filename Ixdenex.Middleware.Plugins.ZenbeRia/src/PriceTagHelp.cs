/*
 * Renders a price-tag layout into a monochrome bitmap. Realize takes a list of PriceEle layout
 * elements and a two-level source dictionary (source name, then field name, then value). It uses
 * getSize to work out a pixel size and a scale rate from the page width, and passes both to a
 * PriceTag2Image. ToImage draws each displayed element onto a white canvas: text, barcode, QR
 * code, image, line or rectangle. It then rotates the canvas, and the result is reduced to one bit
 * per pixel and optionally returned as base64. EleHandle writes the size, position and font
 * strings in the key=value form that PriceTag2Image's Analysis methods parse back and multiply by
 * the shared rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZXing;
using Globals;
using System.Reflection;
using System.ComponentModel;

namespace Ixdenex.Middleware.Plugins.ZenbeRia
{
    public class PriceTagHelp
    {
        /// <summary>
        /// Normalises one element in place and returns the same instance. Bound barcode,
        /// barcode-text and QR elements (types 2, 3, 4) lose their literal text, because ToImage
        /// appends ele.text to the bound value. Example: founts "Arial", font_size -12, font_border
        /// "1" gives "Bold=True,Italic=False,Name=Arial,Strikeout=False,Underline=False,Style=Bold,
        /// Size=12".
        /// </summary>
        public static PriceEle EleHandle(PriceEle ele)
        {
            if (!string.IsNullOrEmpty(ele.member))
            {
                if (ele.ele_type == 2 || ele.ele_type == 3 || ele.ele_type == 4)
                {
                    ele.text = "";
                }
            }
            // These key=value strings are what AnalysisSize and AnalysisPoint split on ',' and
            // '=', so the key names must stay "width", "height", "x" and "y".
            ele.size = string.Format("width={0},height={1}", ele.width, ele.height);
            ele.position = string.Format("x={0},y={1}", ele.x, ele.y);
            // A negative size is flipped to its absolute value so the Size entry in the font
            // string is never negative.
            if (ele.font_size != null)
            {
                if (ele.font_size < 0)
                {
                    ele.font_size = -ele.font_size;
                }
            }
            // A type 6 line is horizontal: its thickness is the element height, and it ends width
            // units to the right at the same y. Example: x=10, y=5, width=100 gives position2
            // "x=110,y=5".
            if (ele.ele_type == 6)
            {
                ele.linewidth = (int)ele.height;
                ele.position2 = string.Format("x={0},y={1}", ele.x + ele.width, ele.y);

            }
            // Without a font name the font string stays as it was, and AnalysisFont falls back to
            // its built-in default when it is empty. The Bold flag here follows font_border, not
            // font_bold.
            if (!string.IsNullOrEmpty(ele.founts))
            {
                string _style = "";
                if (ele.font_border == "1") _style = "Style=Bold,";
                ele.font = string.Format("Bold={2},Italic=False,Name={0},Strikeout=False,Underline=False,{3} Size={1}", ele.founts, ele.font_size, ele.font_border == "0" ? false : true, _style);
            }
            return ele;
        }

        /// <summary>
        /// Result of Realize. Realize fills item_no and item_name from the "item" source, plus
        /// page_width, and fills img64 only when base64 output is requested.
        /// </summary>
        public class tmp_item_price_tag
        {
            public string item_no { get; set; }
            public string item_name { get; set; }
            public string img_name { get; set; }
            public int page_width { get; set; }
            public string img64 { get; set; }
            public Bitmap img { get; set; }
        }


        /// <summary>
        /// One layout element. Only elements whose display is "1" are drawn. member names the bound
        /// data as one or more '|'-separated keys, each either "field" or "source.field".
        /// </summary>
        public class PriceEle
        {
            public string position { get; set; }

            public string position2 { get; set; }
            public string size { get; set; }
            public string font { get; set; }
            public int? ele_type { get; set; }
            public int linewidth { get; set; }
            public string barcode_format { get; set; }
            public string text { get; set; }

            public string member { get; set; }

            public string format { get; set; }
            public string folding { get; set; }

            /// <summary>
            /// Builds a "Name=value" list over Font's public properties, in the order reflection
            /// returns them, and stops after the property called Size. A null font gives an empty
            /// string.
            /// </summary>
            public static string FontToString(Font _f)
            {
                string _p = "";
                if (_f == null)
                {
                    return "";
                }
                PropertyInfo[] my = typeof(Font).GetProperties();
                foreach (PropertyInfo _p1 in my)
                {
                    object _r = _p1.GetValue(_f, null);
                    // Once some text exists, a comma is added before every further property, even
                    // one whose value is null, so a null value leaves an empty entry between
                    // commas.
                    if (_p != "")
                    {
                        _p += ",";
                    }
                    if (_r != null)
                    {
                        _p += _p1.Name + "=" + _r.ToString();
                    }
                    if (_p1.Name == "Size")
                    {
                        break;
                    }
                }
                return _p;
            }


            /// <summary>
            /// Drawn only when exactly "1"; any other value, including null, skips the element.
            /// </summary>
            public string display { get; set; }

            public int? x { get; set; }

            public int? y { get; set; }
            public int? width { get; set; }
            public int? height { get; set; }
            public string founts { get; set; }
            public int? font_size { get; set; }
            /// <summary>
            /// When "1", AnalysisFont forces bold regardless of the font string.
            /// </summary>
            public string font_bold { get; set; }
            /// <summary>
            /// Used twice: EleHandle turns it into the Bold entry of the font string, and ToImage
            /// draws a 1-pixel frame around text elements when it is "1".
            /// </summary>
            public string font_border { get; set; }
        }

        /// <summary>
        /// Returns null for null or empty source data. Otherwise sourceData must hold an "item"
        /// entry with item_no and item_name keys, or the lookups below throw. The produced bitmap
        /// is kept only as base64, so with getimg64 false the image is built and then dropped.
        /// </summary>
        public static tmp_item_price_tag Realize
        (List<PriceEle> Elss, Dictionary<string, Dictionary<string, object>> sourceData, 
        bool getimg64, 
        int width_, int height_, int page_width_, 
        int print_rotate ,bool mw_barcode)
        {
            if (sourceData == null || sourceData.Count == 0) return null;
            PriceTagHelp.PriceTag2Image p = new PriceTagHelp.PriceTag2Image()
            {
                elss = Elss,
                print_rotate = print_rotate,
                mw_barcode = mw_barcode,
                SourceData = sourceData
            };
            double d;
            // Example: page width 80, width_ 50, height_ 30 gives a 575x345 canvas and rate 11.5,
            // which then scales every coordinate, size and font size.
            Size price_tag_size = PriceTagHelp.getSize(out d, page_width_.ToString(), width_, height_);
            p.rate = d;
            p.price_tag_size = new Size(price_tag_size.Width, price_tag_size.Height);
            Bitmap bitmap = p.ToImage();
            bool TreferTo1bbp = true;
            // ZoomImage does not resize; with the flag true it only converts to 1 bpp, so the
            // height and width passed here do not change the result.
            bitmap = PriceTagHelp.ZoomImage(bitmap, price_tag_size.Height, price_tag_size.Width, TreferTo1bbp);
            PriceTagHelp.tmp_item_price_tag price_tag3 = new PriceTagHelp.tmp_item_price_tag()
            {
                item_no = sourceData["item"]["item_no"].ToString(),
                item_name = sourceData["item"]["item_name"].ToString(),
                page_width = page_width_
            };
            if (getimg64)
            {
                price_tag3.img64 = TigerConver.ImageToBase64String(bitmap);
            }
            return price_tag3;
        }

        # region 标签打印 转换
        /// <summary>
        /// Draws a list of elements onto a canvas. elss, SourceData, rate and price_tag_size must
        /// be set before ToImage. Each ToImage call builds a fresh canvas and returns it. The
        /// single pen p is shared by every element, so each drawing step sets its width before use.
        /// </summary>
        public class PriceTag2Image
        {
            public Size price_tag_size { get; set; }

            public List<PriceEle> elss { get; set; }
            public bool mw_barcode { get; set; }
            /// <summary>
            /// Reads and writes the shared pen's colour. Text brushes use the same value, so one
            /// setting colours text, lines and frames alike.
            /// </summary>
            public Color draw_color {
                get
                {
                    return p.Color;
                }
                set
                {
                    p.Color=value;
                }

            }
            public int print_rotate { get; set; }
            /// <summary>
            /// Layout-to-pixel scale factor from getSize. AnalysisPoint and AnalysisSize change a
            /// zero rate to 1 and store it back here, while AnalysisFont multiplies by it as it
            /// stands.
            /// </summary>
            public double rate { get; set; }

            public Dictionary<string, Dictionary<string, object>> SourceData { get; set; }

            private Bitmap originImg;//原始图像
            private Bitmap finishImg; //完成图像
            private Graphics g;

            /// <summary>
            /// Creates the canvas at price_tag_size, which must have a positive width and height
            /// for the Bitmap constructor. The pen gets round caps so thick lines end in rounded
            /// ends.
            /// </summary>
            private void initialization()
            {
                //设置线端类型
                p.StartCap = LineCap.Round;
                p.EndCap = LineCap.Round;
                //定义一张图
                originImg = new Bitmap(price_tag_size.Width, price_tag_size.Height);
                //从图片创建画布
                g = Graphics.FromImage(originImg);
                //清除画布，以白色背景开始
                g.Clear(Color.White);
                //定义第二张图，原图的拷贝
                finishImg = (Bitmap)originImg.Clone();

            }
            /// <summary>
            /// 标签生成图片
            /// </summary>
            /// <returns></returns>
            public Bitmap ToImage()
            {
                try
                {
                    this.initialization();
                    //设置消除锯齿，防止打印的文字和条形复合模糊不清，起到印前处理的作用
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // ToList takes a snapshot of the displayed elements. The loop changes the
                    // caller's PriceEle objects in place: spe_price bindings become vip_price, and
                    // type 1 members are cleared, and both changes persist after the call.
                    foreach (var ele in elss.Where(a => a.display == "1").ToList())
                    {
                        //ele_type: 1 文本, 2 条形码【文本栏】, 3 条形码, 4 二维码, 5 图片, 6 直线, 7 计算公式, 8 矩形框
                        if (ele.member == "spe_price")
                        {
                            ele.member = "vip_price";
                        }

                        // Types 1, 2 and 7 are all rendered as text, sharing alignment, font,
                        // wrapping and the optional frame.
                        if (ele.ele_type == 1 || ele.ele_type == 2 || ele.ele_type == 7) //文本
                        {
                            if (ele.ele_type == 1)
                            {
                                // Clearing the member makes getMemberValue return "", and
                                // formatString turns "" into "", so a type 1 element draws only
                                // its literal text.
                                ele.member = "";
                            }
                            StringAlignment format = getAlignmen(ele.format);
                            //取文本

                            string _text = "";
                            if (ele.ele_type == 1 || ele.ele_type == 2)
                            {
                                // Example: member "item.price" holding 3.5, format "{0,8:f2}",
                                // text "/kg" gives "    3.50/kg", right-aligned because the width
                                // 8 is positive.
                                _text = formatString(getMemberValue(ele, this.SourceData), ele.format) + ele.text;
                            }
                            if (ele.ele_type == 7)
                            {
                                // Type 7 supports only the "now()" formula, rendered with format
                                // as a DateTime pattern; any other member draws an empty string.
                                _text = calculateString(ele.member, ele.format);
                            }


                            //绘制图像的大小
                            Size size = AnalysisSize(ele.size);
                            //绘制图像偏移量
                            Point point = AnalysisPoint(ele.position);
                            //设置 字体
                            Font font = AnalysisFont(ele.font, ele.font_bold);
                            //绘制设置

                            var style = new StringFormat();
                            //列头偏移
                            style.Alignment = format;
                            // With folding on, the box grows by whole multiples of its height when
                            // the measured text is wider than the box. Example: box 100x20 and
                            // text measuring 250 wide gives 250/100 = 2, so the height becomes 20
                            // + 2*20 = 60.
                            if (ele.folding == "1")
                            {
                                var SF = g.MeasureString(_text, font);
                                if (SF.Width > size.Width)
                                {
                                    size.Height = size.Height + (Convert.ToInt32(SF.Width) / size.Width) * size.Height;

                                }
                            }
                            // With no size string the text is drawn from the point without a box,
                            // so it neither wraps nor clips. The frame below then uses
                            // AnalysisSize's 10x10 default.
                            if (string.IsNullOrEmpty(ele.size))
                            {
                                g.DrawString(_text, font, new SolidBrush(draw_color), point, style);
                            }
                            else
                            {
                                g.DrawString(_text, font, new SolidBrush(draw_color), new RectangleF(point, size), style);

                            }
                            // The frame sets the shared pen to width 1, and that width stays on
                            // the pen until a line or rectangle element sets its own.
                            if (ele.font_border == "1")
                            {
                                //绘制矩形
                                p.Width = 1;
                                g.DrawRectangle(p, new Rectangle(point, size));

                            }
                        }
                        //条码图片
                        if (ele.ele_type == 3)
                        {
                            //绘制图像的大小
                            Size size = AnalysisSize(ele.size);

                            //取文本
                            string _Text = getMemberValue(ele, this.SourceData).ToString() + ele.text;
                            // getMemberValue returns "" for an unresolved binding, so the barcode
                            // text can be just the literal text. The symbology comes from BaFormat
                            // and then ZxFormat, and the bar size uses the scaled element size.
                            if (!string.IsNullOrEmpty(_Text))
                            {
                                //绘条形码
                                var barCodeimg = CreateBarcode(_Text, size.Width, size.Height,BaFormat(ele.barcode_format,_Text.Length));
                                //绘制图像偏移量
                                g.DrawImage(barCodeimg, AnalysisPoint(ele.position));
                            }


                        }
                        //二维码
                        if (ele.ele_type == 4)
                        {
                            //绘制图像的大小
                            Size size = AnalysisSize(ele.size);


                            //取文本
                            string _Text = getMemberValue(ele, this.SourceData).ToString() + ele.text;
                            // The QR image is requested at the scaled element size and drawn with
                            // its top-left corner at the scaled position.
                            if (!string.IsNullOrEmpty(_Text))
                            {


                                //绘二维码
                                var qrCode = CreateQRcode(_Text, size.Width, size.Height);
                                //绘制图像偏移量
                                g.DrawImage(qrCode, AnalysisPoint(ele.position));


                            }
                        }
                        //图像
                        if (ele.ele_type == 5)
                        {
                            // For type 5 the text field carries the image as base64. The image is
                            // drawn at its own size, and the element size is not applied.
                            Image img = TigerConver.Base64StringToImage(ele.text);
                            g.DrawImage(img, AnalysisPoint(ele.position));
                        }
                        //直线
                        if (ele.ele_type == 6)
                        {
                            // The width comes from linewidth, which EleHandle sets from the
                            // element height; unlike the end points it is not multiplied by rate.
                            p.Width = ele.linewidth;
                            //画出直线
                            g.DrawLine(p, AnalysisPoint(ele.position), AnalysisPoint(ele.position2));

                        }
                        //矩形框
                        if (ele.ele_type == 8)
                        {
                            //绘制图像的大小
                            Size size = AnalysisSize(ele.size);
                            //绘制图像偏移量
                            Point point = AnalysisPoint(ele.position);
                            // The border width comes directly from the element's linewidth, which
                            // EleHandle leaves unchanged for type 8.
                            p.Width = ele.linewidth;
                            //画出矩形边框
                            g.DrawRectangle(p, new Rectangle(point, size));

                        }


                    }
                    // Drawing is finished before rotation, because RotateFlip by 90 or 270 swaps
                    // the bitmap's width and height.
                    g.Dispose();

                    // Only 90, 180 and 270 rotate the image; any other value, such as 0 or 45,
                    // returns it unrotated.
                    if (print_rotate == 90)
                    {
                        originImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                    if (print_rotate == 180)
                    {
                        originImg.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    }
                    if (print_rotate == 270)
                    {
                        originImg.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    }

                    return originImg;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            /// <summary>
            /// 消除画出不必要的内容，回复
            /// </summary>
            public void Clear()
            {
                g.Clear(Color.White);
            }
            /// <summary>
            /// 将字串符如[Font: Name=宋体, Size=9.75, Units=3, GdiCharSet=0, GdiVerticalFont=False]翻译成字体对象
            /// </summary>
            /// <param name="_s"></param>
            /// <returns></returns>
            private Font AnalysisFont(string _s, string font_bold)
            {
                // Parses a comma-separated key=value font string; keys are matched by substring,
                // so " Size" and "Size" both work. Example:
                // "Bold=True,Italic=False,Name=Arial,Size=12" with rate 2 gives a 24-point bold
                // Arial. Keys such as Style, Strikeout and GdiCharSet are ignored.
                if (string.IsNullOrEmpty(_s)) _s = @"[Font: Name=宋体, Size=9, Units=3, GdiCharSet=134, GdiVerticalFont=False]";
                string fontname = "";
                bool Bold = false;
                bool Italic = false;
                bool Underline = false;
                float size = 9;
                _s = _s.Replace("[", "");
                _s = _s.Replace("]", "");
                _s = _s.Replace("Font:", "");

                string[] ss = _s.Split(',');
                foreach (string s in ss)
                {
                    string[] key = s.Split('=');
                    if (key[0].Contains("Name"))
                    {
                        fontname = key[1];
                    }
                    if (key[0].Contains("Size"))
                    {
                        // The point size is scaled by the same rate as positions, so text grows in
                        // step with the canvas. Example: 9 with rate 1.15 gives 10.35.
                        size = (float)(Convert.ToDecimal(Convert.ToDouble(key[1]) * rate));
                    }
                    if (key[0].Contains("Italic"))
                    {
                        // Any value other than exactly "False" counts as true, so "false" in lower
                        // case turns the style on.
                        Italic = key[1] == "False" ? false : true;
                    }
                    if (key[0].Contains("Underline"))
                    {
                        Underline = key[1] == "False" ? false : true;
                    }
                    if (key[0].Contains("Bold"))
                    {
                        Bold = key[1] == "False" ? false : true;
                    }
                }
                // font_bold "1" adds bold even when the font string says Bold=False.
                if (font_bold == "1")
                    Bold = true;
                var fontstyle = FontStyle.Regular;
                if (Bold) fontstyle = fontstyle | FontStyle.Bold;
                if (Italic) fontstyle = fontstyle | FontStyle.Italic;
                if (Underline) fontstyle = fontstyle | FontStyle.Underline;
                return new Font(fontname, size, fontstyle);
            }
            /// <summary>
            /// 将字符串如{x=59,y=1} 翻译成Point对象
            /// </summary>
            /// <param name="_s"></param>
            /// <returns></returns>
            private Point AnalysisPoint(string _s)
            {
                // Zero is stored back as 1 so later calls also see a usable rate.
                if (rate == 0) rate = 1;
                // A missing position draws at the canvas origin.
                if (string.IsNullOrEmpty(_s)) _s = "{x=0,y=0}";
                Point _point = new Point();
                _s = _s.Replace("{", "");
                _s = _s.Replace("}", "");
                string[] ss = _s.Split(',');
                foreach (string s in ss)
                {
                    string[] key = s.Split('=');
                    if (key[0].Trim().ToLower() == "x")
                    {
                        // Convert.ToInt32 rounds half to even. Example: "x=10,y=5" with rate 1.15
                        // gives X = round(11.5) = 12 and Y = round(5.75) = 6. A missing key leaves
                        // that coordinate at 0.
                        _point.X = Convert.ToInt32(Convert.ToDouble(key[1]) * rate);
                    }
                    if (key[0].Trim().ToLower() == "y")
                    {
                        _point.Y = Convert.ToInt32(Convert.ToDouble(key[1]) * rate);
                    }

                }
                return _point;
            }
            /// <summary>
            /// 将字符串如{width=177,height=4} 翻译成size 对象
            /// </summary>
            /// <param name="_s"></param>
            /// <returns></returns>
            private Size AnalysisSize(string _s)
            {
                if (rate == 0) rate = 1;
                // A missing size gives a fixed 10x10 box that is not scaled by rate. A string that
                // lacks one of the keys leaves that dimension at 0.
                if (string.IsNullOrEmpty(_s)) return new Size(10, 10);
                Size _point = new Size();
                _s = _s.Replace("{", "");
                _s = _s.Replace("}", "");
                string[] ss = _s.Split(',');
                foreach (string s in ss)
                {
                    string[] key = s.Split('=');
                    if (key[0].Trim().ToLower() == "width")
                    {
                        _point.Width = Convert.ToInt32(Convert.ToDouble(key[1]) * rate);
                    }
                    if (key[0].Trim().ToLower() == "height")
                    {
                        _point.Height = Convert.ToInt32(Convert.ToDouble(key[1]) * rate);

                    }

                }

                return _point;

            }
            /// <summary>
            /// 取源数据的值 用|隔开
            /// </summary>
            /// <param name="p"></param>
            /// <param name="SourceData"></param>
            /// <returns></returns>
            private object getMemberValue(PriceEle p, Dictionary<string, Dictionary<string, object>> SourceData)
            {
                // Tries each '|'-separated key in order and returns the first value whose text is
                // not empty. Example: "item.vip_price|item.price" with an empty vip_price falls
                // back to price. If every key is empty, the result is "".
                if (string.IsNullOrEmpty(p.member)) return "";
                if (SourceData == null) return "";
                if (SourceData.Count == 0) return "";
                List<object> ls = new List<object>();
                foreach (string mem in p.member.Split('|'))
                {
                    ls.Add(getMemberValue(mem, SourceData));
                }
                foreach (object m in ls)
                {
                    // The single-key overload never returns null, so ToString is always safe to
                    // call here.
                    if (!string.IsNullOrEmpty(m.ToString()))
                    {
                        //取到第一个不为空的值就可以了
                        return m;
                    }
                }
                return "";
            }
            /// <summary>
            /// 取源数据的值 
            /// </summary>
            /// <param name="member"></param>
            /// <param name="SourceData"></param>
            /// <returns></returns>
            private object getMemberValue(string member, Dictionary<string, Dictionary<string, object>> SourceData)
            {
                if (string.IsNullOrEmpty(member)) return "";
                if (SourceData == null) return "";
                if (SourceData.Count == 0) return "";
                Dictionary<string, object> sourceData = null;
                string member1 = member;
                // A dotted key names the source before the first dot and the field after it; any
                // further segments are ignored. An unknown source yields "".
                if (member.Contains("."))
                {
                    string source1 = member.Split('.')[0];
                    member1 = member.Split('.')[1];
                    if (SourceData.ContainsKey(source1))
                    {
                        sourceData = SourceData[source1];
                    }

                }
                else
                {
                    // A key without a dot reads from whichever source the dictionary enumerates
                    // first.
                    sourceData = SourceData.Values.First();

                }
                if (sourceData == null) return "";
                if (!sourceData.ContainsKey(member1)) return "";
                if (sourceData[member1] == null) return "";
                return sourceData[member1];
            }

            /// <summary>
            /// 格式化数字
            /// </summary>
            /// <param name="value"></param>
            /// <param name="format"></param>
            /// <returns></returns>
            private string formatString(object value, string format)
            {
                // With no format the raw value text is returned. A non-empty format must be at
                // least two characters long for the prefix checks below.
                if (string.IsNullOrEmpty(format)) return value.ToString();
                if (string.IsNullOrEmpty(value.ToString())) return "";
                int width = 0;
                string text = "";
                // For "{0,w:fN}" the width is the number between the comma and the colon. The
                // format must end in f followed by digits and "}", because an empty precision
                // makes Convert.ToInt32 throw. With precision 0 the value is truncated toward zero
                // first. Example: 3.7 with "{0,5:f0}" gives "    3".
                if (format.Substring(0, 2) == "{0")
                {
                    string p = @"(?<=(,))[\d|\-]*?(?=(\:))";//匹配,|-|数字|字符|数字到:
                    int.TryParse(Regex.Match(format, p).Value, out width);
                    double _val = Convert.ToDouble(value);
                    p = @"(?<=(f))[\d|\-]*?(?=(\}))";//匹配f后的数字到}
                    if (Convert.ToInt32(Regex.Match(format, p).Value) == 0)
                    {
                        _val = (int)_val;
                    }
                    text = string.Format(format, _val);
                }
                // "{1,w:fN}" renders only the fractional part, as "." followed by N digits. Each
                // pass multiplies by ten, and the result is rounded to an integer once. The width grows by one to leave
                // room for the point.
                if (format.Substring(0, 2) == "{1")
                {
                    // Example: 12.75 with "{1,3:f2}" leaves 0.75, which becomes 75 after two
                    // multiplications. The text is ".75", and the width 3+1=4 pads it to " .75".
                    double _val = Convert.ToDouble(value);
                    _val = _val - (int)Convert.ToDouble(value);
                    string p = @"(?<=(f))[\d|\-]*?(?=(\}))";//匹配f后的数字到}
                    int Precision = Convert.ToInt32(Regex.Match(format, p).Value);
                    for (var i = 1; i <= Precision; i++)
                    {
                        _val = _val * 10;
                    }
                    _val = Convert.ToInt32(_val);
                    p = @"(?<=(,))[\d|\-]*?(?=(\:))";//匹配,|-|数字|字符|数字到:
                    int.TryParse(Regex.Match(format, p).Value, out width);
                    text = "." + _val.ToString().PadLeft(Precision, '0');
                    width = Math.Abs(width) + 1;
                }
                // "{2,w}" pads the value's own text to width w; without a comma the width stays 0
                // and the text is unchanged.
                if (format.Substring(0, 2) == "{2")
                {
                    string p = @"(?<=(,))[\d|\-]*?(?=(\}))";//匹配,后的数字到}
                    int.TryParse(Regex.Match(format, p).Value, out width);
                    text = value.ToString();
                }
                // Padding always uses the absolute width and is always on the left; left or right
                // placement inside the box comes from getAlignmen. A format with any other prefix
                // leaves the text empty.
                return text.PadLeft(Math.Abs(width));
            }
            /// <summary>
            /// 取对齐方式
            /// </summary>
            /// <param name="format"></param>
            /// <returns></returns>
            private StringAlignment getAlignmen(string format)
            {
                StringAlignment sa = StringAlignment.Near;

                int width = 0;
                // A null format or one shorter than two characters centres the text.
                // Text elements of types 1, 2 and 7 always come through here.
                if (string.IsNullOrEmpty(format) || format.Length < 2) return StringAlignment.Center;
                if (format.Substring(0, 2) == "{0" || format.Substring(0, 2) == "{1")
                {
                    string p = @"(?<=(,))[\d|\-]*?(?=(\:))";//匹配,|-|数字|字符|数字到:
                    int.TryParse(Regex.Match(format, p).Value, out width);
                }
                if (format.Substring(0, 2) == "{2")
                {
                    string p = @"(?<=(,))[\d|\-]*?(?=(\}))";//匹配,后的数字到}
                    int.TryParse(Regex.Match(format, p).Value, out width);
                }
                // The sign of the width picks the placement: "{0,8:f2}" is Far (right),
                // "{0,-8:f2}" is Near (left), and "{2}" or an unrecognised prefix gives 0, which
                // is Center.
                if (width > 0)
                {
                    sa = StringAlignment.Far;
                }
                else if (width < 0)
                {
                    sa = StringAlignment.Near;
                }
                else
                {

                    sa = StringAlignment.Center;
                }
                return sa;

            }

            /// <summary>
            /// Uses the local clock at draw time. Any member other than "now()" produces an empty
            /// string.
            /// </summary>
            private string calculateString(string member, string format)
            {
                if (member == "now()")
                {
                    return DateTime.Now.ToString(format);
                }
                return "";
            }
            /// <summary>
            /// 生成二维码
            /// </summary>
            /// <param name="text"></param>
            /// <param name="width"></param>
            /// <param name="height"></param>
            /// <returns></returns>
            private Bitmap CreateQRcode(string text, int width, int height)
            {
                //实例化生成条码对象

                BarcodeWriter bw = new BarcodeWriter();
                //设置格式为二维码
                bw.Format = BarcodeFormat.QR_CODE;
                //实例化二维码编码设置的对象
                ZXing.QrCode.QrCodeEncodingOptions eo = new ZXing.QrCode.QrCodeEncodingOptions()
                {
                    DisableECI = true,
                    CharacterSet = "UTF-8",
                    Width = width,
                    Height = height,
                    Margin = 1
                };

                // The QR code is encoded as UTF-8 without an ECI header and has a one-module quiet
                // zone; its width and height are the scaled element size.
                bw.Options = eo;
                var img = bw.Write(text);
                return img;

            }
            /// <summary>
            /// 生成条形码
            /// </summary>
            /// <param name="code"></param>
            /// <param name="width"></param>
            /// <param name="height"></param>
            /// <param name="barformat"></param>
            /// <returns></returns>
            private Image CreateBarcode(string code, int width,int height,BarcodeLib.TYPE barformat)
            {
                // mw_barcode true turns PureBarcode off, so the human-readable code is printed
                // under the bars; false draws bars only. The 10-pixel margin is included in the
                // requested size.
                BarcodeWriter _250x250Barcode = new BarcodeWriter();
                // The symbology follows the configured barcode format.
                _250x250Barcode.Format = ZxFormat(barformat);
                ZXing.Common.EncodingOptions _250x250Barcode_Option = new ZXing.Common.EncodingOptions();
                _250x250Barcode_Option.Width = width;
                _250x250Barcode_Option.Height = height;
                _250x250Barcode_Option.Margin = 10;
                _250x250Barcode_Option.PureBarcode = mw_barcode ? false : true;
                _250x250Barcode.Options = _250x250Barcode_Option;
                return _250x250Barcode.Write(code);
            }
            /// <summary>
            /// Maps the BarcodeLib type to ZXing's format. CODE128 and any type not listed become
            /// CODE_128.
            /// </summary>
            private static BarcodeFormat ZxFormat(BarcodeLib.TYPE t)
            {
                switch (t)
                {
                    case BarcodeLib.TYPE.CODE39: return BarcodeFormat.CODE_39;
                    case BarcodeLib.TYPE.EAN13: return BarcodeFormat.EAN_13;
                    case BarcodeLib.TYPE.EAN8: return BarcodeFormat.EAN_8;
                    case BarcodeLib.TYPE.UPCA: return BarcodeFormat.UPC_A;
                    case BarcodeLib.TYPE.UPCE: return BarcodeFormat.UPC_E;
                    default: return BarcodeFormat.CODE_128;
                }
            }
            /// <summary>
            /// Matching is exact and lower case, so "EAN13" or a null format falls back to CODE128.
            /// </summary>
            private BarcodeLib.TYPE BaFormat(string format,int len)
            {
              switch (format)
                {
                    case "code39":
                        return BarcodeLib.TYPE.CODE39;
                    case "code128":
                        return BarcodeLib.TYPE.CODE128;
                    case "ean13":
                        return BarcodeLib.TYPE.EAN13;
                    case "ean8":
                        return BarcodeLib.TYPE.EAN8;
                    case "upc_a":
                        return BarcodeLib.TYPE.UPCA;
                    case "upc_e":
                        return BarcodeLib.TYPE.UPCE;
                    default:
                        return BarcodeLib.TYPE.CODE128;
                }
            }

            /// <summary>
            /// One pen serves text frames, lines and rectangles. Its colour is draw_color, and its
            /// width is whatever the last element set.
            /// </summary>
            private Pen p = new Pen(System.Drawing.Color.Black, 1);
        }
        #endregion


        // 图片转化
        public static Bitmap ZoomImage(Bitmap bitmap, int destHeight, int destWidth, bool To1bpp)
        {
            // If conversion throws, the unconverted bitmap is returned, so callers may receive a
            // colour image instead of a 1 bpp one.
            try
            {
                if (To1bpp == false)
                {
                    return bitmap;
                }
                return (Bitmap)ConvertTo24bppTo1bpp(bitmap);
            }
            catch
            {
                return bitmap;
            }
        }


        /// <summary>
        /// 将图片转换成单色机
        /// </summary>
        /// <param name="SrcImg"></param>
        /// <returns></returns>
        public unsafe static Bitmap ConvertTo24bppTo1bpp(Bitmap SrcImg)
        {
            // Thresholds each pixel into a 1 bpp bitmap. The source is locked as 24bpp RGB, so
            // each pixel is read as three bytes in blue, green, red order. Green counts double:
            // blue + 2*green + red of at least 512 sets the bit. Example: grey 128 gives 512 and
            // sets the bit; grey 127 gives 508 and leaves it clear. In the default 1 bpp palette a
            // set bit is white.
            byte* pSrc;
            byte* pDst;
            int width, height, srcStride, dstStride, cnt, x, y, index;
            Bitmap DstImg = new Bitmap(SrcImg.Width, SrcImg.Height, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);

            System.Drawing.Imaging.BitmapData SrcData = new System.Drawing.Imaging.BitmapData();
            SrcImg.LockBits(new Rectangle(0, 0, SrcImg.Width, SrcImg.Height),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb, SrcData);

            System.Drawing.Imaging.BitmapData DstData = new System.Drawing.Imaging.BitmapData();
            DstImg.LockBits(new Rectangle(0, 0, SrcImg.Width, SrcImg.Height),
                System.Drawing.Imaging.ImageLockMode.ReadWrite,
                System.Drawing.Imaging.PixelFormat.Format1bppIndexed, DstData);

            width = SrcImg.Width;
            height = SrcImg.Height;
            srcStride = SrcData.Stride;
            dstStride = DstData.Stride;

            for (y = 0; y < height; y++)
            {

                pSrc = (byte*)SrcData.Scan0 + y * srcStride;
                pDst = (byte*)DstData.Scan0 + y * dstStride;

                // Bits are packed most significant first: cnt counts down from 7, and each full
                // byte is written and the counter reset.
                cnt = 7;
                index = 0;
                for (x = 0; x < width; x++)
                {
                    if (pSrc[0] + (pSrc[1] << 1) + pSrc[2] >= 512)
                    {
                        index += (1 << cnt);
                    }
                    if (cnt == 0)
                    {
                        pDst[0] = (byte)index;
                        index = 0;
                        cnt = 7;

                        pDst++;
                    }
                    else
                    {
                        cnt--;
                    }
                    pSrc += 3;
                }
                // A row whose width is not a multiple of 8 leaves a partial byte, which is written
                // here with its unused low bits zero.
                if (cnt != 7)
                {
                    pDst[0] = (byte)index;
                }
            }

            SrcImg.UnlockBits(SrcData);
            DstImg.UnlockBits(DstData);
            return DstImg;
        }

        /// <summary>
        /// Width 80 maps to 575 pixels, 58 to 384, and anything else to 500. The rate is that pixel
        /// width divided by the layout width, and the height is scaled by the same rate. Example:
        /// "58", 40x30 gives rate 9.6 and 384x288. A layout width of 0 makes the rate infinite, and
        /// the height conversion then throws.
        /// </summary>
        public static Size getSize(out double rate, string page_width, int width, int height)
        {
            rate = 1;
            int width_1 = 500;
            int height_1 = 250;

            if (page_width == "80")
            {
                width_1 = 575;
            }
            else if (page_width == "58")
            {
                width_1 = 384;
            }
            rate = width_1 * 1.0 / width;
            height_1 = Convert.ToInt32(rate * height);
            return new Size(width_1, height_1);

        }

    }

}
