/*
 * Computes and checks hex-encoded HMAC-style signatures over UTF-8 strings. HmacSign builds
 * 64-byte inner and outer key blocks, runs two passes through an HmacMD5 object, and hex-encodes
 * the result with toHex. verifySign signs the source with the one-argument HmacSign, signs that
 * result again with the given key, and compares the outcome with the supplied value.
 */
using System;
using System.Linq;
using System.Text;

namespace Ixdenex.MiddleWare.Service.BLL.UMPay
{
    /// <summary>
    /// 加解密工具
    /// </summary>
    public class NormalSignUtil
    {
        /// <summary>
        /// 字符串转Hex格式
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string toHex(byte[] input)
        {
            if (input == null)
            {
                return null;
            }
            StringBuilder hex = new StringBuilder(input.Length * 2);

            for (int i = 0; i < input.Length; ++i)
            {
                int v = input[i] & 0xFF;
                // Bytes below 16 print as a single hex digit, so a zero is prepended to keep two
                // characters per byte: 10 becomes "0A" and 255 stays "FF".
                if (v < 16)
                {
                    hex.Append("0");
                }
                hex.Append(v.ToString("X"));
            }

            return hex.ToString();
        }

        /// <summary>
        /// 加密算法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string HmacSign(string aValue, string aKey)
        {
            byte[] k_ipad = new byte[64];
            byte[] k_opad = new byte[64];
            byte[] keyb = Encoding.UTF8.GetBytes(aKey);
            byte[] valueb = Encoding.UTF8.GetBytes(aValue);

            // Positions past the key keep their zero value, so XOR with the pad constant leaves
            // just 0x36 or 0x5C there.
            for (int i = keyb.Length; i < 64; i++)
            {
                k_ipad[i] = 0x36;
            }
            for (int i = keyb.Length; i < 64; i++)
            {
                k_opad[i] = 0x5C;
            }
            for (int i = 0; i < keyb.Length; i++)
            {
                k_ipad[i] = (byte)(keyb[i] ^ 0x36);
                k_opad[i] = (byte)(keyb[i] ^ 0x5C);
            }

            HmacMD5 md = new HmacMD5();
            md.update(k_ipad, (uint)k_ipad.Length);
            md.update(valueb, (uint)valueb.Length);
            // The inner pass hashes the ipad block and then the message; init resets the object so
            // the outer pass starts fresh.
            byte[] dg = md.finalize();
            md.init();
            md.update(k_opad, (uint)k_opad.Length);
            // Only the first 16 bytes of the inner digest go into the outer pass.
            md.update(dg, 16);
            return toHex(md.finalize());
        }

        /// <summary>
        /// 签名加密算法
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string HmacSign(string aValue)
        {
            String key = "";
            return HmacSign(aValue, key);
        }

        /// <summary>
        /// 签名验证
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool verifySign(string source, string key, string hmac)
        {
            String hmacOwner = HmacSign(HmacSign(source), key); // 签名 含密钥
            if (string.IsNullOrEmpty(hmacOwner))
            {
                return false;
            }
            // The match is case-sensitive and toHex emits uppercase, so a lowercase or null hmac
            // gives false.
            if (hmacOwner.Equals(hmac))
            {
                return true;
            }
            return false;
        }
    }
}
