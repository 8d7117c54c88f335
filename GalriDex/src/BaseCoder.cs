/*
 * Encodes and decodes length-prefixed fields for the message encoder and decoder. SerializeWithLen
 * reserves a 1-, 2- or 4-byte big-endian prefix at the stream's current position. It then writes
 * the value after the prefix and fills the prefix in: raw bytes for byte[], the remaining content
 * for Stream, and JSON through the given serializer for anything else. DeserializeWithLen reads
 * that prefix at pos, takes exactly that many following bytes as the value and moves pos past
 * both. Prefixes are written into buffer at ms.Position rather than through ms, so buffer has to
 * be the array backing ms.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using GalriDex.Models;

namespace GalriDex
{
    class BaseCoder
    {
        /// <summary>
        /// Largest body length MessageDecoder accepts from a frame header; anything above it is
        /// rejected.
        /// </summary>
        protected const int MAX_MSG_LEN = 12582904;

        /// <summary>
        /// Writes len big-endian into buffer[pos..pos+3], filling from the last byte backwards, so
        /// 0x01020304 becomes 01 02 03 04.
        /// </summary>
        protected void WriteInt32(byte[] buffer, int pos, int len)
        {
            pos += 3;
            buffer[pos--] = (byte)(len);
            buffer[pos--] = (byte)(len >> 8);
            buffer[pos--] = (byte)(len >> 16);
            buffer[pos] = (byte)(len >> 24);
        }

        /// <summary>
        /// Big-endian two-byte write; only the low 16 bits of len are kept.
        /// </summary>
        protected void WriteInt16(byte[] buffer, int pos, short len)
        {
            buffer[pos] = (byte)(len >> 8);
            buffer[pos + 1] = (byte)(len);
        }

        /// <summary>
        /// Reverses WriteInt16. The short cast keeps results in -32768..32767, so the bytes 80 00
        /// read back as -32768.
        /// </summary>
        protected short ReadInt16(byte[] buffer, int pos)
        {
            return (short)((buffer[pos] << 8) + buffer[pos + 1]);
        }

        /// <summary>
        /// Big-endian read of four bytes; pos is a local copy, so the caller's position does not
        /// move.
        /// </summary>
        protected int ReadInt32(byte[] buffer, int pos)
        {
            return (buffer[pos++] << 24) +
                (buffer[pos++] << 16) +
                (buffer[pos++] << 8) +
                (buffer[pos]);
        }

        /// <summary>
        /// The length is the bytes from val.Position to its end, so a partly read stream
        /// contributes only its unread part. For lenW 1 or 2, only the low 8 or 16 bits of that
        /// count go into the prefix.
        /// </summary>
        void SerializeStreamWithLen(byte[] buffer, MemoryStream ms, int lenW, Stream val)
        {
            int length = val == null ? 0 : (int)(val.Length - val.Position);
            int curPos = (int)ms.Position;

            if (lenW == 1)
            {
                buffer[curPos] = (byte)(length);
            }
            else if (lenW == 2)
            {
                WriteInt16(buffer, curPos, (short)(length));
            }
            else if (lenW == 4)
            {
                WriteInt32(buffer, curPos, length);
            }
            else
            {
                throw new ArgumentOutOfRangeException("lenW");
            }
            // The prefix went straight into buffer, so the stream position is moved past it by
            // hand before the content is copied.
            ms.Position += lenW;

            // A null or empty stream leaves just a zero prefix.
            if (val != null && length > 0)
            {
                val.CopyTo(ms, length);
            }
        }

        Stream DeserializeStreamWithLen(byte[] buffer, ref int pos, int lenW)
        {
            int realSize;

            if (lenW == 1)
            {
                realSize = buffer[pos];
            }
            else if (lenW == 2)
            {
                realSize = ReadInt16(buffer, pos);
            }
            else if (lenW == 4)
            {
                realSize = ReadInt32(buffer, pos);
            }
            else
            {
                throw new ArgumentOutOfRangeException("lenW");
            }

            pos = (pos + lenW);

            // A zero prefix comes back as null, so an empty stream and a null one decode the same
            // way.
            if (realSize == 0)
            {
                return null;
            }

            // The bytes are copied out, so the returned stream does not share the receive buffer.
            byte[] valBuffer = new byte[realSize];
            for (int i = 0; i < realSize; i++)
            {
                valBuffer[i] = buffer[pos++];
            }

            return new MemoryStream(valBuffer);
        }

        /// <summary>
        /// Same layout as the stream variant: a prefix holding val.Length, then the bytes. A null
        /// array writes only a zero prefix.
        /// </summary>
        void SerializeArrayBytesWithLen(byte[] buffer, MemoryStream ms, int lenW, byte[] val)
        {
            int length = val == null ? 0 : val.Length;
            int curPos = (int)ms.Position;

            if (lenW == 1)
            {
                buffer[curPos] = (byte)(length);
            }
            else if (lenW == 2)
            {
                WriteInt16(buffer, curPos, (short)(length));
            }
            else if (lenW == 4)
            {
                WriteInt32(buffer, curPos, length);
            }
            else
            {
                throw new ArgumentOutOfRangeException("lenW");
            }
            ms.Position += lenW;

            if (val != null && length > 0)
            {
                ms.Write(val, 0, length);
            }
        }

        byte[] DeserializeArrayBytesWithLen(byte[] buffer, ref int pos, int lenW)
        {
            int realSize;

            if (lenW == 1)
            {
                realSize = buffer[pos];
            }
            else if (lenW == 2)
            {
                realSize = ReadInt16(buffer, pos);
            }
            else if (lenW == 4)
            {
                realSize = ReadInt32(buffer, pos);
            }
            else
            {
                throw new ArgumentOutOfRangeException("lenW");
            }

            pos = pos + lenW;

            if (realSize == 0)
            {
                // An empty array round-trips as null.
                return null;
            }

            byte[] valBuffer = new byte[realSize];

            for (int i = 0; i < realSize; i++)
            {
                valBuffer[i] = buffer[pos++];
            }

            return valBuffer;
        }

        /// <summary>
        /// Chooses the raw writers for byte[] and Stream by the declared type, not by the runtime
        /// type of val; everything else is written as JSON. writer has to write into ms, or the
        /// size measured below does not match the bytes written.
        /// </summary>
        protected void SerializeWithLen(JsonSerializer serializer, byte[] buffer, MemoryStream ms, JsonTextWriter writer, int lenW, object val, Type type)
        {
            if (type == typeof(byte[]))
            {
                SerializeArrayBytesWithLen(buffer, ms, lenW, val as byte[]);
                return;
            }

            if (type == typeof(Stream))
            {
                SerializeStreamWithLen(buffer, ms, lenW, val as Stream);
                return;
            }

            // The prefix slot is remembered and skipped; its value is known only after the JSON
            // has been written.
            int curPos = (int)ms.Position;

            //跳过lenW个位置放 大小
            ms.Position += lenW;

            serializer.Serialize(writer, val);
            // Flushing pushes buffered JSON into ms so that Position counts every byte.
            writer.Flush();

            //1.1:保存发送数据大小
            long valueCount = (ms.Position - curPos - lenW);
            // Example: curPos 10, lenW 2 and 5 JSON bytes leave ms.Position at 17, so 17 - 10 - 2
            // = 5 is written into buffer[10..11].
            if (lenW == 1)
            {
                buffer[curPos] = (byte)(valueCount);
                return;
            }
            if (lenW == 2)
            {
                WriteInt16(buffer, curPos, (short)(valueCount));
                return;
            }
            if (lenW == 4)
            {
                WriteInt32(buffer, curPos, (int)valueCount);
                return;
            }

            // An unknown lenW is detected only here, after the JSON is already in ms.
            throw new ArgumentOutOfRangeException("lenW");
        }

        /// <summary>
        /// Writes a big-endian int at ms.Position and advances by 4; when buffer is null it uses
        /// the array behind ms.
        /// </summary>
        protected void WriteInt32(MemoryStream ms, byte[] buffer, int val)
        {
            if (buffer == null)
            {
                buffer = ms.GetBuffer();
            }

            int pos = (int)ms.Position;
            WriteInt32(buffer, pos, val);
            ms.Position = (pos + 4);
        }

        /// <summary>
        /// For JSON values the deserializer reads from a read-only window of exactly realSize bytes
        /// after the prefix, so it cannot run into the next field. pos advances past the value only
        /// after deserialization returns.
        /// </summary>
        protected object DeserializeWithLen(JsonSerializer serializer, byte[] buffer, ref int pos, int lenW, Type type)
        {
            if (type == typeof(byte[]))
            {
                return DeserializeArrayBytesWithLen(buffer, ref pos, lenW);
            }

            if (type == typeof(Stream))
            {
                return DeserializeStreamWithLen(buffer, ref pos, lenW);
            }

            int realSize;

            if (lenW == 1)
            {
                realSize = buffer[pos];
            }
            else if (lenW == 2)
            {
                realSize = ReadInt16(buffer, pos);
            }
            else if (lenW == 4)
            {
                realSize = ReadInt32(buffer, pos);
            }
            else
            {
                throw new ArgumentOutOfRangeException("lenW");
            }

            pos += lenW;

            using (var ms = new MemoryStream(buffer, pos, realSize, false))
            {
                using (var sr = new StreamReader(ms))
                {
                    var val = serializer.Deserialize(sr, type);
                    //解到的实际数据
                    pos += realSize;
                    return val;
                }
            }
        }
    }
}
