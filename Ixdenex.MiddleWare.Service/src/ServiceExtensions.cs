using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// The maker's small extension methods as the service's requests call them (request bodies,
    /// replies, texts, dates).
    /// </summary>
    public static class ServiceExtensions
    {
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

        /// <summary>An XML text as the object it describes.</summary>
        public static T ConvertToObject<T>(this string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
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
