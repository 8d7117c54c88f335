/*
 * Defines result types for version, file-MD5 and package queries, and an upgrade item record. It
 * also adds extension methods that hash a stream or byte array with MD5 and return the digest as
 * lowercase hex. Both hash methods share one static MD5 instance and lock on it, so concurrent
 * hashing is serialized.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// Has no JsonProperty attributes, so Newtonsoft serializes its property names as written.
    /// </summary>
    public struct VersionQueryResult
    {
        public bool Success { get; set; }
        public string Version { get; set; }
        public int Size { get; set; }
        public string Md5 { get; set; }
    }

    /// <summary>
    /// As a struct, an unset result defaults to Success false, Size 0 and a null Md5; JsonProperty
    /// maps each member to a lowercase JSON name.
    /// </summary>
    public struct FileMd5QueryResult
    {
        /// <summary>
        /// 操作成功
        /// </summary>
        [JsonProperty("success")]
        public bool Success { get; set; }

        /// <summary>
        /// 失败码
        /// </summary>
        [JsonProperty("error")]
        public VersionQueryError Error { get; set; }

        /// <summary>
        /// 包大小
        /// </summary>
        [JsonProperty("size")]
        public int Size { get; set; }

        /// <summary>
        /// 包md5
        /// </summary>
        [JsonProperty("md5")]
        public string Md5 { get; set; }
    }

    /// <summary>
    /// JsonIgnore keeps the package bytes out of serialized JSON, so only Success and Error appear
    /// there.
    /// </summary>
    public struct PackageResult
    {
        /// <summary>
        /// 操作成功
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// 失败码
        /// </summary>
        public VersionQueryError Error { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        [JsonIgnore]
        public byte[] Content { get; set; }
    }

    public class UpgradeItem
    {
        public string SoftwareId { get; set; }
        public string[] AvailableVersions { get; set; }
        public string LatestVersion { get; set; }
    }

    public static class PackageServiceExtention
    {
        /// <summary>
        /// An MD5 instance is not safe for concurrent use, which is why both methods take this lock
        /// before hashing.
        /// </summary>
        private static System.Security.Cryptography.MD5 md5 = new MD5CryptoServiceProvider();

        /// <summary>
        /// 获取文件的md5值
        /// </summary>
        /// <param name="fs"></param>
        /// <returns></returns>
        public static string GetMD5(this Stream fs)
        {
            lock (md5)
            {
                // The stream is read from its current position to its end, so bytes consumed
                // earlier are not hashed and the stream is left at its end.
                byte[] bytes_md5_in = md5.ComputeHash(fs);
                var stringBuilder = new System.Text.StringBuilder();

                for (var i = 0; i < bytes_md5_in.Length; i++)
                {
                    // "x2" writes each byte as two lowercase hex digits (0x0A gives "0a"), turning
                    // the 16-byte digest into 32 characters.
                    stringBuilder.Append(bytes_md5_in[i].ToString("x2"));
                }
                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// 获取byte[]的md5值
        /// </summary>
        /// <param name="body"></param>
        /// <returns></returns>
        public static string GetMD5(this byte[] body)
        {
            lock (md5)
            {
                // The whole array is hashed in one call.
                byte[] bytes_md5_in = md5.ComputeHash(body);
                var stringBuilder = new System.Text.StringBuilder();

                for (var i = 0; i < bytes_md5_in.Length; i++)
                {
                    stringBuilder.Append(bytes_md5_in[i].ToString("x2"));
                }
                return stringBuilder.ToString();
            }
        }

    }
}
