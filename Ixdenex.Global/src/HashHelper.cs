using System.Security.Cryptography;
using System.Text;

namespace Ixdenex.Global
{
    /// <summary>
    /// Digests of a UTF-8 text as hex, as the middleware service's pay helpers (LeShua) call them.
    /// </summary>
    public static class HashHelper
    {
        /// <summary>Lower-case hex MD5 (32 characters).</summary>
        public static string CalculateMD5Hash_32(string text)
        {
            return MD5Helper.GetMD5HashFromByte(Encoding.UTF8.GetBytes(text ?? ""));
        }

        /// <summary>Hex SHA-1, upper case when upperCase.</summary>
        public static string Sha1Sign(string text, bool upperCase)
        {
            using (var sha = SHA1.Create())
            {
                string hex = MD5Helper.ToHex(sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")));
                return upperCase ? hex.ToUpperInvariant() : hex;
            }
        }
    }
}
