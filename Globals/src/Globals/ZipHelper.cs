/*
 * Compresses and decompresses byte arrays in memory with raw Deflate or GZip, and writes ZIP
 * archives from one file or a whole directory tree using SharpZipLib. The two byte-array methods
 * take a CompressionMode to choose the direction. Compression turns any failure into a null
 * result, while GZipCompression lets exceptions reach the caller. ZipDirectory creates the
 * archive, hands the open stream to the private recursive zip, which adds every file below the
 * root as an entry, and then finishes and closes it. ZipFile stores a single file under its bare
 * name, optionally with a password.
 */
using System;
using System.IO;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;
namespace Globals
{
    public static class ZipHelper
    {
        /// <summary>
        /// 使用Deflate算法压缩/解压数据
        /// </summary>
        /// <param name="data">源数据</param>
        /// <param name="mode">模式：压缩/解压</param>
        public static Byte[] Compression(Byte[] data, CompressionMode mode)
        {
            DeflateStream stream = null;
            try
            {
                // Any exception in either branch, such as null or corrupt input, lands in the
                // catch and yields null, and the finally block still runs afterwards.
                if (mode == CompressionMode.Compress)
                {
                    MemoryStream outstream = new MemoryStream();
                    // leaveOpen is true, so Close flushes the final Deflate block while outstream
                    // stays readable for ToArray.
                    stream = new DeflateStream(outstream, mode, true);
                    stream.Write(data, 0, data.Length);
                    stream.Close();
                    return outstream.ToArray();

                }
                else
                {
                    MemoryStream memstream = new MemoryStream();
                    memstream.Write(data, 0, data.Length);
                    memstream.Flush();
                    // Rewinding is required; otherwise the Deflate stream would start reading at
                    // the end of the copied data and produce nothing.
                    memstream.Position = 0;
                    stream = new DeflateStream(memstream, mode, true);
                    MemoryStream outstream = new MemoryStream();
                    int blen = 1024;
                    byte[] buffer = new byte[blen];
                    int len = 0;
                    do
                    {
                        // Reads in 1024-byte chunks, so a 2500-byte result takes reads of 1024,
                        // 1024 and 452 bytes. After that a read returns 0, the retry also returns
                        // 0, an empty write follows and the loop ends.
                        len = stream.Read(buffer, 0, blen);
                        if (len == 0)
                        {
                            len = stream.Read(buffer, 0, blen);
                        }
                        outstream.Write(buffer, 0, len);
                    } while (len != 0);
                    stream.Close();
                    return outstream.ToArray();
                }
            }
            catch
            {
                if (stream != null)
                {
                    stream.Close();
                }
                return null;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Byte[] GZipCompression(Byte[] bytes, CompressionMode mode)
        {
            if (mode == CompressionMode.Compress)
            {
                using (MemoryStream output = new MemoryStream())
                {
                    // Without leaveOpen, closing the GZip stream also closes output, but
                    // MemoryStream.ToArray still returns the bytes after it is closed.
                    GZipStream zipStream = new GZipStream(output, CompressionMode.Compress);

                    zipStream.Write(bytes, 0, bytes.Length);
                    // Close writes the GZip trailer, so it has to come before ToArray or the
                    // result would be cut short.
                    zipStream.Close();
                    return output.ToArray();
                }
            }
            else
            {
                using (MemoryStream output2 = new MemoryStream())
                using (MemoryStream input = new MemoryStream(bytes))
                {
                    GZipStream zipStream = new GZipStream(input, CompressionMode.Decompress);
                    byte[] buffer = new byte[1024];

                    int read;
                    // The loop stops at the first read that returns 0; there is no retry here,
                    // unlike the loop in Compression.
                    while ((read = zipStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output2.Write(buffer, 0, read);
                    }
                    zipStream.Close();

                    return output2.ToArray();

                }

            }
        }
        /// <summary>
        /// 压缩为ZIP文件
        /// </summary>
        /// <param name="fileToZip">被压缩文件路径</param>
        /// <param name="zipedFile">压缩后文件路径</param>
        /// <param name="password">压缩密码  若无 请留空 或者为Null</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ZipFile(string fileToZip, string zipedFile, string password)
        {
            bool result = true;
            ZipOutputStream zipStream = null;
            FileStream streamToZip = null;
            ZipEntry zipEntry = null;
            // A missing source returns false before any output file is created.
            if (!File.Exists(fileToZip))
            {
                return false;
            }
            try
            {
                streamToZip = File.OpenRead(fileToZip);
                // The whole source file is loaded into memory and read with a single Read call.
                byte[] bs = new byte[streamToZip.Length];
                streamToZip.Read(bs, 0, bs.Length);
                streamToZip.Close();
                streamToZip = File.Create(zipedFile);
                zipStream = new ZipOutputStream(streamToZip);
                if (!string.IsNullOrEmpty(password))
                {
                    zipStream.Password = password;
                }
                // Only the file name is stored, so the entry has no folder path inside the
                // archive.
                zipEntry = new ZipEntry(Path.GetFileName(fileToZip));
                zipStream.PutNextEntry(zipEntry);
                zipStream.SetLevel(6);
                zipStream.Write(bs, 0, bs.Length);
            }
            catch
            {
                // The finally block still finishes and closes whatever archive stream was opened,
                // so a partial file can remain on disk.
                result = false;
            }
            finally
            {
                if (zipStream != null)
                {
                    // Finish writes the archive's central directory before the streams are closed.
                    zipStream.Finish();
                    zipStream.Close();
                }
                zipEntry = null;
                if (streamToZip != null)
                {
                    streamToZip.Close();
                    streamToZip.Dispose();
                }
            }
            GC.Collect();
            GC.Collect(1);

            return result;
        }

        /// <summary>
        /// 压缩ZIP文件夹
        /// </summary>
        /// <param name="directoryName">文件夹路径</param>
        /// <param name="strZip">压缩后路径</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ZipDirectory(string directoryName, string strZip)
        {
            ZipOutputStream outputStream = null;
            // Adds a trailing separator, so C:\data becomes C:\data\. The same value then serves
            // as both the starting folder and the base for entry names.
            if (directoryName[directoryName.Length - 1] != Path.DirectorySeparatorChar)
            {
                directoryName += Path.DirectorySeparatorChar;
            }
            outputStream = new ZipOutputStream(File.Create(strZip));
            outputStream.SetLevel(6);
            zip(directoryName, outputStream, directoryName);
            outputStream.Finish();
            outputStream.Close();
            // Always returns true, because any exception propagates instead of being turned into
            // false.
            return true;
        }

        /// <summary>
        /// Recurses into each subdirectory and passes the same root directoryName down, so entry
        /// names are cut relative to the same point at every depth.
        /// </summary>
        private static void zip(string strFile, ZipOutputStream s, string directoryName)
        {
            if (strFile[strFile.Length - 1] != Path.DirectorySeparatorChar)
            {
                strFile += Path.DirectorySeparatorChar;
            }

            // A single CRC object per call, reset before each file.
            var crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();

            var aryDir = Directory.GetFileSystemEntries(strFile);
            int i = 0;
            while (i < aryDir.Length)
            {
                var fileName = aryDir[i];

                if (Directory.Exists(fileName))
                {
                    zip(fileName, s, directoryName);
                }
                else
                {
                    var fs = File.OpenRead(fileName);
                    var buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                    // The entry name is the part of the full path after the last position in
                    // directoryName where the string from embedded resource 230 occurs.
                    var entryName = fileName.Substring(directoryName.LastIndexOf((string)Crypto.Resources.EmbeddedCrypto.ReadEmbeddedString(230)) + 1);
                    var entry = new ZipEntry(entryName);
                    // The entry takes the current time, not the file's own timestamp.
                    entry.DateTime = DateTime.Now;
                    entry.Size = fs.Length;
                    fs.Close();

                    crc.Reset();
                    crc.Update(buffer);

                    // Size and CRC are set before PutNextEntry, so the entry header carries them.
                    entry.Crc = crc.Value;
                    s.PutNextEntry(entry);

                    s.Write(buffer, 0, buffer.Length);
                }

                i++;
            }
        }
    }
}
