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
            using (MemoryStream stream2 = new MemoryStream())
            {
                // The GZip stream must be disposed before ToArray so its final block and footer
                // are written. ToArray still works after the MemoryStream is closed.
                using (GZipStream stream = new GZipStream(stream2, CompressionMode.Compress))
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
                return stream2.ToArray();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Compression(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // leaveOpen keeps the MemoryStream open after Close. Close writes the last Deflate
                // block, so ToArray must come after it.
                using (DeflateStream stream2 = new DeflateStream(stream, CompressionMode.Compress, true))
                {
                    stream2.Write(data, 0, data.Length);
                    stream2.Close();
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Produces or reads raw Deflate data with no GZip header, depending on mode. Any
        /// exception, including null or corrupt input, returns null instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Compression(byte[] data, CompressionMode mode)
        {
            try
            {
                if (mode == CompressionMode.Compress)
                {
                    using (MemoryStream stream = new MemoryStream())
                    using (DeflateStream stream2 = new DeflateStream(stream, mode, true))
                    {
                        stream2.Write(data, 0, data.Length);
                        stream2.Close();
                        // The bytes are read only after Close so the final block is included.
                        return stream.ToArray();
                    }
                }
                using (MemoryStream stream3 = new MemoryStream())
                {
                    stream3.Write(data, 0, data.Length);
                    stream3.Flush();
                    // Rewinds so the decompressor reads the copied input from its start.
                    stream3.Position = 0L;
                    using (DeflateStream stream4 = new DeflateStream(stream3, mode, true))
                    using (MemoryStream stream5 = new MemoryStream())
                    {
                        // Output is copied in 1024-byte chunks until Read returns 0.
                        int count = 0x400;
                        byte[] buffer = new byte[count];
                        int read = 0;
                        do
                        {
                            read = stream4.Read(buffer, 0, count);
                            if (read == 0)
                            {
                                read = stream4.Read(buffer, 0, count);
                            }
                            stream5.Write(buffer, 0, read);
                        }
                        while (read != 0);
                        stream4.Close();
                        return stream5.ToArray();
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Expects raw Deflate data, not CompressBytes output. Unlike Compression with a mode,
        /// errors here are thrown to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Decompress(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                stream.Write(data, 0, data.Length);
                stream.Flush();
                stream.Position = 0L;
                DeflateStream stream2 = new DeflateStream(stream, CompressionMode.Decompress, true);
                MemoryStream stream3 = new MemoryStream();
                int count = 0x400;
                byte[] buffer = new byte[count];
                int num2 = 0;
                do
                {
                    num2 = stream2.Read(buffer, 0, count);
                    if (num2 == 0)
                    {
                        num2 = stream2.Read(buffer, 0, count);
                    }
                    stream3.Write(buffer, 0, num2);
                }
                while (num2 != 0);
                stream2.Close();
                return stream3.ToArray();
            }
        }
    }
}
