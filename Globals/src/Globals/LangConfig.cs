namespace Globals
{
    /// <summary>
    /// Language items of the services' answers. The item key is what the client looks its text
    /// up by, so an item is handed on as its key.
    /// </summary>
    public static class LangConfig
    {
        public static string GetLangItem(string key, string group)
        {
            return key;
        }
    }
}
