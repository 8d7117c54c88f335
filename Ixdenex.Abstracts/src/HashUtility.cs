/*
 * Computes MD5 digests of files, streams or text as lowercase hex, and applies a key-based
 * character substitution to a string. Each MD5 method uses the caller's instance if given,
 * otherwise a per-thread instance created on first use, and passes the digest through GetString.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Ixdenex.Abstracts
{
    public static class HashUtility
    {
        /// <summary>
        /// Writes each byte as two lowercase hex digits, so 0x0A becomes "0a" and a 16-byte MD5
        /// digest becomes 32 characters.
        /// </summary>
        static string GetString(byte[] hashBuffer)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hashBuffer.Length; i++)
            {
                sb.Append(hashBuffer[i].ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// ThreadStatic gives every thread its own MD5 object; it is filled lazily because a
        /// ThreadStatic initializer would run on only one thread.
        /// </summary>
        [ThreadStatic]
        private static MD5 md5Instance;

        public static string GetMd5(string fname, out int fileSize, MD5 md5 = null)
        {
            if (md5 == null)
            {
                md5 = md5Instance ?? (md5Instance = HashAlgorithm.Create("MD5") as MD5);
            }
            using (var fs = File.OpenRead(fname))
            {
                fileSize = (int) fs.Length;
                return GetString(md5.ComputeHash(fs));
            }
        }

        public static string GetMd5(Stream stream, MD5 md5 = null)
        {
            if (md5 == null)
            {
                md5 = md5Instance ?? (md5Instance = HashAlgorithm.Create("MD5") as MD5);
            }
            return GetString(md5.ComputeHash(stream));
        }

        public static string GetMd5(string content, Encoding encoding = null, MD5 md5 = null)
        {
            if (md5 == null)
            {
                md5 = md5Instance ?? (md5Instance = HashAlgorithm.Create("MD5") as MD5);
            }
            if (encoding == null)
            {
                encoding = Encoding.UTF8;
            }

            var hashBuffer = encoding.GetBytes(content);
            return GetString(md5.ComputeHash(hashBuffer));
        }

        public static string EncyptUserPassForOldSystem(string val, bool isfashion)
        {
            string tempvar, strpass;
            int tem, tmp;
            if (isfashion)
            {
                strpass = "FASHION_KEY_PLACEHOLDER";
                tmp = 256;
                tem = 0;
            }
            else
            {
                strpass = "LEGACY_KEY_PLACEHOLDER";
                tmp = 155;
                tem = 80;
            }

            val = val.Trim();
            var pas = strpass.Length;
            var Spass = Encoding.ASCII.GetBytes(val);
            int i = 1;
            var t = 0;
            string Enpass = "";
            foreach (var sc in Spass)
            {
                var s = int.Parse(sc.ToString());
                // Each input byte is paired with the key character at position (i-1) modulo the
                // key length, so the key repeats; that character's ASCII code minus tem gives t.
                t = int.Parse(Encoding.ASCII.GetBytes(strpass.Substring((i - 1) % pas, 1))[0].ToString()) - tem;
                // For example, with tem 0, key code 100 and input 'A' (65), t - s is 35 and
                // character 35 is emitted; a difference of zero or less is raised by tmp before
                // the byte cast.
                if (t - s > 0)
                {
                    var re = (byte) (t - s);
                    Enpass += ((char) re).ToString();
                }
                else
                {
                    var re = (byte) (tmp + t - s);
                    Enpass += ((char) re).ToString();
                }
                i++;
            }
            tempvar = Enpass;
            return tempvar;
        }
    }
}
