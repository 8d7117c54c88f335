namespace ObmeNia.Service.Utility
{
    public partial class Utility
    {
        /// <summary>The message of an error key (the key is what the client shows).</summary>
        public static string GetMessage(string key)
        {
            return key;
        }

        /// <summary>A logged error as one message: "title(code): text".</summary>
        public static string GetMessage(int code, string title, string message)
        {
            return string.Format("{0}({1}): {2}", title, code, message);
        }
    }
}
