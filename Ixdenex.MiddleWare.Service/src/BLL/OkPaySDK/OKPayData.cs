using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

// The OK-pay gateway's message as OKPayApi and MicroPay use it: named values sent and read as a
// flat <xml> document. Values are kept sorted by name, which is also the order in which they are
// signed (lib.SignedPayData).
namespace Ixdenex.MiddleWare.Service.BLL.OkPaySDK
{
    public class OKPayData : lib.SignedPayData
    {
        public string ToXml()
        {
            if (m_values.Count == 0)
                throw new OKPayException("OKPayData数据为空!");
            var sb = new StringBuilder("<xml>");
            foreach (var kv in m_values.Where(kv => kv.Value != null))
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
                    m_values[node.Name] = node.InnerText;
            return m_values;
        }

        /// <summary>Length of the XML text in bytes (UTF-8), sent in front of it.</summary>
        public string GetXmlLength()
        {
            return Encoding.UTF8.GetByteCount(ToXml()).ToString();
        }
    }
}
