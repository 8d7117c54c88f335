using System;
using System.Security.Cryptography;
using System.Text;

namespace ObmeNia.Service.Utility
{
    /// <summary>
    /// DES text encryption of the service (licence and device records): CBC, key and IV the
    /// first 8 bytes of the key text, Base64 text out.
    /// </summary>
    public static class MD5Helper
    {
        public static string EncryptDES(string text, string key)
        {
            using (var des = Create(key))
            using (var enc = des.CreateEncryptor())
            {
                byte[] input = Encoding.UTF8.GetBytes(text ?? "");
                return Convert.ToBase64String(enc.TransformFinalBlock(input, 0, input.Length));
            }
        }

        public static string DecryptDES(string text, string key)
        {
            using (var des = Create(key))
            using (var dec = des.CreateDecryptor())
            {
                byte[] input = Convert.FromBase64String(text ?? "");
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(input, 0, input.Length));
            }
        }

        private static DES Create(string key)
        {
            byte[] k = new byte[8];
            byte[] kb = Encoding.UTF8.GetBytes(key ?? "");
            Array.Copy(kb, k, Math.Min(8, kb.Length));
            var des = DES.Create();
            des.Key = k;
            des.IV = k;
            return des;
        }
    }
}
