using System;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;

namespace Ixdenex.Global
{
    /// <summary>
    /// Hash, sign and cipher helpers as the middleware service's pay helpers, registration checks
    /// and coupon helpers call them:
    /// hex texts are lower case (callers upper-case them where a gateway wants it), cipher texts are
    /// Base64 unless a flag says hex.
    /// </summary>
    public static class MD5Helper
    {
        public static string GetMD5HashFromByte(byte[] data)
        {
            using (var md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(data));
            }
        }

        public static string GetSHA256HashFromByte(byte[] data)
        {
            using (var sha = SHA256.Create())
            {
                return ToHex(sha.ComputeHash(data));
            }
        }

        public static byte[] SignSha256WithRsa(AsymmetricKeyParameter privateKey, byte[] data)
        {
            ISigner signer = SignerUtilities.GetSigner("SHA256withRSA");
            signer.Init(true, privateKey);
            signer.BlockUpdate(data, 0, data.Length);
            return signer.GenerateSignature();
        }

        /// <summary>DES (CBC, key and IV the first 8 bytes of the key text) of a Base64 text.</summary>
        public static string DecryptDES(string text, string key)
        {
            using (var des = DES.Create())
            {
                byte[] k = KeyBytes(key, 8);
                des.Key = k;
                des.IV = k;
                using (var dec = des.CreateDecryptor())
                {
                    byte[] input = Convert.FromBase64String(text ?? "");
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(input, 0, input.Length));
                }
            }
        }

        /// <summary>AES (ECB, PKCS7, key the UTF-8 key text padded to 16 bytes); text is Base64
        /// bytes when textIsBase64, else UTF-8; the result is Base64.</summary>
        public static string AesEncrypt(string text, string key, bool textIsBase64)
        {
            byte[] input = textIsBase64 ? Convert.FromBase64String(text ?? "") : Encoding.UTF8.GetBytes(text ?? "");
            using (var aes = CreateAes(key))
            using (var enc = aes.CreateEncryptor())
            {
                return Convert.ToBase64String(enc.TransformFinalBlock(input, 0, input.Length));
            }
        }

        /// <summary>Reverse of AesEncrypt: text is Base64 when textIsBase64, else hex; UTF-8 out.</summary>
        public static string AesDecrypt(string text, string key, bool textIsBase64)
        {
            byte[] input = textIsBase64 ? Convert.FromBase64String(text ?? "") : FromHex(text ?? "");
            using (var aes = CreateAes(key))
            using (var dec = aes.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(input, 0, input.Length));
            }
        }

        /// <summary>RSA (PKCS#1) decryption of a Base64 text with a Base64 private key.</summary>
        public static string DecryptRSA(string text, string privateKeyBase64)
        {
            return TigerOpenRsaSha256Helper.Decrypt(privateKeyBase64, text);
        }

        private static Aes CreateAes(string key)
        {
            var aes = Aes.Create();
            byte[] kb = Encoding.UTF8.GetBytes(key ?? "");
            aes.Key = KeyBytes(key, kb.Length > 24 ? 32 : kb.Length > 16 ? 24 : 16);
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }

        private static byte[] KeyBytes(string key, int length)
        {
            byte[] k = new byte[length];
            byte[] kb = Encoding.UTF8.GetBytes(key ?? "");
            Array.Copy(kb, k, Math.Min(length, kb.Length));
            return k;
        }

        internal static string ToHex(byte[] bytes)
        {
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        private static byte[] FromHex(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }
    }
}
