namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// Text checks that the window's forms call on a string, as in tb.Text.IsNullOrEmpty().
    /// </summary>
    internal static class StringExtensions
    {
        internal static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
