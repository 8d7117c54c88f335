/*
 * Thin wrappers over Newtonsoft.Json's JsonConvert that turn an object into JSON text and JSON
 * text back into a typed object.
 */
using Newtonsoft.Json;

namespace MiteDor.Console.Utility
{
    public static class JsonTools
    {
        public static string JavaObjectToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T JavaJsonToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
