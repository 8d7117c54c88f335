using System.Text;

namespace ObmeNia.Service.Utility
{
    /// <summary>
    /// Pinyin initials of a name (the pym columns): each Chinese character gives the initial of
    /// its GB2312 reading, other characters stay as they are, letters upper case.
    /// </summary>
    public static class PymUtility
    {
        // First GB2312 code (high*256+low) of each initial's section, A..Z (I, U, V have none: they start where the next letter does).
        private static readonly int[] Starts = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481, 55290 };
        private const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        public static string GetPYString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            var gb = Encoding.GetEncoding(936);
            var sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c < 0x80)
                {
                    sb.Append(char.ToUpperInvariant(c));
                    continue;
                }
                byte[] b = gb.GetBytes(c.ToString());
                int code = b.Length == 2 ? b[0] * 256 + b[1] : 0;
                char initial = c;
                if (code >= Starts[0] && code < Starts[Starts.Length - 1])
                {
                    for (int i = Letters.Length - 1; i >= 0; i--)
                    {
                        if (code >= Starts[i])
                        {
                            initial = Letters[i];
                            break;
                        }
                    }
                }
                sb.Append(initial);
            }
            return sb.ToString();
        }
    }
}
