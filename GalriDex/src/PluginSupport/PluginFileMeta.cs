/*
 * Builds a flat list of file descriptions for a directory tree, giving each file's name, MD5 hash,
 * size and its directory relative to the root, skipping .pdb files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Ixdenex.Abstracts;

namespace GalriDex.PluginSupport
{
    /// <summary>
    /// 插件文件元数据
    /// </summary>
    public class PluginFileMeta
    {
        public static PluginFileMeta[] GetPluginFileMetas(string directory)
        {
            List<PluginFileMeta> metas = new List<PluginFileMeta>();
            // One MD5 instance is created and reused for every file in the walk; if the named
            // algorithm cannot be created a NotSupportedException is raised.
            MD5 md5 = HashAlgorithm.Create("MD5") as MD5;
            if (md5 == null)
            {
                throw new NotSupportedException("无md5算法");
            }
            GetMetas(md5, metas, directory, directory);
            return metas.ToArray();
        }

        private static void GetMetas(MD5 md5, List<PluginFileMeta> metas, string rootDirectory, string directory, string relativeDir = null)
        {
            var files = Directory.GetFiles(directory);
            foreach (var file in files)
            {
                var ext = Path.GetExtension(file);
                // The extension test lowercases first, so .PDB and .Pdb files are skipped too.
                if (ext?.ToLower() == ".pdb") continue;
                // HashUtility.GetMd5 supplies both the hash string and the file length.
                var hash = HashUtility.GetMd5(file, out var length, md5);
                var fileName = Path.GetFileName(file);
                metas.Add(new PluginFileMeta(fileName, hash, length, relativeDir));
            }
            var directories = Directory.GetDirectories(directory);
            foreach (var dir in directories)
            {
                // The relative path is the subdirectory path with the root path text removed;
                // files directly in the root keep a null Dir.
                var nextRelative = dir.Replace(rootDirectory, "");
                GetMetas(md5, metas, rootDirectory, dir, nextRelative);
            }
        }

        public PluginFileMeta(string name, string md5, int size, string dir = null)
        {
            Name = name;
            Md5 = md5;
            Dir = dir;
            Size = size;
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string Name { get; set; }

        public string Dir { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// 文件哈希
        /// </summary>
        public string Md5 { get; set; }
    }
}
