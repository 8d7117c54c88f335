/*
 * Turns one sale's pay records and item records, both given as JSON array strings, into a
 * ReceiptInfo, then paints that record as a receipt bitmap and returns it as a Base64 string.
 * ParseOrder reads the header fields from the first pay record and copies every pay and sale
 * record. Draw gets a bitmap sized by CalcImage, writes the lines from top to bottom, and resizes
 * the image by TicketType before encoding it. The static constructor measures line heights, image
 * width and the bold column count once, and every instance shares them. AlignString pads or cuts
 * each line to a column count, where width is counted in Encoding.Default bytes.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Linq;
using System.Text;

namespace Ixdenex.Middleware.Plugins.ZenbeRia
{
    public class RecieptPainter
    {
        /// <summary>
        /// Parsed receipt data. After ParseOrder, titles and footers are never empty, and
        /// TicketType is at least 1.
        /// </summary>
        public class ReceiptInfo
        {

            public string[] titles { get; set; }
            /// <summary>
            /// 门店号
            /// </summary>
            public string branch_no { get; set; }

            public string trade_no { get; set; }

            /// <summary>
            /// Taken from the text after the last '_' in other2 of the last pay record whose other2
            /// is non-empty.
            /// </summary>
            public string wx_trade_no { get; set; }

            /// <summary>
            /// 小票流水号
            /// </summary>
            public string flow_no { get; set; }
            /// <summary>
            /// 机号
            /// </summary>
            public string pos_no { get; set; }

            /// <summary>
            /// The other1 of the last pay record with a non-empty other1. It stays null when no
            /// record has one.
            /// </summary>
            public string openid { get; set; }

            public string oper_date { get; set; }

            /// <summary>
            /// Amount actually received, read from the first pay record only. Draw subtracts it
            /// from the summed original prices to print the discount line.
            /// </summary>
            public decimal sale_amt { get; set; }
            public string[] footers { get; set; }
            public Payflow[] payflows { get; set; }
            public Saleflow[] saleflows { get; set; }

            public string sub_mchid { get; set; }

            /// <summary>
            /// Passed to the final resize call. ParseOrder replaces zero or a negative value with
            /// 58.
            /// </summary>
            public int TicketType { get; set; }

            public string vip_no { get; set; }
            public decimal vip_total_integral { get; set; }
            public decimal integral { get; set; }
        }
        public class Payflow
        {
            /// <summary>
            /// When this is "D", Draw labels the line as change (付款找零) instead of using
            /// pay_way_name.
            /// </summary>
            public string sale_way { get; set; }
            public string pay_way_name { get; set; }
            public decimal pay_amt { get; set; }
            public string other2 { get; set; }
            public string other1 { get; set; }
            public string card_no { get; set; }
        }

        public class Saleflow
        {
            public string item_name { get; set; }

            public string item_subno { get; set; }
            public decimal sale_price { get; set; }
            /// <summary>
            /// Original unit price. When it is above sale_price, Draw adds a gray line showing the
            /// original price and the amount saved, and CalcImage reserves a line for it.
            /// </summary>
            public decimal source_price { get; set; }
            public decimal sale_qty { get; set; }

        }

        /// <summary>
        /// Used when the title or footer argument is empty or holds only separators. A '^' in those
        /// arguments starts a new printed line.
        /// </summary>
        static readonly string[] DefaultTitles = new string[] { "交易小票" };
        static readonly string[] DefaultFooters = new string[] { "谢谢惠顾，欢迎下次光临" };
        static readonly char[] DefaultSplitters = new char[] { '^' };


        private static string GetStringValue(JObject obj, string property)
        {
            var val = obj.GetValue(property);
            // A missing property gives "" rather than null, so callers can use string methods on
            // the result directly.
            return val == null ? "" : val.ToString();
        }
        private static decimal GetDecimalValue(JObject obj, string property)
        {
            decimal val;
            // A missing or non-numeric value becomes 0. For example, "abc" gives 0 and "12.50"
            // gives 12.50.
            if (decimal.TryParse(GetStringValue(obj, property), out val))
                return val;
            return decimal.Zero;
        }
        /// <summary>
        /// Precondition: payflow and saleflow must be valid JSON arrays, or JArray.Parse throws.
        /// payflow must have at least one element, and each element must be an object. Header
        /// fields come from the first pay record.
        /// </summary>
        public ReceiptInfo ParseOrder(string title, string payflow, string saleflow, string footer, int ticketType, string vip_no, decimal vip_total_integral,decimal integral)
        {
            var ret = new ReceiptInfo() { TicketType = ticketType <= 0 ? 58 : ticketType , vip_no = vip_no, integral = integral, vip_total_integral = vip_total_integral};

            // Empty entries are dropped, so "A^^B" gives two titles, while "^" gives none and
            // falls back to the defaults.
            ret.titles = string.IsNullOrEmpty(title) ? DefaultTitles : title.Split(DefaultSplitters, StringSplitOptions.RemoveEmptyEntries);
            if (ret.titles.Length == 0)
                ret.titles = DefaultTitles;

            ret.footers = string.IsNullOrEmpty(footer) ? DefaultFooters : footer.Split(DefaultSplitters, StringSplitOptions.RemoveEmptyEntries);
            if (ret.footers.Length == 0)
                ret.footers = DefaultFooters;


            var payflowArray = JArray.Parse(payflow);
            var saleflowArray = JArray.Parse(saleflow);

            var payflowObj = payflowArray[0] as JObject;

            ret.flow_no = GetStringValue(payflowObj, "flow_no");
            // The machine number is the first two characters of flow_no, so "0112345" gives "01".
            // A flow_no shorter than two characters makes Substring throw.
            ret.pos_no = ret.flow_no.Substring(0, 2);

            ret.branch_no = GetStringValue(payflowObj, "branch_no");
            ret.oper_date = GetStringValue(payflowObj, "oper_date");
            ret.sale_amt = GetDecimalValue(payflowObj, "sale_amt");

            ret.payflows = new Payflow[payflowArray.Count];
            for (var i = 0; i < payflowArray.Count; i++)
            {
                var obj = payflowArray[i] as JObject;
                var item = new Payflow()
                {
                    pay_amt = GetDecimalValue(obj, "pay_amt"),
                    card_no = GetStringValue(obj, "card_no"),
                    sale_way = GetStringValue(obj, "sale_way"),
                    pay_way_name = GetStringValue(obj, "pay_way_name"),
                    other1 = GetStringValue(obj, "other1"),
                    other2 = GetStringValue(obj, "other2")
                };

                if (!string.IsNullOrEmpty(item.other1))
                {
                    ret.openid = item.other1;
                }
                if (!string.IsNullOrEmpty(item.other2))
                {
                    var vals = item.other2.Split('_');
                    // For "a_b_c", vals is three parts and "c" is kept. A value with no '_' is
                    // kept whole.
                    if (vals.Length == 1)
                        ret.wx_trade_no = vals[0];
                    else
                        ret.wx_trade_no = vals.LastOrDefault();
                }

                ret.payflows[i] = item;
            }

            ret.saleflows = new Saleflow[saleflowArray.Count];
            for (var i = 0; i < saleflowArray.Count; i++)
            {
                var obj = saleflowArray[i] as JObject;
                var item = new Saleflow()
                {
                    item_name = GetStringValue(obj, "item_name"),
                    item_subno = GetStringValue(obj, "item_subno"),
                    sale_qty = GetDecimalValue(obj, "sale_qty"),
                    sale_price = GetDecimalValue(obj, "sale_price"),
                    source_price = GetDecimalValue(obj, "source_price")
                };

                ret.saleflows[i] = item;
            }



            return ret;
        }

        /// <summary>
        /// Both fonts are used by the static constructor, so they must be created before it runs.
        /// </summary>
        static readonly Font boldFont = new Font("宋体", 14, FontStyle.Bold);
        static readonly Font font = new Font("宋体", 12);
        static float LineHeightNormal = 0;
        static float LineHeightBold = 0;
        /// <summary>
        /// Width of a normal-font line in columns. Every separator and most row layouts are built
        /// to this count.
        /// </summary>
        static int CharsCountNormal = 44;
        static int CharsCountBold = 0;
        static int ImageWidth = 0;
        static int baseX = 5;
        static int baseY = 5;
        static bool errorReport = false;
        /// <summary>
        /// Measures 44 dashes once, so that every instance shares the same line metrics and image
        /// width.
        /// </summary>
        static RecieptPainter()
        {
            using (var bitmap = new Bitmap(1000, 200))
            using (var g = Graphics.FromImage(bitmap))
            {
                var test = "".PadLeft(CharsCountNormal, '-');
                var sf = g.MeasureString(test, font);
                LineHeightNormal = sf.Height + 2;
                // Image width is the measured line width plus baseX on each side.
                ImageWidth = (int)(sf.Width + baseX * 2);

                var sf2 = g.MeasureString(test, boldFont);
                // Uses the normal-font height plus 4.
                LineHeightBold = sf.Height + 4;
                // Counts how many bold characters fit in the normal line width. For example, a
                // normal width of 330 and a bold width of 440 give 440/44 = 10 per character, so
                // 330/10 = 33 bold columns.
                CharsCountBold = (int)(sf.Width / (sf2.Width / CharsCountNormal));
            }
        }


        private void DrawText(Graphics g, float x, float y, string text, Brush brush, bool boldFlag = false)
        {
            var f = boldFlag ? boldFont : font;

            g.DrawString(text, f, brush, x, y);
        }


        /// <summary>
        /// Needs a ReceiptInfo whose titles, footers, payflows and saleflows are non-null, as
        /// ParseOrder leaves them. Each row advances y by its line height, in the same order
        /// CalcImage counts them.
        /// </summary>
        public string Draw(ReceiptInfo order)
        {
            var brush = Brushes.Black.Clone() as Brush;
            // Draws with copies of the shared system brushes. If a copy is null, it falls back to
            // the shared brushes themselves.
            var brushGray = Brushes.Gray.Clone() as Brush;

            if (brush == null || brushGray == null)
            {
                brush = Brushes.Black;
                brushGray = Brushes.Gray;

                if (!errorReport)
                {
                    errorReport = true;
                }
            }

            // The bitmap height comes from CalcImage, so every line drawn below must have a
            // matching term there, or the bottom lines fall outside the image.
            using (var bitmap = CalcImage(order))
            {
                float x = baseX;
                float y = baseY;

                using (var g = Graphics.FromImage(bitmap))
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                    g.Clear(Color.White);

                    // Leaves one bold-height gap at the top before the first title.
                    y += LineHeightBold;

                    foreach (var title in order.titles)
                    {
                        var tmp = AlignString(CharsCountBold, title, StringAlignment.Center);
                        DrawText(g, x, y, tmp, brush, true);
                        y += LineHeightBold;
                    }

                    DrawText(g, x, y, AlignString(CharsCountNormal, "机    号：" + order.pos_no, StringAlignment.Near), brush);
                    y += LineHeightNormal;
                    DrawText(g, x, y, AlignString(CharsCountNormal, "门店编号：" + order.branch_no, StringAlignment.Near), brush);
                    y += LineHeightNormal;
                    DrawText(g, x, y, AlignString(CharsCountNormal, "小票单号：" + order.flow_no, StringAlignment.Near), brush);
                    y += LineHeightNormal;
                    DrawText(g, x, y, AlignString(CharsCountNormal, "交易时间：" + order.oper_date, StringAlignment.Near), brush);
                    y += LineHeightNormal;

                    decimal source_amt = decimal.Zero;
                    //销售
                    if (order.saleflows.Length > 0)
                    {
                        DrawText(g, x, y, AlignString(CharsCountNormal, "".PadLeft(CharsCountNormal, '-'), StringAlignment.Near), brush);
                        y += LineHeightNormal;
                        // The column widths 21 + 10 + 6 + 7 add up to the 44-column line. The item
                        // rows below use 21 + 8 + 6 + 9, which also add up to 44.
                        DrawText(g, x, y, AlignString(21, "品名/条码", StringAlignment.Near) + AlignString(10, "单价", StringAlignment.Near) + AlignString(6, " 数量", StringAlignment.Near) + AlignString(7, "金额", StringAlignment.Far), brush);
                        y += LineHeightNormal;

                        DrawText(g, x, y, AlignString(CharsCountNormal, "".PadLeft(CharsCountNormal, '-'), StringAlignment.Near), brush);
                        y += LineHeightNormal;

                        foreach (var item in order.saleflows)
                        {
                            DrawText(g, x, y, AlignString(CharsCountNormal, item.item_name, StringAlignment.Near), brush);
                            y += LineHeightNormal;

                            // For a price of 3.50 and a quantity of 2, the amount column shows
                            // 7.00.
                            var price_total = item.sale_price * item.sale_qty;

                            var msg = AlignString(21, item.item_subno, StringAlignment.Near) +
                                           AlignString(8, item.sale_price.ToString("F2"), StringAlignment.Far) +
                                           AlignString(6, item.sale_qty.ToString("F2"), StringAlignment.Far) +
                                           AlignString(9, price_total.ToString("F2"), StringAlignment.Far);
                            DrawText(g, x, y, msg, brush);
                            y += LineHeightNormal;

                            // Original prices are summed for every item, including items without a
                            // discount, so the total covers the whole sale.
                            source_amt += item.source_price * item.sale_qty;
                            if (item.source_price > item.sale_price)
                            {
                                msg = AlignString(21, "原价:", StringAlignment.Far) +
                                           AlignString(8, item.source_price.ToString("F2"), StringAlignment.Far) +
                                           AlignString(6, "省:", StringAlignment.Far) +
                                           AlignString(9, (item.source_price * item.sale_qty - price_total).ToString("F2"), StringAlignment.Far);
                                DrawText(g, x, y, msg, brushGray);
                                y += LineHeightNormal;
                            }
                        }
                        DrawText(g, x, y, AlignString(CharsCountNormal, "".PadLeft(CharsCountNormal, '-'), StringAlignment.Near), brush);
                        y += LineHeightNormal;
                    }
                    //合计
                    DrawText(g, x, y,
                        AlignString(23, "原价合计：" + source_amt.ToString("F2"), StringAlignment.Near) +
                        AlignString(21, "实收合计：" + order.sale_amt.ToString("F2"), StringAlignment.Far),
                        brush);
                    y += LineHeightNormal;

                    //本单优惠
                    DrawText(g, x, y,
                        AlignString(44, "本单优惠：" + (source_amt - order.sale_amt).ToString("F2"), StringAlignment.Near),
                        brush);
                    y += LineHeightNormal;

                    //支付
                    DrawText(g, x, y, AlignString(CharsCountNormal, "支付方式：", StringAlignment.Near), brush);
                    y += LineHeightNormal;

                    foreach (var item in order.payflows)
                    {
                        DrawText(g, x, y, AlignString(43, (item.sale_way == "D" ? "付款找零：" : item.pay_way_name + ":") + item.pay_amt.ToString("F2"), StringAlignment.Far), brush);
                        y += LineHeightNormal;
                    }


                    // The member card line and the points line are printed only when vip_no is
                    // non-empty. CalcImage adds two lines under the same condition.
                    if (!string.IsNullOrEmpty(order.vip_no))
                    {
                        DrawText(g, x, y,
                        AlignString(44, "会员卡：" + order.vip_no, StringAlignment.Near),
                        brush);
                        y += LineHeightNormal;


                        DrawText(g, x, y,
                            AlignString(23, "本单积分：" + order.integral.ToString("F2"), StringAlignment.Near) +
                            AlignString(21, "当前积分：" + order.vip_total_integral.ToString("F2"), StringAlignment.Far)
                            ,
                            brush);
                        y += LineHeightNormal;
                    }

                    // Blank line between the body and the footers.
                    y += LineHeightNormal;

                    foreach (var item in order.footers)
                    {
                        var line = AlignString(CharsCountNormal, item, StringAlignment.Center);
                        DrawText(g, x, y, line, brush);
                        y += LineHeightNormal;
                    }


                }


                // The painted bitmap is resized by TicketType, and the resized copy is encoded.
                // Both images are disposed when the using blocks end.
                using (var b22 = BusinessClientUtil.ResizeImageByMillimeters(bitmap, order.TicketType))
                    return Globals.TigerConver.ImageToBase64String(b22);

            }
        }


        /// <summary>
        /// Adds up the height of each section in the same order Draw writes it. A fixed number of
        /// normal lines covers the header, the totals, the discount and payment heading, and the
        /// gaps. Changing the lines in Draw requires the same change here.
        /// </summary>
        private Image CalcImage(ReceiptInfo order)
        {
            var height = LineHeightNormal * 3;


            height += (order.titles.Length * LineHeightBold);
            height += LineHeightNormal * 4;
            if (order.saleflows.Length > 0)
            {
                //销售
                height += LineHeightNormal * 3; //表头+2行分隔份
                foreach (var item in order.saleflows)
                    height += (LineHeightNormal * 2) + (item.source_price > item.sale_price ? LineHeightNormal : 0);  //名称+单价+原价
                height += + LineHeightNormal; //分隔符
            }

            //合计
            height += LineHeightNormal;
            height += LineHeightNormal * (4 + order.payflows.Length); //支付
            height += LineHeightNormal * order.footers.Length;

            if (!string.IsNullOrEmpty(order.vip_no))
            {
                height += LineHeightNormal * 2; //会员卡
            }


            return new Bitmap(ImageWidth, (int)height);
        }

        /// <summary>
        /// Pads or cuts text to totalLen columns, where each column is one byte of
        /// Encoding.Default. NUL characters are removed first. With Center alignment, padding is
        /// added only on the left.
        /// </summary>
        private string AlignString(int totalLen, string text, StringAlignment alignment, char padChar = ' ')
        {
            text = text.Replace("\0", "");
            // On a code page where a Chinese character takes two bytes, that character counts as
            // two columns, which matches its printed width.
            var len = Encoding.Default.GetBytes(text).Length;

            switch (alignment)
            {
                case StringAlignment.Center:
                    if (len < totalLen)
                    {
                        // For totalLen 44 and a byte length of 8, the text gets (44 - 8) / 2 = 18
                        // leading pad characters.
                        text = "".PadRight((totalLen - len) / 2, padChar) + text;
                    }
                    else if (len > totalLen)
                    {
                        // Over-long centered text is cut like near-aligned text, keeping the
                        // first (totalLen - len + chars) characters.
                        text = text.Substring(0, Math.Max(0, totalLen - len + text.Length));
                    }
                    break;
                case StringAlignment.Far:
                    if (len <= totalLen)
                    {
                        // Short text is padded on the left, so it ends exactly at totalLen
                        // columns.
                        text = "".PadLeft(totalLen - len, padChar) + text;
                    }
                    else
                    {
                        text = text.Substring(len - text.Length);
                    }
                    break;
                case StringAlignment.Near:
                    if (len > totalLen)
                    {
                        // Removes as many characters as there are extra bytes. For example,
                        // totalLen 10, 8 characters and 11 bytes give 10 - 11 + 8 = 7 characters
                        // kept.
                        text = text.Substring(0, totalLen - len + text.Length);
                    }
                    else
                    {
                        // Short text is padded on the right up to totalLen columns.
                        text += "".PadRight((totalLen - len), padChar);
                    }
                    break;
            }


            return text;
        }
    }
}
