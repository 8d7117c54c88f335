/*
 * Provides MemoryStream extension methods that write and read primitive values, decimals, Guids,
 * strings, DataTables and JSON-encoded objects in a compact binary layout. It also has a tagged
 * WriteObject/ReadObject pair for values whose type is only known at run time. Each Read method
 * must be called in the same order as its matching Write method, since no field names are stored
 * and each reader advances the position by the bytes its writer produced. Fixed-size numbers go
 * through BitConverter in the machine's byte order, and most readers decode straight from
 * GetBuffer at the current position. The type helpers at the end classify types for the Object
 * subtag and unwrap nullable and enum types.
 */
#region Using

using System;
using System.Data;
using System.IO;
using System.Linq.Expressions;
using System.Text;
using Dapper;
using Newtonsoft.Json;
using ProtoBuf.Data;

#endregion

namespace Ixdenex.ZenbeRia.Abstracts.OfflineSystem
{
    public static class Extensions
    {
        /// <summary>
        /// Delegates to Convert.GetTypeCode, which yields TypeCode.Empty for null and
        /// TypeCode.Object for values that do not implement IConvertible, such as Guid or byte
        /// arrays; WriteObject relies on both outcomes.
        /// </summary>
        public static TypeCode GetTypeCode(this object val)
        {
            return Convert.GetTypeCode(val);
        }

        #region Int16 & UInt16
        /// <summary>
        /// Writes the two bytes BitConverter produces, so the layout follows the machine's byte
        /// order and the reader must run on a platform with the same endianness.
        /// </summary>
        public static void WriteInt16(this MemoryStream stream, Int16 val)
        {
            byte[] db = BitConverter.GetBytes(val);
            stream.Write(db, 0, 2);
        }

        public static Int16 ReadInt16(this MemoryStream stream)
        {
            // Reads from the underlying buffer rather than through Stream.Read, so the stream must
            // expose its buffer (default constructor or a publicly visible buffer); the position
            // is advanced by hand because decoding from the buffer does not move it.
            var val = BitConverter.ToInt16(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 2;
            return val;
        }

        public static void WriteUInt16(this MemoryStream stream, UInt16 val)
        {
            byte[] db = BitConverter.GetBytes(val);
            stream.Write(db, 0, 2);
        }

        public static UInt16 ReadUInt16(this MemoryStream stream)
        {
            var val = BitConverter.ToUInt16(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 2;
            return val;
        }
        #endregion

        #region Int32 & UInt32
        /// <summary>
        /// Four bytes in machine byte order; this is also the length prefix format used by strings,
        /// DataTables and byte arrays below.
        /// </summary>
        public static void WriteInt32(this MemoryStream stream, Int32 val)
        {
            byte[] db = BitConverter.GetBytes(val);
            stream.Write(db, 0, 4);
        }

        public static Int32 ReadInt32(this MemoryStream stream)
        {
            var val = BitConverter.ToInt32(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 4;
            return val;
        }

        public static void WriteUInt32(this MemoryStream stream, UInt32 val)
        {
            byte[] db = BitConverter.GetBytes(val);
            stream.Write(db, 0, 4);
        }

        public static UInt32 ReadUInt32(this MemoryStream stream)
        {
            var val = BitConverter.ToUInt32(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 4;
            return val;
        }
        #endregion

        #region Int64 & UInt64
        public static void WriteInt64(this MemoryStream stream, Int64 val)
        {
            byte[] db = BitConverter.GetBytes(val);
            stream.Write(db, 0, 8);
        }

        public static Int64 ReadInt64(this MemoryStream stream)
        {
            var val = BitConverter.ToInt64(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 8;
            return val;
        }

        public static void WriteUInt64(this MemoryStream stream, UInt64 val)
        {
            byte[] db = BitConverter.GetBytes(val);
            stream.Write(db, 0, 8);
        }

        public static UInt64 ReadUInt64(this MemoryStream stream)
        {
            var val = BitConverter.ToUInt64(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 8;
            return val;
        }
        #endregion
        #region Decimal
        /// <summary>
        /// Stores the four 32-bit parts from Decimal.GetBits (low, middle and high mantissa words,
        /// then the sign and scale flags), 16 bytes in total; for example 1.5m is written as 15, 0,
        /// 0 and 65536, where 65536 encodes a scale of one.
        /// </summary>
        public static void WriteDecimal(this MemoryStream stream, Decimal val)
        {
            var intArray = Decimal.GetBits(val);
            for (int i = 0; i < intArray.Length; i++)
            {
                stream.WriteInt32(intArray[i]);
            }
        }

        public static Decimal ReadDecimal(this MemoryStream stream)
        {
            var intArray = new Int32[4];
            for (int i = 0; i < 4; i++)
            {
                intArray[i] = stream.ReadInt32();
            }
            // The Decimal(int[]) constructor rebuilds the value from the same four parts in the
            // same order, and rejects flag words that do not describe a valid sign and scale.
            return new Decimal(intArray);
        }
        #endregion

        #region Double
        public static void WriteDouble(this MemoryStream stream, Double val)
        {
            // BitConverter returns eight bytes for a double, so db.Length equals the eight that
            // ReadDouble skips.
            byte[] db = BitConverter.GetBytes(val);
            stream.Write(db, 0, db.Length);
        }

        public static Double ReadDouble(this MemoryStream stream)
        {
            var val = BitConverter.ToDouble(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 8;
            return val;
        }


        #endregion

        #region Single
        public static void WriteSingle(this MemoryStream stream, Single val)
        {
            byte[] db = BitConverter.GetBytes(val);
            stream.Write(db, 0, 4);
        }

        public static Single ReadSingle(this MemoryStream stream)
        {
            var val = BitConverter.ToSingle(stream.GetBuffer(), (int)stream.Position);
            stream.Position += 4;
            return val;
        }


        #endregion

        #region Guid
        /// <summary>
        /// Guid.ToByteArray yields 16 bytes, the fixed size ReadGuid expects.
        /// </summary>
        public static void WriteGuid(this MemoryStream stream, Guid val)
        {
            var data = val.ToByteArray();
            stream.Write(val.ToByteArray(), 0, data.Length);
        }

        public static Guid ReadGuid(this MemoryStream stream)
        {
            var temp = new byte[16];
            // Unlike the numeric readers, this uses Stream.Read, which advances the position
            // itself.
            stream.Read(temp, 0, temp.Length);
            return new Guid(temp);
        }


        #endregion

        #region String
        /// <summary>
        /// Prefixes the UTF-8 byte count, not the character count; for example "é" encodes to two
        /// bytes, so the record is the Int32 2 followed by those two bytes, six bytes in all.
        /// </summary>
        public static void WriteString(this MemoryStream stream, String val)
        {
            var data = Encoding.UTF8.GetBytes(val);
            stream.WriteInt32(data.Length);
            stream.Write(data, 0, data.Length);
        }

        public static String ReadString(this MemoryStream stream)
        {
            int length = stream.ReadInt32();
            // Decodes exactly length bytes from the buffer starting at the current position, then
            // skips them; a zero length yields an empty string.
            var str = Encoding.UTF8.GetString(stream.GetBuffer(), (int)stream.Position, length);
            stream.Position += length;
            return str;
        }
        #endregion

        #region DataTable
        public static void WriteDataTable(this MemoryStream stream, DataTable val)
        {
            // A leading flag byte of 0 marks a null table and is the only byte written in that
            // case, so ReadDataTable returns null after consuming just that byte.
            stream.WriteByte((byte)((val == null) ? 0 : 1));
            if (val == null)
            {
                return;
            }
            // Reserves a four-byte slot for the payload length, serializes the table with
            // ProtoBuf.Data, then seeks back to fill the slot. The size comes from stream.Length,
            // so the stream must be positioned at its end when this is called; with the slot at
            // position 10 and a length of 114 after serializing, the stored size is 114 - 4 - 10 =
            // 100.
            int pos = (int)stream.Position;
            stream.WriteInt32(0);
            DataSerializer.Serialize(stream, val);
            int tem = (int)stream.Length - 4 - pos;
            stream.Position = pos;
            stream.WriteInt32(tem);
            // Returns to the end so later writes append after the table instead of overwriting it.
            stream.Seek(0, SeekOrigin.End);
        }

        public static DataTable ReadDataTable(this MemoryStream stream)
        {
            if (stream.ReadByte() == 0)
            {
                return null;
            }
            var length = (int)stream.ReadInt32();
            // Wraps the same buffer region in a read-only, publicly visible view of exactly length
            // bytes, so the deserializer cannot read past this table's payload and no bytes are
            // copied.
            using (var memStream = new MemoryStream(stream.GetBuffer(), (int)stream.Position, length, false, true))
            {
                var table = DataSerializer.DeserializeDataTable(memStream);
                // The outer position is advanced by the stored length regardless of how much the
                // deserializer consumed, which keeps the next read aligned.
                stream.Position += length;
                return table;
            }
        }
        #endregion

        #region ComplexObject
        public static void WriteComplexObject(this MemoryStream stream, object val)
        {
            // Same flag-byte convention as DataTables: 0 means null, otherwise the value follows
            // as a length-prefixed UTF-8 JSON string from Json.NET.
            stream.WriteByte((byte)((val == null) ? 0 : 1));
            if (val == null)
            {
                return;
            }
            var tem = JsonConvert.SerializeObject(val);
            stream.WriteString(tem);
        }

        public static T ReadComplexObject<T>(this MemoryStream stream)
        {
            if (stream.ReadByte() == 0)
            {
                // With the flag 0, default(T) is returned, which is null for reference types but a
                // zeroed value for value types.
                return default(T);
            }
            // The JSON carries no type information here, so T decides what object is rebuilt.
            return JsonConvert.DeserializeObject<T>(stream.ReadString());
        }

        #endregion

        #region Object
        /// <summary>
        /// Writes a one-byte TypeCode tag followed by a payload whose size depends on the tag; null
        /// maps to TypeCode.Empty and, like DBNull, is stored as the tag alone and read back as
        /// null.
        /// </summary>
        public static void WriteObject(this MemoryStream stream, Object val)
        {
            TypeCode type = val.GetTypeCode();
            stream.WriteByte((byte)type);
            switch (type)
            {
                case TypeCode.Empty:
                case TypeCode.DBNull:
                    break;
                case TypeCode.Boolean:
                    stream.WriteByte((byte)(((Boolean)val) ? 1 : 0));
                    break;
                case TypeCode.Char:
                    // Only the low eight bits of the character are stored, so characters up to
                    // U+00FF read back unchanged.
                    stream.WriteByte((byte)(Char)val);
                    break;
                case TypeCode.SByte:
                    // The signed value is stored as its two's-complement byte; for example -1
                    // becomes 255, and ReadObject casts 255 back to SByte, giving -1 in an
                    // unchecked context.
                    stream.WriteByte((byte)(SByte)val);
                    break;
                case TypeCode.Byte:
                    stream.WriteByte((Byte)val);
                    break;
                case TypeCode.Int16:
                    stream.WriteInt16((Int16)val);
                    break;
                case TypeCode.UInt16:
                    stream.WriteUInt16((UInt16)val);
                    break;
                case TypeCode.Int32:
                    stream.WriteInt32((Int32)val);
                    break;
                case TypeCode.UInt32:
                    stream.WriteUInt32((UInt32)val);
                    break;
                case TypeCode.Int64:
                    stream.WriteInt64((Int64)val);
                    break;
                case TypeCode.UInt64:
                    stream.WriteUInt64((UInt64)val);
                    break;
                case TypeCode.Decimal:
                    stream.WriteDecimal((Decimal)val);
                    break;
                case TypeCode.Double:
                    stream.WriteDouble((Double)val);
                    break;
                case TypeCode.Single:
                    stream.WriteSingle((Single)val);
                    break;
                case TypeCode.DateTime:
                    // ToBinary packs the ticks and the DateTime kind into one Int64, so FromBinary
                    // restores both.
                    stream.WriteInt64(((DateTime)val).ToBinary());
                    break;
                case TypeCode.String:
                    stream.WriteString((String)val);
                    break;
                case TypeCode.Object:

                    // Values tagged Object get a second Int16 subtag from GetObjectType, so their
                    // payload starts three bytes into the record.
                    var objtype = val.GetType().GetObjectType();
                    stream.WriteInt16((Int16)objtype);

                    switch (objtype)
                    {
                        case ObjectType.Guid:
                            stream.WriteGuid((Guid)val);
                            break;
                        case ObjectType.BytesArray:
                            var tem = (Byte[])val;
                            // Byte arrays carry an Int32 length prefix so the reader knows how
                            // many bytes to take.
                            stream.WriteInt32(tem.Length);
                            stream.Write(tem, 0, tem.Length);
                            break;
                        case ObjectType.NotSupport:
                            // The type byte and the subtag are already in the stream when this
                            // throws.
                            throw new NotSupportedException();
                    }
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        public static Object ReadObject(this MemoryStream stream)
        {
            // The tag byte is read first and decides how many bytes follow, so each case must
            // mirror the size written by WriteObject.
            var type = (TypeCode)stream.ReadByte();
            switch (type)
            {

                case TypeCode.Boolean:
                    return (stream.ReadByte() == (byte)1);
                case TypeCode.Byte:
                    return (Byte)stream.ReadByte();
                case TypeCode.Char:
                    return (Char)((Byte)(stream.ReadByte()));
                case TypeCode.DateTime:
                    return DateTime.FromBinary(stream.ReadInt64());
                case TypeCode.Empty:
                case TypeCode.DBNull:
                    return null;
                case TypeCode.Decimal:
                    return stream.ReadDecimal();
                case TypeCode.Double:
                    return stream.ReadDouble();
                case TypeCode.Int16:
                    return stream.ReadInt16();
                case TypeCode.Int32:
                    return stream.ReadInt32();
                case TypeCode.Int64:
                    return stream.ReadInt64();
                case TypeCode.Object:

                    // Reads the Int16 subtag WriteObject placed after the Object tag; any subtag
                    // other than Guid or byte array throws.
                    var objtype = (ObjectType)stream.ReadInt16();
                    switch (objtype)
                    {
                        case ObjectType.Guid:
                            return stream.ReadGuid();
                        case ObjectType.BytesArray:
                            var length = stream.ReadInt32();
                            var tem = new Byte[length];
                            stream.Read(tem, 0, length);
                            return tem;
                        default:
                            throw new NotSupportedException();
                    }

                case TypeCode.SByte:
                    return (SByte)stream.ReadByte();
                case TypeCode.Single:
                    return stream.ReadSingle();
                case TypeCode.String:
                    return stream.ReadString();
                case TypeCode.UInt16:
                    return stream.ReadUInt16();
                case TypeCode.UInt32:
                    return stream.ReadUInt32();
                case TypeCode.UInt64:
                    return stream.ReadUInt64();
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Classifies a run-time type for the Object subtag: Guid and byte arrays get their own
        /// values, Nullable&lt;T&gt; gets NullableValueType, and everything else is NotSupport.
        /// </summary>
        internal static ObjectType GetObjectType(this Type type)
        {
            if (type == typeof(Guid))
            {
                return ObjectType.Guid;
            }
            if (type == typeof(Byte[]))
            {
                return ObjectType.BytesArray;
            }
            else
            {
                if (IsNullableValueType(type))
                {
                    return ObjectType.NullableValueType;
                }
                return ObjectType.NotSupport;
            }
        }

        /// <summary>
        /// True only for closed Nullable&lt;T&gt; types; for example typeof(int?) gives true, while
        /// typeof(int) and typeof(List&lt;int&gt;) give false.
        /// </summary>
        internal static Boolean IsNullableValueType(this Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
        }

        /// <summary>
        /// Unwraps Nullable&lt;T&gt; first and then enums, so both layers go in one call; an enum E
        /// based on byte, passed as E?, becomes E and then Byte. Other types come back unchanged,
        /// and null throws ArgumentNullException.
        /// </summary>
        public static Type GetUnderlyingType(this Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            // 类型转换
            if (type.IsNullableValueType())
            {
                type = type.GetGenericArguments()[0];
            }

            // Enum: 返回真实类型
            if (type.IsEnum)
            {
                type = Enum.GetUnderlyingType(type);
            }

            return type;
        }
        #endregion
    }
}
