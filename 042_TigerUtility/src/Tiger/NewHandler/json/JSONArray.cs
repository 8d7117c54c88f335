using Newtonsoft.Json.Linq;

namespace Tiger.NewHandler.json
{
    /// <summary>
    /// A JSON array text. Building one checks the text: one that is not a JSON array throws
    /// (Newtonsoft's reader exception), which is how the report edit request rejects its input.
    /// </summary>
    public class JSONArray
    {
        private readonly JArray items;

        public JSONArray(string text)
        {
            items = JArray.Parse(text);
        }
    }
}
