/*
 * Contract for types that render themselves as a JSON string.
 */
namespace TelroVo.Service.json
{
    public interface JSONString
    {
        string ToJSONString();
    }
}
