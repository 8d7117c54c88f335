using Newtonsoft.Json.Linq;

namespace Tiger.NewHandler.json
{
    /// <summary>
    /// A JSON array text. Building one checks the text: one that is not a JSON array throws
    /// (Newtonsoft's reader exception), which is how the report edit request rejects its input.
    /// </summary>
    public class JSONArray
    {
        public JSONArray(string text)
        {
            JArray.Parse(text);
        }
    }
}
