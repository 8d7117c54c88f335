// Stand-in for the WeChat Work message-crypto library's Tencent.WXBizMsgCrypt (not served by the
// package registries here): DecryptMsg and EncryptJsonMsg on the
// published scheme - the signature is the SHA-1 (hex) of token, timestamp, nonce and the cipher
// text sorted and joined; the cipher text is AES-256-CBC (key = Base64(EncodingAESKey + "="),
// IV = the key's first 16 bytes, PKCS#7 padding to 32 bytes) of 16 random bytes, the message
// length (4 bytes, big-endian), the UTF-8 message and the receiver id.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Tencent
{
    public class WXBizMsgCrypt
    {
        public const int OK = 0;
        public const int ValidateSignature_Error = -40001;
        public const int ComputeSignature_Error = -40003;
        public const int IllegalAesKey = -40004;
        public const int ValidateCorpid_Error = -40005;
        public const int EncryptAES_Error = -40006;
        public const int DecryptAES_Error = -40007;

        private readonly string token;
        private readonly string encodingAESKey;
        private readonly string receiveId;

        public WXBizMsgCrypt(string sToken, string sEncodingAESKey, string sReceiveId)
        {
            token = sToken;
            encodingAESKey = sEncodingAESKey;
            receiveId = sReceiveId;
        }

        /// <summary>
        /// Checks the signature of the cipher text (given bare, or as the Encrypt field of an XML
        /// or JSON body) and decrypts it into sMsg. Returns 0 or one of the error codes.
        /// </summary>
        public int DecryptMsg(string sMsgSignature, string sTimeStamp, string sNonce, string sPostData, ref string sMsg)
        {
            if (encodingAESKey == null || encodingAESKey.Length != 43)
                return IllegalAesKey;
            string encrypt = CipherText(sPostData ?? "");
            if (Signature(sTimeStamp, sNonce, encrypt) != sMsgSignature)
                return ValidateSignature_Error;
            byte[] plain;
            try
            {
                using (Aes aes = CreateAes())
                using (ICryptoTransform dec = aes.CreateDecryptor())
                {
                    byte[] cipher = Convert.FromBase64String(encrypt);
                    plain = dec.TransformFinalBlock(cipher, 0, cipher.Length);
                }
                int pad = plain[plain.Length - 1];
                if (pad < 1 || pad > 32)
                    pad = 0;
                int len = (plain[16] << 24) | (plain[17] << 16) | (plain[18] << 8) | plain[19];
                int idStart = 20 + len;
                string id = Encoding.UTF8.GetString(plain, idStart, plain.Length - pad - idStart);
                if (id != receiveId)
                    return ValidateCorpid_Error;
                sMsg = Encoding.UTF8.GetString(plain, 20, len);
                return OK;
            }
            catch (Exception)
            {
                return DecryptAES_Error;
            }
        }

        /// <summary>
        /// Encrypts the reply and fills result with encrypt, msgsignature, timestamp and nonce.
        /// </summary>
        public int EncryptJsonMsg(string sReplyMsg, string sTimeStamp, string sNonce, ref Dictionary<string, string> result)
        {
            if (encodingAESKey == null || encodingAESKey.Length != 43)
                return IllegalAesKey;
            string encrypt;
            try
            {
                byte[] msg = Encoding.UTF8.GetBytes(sReplyMsg ?? "");
                byte[] id = Encoding.UTF8.GetBytes(receiveId ?? "");
                byte[] random = new byte[16];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                    rng.GetBytes(random);
                byte[] length = { (byte)(msg.Length >> 24), (byte)(msg.Length >> 16), (byte)(msg.Length >> 8), (byte)msg.Length };
                byte[] body = random.Concat(length).Concat(msg).Concat(id).ToArray();
                int pad = 32 - body.Length % 32;
                body = body.Concat(Enumerable.Repeat((byte)pad, pad)).ToArray();
                using (Aes aes = CreateAes())
                using (ICryptoTransform enc = aes.CreateEncryptor())
                    encrypt = Convert.ToBase64String(enc.TransformFinalBlock(body, 0, body.Length));
            }
            catch (Exception)
            {
                return EncryptAES_Error;
            }
            result = new Dictionary<string, string>
            {
                { "encrypt", encrypt },
                { "msgsignature", Signature(sTimeStamp, sNonce, encrypt) },
                { "timestamp", sTimeStamp },
                { "nonce", sNonce }
            };
            return OK;
        }

        private Aes CreateAes()
        {
            byte[] key = Convert.FromBase64String(encodingAESKey + "=");
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.None;
            aes.Key = key;
            aes.IV = key.Take(16).ToArray();
            return aes;
        }

        private string Signature(string timeStamp, string nonce, string encrypt)
        {
            string[] parts = { token ?? "", timeStamp ?? "", nonce ?? "", encrypt ?? "" };
            Array.Sort(parts, StringComparer.Ordinal);
            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(string.Concat(parts)));
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }
        }

        private static string CipherText(string postData)
        {
            Match m = Regex.Match(postData, @"<Encrypt>\s*(?:<!\[CDATA\[)?(.*?)(?:\]\]>)?\s*</Encrypt>|""encrypt""\s*:\s*""([^""]*)""", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success)
                return postData;
            return m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
        }
    }
}
