/*
 * Compresses and decompresses byte arrays in memory, mostly with raw Deflate and in one method
 * with GZip. Each method wraps the input in a MemoryStream, passes it through a compression stream
 * and returns the collected output as a new array. No state is shared between calls. Output of
 * either Compression overload in Compress mode can be read back by Decompress or by Compression in
 * Decompress mode.
 */
namespace Communication.Core.Compress
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Runtime.CompilerServices;

    public static class CompressByte
    {
        [Obsolete]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] CompressBytes(byte[] bytes)
        {
            using (MemoryStream output = new MemoryStream())
            {
                // The GZip stream must be disposed before ToArray so its final block and footer
                // are written into output; disposing it also closes output, which ToArray can
                // still read.
                using (GZipStream stream = new GZipStream(output, CompressionMode.Compress))
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
                return output.ToArray();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Compression(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // leaveOpen is true so the MemoryStream stays usable after the Deflate stream
                // closes, and Close flushes the last compressed block before ToArray reads the
                // buffer.
                using (DeflateStream deflate = new DeflateStream(stream, CompressionMode.Compress, true))
                {
                    deflate.Write(data, 0, data.Length);
                    deflate.Close();
                }
                return stream.ToArray();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Compression(byte[] data, CompressionMode mode)
        {
            // Any failure, such as null data or input that is not valid Deflate data, ends in the
            // catch and returns null instead of throwing.
            try
            {
                if (mode == CompressionMode.Compress)
                {
                    using (MemoryStream stream = new MemoryStream())
                    using (DeflateStream deflate = new DeflateStream(stream, mode, true))
                    {
                        deflate.Write(data, 0, data.Length);
                        deflate.Close();
                        // ToArray runs after Close so the returned array includes the flushed
                        // final block.
                        return stream.ToArray();
                    }
                }
                using (MemoryStream input = new MemoryStream())
                {
                    input.Write(data, 0, data.Length);
                    input.Flush();
                    // Writing left the position at the end, so without this rewind the Deflate
                    // stream would start reading there and find no data.
                    input.Position = 0L;
                    using (DeflateStream deflate = new DeflateStream(input, mode, true))
                    using (MemoryStream output = new MemoryStream())
                    {
                        int count = 0x400;
                        byte[] buffer = new byte[count];
                        int read = 0;
                        // Reads 1024-byte chunks until a read returns zero, and a zero read gets
                        // one more attempt first; for example, 2500 decompressed bytes arrive as
                        // reads of 1024, 1024 and 452, then two zero reads end the loop.
                        do
                        {
                            read = deflate.Read(buffer, 0, count);
                            if (read == 0)
                            {
                                read = deflate.Read(buffer, 0, count);
                            }
                            output.Write(buffer, 0, read);
                        }
                        while (read != 0);
                        deflate.Close();
                        return output.ToArray();
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Takes the same decompression path as Compression in Decompress mode but has no catch, so
        /// null or invalid input raises an exception to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Decompress(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                stream.Write(data, 0, data.Length);
                stream.Flush();
                stream.Position = 0L;
                DeflateStream deflate = new DeflateStream(stream, CompressionMode.Decompress, true);
                MemoryStream output = new MemoryStream();
                int count = 0x400;
                byte[] buffer = new byte[count];
                int read = 0;
                do
                {
                    read = deflate.Read(buffer, 0, count);
                    if (read == 0)
                    {
                        read = deflate.Read(buffer, 0, count);
                    }
                    output.Write(buffer, 0, read);
                }
                while (read != 0);
                deflate.Close();
                return output.ToArray();
            }
        }
    }
}
