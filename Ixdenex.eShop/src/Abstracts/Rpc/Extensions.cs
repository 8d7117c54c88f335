/*
 * Binary encoding helpers for MemoryStream. Each Write method appends a value at the current
 * position, and its matching Read method consumes the same bytes, so a message must be read back
 * with exactly the sequence of calls used to write it. Fixed-size numbers go through BitConverter.
 * Strings, byte arrays and DataTables carry a 4-byte length prefix that CheckLength validates on
 * reading. WriteObject and ReadObject add a one-byte TypeCode tag, plus a 2-byte ObjectType tag
 * from GetObjectType for Guid and byte arrays, so untyped values round-trip. DataTables use
 * ProtoBuf.Data's DataSerializer, and other complex objects use Newtonsoft JSON.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace Ixdenex.eShop.Abstracts.Rpc
{
    /// <summary>
    /// Protocol Extensions
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Convert.GetTypeCode returns TypeCode.Empty for null, the IConvertible code for
        /// primitives, strings and DateTime, and TypeCode.Object for anything else such as Guid or
        /// byte[]. WriteObject picks its encoding from this mapping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TypeCode GetTypeCode(this object val)
        {
            return Convert.GetTypeCode(val);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteInt16(this MemoryStream stream, Int16 val)
        {
            // BitConverter produces bytes in the machine's native byte order, and the readers
            // decode with the same order, so writer and reader must run on platforms of the same
            // endianness.
            var buffer = BitConverter.GetBytes(val);
            stream.Write(buffer, 0, 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int16 ReadInt16(this MemoryStream stream)
        {
            // Reads straight from the backing array returned by GetBuffer rather than through
            // Read. The stream must expose its buffer, and Position must index that array
            // directly. Position is then advanced by hand by the size of the type.
            var val = BitConverter.ToInt16(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 2;
            return val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteUInt16(this MemoryStream stream, UInt16 val)
        {
            var buffer = BitConverter.GetBytes(val);
            stream.Write(buffer, 0, 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt16 ReadUInt16(this MemoryStream stream)
        {
            var val = BitConverter.ToUInt16(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 2;
            return val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteInt32(this MemoryStream stream, int val)
        {
            var buffer = BitConverter.GetBytes(val);
            stream.Write(buffer, 0, 4);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ReadInt32(this MemoryStream stream)
        {
            var val = BitConverter.ToInt32(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 4;
            return val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteUInt32(this MemoryStream stream, UInt32 val)
        {
            var buffer = BitConverter.GetBytes(val);
            stream.Write(buffer, 0, 4);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt32 ReadUInt32(this MemoryStream stream)
        {
            var val = BitConverter.ToUInt32(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 4;
            return val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteInt64(this MemoryStream stream, long val)
        {
            var buffer = BitConverter.GetBytes(val);
            stream.Write(buffer, 0, 8);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int64 ReadInt64(this MemoryStream stream)
        {
            var val = BitConverter.ToInt64(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 8;
            return val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteUInt64(this MemoryStream stream, ulong val)
        {
            var buffer = BitConverter.GetBytes(val);
            stream.Write(buffer, 0, 8);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt64 ReadUInt64(this MemoryStream stream)
        {
            var val = BitConverter.ToUInt64(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 8;
            return val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteDecimal(this MemoryStream stream, decimal val)
        {
            // decimal.GetBits returns four ints: the low, middle and high 32 bits of the 96-bit
            // integer, then the sign and scale flags. They are written as 16 bytes in that order.
            var arr = decimal.GetBits(val);
            for (var i = 0; i < arr.Length; i++)
                stream.WriteInt32(arr[i]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal ReadDecimal(this MemoryStream stream)
        {
            // Reads the four ints back in the order WriteDecimal wrote them. The decimal(int[])
            // constructor rejects a flags word whose scale or reserved bits are invalid.
            int[] arr = new int[4];
            for (int i = 0; i < 4; i++)
            {
                arr[i] = stream.ReadInt32();
            }
            return new decimal(arr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteDouble(this MemoryStream stream, double val)
        {
            // A double always yields 8 bytes here, which matches the fixed advance of 8 in
            // ReadDouble.
            var buffer = BitConverter.GetBytes(val);
            stream.Write(buffer, 0, buffer.Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ReadDouble(this MemoryStream stream)
        {
            var val = BitConverter.ToDouble(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 8;
            return val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteSingle(this MemoryStream stream, float val)
        {
            var buffer = BitConverter.GetBytes(val);
            stream.Write(buffer, 0, 4);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float ReadSingle(this MemoryStream stream)
        {
            var val = BitConverter.ToSingle(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 4;
            return val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteGuid(this MemoryStream stream, Guid val)
        {
            // Guid.ToByteArray gives 16 bytes. ReadGuid reads the same count and rebuilds the
            // value with the byte-array constructor.
            var buffer = val.ToByteArray();
            stream.Write(buffer, 0, buffer.Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Guid ReadGuid(this MemoryStream stream)
        {
            var buffer = new byte[16];
            stream.Read(buffer, 0, buffer.Length);
            return new Guid(buffer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteString(this MemoryStream stream, String val)
        {
            byte[] buffer = null;
            // The length prefix counts UTF-8 bytes, not characters. For example, "héllo" has 5
            // characters but 6 bytes, so the prefix is 6. A null string makes GetBytes throw;
            // WriteObject and WriteComplexObject tag null before any string is written.
            buffer = Encoding.UTF8.GetBytes(val);
            stream.WriteInt32(buffer.Length);
            stream.Write(buffer, 0, buffer.Length);
        }

        private static int CheckLength(MemoryStream stream, int len)
        {
            // Rejects a prefix that is negative or larger than the bytes left after Position. With
            // Length 50 and Position 40, a length of 10 passes and 11 throws InvalidDataException,
            // so a bad prefix fails before any decoding or allocation.
            if (len < 0 || len > stream.Length - stream.Position)
                throw new InvalidDataException();
            return len;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String ReadString(this MemoryStream stream)
        {
            // ReadInt32 runs first, so the check compares the length against the bytes remaining
            // after the prefix itself.
            var len = CheckLength(stream, stream.ReadInt32());
            var val = Encoding.UTF8.GetString(stream.GetBuffer(), (int)stream.Position, len);
            stream.Position += len;
            return val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteDataTable(this MemoryStream stream, DataTable val)
        {
            int start = 0;
            // Writes one presence byte: 0 for null with nothing following it, or 1 followed by a
            // length-prefixed payload.
            stream.WriteByte((byte)(val == null ? 0 : 1));
            if (val != null)
            {
                // Reserves 4 bytes for the length, serializes the table, then seeks back to
                // overwrite the placeholder. For example, with start 10 and 100 bytes of table
                // data, Length becomes 114 and the prefix is 114 - 4 - 10 = 100. The formula
                // relies on the table's bytes ending at the end of the stream.
                start = (int)stream.Position;
                stream.WriteInt32(0);
                ProtoBuf.Data.DataSerializer.Serialize(stream, val);
                stream.Position = start;
                stream.WriteInt32((int)stream.Length - 4 - start);
                // Returns to the end so the next write appends after the table instead of
                // overwriting it.
                stream.Seek(0, SeekOrigin.End);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable ReadDataTable(this MemoryStream stream)
        {
            if (stream.ReadByte() == 0) return null;
            Int32 len = CheckLength(stream, stream.ReadInt32());
            DataTable dt = null;
            // Wraps a read-only window over the same array without copying it. The window is
            // limited to len bytes, so the deserializer cannot read into the fields that follow.
            using (MemoryStream ms = new MemoryStream((byte[])stream.GetBuffer(), (int)stream.Position, len, false, true))
            {
                dt = (DataTable)ProtoBuf.Data.DataSerializer.DeserializeDataTable(ms);
            }
            // Advances by the prefixed length regardless of how much the deserializer consumed,
            // which keeps the outer stream aligned on the next field.
            stream.Position += len;
            return dt;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteComplexObject(this MemoryStream stream, object val)
        {
            // Uses the same presence-byte scheme as WriteDataTable. A non-null value is serialized
            // to JSON and stored as a length-prefixed UTF-8 string.
            stream.WriteByte((byte)(val == null ? 0 : 1));
            if (val != null)
            {
                var str = JsonConvert.SerializeObject(val);
                stream.WriteString(str);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T ReadComplexObject<T>(this MemoryStream stream)
        {
            // A 0 flag returns default(T): null for reference types and the zero value for value
            // types.
            if (stream.ReadByte() == 0) return default(T);
            return JsonConvert.DeserializeObject<T>(stream.ReadString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteObject(this MemoryStream stream, object val)
        {
            // Null maps to TypeCode.Empty, so only the tag byte is written. Enum values report
            // their underlying integer code, so they are written, and later read back, as plain
            // integers.
            var typeCode = val.GetTypeCode();
            stream.WriteByte((byte)typeCode);
            switch (typeCode)
            {
                case TypeCode.String:
                    stream.WriteString((string)val);
                    break;
                case TypeCode.SByte:
                    // The sbyte is reinterpreted as a byte, so -1 is stored as 255; ReadObject
                    // casts it back to sbyte.
                    stream.WriteByte((byte)(sbyte)val);
                    break;
                case TypeCode.Byte:
                    stream.WriteByte((byte)val);
                    break;
                case TypeCode.Int16:
                    stream.WriteInt16((Int16)val);
                    break;
                case TypeCode.UInt16:
                    stream.WriteUInt16((UInt16)val);
                    break;
                case TypeCode.Int32:
                    stream.WriteInt32((int)val);
                    break;
                case TypeCode.UInt32:
                    stream.WriteUInt32((UInt32)val);
                    break;
                case TypeCode.Int64:
                    stream.WriteInt64((long)val);
                    break;
                case TypeCode.UInt64:
                    stream.WriteUInt64((UInt64)val);
                    break;
                case TypeCode.Decimal:
                    stream.WriteDecimal((decimal)val);
                    break;
                case TypeCode.Double:
                    stream.WriteDouble((double)val);
                    break;
                case TypeCode.Single:
                    stream.WriteSingle((Single)val);
                    break;
                case TypeCode.Char:
                    // A char is stored as a single byte taken from its low 8 bits.
                    stream.WriteByte((byte)(char)val);
                    break;
                case TypeCode.Boolean:
                    // Booleans are stored as 1 or 0. ReadObject treats only 1 as true.
                    stream.WriteByte((byte)(((bool)val) ? 1 : 0));
                    break;
                case TypeCode.DateTime:
                    // ToBinary packs the ticks and the Kind into 64 bits, and DateTime.FromBinary
                    // restores both.
                    stream.WriteInt64(((DateTime)val).ToBinary());
                    break;
                // Empty and DBNull write only the tag. ReadObject returns null for both, so
                // DBNull.Value comes back as null.
                case TypeCode.Empty:
                case TypeCode.DBNull:
                    break;
                default:
                    // Reached for TypeCode.Object. A second 2-byte ObjectType tag follows the
                    // TypeCode byte.
                    var type = val.GetType();
                    var typeObject = GetObjectType(type);
                    stream.WriteInt16((Int16)typeObject);
                    switch (typeObject)
                    {
                        case ObjectType.Guid:
                            stream.WriteGuid((Guid)val);
                            break;
                        case ObjectType.BytesArray:
                            var arr = (byte[])val;
                            // A byte array is written as a 4-byte length followed by the raw
                            // bytes.
                            stream.WriteInt32((int)arr.Length);
                            stream.Write(arr, 0, arr.Length);
                            break;
                        // Both tag bytes are already in the stream when this throws.
                        case ObjectType.NotSupport:
                            throw new NotSupportedException();
                        // Any other ObjectType writes nothing after its tag.
                        default:
                            break;
                    }
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ReadObject(this MemoryStream stream)
        {
            // ReadByte returns -1 at the end of the stream. That value matches no case and reaches
            // the default branch, which throws NotSupportedException.
            var typeCode = (TypeCode)stream.ReadByte();
            switch (typeCode)
            {
                case TypeCode.String:
                    return stream.ReadString();
                case TypeCode.SByte:
                    return (sbyte)stream.ReadByte();
                case TypeCode.Byte:
                    return (byte)stream.ReadByte();
                case TypeCode.Int16:
                    return stream.ReadInt16();
                case TypeCode.UInt16:
                    return stream.ReadUInt16();
                case TypeCode.Int32:
                    return stream.ReadInt32();
                case TypeCode.UInt32:
                    return stream.ReadUInt32();
                case TypeCode.Int64:
                    return (long)stream.ReadInt64();
                case TypeCode.UInt64:
                    return stream.ReadUInt64();
                case TypeCode.Decimal:
                    return stream.ReadDecimal();
                case TypeCode.Double:
                    return stream.ReadDouble();
                case TypeCode.Single:
                    return stream.ReadSingle();
                case TypeCode.Char:
                    return (char)(byte)stream.ReadByte();
                case TypeCode.Boolean:
                    return ((byte)stream.ReadByte() == 1);
                case TypeCode.DateTime:
                    var ticks = stream.ReadInt64();
                    return DateTime.FromBinary(ticks);
                case TypeCode.Empty:
                case TypeCode.DBNull:
                    return null;
                case TypeCode.Object:
                    // Reads the 2-byte ObjectType that WriteObject placed after the
                    // TypeCode.Object tag.
                    var type = (ObjectType)((Int16)stream.ReadInt16());
                    switch (type)
                    {
                        case ObjectType.Guid:
                            return stream.ReadGuid();
                        case ObjectType.BytesArray:
                            // The length is validated before the array is allocated, so a corrupt
                            // prefix cannot request a huge buffer.
                            var len = CheckLength(stream, stream.ReadInt32());
                            var buffer = new byte[len];
                            stream.Read(buffer, 0, len);
                            return buffer;
                        default:
                            throw new NotSupportedException();
                    }
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The checks run in a fixed order and the first match wins. Any type not matched here
        /// becomes NotSupport.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ObjectType GetObjectType(this Type type)
        {
            //Guid
            if (type.Equals(typeof(Guid))) return ObjectType.Guid;

            //byte[]
            if (type.Equals(typeof(byte[]))) return ObjectType.BytesArray;

            //Nullable<>
            if (type.IsNullableValueType()) return ObjectType.NullableValueType;

            return ObjectType.NotSupport;
        }

        /// <summary>
        /// is nullable value type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullableValueType(this Type type)
        {
            // Returns true for a constructed Nullable<T>: int? gives true, while int and List<int>
            // give false.
            return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
        }

        /// <summary>
        /// if Nullable<T> or Enum, return underlying type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Type GetUnderlyingType(this Type type)
        {
            // A null type is rejected up front instead of failing inside the reflection calls.
            if (type == null) throw new ArgumentNullException("type");

            // The Nullable wrapper is removed before the enum check so that a nullable enum
            // resolves fully. For an enum E backed by int, E? becomes E and then int.
            if (type.IsNullableValueType())
                type = type.GetGenericArguments()[0];

            if (type.IsEnum)
                type = Enum.GetUnderlyingType(type);

            return type;
        }
    }
}
