using System.Security.Cryptography;
using System.Text;

namespace Tiger.Utility
{
    /// <summary>
    /// The stored form of a password setting: the SHA-256 of its UTF-8 text, as hex. Nothing
    /// reads the password back, so the stored form is one-way.
    /// </summary>
    public static class EncryptExtensions
    {
        public static string Encrypt(this string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
