/*
 * Lays out fixed-width printable text in a caller's StringBuilder, using a column count per
 * PaperType. Widths come from GetLength, which counts each non-ASCII character as two columns, and
 * gaps are filled by repeat. Text too wide for its space goes to GetAutomaticLineWrapping, which
 * splits it with the recursive GetAutomaticLine. All state is static and is set once in the static
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using ObmeNia.Service;
using ObmeNia.Service.Request;
using Tiger.Utility;

namespace ObmeNia.Service.Request
{
    public class PrintUtil
    {
        public static readonly string Empty;
        public static readonly string NewLine;
        /// <summary>
        /// GetLength relies on this encoder turning each non-ASCII character into byte 63 ('?').
        /// </summary>
        private static ASCIIEncoding currEncoding;
        /// <summary>
        /// A paper type missing from this map yields 0 from TryGetValue, so any non-empty text is
        /// then treated as too wide.
        /// </summary>
        private static Dictionary<PaperType, int> paperCache;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static PrintUtil()
        {
            Empty = "PAD_CHAR_PLACEHOLDER";
            NewLine = Environment.NewLine;
            currEncoding = new ASCIIEncoding();
            paperCache = new Dictionary<PaperType, int>
            {
                { PaperType.P58mm, 32 },
                { PaperType.P76mm, 32 },
                { PaperType.P80mm, 48 }
            };
        }

        /// <summary>
        /// Left-pads caption to centre it. For 48 columns and a 10-column caption, (48 - 10) / 2 =
        /// 19 pad characters, and an odd remainder is dropped. A caption wider than the paper is
        /// appended unsplit, because the wrapper splits only value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AppendCenter(StringBuilder builder, PaperType paperType, string caption)
        {
            int maxlen;
            paperCache.TryGetValue(paperType, out maxlen);
            int caption_len = GetLength(caption);
            if (caption_len <= maxlen)
            {
                int empty_len = (maxlen - caption_len) / 2;
                builder.Append(repeat(Empty, empty_len)).Append(caption).Append(NewLine);
            }
            else
            {
                GetAutomaticLineWrapping(builder, paperType, caption, "");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AppendOneLine(StringBuilder builder, PaperType paperType, string caption, string value)
        {
            int pageLen;
            paperCache.TryGetValue(paperType, out pageLen);
            if (GetLength(caption + value) <= pageLen)
            {
                builder.Append(caption).Append(value).Append(NewLine);
            }
            else
            {
                GetAutomaticLineWrapping(builder, paperType, caption, value);
            }
        }

        /// <summary>
        /// Fills half the width and adds no newline, so a second call completes the row. On 58mm
        /// paper the half width is 32 / 2 = 16; "Qty:" plus "5" is 5 columns, which leaves 11 pad
        /// characters. A pair too wide for half a row falls back to a full line that is ended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AppendHalfLine(StringBuilder builder, PaperType paperType, string caption, string value)
        {
            int len;
            paperCache.TryGetValue(paperType, out len);
            len /= 2;
            int text_len = GetLength(caption + value);
            if (text_len <= len)
            {
                int empty_len = len - text_len;
                builder.Append(caption).Append(value);
                if (empty_len > 0)
                {
                    builder.Append(repeat(Empty, empty_len));
                }
            }
            else
            {
                AppendOneLine(builder, paperType, caption, value);
            }
        }

        /// <summary>
        /// The columns of 14, 6, 6 and 6 add up to the 32 columns of the narrower papers. The
        /// "#.00" format drops a zero integer part, so 0.5 prints as ".50".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ItemDetailFormatter(StringBuilder builder, PaperType paperType, string itemCode, decimal qty, decimal price)
        {
            int itemCnLen = GetLength(itemCode);
            string qtyStr = qty.ToString("#.00");
            int qtyLen = GetLength(qtyStr);
            string priceStr = price.ToString("#.00");
            int priceLen = GetLength(priceStr);
            decimal total = price * qty;
            string totalStr = total.ToString("#.00");
            int totalLen = GetLength(totalStr);

            if (itemCnLen <= 14)
            {
                builder.Append(itemCode).Append(repeat(Empty, 14 - itemCnLen));
            }
            else
            {
                // Cuts by character count, not by columns, so double-width characters can leave
                // this cell wider than 14 columns.
                itemCode = itemCode.Substring(0, Math.Min(14, itemCode.Length));
                builder.Append(itemCode);
            }

            // A number wider than 6 columns gets no padding, because repeat returns an empty
            // string for a negative count.
            builder.Append(qtyStr).Append(repeat(Empty, 6 - qtyLen));
            builder.Append(priceStr).Append(repeat(Empty, 6 - priceLen));
            builder.Append(totalStr).Append(repeat(Empty, 6 - totalLen));
            builder.Append(NewLine);
        }

        /// <summary>
        /// A literal '?' also encodes to byte 63, so it too counts as two columns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetLength(object str)
        {
            byte[] bytes = currEncoding.GetBytes((string)str);
            int len = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] != (byte)63)
                {
                    len++;
                }
                else
                {
                    len += 2;
                }
            }
            return len;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetLengthByPaperType(PaperType paperType)
        {
            int maxlen;
            paperCache.TryGetValue(paperType, out maxlen);
            return maxlen;
        }

        /// <summary>
        /// Splits value only when it is non-empty and caption plus value reach maxlen. The first
        /// piece is limited to maxlen minus the caption width, because it shares the caption's
        /// line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetAutomaticLineWrapping(
          object builder,
          PaperType paperType,
          object caption,
          object value)
        {
            StringBuilder sb = (StringBuilder)builder;
            int maxlen;
            paperCache.TryGetValue(paperType, out maxlen);
            int caption_len = GetLength(caption);
            int value_len = GetLength(value);
            sb.Append((string)caption);
            if (value_len > 0 && caption_len + value_len >= maxlen)
            {
                List<AutomaticResult> automaticResultList = GetAutomaticLine(value, maxlen, caption_len, 0);
                for (int step = 0; step < automaticResultList.Count; step++)
                {
                    AutomaticResult automaticResult = automaticResultList[step];
                    sb.Append(automaticResult.Item1).Append(repeat(Empty, automaticResult.Item2)).Append(NewLine);
                }
            }
            else
            {
                sb.Append((string)value).Append(NewLine);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<AutomaticResult> GetAutomaticLine(
          object value,
          int maxlen,
          int c_len,
          int line)
        {
            int len = maxlen;
            if (line <= 0)
            {
                len = maxlen - c_len;
            }
            line++;

            List<AutomaticResult> automaticResultList = new List<AutomaticResult>();
            string text = (string)value;
            int val_len = GetLength(value);
            if (val_len <= len)
            {
                automaticResultList.Add(new AutomaticResult(text, len - val_len));
                return automaticResultList;
            }

            int sum = 0;
            for (int i = 0; i < text.Length; i++)
            {
                int leng = GetLength(text[i].ToString());
                // Character i would overflow the line, so the break falls at i - 1. Any text
                // before that point forms this piece, and the text from i - 1 onward is split
                // again on a full-width line.
                if (leng + sum > len)
                {
                    int index = i - 1;
                    if (index < 0)
                    {
                        // Even the first character does not fit. On the shortened first line, an
                        // empty piece leaves that line to the caption and the text moves down to
                        // the next line. On a full-width line the text is emitted whole, which
                        // ends the recursion.
                        if (len < maxlen)
                        {
                            automaticResultList.Add(new AutomaticResult("", 0));
                            automaticResultList.AddRange(GetAutomaticLine(text, maxlen, c_len, line));
                        }
                        else
                        {
                            automaticResultList.Add(new AutomaticResult(text, 0));
                        }
                        break;
                    }
                    if (index > 0)
                    {
                        automaticResultList.Add(new AutomaticResult(text.Substring(0, index), len - sum));
                    }
                    string rest = text.Substring(index, text.Length - index);
                    if (string.IsNullOrEmpty(rest))
                    {
                        continue;
                    }
                    automaticResultList.AddRange(GetAutomaticLine(rest, maxlen, c_len, line));
                    break;
                }
                // The line is exactly full. For example, with len 22 and 30 ASCII characters, sum
                // reaches 22 at i = 21. The first 21 characters are emitted with padding 0, and
                // the last 9 recurse, fitting a 32-column line with padding 23.
                if (leng + sum == len)
                {
                    sum += leng;
                    automaticResultList.Add(new AutomaticResult(text.Substring(0, i), len - sum));
                    string rest = text.Substring(i, text.Length - i);
                    if (string.IsNullOrEmpty(rest))
                    {
                        continue;
                    }
                    automaticResultList.AddRange(GetAutomaticLine(rest, maxlen, c_len, line));
                    break;
                }
                sum += leng;
            }
            return automaticResultList;
        }

        /// <summary>
        /// Repeats only the first character of character; a zero or negative num gives an empty
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string repeat(string character, int num) => num <= 0 ? string.Empty : new string(character.ToCharArray()[0], num);
    }
}
