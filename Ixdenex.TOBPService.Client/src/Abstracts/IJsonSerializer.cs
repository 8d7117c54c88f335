/*
 * Contract for turning JSON strings into typed objects and objects into JSON.
 */
namespace Ixdenex.TOBPService.Client.Abstracts
{
    public interface IJsonSerializer
    {
        T DeserializeObject<T>(string json);
        string SerializeObject(object obj);
    }
}
