using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Ixdenex.MiddleWare.Service.BLL.lib
{
    /// <summary>
    /// Parameters of a WeChat Pay v2 request or reply (sorted by name, as the signature needs), with
    /// the members that the callers in business/ and Wechat/business/ call. The signature is the
    /// gateway's MD5 one: upper-case MD5 of "k=v&amp;..." of the non-empty values, sign left out,
    /// plus "&amp;key=KEY".
    /// </summary>
    public class WxPayData : SignedPayData
    {
        /// <summary>Key that signs and checks; the merchant key of WxPayConfig unless set.</summary>
        public string SignKey { get; set; }

        public SortedDictionary<string, object> GetValues()
        {
            return m_values;
        }

        public string ToXml()
        {
            var sb = new StringBuilder("<xml>");
            foreach (var pair in m_values)
            {
                if (pair.Value == null)
                {
                    throw new WxPayException("WxPayData内部含有值为null的字段!");
                }
                if (pair.Value is int || pair.Value is long)
                {
                    sb.Append("<" + pair.Key + ">" + pair.Value + "</" + pair.Key + ">");
                }
                else
                {
                    sb.Append("<" + pair.Key + "><![CDATA[" + pair.Value + "]]></" + pair.Key + ">");
                }
            }
            return sb.Append("</xml>").ToString();
        }

        /// <summary>Reads a reply; a reply that carries a sign has it checked.</summary>
        public SortedDictionary<string, object> FromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                throw new WxPayException("将空的xml串转换为WxPayData不合法!");
            }
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(xml);
            foreach (XmlNode node in doc.FirstChild.ChildNodes)
            {
                var element = node as XmlElement;
                if (element != null)
                {
                    m_values[element.Name] = element.InnerText;
                }
            }
            if (IsSet("return_code") && GetValue("return_code").ToString() != "SUCCESS")
            {
                return m_values;
            }
            if (IsSet("sign"))
            {
                CheckSign();
            }
            return m_values;
        }

        public string ToPrintStr()
        {
            var sb = new StringBuilder();
            foreach (var pair in m_values)
            {
                sb.Append(pair.Key + "=" + pair.Value + "<br>");
            }
            return sb.ToString();
        }

        public string MakeSign()
        {
            return MakeSign(SignKey ?? WxPayConfig.KEY);
        }

        /// <summary>Throws WxPayException when the sign is missing or wrong.</summary>
        public bool CheckSign()
        {
            if (!IsSet("sign") || GetValue("sign").ToString() == "")
            {
                throw new WxPayException("WxPayData签名存在但不合法!");
            }
            if (GetValue("sign").ToString() != MakeSign())
            {
                throw new WxPayException("WxPayData签名验证错误!");
            }
            return true;
        }
    }
}
