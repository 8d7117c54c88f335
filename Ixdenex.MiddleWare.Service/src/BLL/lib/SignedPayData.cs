using System;
using System.Collections.Generic;
using System.Text;

namespace Ixdenex.MiddleWare.Service.BLL.lib
{
    /// <summary>
    /// Named values of a pay gateway's message, kept sorted by name (the order they are signed in),
    /// and the gateways' MD5 signature over them; WxPayData and OKPayData (OkPaySDK) add each
    /// gateway's own XML form.
    /// </summary>
    public class SignedPayData
    {
        protected readonly SortedDictionary<string, object> m_values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public void SetValue(string key, object value)
        {
            m_values[key] = value;
        }

        /// <summary>The value, or null when the key is not set.</summary>
        public object GetValue(string key)
        {
            object o;
            m_values.TryGetValue(key, out o);
            return o;
        }

        public bool IsSet(string key)
        {
            object o;
            return m_values.TryGetValue(key, out o) && o != null;
        }

        /// <summary>"k=v&amp;..." of the non-empty values, sign left out.</summary>
        public string ToUrl()
        {
            var sb = new StringBuilder();
            foreach (var pair in m_values)
            {
                if (pair.Key != "sign" && pair.Value != null && pair.Value.ToString() != "")
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('&');
                    }
                    sb.Append(pair.Key).Append('=').Append(pair.Value);
                }
            }
            return sb.ToString();
        }

        /// <summary>Upper-case MD5 of ToUrl() + "&amp;key=" + key.</summary>
        public string MakeSign(string key)
        {
            return (ToUrl() + "&key=" + key).MD5().ToUpper();
        }
    }
}
