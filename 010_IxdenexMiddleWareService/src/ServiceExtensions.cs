using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// The maker's small extension methods as the service's requests call them (request bodies,
    /// replies, texts, dates); missing from the first commit, written from those callers.
    /// </summary>
    public static class ServiceExtensions
    {
        public static Stream AsStream(this byte[] bytes)
        {
            return new MemoryStream(bytes ?? new byte[0]);
        }

        /// <summary>A form-encoded body ("a=1&amp;b=2") as its fields.</summary>
        public static NameValueCollection DeserializeAsNameValueCollection(this Stream stream)
        {
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                return HttpUtility.ParseQueryString(reader.ReadToEnd());
        }

        /// <summary>A JSON body as a JSON object (an empty one for an empty body).</summary>
        public static object stariReadStreamAsJson(this Stream stream)
        {
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                string text = reader.ReadToEnd();
                return string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
            }
        }

        /// <summary>A field of a JSON object or dictionary as text; null when it is missing.</summary>
        public static object get(this object source, string key)
        {
            var jo = source as JObject;
            if (jo != null)
            {
                JToken token = jo[key];
                return token == null || token.Type == JTokenType.Null ? null : (token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None));
            }
            var dict = source as IDictionary;
            if (dict != null)
                return dict.Contains(key) ? dict[key] : null;
            return null;
        }

        public static string SerializeAsJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>An XML text as the object it describes.</summary>
        public static T ConvertToObject<T>(this string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        public static bool IsNullOrEmpty(this string text)
        {
            return string.IsNullOrEmpty(text);
        }

        public static bool IsEmpty(this string text)
        {
            return string.IsNullOrEmpty(text);
        }

        public static bool IsStringSame(this string text, string other)
        {
            return string.Equals(text, other, StringComparison.Ordinal);
        }

        /// <summary>The messages of an exception and its inner exceptions, outermost first.</summary>
        public static string GetGSArrayMsg(this Exception ex)
        {
            var sb = new StringBuilder();
            for (; ex != null; ex = ex.InnerException)
            {
                if (sb.Length > 0)
                    sb.Append(" | ");
                sb.Append(ex.Message);
            }
            return sb.ToString();
        }

        /// <summary>
        /// An end date as a report range needs it: a date given without a time of day covers that
        /// whole day (up to 23:59:59); one with a time stays as it is.
        /// </summary>
        public static DateTime CheckChinaDate(this DateTime date)
        {
            return date.TimeOfDay == TimeSpan.Zero ? date.Date.AddDays(1).AddSeconds(-1) : date;
        }
    }
}
