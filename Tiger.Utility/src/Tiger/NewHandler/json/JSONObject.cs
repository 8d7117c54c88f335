using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Tiger.NewHandler.json
{
    /// <summary>
    /// A JSON text read as named values. The text is either an object, whose properties are the
    /// names, or an array of {"key": ..., "value": ...} pairs (the form the ovopark callback sends,
    /// see ItemInOutHelper.SendovoparkData). Values are answered as their texts. A text that is not
    /// JSON throws (Newtonsoft's reader exception).
    /// </summary>
    public class JSONObject
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly List<string> keys = new List<string>();

        public JSONObject(string text)
        {
            JToken token = JToken.Parse(text);
            if (token is JArray)
            {
                foreach (JToken pair in (JArray)token)
                {
                    JObject obj = pair as JObject;
                    if (obj != null && obj["key"] != null)
                        Put((string)obj["key"], obj["value"]);
                }
            }
            else if (token is JObject)
            {
                foreach (JProperty property in ((JObject)token).Properties())
                    Put(property.Name, property.Value);
            }
        }

        private void Put(string key, JToken value)
        {
            if (!values.ContainsKey(key))
                keys.Add(key);
            values[key] = value == null || value.Type == JTokenType.Null ? null
                : value is JValue ? (object)value.ToString() : value.ToString(Newtonsoft.Json.Formatting.None);
        }

        public List<string> GetKeys()
        {
            return new List<string>(keys);
        }

        /// <summary>The value of a name (null when absent).</summary>
        public object GetValue(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value : null;
        }
    }
}
