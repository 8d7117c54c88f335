using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Serialization;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// Extension methods that the BLL files call (null and DBNull count as empty everywhere).
    /// </summary>
    public static class BllExtensions
    {
        /// <summary>
        /// Text of a numbered message. This source ships no language table, so the given default text
        /// is used, formatted with args when there are any.
        /// </summary>
        public static string ToTranslate(this int id, string text, params object[] args)
        {
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }

        public static bool IsNullOrEmpty(this object value)
        {
            return value == null || value == DBNull.Value || value.ToString().Length == 0;
        }

        public static string IfNullOrEmpty(this string value, string defaultValue)
        {
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>The whole number in the text; defaultValue when it holds none.</summary>
        public static int ToInt(this string value, int defaultValue)
        {
            decimal d;
            return decimal.TryParse(value, out d) ? (int)d : defaultValue;
        }

        /// <summary>True when value is one of the comma-separated values of list.</summary>
        public static bool IsInC(this string value, string list)
        {
            return Array.IndexOf((list ?? "").Split(','), value) >= 0;
        }

        public static string ToJoinString(this string[] values)
        {
            return string.Join(" ", values);
        }

        /// <summary>Width of a text as a GBK screen counts it: non-ASCII characters count two.</summary>
        public static int BL_NetLength(this object value)
        {
            int length = 0;
            foreach (char c in StringHelper.ConvertToStr(value))
            {
                length += c > 127 ? 2 : 1;
            }
            return length;
        }

        /// <summary>Part of a text measured as BL_NetLength measures it; never splits a character.</summary>
        public static object BL_Substring(this object value, int start, int length)
        {
            var sb = new StringBuilder();
            int position = 0;
            foreach (char c in StringHelper.ConvertToStr(value))
            {
                int width = c > 127 ? 2 : 1;
                if (position >= start && position + width <= start + length)
                {
                    sb.Append(c);
                }
                position += width;
            }
            return sb.ToString();
        }

        /// <summary>Path of a folder or file relative to the program's folder.</summary>
        public static string GetPath(this string relativePath)
        {
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativePath));
        }

        /// <summary>Lower-case hex MD5 of the UTF-8 text.</summary>
        public static string MD5(this string value)
        {
            return HashHelper.CalculateMD5Hash_32(value);
        }

        /// <summary>Reads the element named rootName of the XML text as a T.</summary>
        public static T FromXml<T>(this string xml, string rootName)
        {
            var serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(rootName));
            using (var reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        /// <summary>The child elements of an "&lt;xml&gt;" reply by name, sorted, as JsonTools.FromXml reads them.</summary>
        public static SortedDictionary<string, object> FromXml(this string xml)
        {
            return JsonTools.FromXml(xml);
        }

        public static string GetMessage(this Exception ex)
        {
            return ex.InnerException == null ? ex.Message : ex.Message + " " + ex.InnerException.Message;
        }

        public static StringBuilder RecordLog(this StringBuilder sb, string line)
        {
            return sb.AppendLine(DateTime.Now.ToString("HH:mm:ss.fff ") + line);
        }

        public static byte[] BinarySerialize(this object value)
        {
            using (var ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, value);
                return ms.ToArray();
            }
        }

        /// <summary>JSON of the value, gzip-compressed (or expanded), as Base64 text.</summary>
        public static string CompressToString(this object value, CompressionMode mode)
        {
            return Convert.ToBase64String(JsonTools.Compression(Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(value)), mode));
        }

        public static object GetFieldValue(this IDataReader reader, string name)
        {
            object value = reader[name];
            return value == DBNull.Value ? null : value;
        }

        public static int GetReaderIntValue(this IDataReader reader, int index)
        {
            return reader.IsDBNull(index) ? 0 : Convert.ToInt32(reader.GetValue(index));
        }

        public static int GetReaderIntValue(this IDataReader reader, string name)
        {
            return GetReaderIntValue(reader, reader.GetOrdinal(name));
        }

        public static decimal GetReaderDecimalValue(this IDataReader reader, int index)
        {
            return reader.IsDBNull(index) ? 0m : Convert.ToDecimal(reader.GetValue(index));
        }

        public static decimal GetReaderDecimalValue(this IDataReader reader, string name)
        {
            return GetReaderDecimalValue(reader, reader.GetOrdinal(name));
        }

        public static DateTime GetReaderDateTimeValue(this IDataReader reader, int index)
        {
            return reader.IsDBNull(index) ? DateTime.MinValue : Convert.ToDateTime(reader.GetValue(index));
        }

        public static DateTime GetReaderDateTimeValue(this IDataReader reader, string name)
        {
            return GetReaderDateTimeValue(reader, reader.GetOrdinal(name));
        }

        /// <summary>
        /// A T filled from the current row as the models fill themselves (W82RowReader): each column
        /// sets the public property of the same name (case-insensitive); DBNull leaves the default.
        /// </summary>
        public static object CreateDataProcessor<T>(this IDataReader reader) where T : new()
        {
            return Ixdenex.MiddleWare.Models.W82RowReader.Fill(new T(), reader);
        }

        /// <summary>A copy of the value (a model struct) filled from the current record, as CreateDataProcessor fills.</summary>
        public static T PopulateToManyFields<T>(this T item, IDataRecord record) where T : struct
        {
            return Ixdenex.MiddleWare.Models.W82RowReader.Fill(item, record);
        }

        /// <summary>
        /// The WHERE clause that opens a query of the sale-flow log; the caller appends its own
        /// conditions, each starting with "and", so the clause is the always-true term alone.
        /// </summary>
        public static string GetWhereStr(this Ixdenex.MiddleWare.Models.W82SaleFlow flow)
        {
            return " where 1=1";
        }
    }
}
