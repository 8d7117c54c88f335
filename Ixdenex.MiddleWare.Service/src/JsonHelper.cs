using Newtonsoft.Json;

// The maker's JSON helper as the REST requests call it (Ixdenex.JsonHelper.JsonHelper): an object
// to its JSON text.
namespace Ixdenex.JsonHelper
{
    public static class JsonHelper
    {
        public static string ConvertToJsonString(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static string JsonSerializer(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
