using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Models
{
    /// <summary>
    /// The JSON text of a reply or a model, as the service writes it back to its callers.
    /// </summary>
    public static class ModelJsonExtensions
    {
        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
