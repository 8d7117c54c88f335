using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

// The OK-pay gateway's message: named values sent and read as a flat <xml> document; missing from
// the first commit, written from OKPayApi and MicroPay. Values are kept sorted by name, which is
// also the order in which they are signed.
namespace Ixdenex.MiddleWare.Service.BLL.OkPaySDK
{
    public class OKPayData
    {
        private readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public void SetValue(string key, object value)
        {
            values[key] = value;
        }

        /// <summary>The value under key, or null when it is not set.</summary>
        public object GetValue(string key)
        {
            object o;
            values.TryGetValue(key, out o);
            return o;
        }

        public bool IsSet(string key)
        {
            object o;
            return values.TryGetValue(key, out o) && o != null;
        }

        public string ToXml()
        {
            if (values.Count == 0)
                throw new OKPayException("OKPayData数据为空!");
            var sb = new StringBuilder("<xml>");
            foreach (var kv in values.Where(kv => kv.Value != null))
                sb.Append("<").Append(kv.Key).Append(">").Append(System.Security.SecurityElement.Escape(kv.Value.ToString())).Append("</").Append(kv.Key).Append(">");
            return sb.Append("</xml>").ToString();
        }

        /// <summary>Reads the child elements of the reply's root into the values.</summary>
        public SortedDictionary<string, object> FromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                throw new OKPayException("将空的xml串转换为OKPayData不合法!");
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(xml.Substring(Math.Max(0, xml.IndexOf('<'))));
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                if (node is XmlElement)
                    values[node.Name] = node.InnerText;
            return values;
        }

        /// <summary>Length of the XML text in bytes (UTF-8), sent in front of it.</summary>
        public string GetXmlLength()
        {
            return Encoding.UTF8.GetByteCount(ToXml()).ToString();
        }

        /// <summary>Upper-case MD5 of "k1=v1&amp;k2=v2...&amp;key=clientKey" over the set values, sign excluded.</summary>
        public string MakeSign(string clientKey)
        {
            string str = string.Join("&", values.Where(kv => kv.Key != "sign" && kv.Value != null && kv.Value.ToString() != "")
                .Select(kv => kv.Key + "=" + kv.Value)) + "&key=" + clientKey;
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(str))).Replace("-", "").ToUpper();
            }
        }
    }
}
