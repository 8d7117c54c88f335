/*
 * Wraps Newtonsoft.Json to turn objects into JSON text and back, and into UTF-8 bytes and back, so
 * ObjectToByte output round-trips through ByteToObject.
 */
using System.Text;
using Newtonsoft.Json;

namespace ObmeNia.Service.Tool
{
    /// <summary>
    /// JSON helpers of the service: text and UTF-8 bytes.
    /// </summary>
    public static class JsonTools
    {
        public static string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T DeserializeJsonToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static byte[] ObjectToByte(object obj)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(obj));
        }

        public static T ByteToObject<T>(byte[] bytes)
        {
            // Decodes as UTF-8 to match ObjectToByte, so bytes written in another encoding may not
            // parse.
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes));
        }
    }
}
