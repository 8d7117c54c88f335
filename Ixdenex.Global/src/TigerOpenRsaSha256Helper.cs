/*
 * Wraps BouncyCastle RSA in string-level helpers: block-wise RSA encryption and decryption, plus
 * SHA256withRSA signing and verification. Every method first turns a Base64 key into a key
 * parameter with GetPublicKeyFromBase64 or GetPrivateKeyFromBase64, throws if that yields null,
 * and defaults the text encoding to UTF-8. Encrypt output is meant for Decrypt with the matching
 * private key, and Sign output for Verify with the matching public key. The class keeps no state,
 * so calls are independent of each other.
 */
using System;
using System.IO;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace Ixdenex.Global
{
    public static partial class TigerOpenRsaSha256Helper
    {
        #region 加密和解密（Encrypt/Decrypt）

        /// <summary>
        /// 使用指定的 RSA 公钥（Base64 编码）分块加密明文。
        /// </summary>
        /// <param name="publicKeyBase64">公钥（Base64 编码）。</param>
        /// <param name="plainText">待加密的明文字符串。</param>
        /// <param name="encoding">字符编码（可选，默认 UTF-8）。</param>
        /// <returns>Base64 编码的密文。</returns>
        public static string Encrypt(string publicKeyBase64, string plainText, Encoding encoding = null)
        {
            var publicKeyParam = GetPublicKeyFromBase64(publicKeyBase64);
            if (publicKeyParam == null) throw new Exception("公钥无效");
            if (encoding == null) encoding = Encoding.UTF8;

            var plainTextData = encoding.GetBytes(plainText);
            // RsaEngine applies the raw RSA operation with no padding, so the block sizes below
            // come straight from the key modulus.
            var rsa = new RsaEngine();
            rsa.Init(true, publicKeyParam);
            // When encrypting, the input block is one byte shorter than the modulus and each
            // output block is the full modulus length. With a 2048-bit key, a 600-byte plaintext
            // is cut into 255, 255 and 90 bytes, giving three 256-byte blocks, or 768 bytes.
            int blockSize = rsa.GetInputBlockSize();
            using (var ms = new MemoryStream())
            {
                int offSet = 0;
                // An empty plaintext skips the loop and returns an empty string.
                while (offSet < plainTextData.Length)
                {
                    int count = Math.Min(blockSize, plainTextData.Length - offSet);
                    var block = rsa.ProcessBlock(plainTextData, offSet, count);
                    ms.Write(block, 0, block.Length);
                    // Advancing by blockSize rather than count is harmless, because only the last
                    // chunk can be shorter and the loop ends after it.
                    offSet += blockSize;
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// 使用指定的 RSA 私钥（Base64 编码）解密使用公钥加密的密文（按块解密）。
        /// </summary>
        /// <param name="privateKeyBase64">私钥（Base64 编码）。</param>
        /// <param name="cipherTextBase64">Base64 编码的密文。</param>
        /// <param name="encoding">用于将解密后字节还原为字符串的编码，默认 UTF-8。</param>
        /// <returns>解密后的明文字符串。</returns>
        public static string Decrypt(string privateKeyBase64, string cipherTextBase64, Encoding encoding = null)
        {
            var privateKeyParam = GetPrivateKeyFromBase64(privateKeyBase64);
            if (privateKeyParam == null) throw new Exception("私钥无效");
            if (encoding == null) encoding = Encoding.UTF8;
            var cipherData = Convert.FromBase64String(cipherTextBase64);

            var rsa = new RsaEngine();
            rsa.Init(false, privateKeyParam);
            // When decrypting, the input block is the full modulus length, so each chunk lines up
            // with one block written by Encrypt.
            int wholeCount = rsa.GetInputBlockSize();

            byte[] result = new byte[0];
            int pos = 0;
            while (pos < cipherData.Length)
            {
                int remaining = cipherData.Length - pos;
                int count = Math.Min(wholeCount, remaining);
                // Each decrypted block comes back without the extra leading bytes the engine added
                // when encrypting, so the blocks join into the original byte sequence.
                var block = rsa.ProcessBlock(cipherData, pos, count);
                // The result array is rebuilt on every pass, copying the bytes gathered so far and
                // then appending the new block.
                var newResult = new byte[result.Length + block.Length];
                Buffer.BlockCopy(result, 0, newResult, 0, result.Length);
                Buffer.BlockCopy(block, 0, newResult, result.Length, block.Length);
                result = newResult;
                pos += wholeCount;
            }

            // Trailing NUL characters are removed from the decoded text before it is returned.
            return encoding.GetString(result).TrimEnd('\0');
        }

        #endregion
        #region RSA 签名与验签（SHA256WithRSA）
        /// <summary>
        /// 使用 RSA 私钥（Base64）对原始数据进行签名（SHA256WithRSA）。
        /// 说明：服务器端私钥加签，客户端公钥验签。
        /// </summary>
        /// <param name="privateKeyBase64">RSA 私钥（Base64 编码）。</param>
        /// <param name="data">待签名的原始数据字符串</param>
        /// <param name="encoding">字符编码（可选，默认 UTF-8）。</param>
        /// <returns>签名结果（Base64）。</returns>
        public static string Sign(string privateKeyBase64, string data, Encoding encoding = null)
        {
            var privateKeyParam = GetPrivateKeyFromBase64(privateKeyBase64);
            if (privateKeyParam == null) throw new Exception("私钥无效");
            if (encoding == null) encoding = Encoding.UTF8;

            byte[] dataBytes = encoding.GetBytes(data);

            // The signer hashes the data with SHA-256 and signs the digest with the private key
            // using PKCS#1 v1.5.
            var signer = Org.BouncyCastle.Security.SignerUtilities.GetSigner("SHA256withRSA");
            signer.Init(true, privateKeyParam);
            signer.BlockUpdate(dataBytes, 0, dataBytes.Length);
            byte[] signature = signer.GenerateSignature();

            return Convert.ToBase64String(signature);
        }

        /// <summary>
        /// 使用 RSA 公钥（Base64）校验签名（SHA256WithRSA）。
        /// 说明：服务器端私钥加签，客户端公钥验签。
        /// </summary>
        /// <param name="publicKeyBase64">RSA 公钥（Base64 编码）。</param>
        /// <param name="data">与签名对应的原始数据字符串（验签时需传入相同明文）。</param>
        /// <param name="signatureBase64">待校验的签名（Base64）。</param>
        /// <param name="encoding">字符编码（可选，默认 UTF-8）。</param>
        /// <returns>验签成功返回 true，否则返回 false。</returns>
        public static bool Verify(string publicKeyBase64, string data, string signatureBase64, Encoding encoding = null)
        {
            var publicKeyParam = GetPublicKeyFromBase64(publicKeyBase64);
            if (publicKeyParam == null) throw new Exception("公钥无效");
            if (encoding == null) encoding = Encoding.UTF8;

            byte[] dataBytes = encoding.GetBytes(data);
            // Malformed Base64 throws here rather than making the method return false.
            byte[] signatureBytes = Convert.FromBase64String(signatureBase64);

            var signer = Org.BouncyCastle.Security.SignerUtilities.GetSigner("SHA256withRSA");
            signer.Init(false, publicKeyParam);
            signer.BlockUpdate(dataBytes, 0, dataBytes.Length);
            // Returns false when the signature does not match the data and key.
            return signer.VerifySignature(signatureBytes);
        }

        #endregion
    }
}
