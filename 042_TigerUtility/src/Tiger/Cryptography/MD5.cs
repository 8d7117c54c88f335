using System.Text;

namespace Tiger.Cryptography
{
    /// <summary>MD5 of a UTF-8 text as lower-case hex, as the middleware's pay helpers sign with it.</summary>
    public static class MD5
    {
        public static string Encrypt(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                var sb = new StringBuilder(32);
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")))
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
