/*
 * Adapts Newtonsoft.Json to the client's IJsonSerializer. Serialization uses shared settings that
 * leave out members whose value is null, while deserialization uses Json.NET defaults.
 */
using Newtonsoft.Json;
using Ixdenex.TOBPService.Client.Abstracts;

namespace Ixdenex.MiddleWare.Business.TOBP
{
    public class TOBPJsonSerializer : IJsonSerializer
    {
        private static JsonSerializerSettings defaultSerializSettgins;

        public T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj, defaultSerializSettgins);
        }

        /// <summary>
        /// Runs once, before the first use of the type, so the settings are always set before
        /// SerializeObject reads them.
        /// </summary>
        static TOBPJsonSerializer()
        {
            JsonSerializerSettings setting = new JsonSerializerSettings();
            setting.NullValueHandling = NullValueHandling.Ignore;

            defaultSerializSettgins = setting;
        }
    }
}
