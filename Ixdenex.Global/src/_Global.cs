using System.Text.RegularExpressions;

namespace Ixdenex.Global
{
    /// <summary>
    /// Text helpers as the middleware service's pay helpers (LeShua) call them through
    /// Ixdenex.Global._Global.
    /// </summary>
    public static class _Global
    {
        /// <summary>The text with its JSON/C escapes (\uXXXX, \", \\, \n ...) turned back into characters.</summary>
        public static string JSONDecoder(string text)
        {
            return string.IsNullOrEmpty(text) ? text : Regex.Unescape(text);
        }
    }
}
