using System.Security.Cryptography;
using System.Text;

namespace Ixdenex.Global
{
    /// <summary>
    /// Digests of a UTF-8 text as hex, as the middleware's pay helpers (010 LeShua) call them;
    /// missing from the first commit, written from those calls.
    /// </summary>
    public static class HashHelper
    {
        /// <summary>Lower-case hex MD5 (32 characters).</summary>
        public static string CalculateMD5Hash_32(string text)
        {
            using (var md5 = MD5.Create())
            {
                return Hex(md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")), false);
            }
        }

        /// <summary>Hex SHA-1, upper case when upperCase.</summary>
        public static string Sha1Sign(string text, bool upperCase)
        {
            using (var sha = SHA1.Create())
            {
                return Hex(sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")), upperCase);
            }
        }

        private static string Hex(byte[] bytes, bool upperCase)
        {
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString(upperCase ? "X2" : "x2"));
            }
            return sb.ToString();
        }
    }
}
