// Stand-in for the protobuf-net-data package's ProtoBuf.Data.DataSerializer (not served by the
// package registries here). It keeps the calls the code makes - Serialize a DataTable or an
// IDataReader (every result set) into a stream, read back a DataTable or an IDataReader - on a
// compact binary layout of its own, so both ends of a channel must use this same stand-in:
//   per result set: 1, column count, (name, type code) per column, rows as 1 + values, then 0;
//   after the last result set: 0.   Each value is a null flag, then the value.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace ProtoBuf.Data
{
    public static class DataSerializer
    {
        private enum TypeCode : byte
        {
            String = 0, Boolean, Byte, Int16, Int32, Int64, Single, Double, Decimal, DateTime, Guid,
            Bytes, Char, TimeSpan, SByte, UInt16, UInt32, UInt64
        }

        private static readonly Dictionary<Type, TypeCode> codes = new Dictionary<Type, TypeCode>
        {
            { typeof(string), TypeCode.String }, { typeof(bool), TypeCode.Boolean }, { typeof(byte), TypeCode.Byte },
            { typeof(short), TypeCode.Int16 }, { typeof(int), TypeCode.Int32 }, { typeof(long), TypeCode.Int64 },
            { typeof(float), TypeCode.Single }, { typeof(double), TypeCode.Double }, { typeof(decimal), TypeCode.Decimal },
            { typeof(DateTime), TypeCode.DateTime }, { typeof(Guid), TypeCode.Guid }, { typeof(byte[]), TypeCode.Bytes },
            { typeof(char), TypeCode.Char }, { typeof(TimeSpan), TypeCode.TimeSpan }, { typeof(sbyte), TypeCode.SByte },
            { typeof(ushort), TypeCode.UInt16 }, { typeof(uint), TypeCode.UInt32 }, { typeof(ulong), TypeCode.UInt64 },
        };

        private static readonly Type[] types =
        {
            typeof(string), typeof(bool), typeof(byte), typeof(short), typeof(int), typeof(long), typeof(float),
            typeof(double), typeof(decimal), typeof(DateTime), typeof(Guid), typeof(byte[]), typeof(char),
            typeof(TimeSpan), typeof(sbyte), typeof(ushort), typeof(uint), typeof(ulong)
        };

        /// <summary>Writes the table's rows (one result set).</summary>
        public static void Serialize(Stream stream, DataTable dataTable)
        {
            using (var reader = dataTable.CreateDataReader())
                Serialize(stream, reader);
        }

        /// <summary>Writes every result set of the reader, from where it stands to the last.</summary>
        public static void Serialize(Stream stream, IDataReader reader)
        {
            using (var w = new BinaryWriter(stream, Encoding.UTF8, true))
            {
                do
                {
                    w.Write((byte)1);
                    int n = reader.FieldCount;
                    var cols = new TypeCode[n];
                    w.Write(n);
                    for (int i = 0; i < n; i++)
                    {
                        // A type outside the table above travels as its invariant text.
                        TypeCode code;
                        if (!codes.TryGetValue(reader.GetFieldType(i), out code)) code = TypeCode.String;
                        cols[i] = code;
                        w.Write(reader.GetName(i) ?? string.Empty);
                        w.Write((byte)code);
                    }
                    while (reader.Read())
                    {
                        w.Write((byte)1);
                        for (int i = 0; i < n; i++)
                        {
                            object v = reader.GetValue(i);
                            bool isNull = v == null || v is DBNull;
                            w.Write(isNull);
                            if (!isNull) WriteValue(w, cols[i], v);
                        }
                    }
                    w.Write((byte)0);
                } while (reader.NextResult());
                w.Write((byte)0);
            }
        }

        /// <summary>Reads the first result set as a table.</summary>
        public static DataTable DeserializeDataTable(Stream stream)
        {
            using (var r = new BinaryReader(stream, Encoding.UTF8, true))
                return ReadTable(r) ?? new DataTable();
        }

        /// <summary>Reads every result set; the reader moves between them with NextResult.</summary>
        public static IDataReader Deserialize(Stream stream)
        {
            // Unlike protobuf-net-data, whose reader pulls rows from the stream as it is read,
            // this stub reads every result set into memory before returning.
            var tables = new List<DataTable>();
            using (var r = new BinaryReader(stream, Encoding.UTF8, true))
            {
                DataTable t;
                while ((t = ReadTable(r)) != null) tables.Add(t);
            }
            if (tables.Count == 0) tables.Add(new DataTable());
            return new DataTableReader(tables.ToArray());
        }

        private static DataTable ReadTable(BinaryReader r)
        {
            if (r.BaseStream.Position >= r.BaseStream.Length || r.ReadByte() == 0) return null;
            var table = new DataTable();
            int n = r.ReadInt32();
            var cols = new TypeCode[n];
            for (int i = 0; i < n; i++)
            {
                string name = r.ReadString();
                cols[i] = (TypeCode)r.ReadByte();
                // Result sets may repeat a column name (select a.x, b.x); the copy gets a suffix.
                string unique = name;
                for (int k = 1; table.Columns.Contains(unique); k++) unique = name + k;
                table.Columns.Add(unique, types[(int)cols[i]]);
            }
            var values = new object[n];
            while (r.ReadByte() == 1)
            {
                for (int i = 0; i < n; i++)
                    values[i] = r.ReadBoolean() ? (object)DBNull.Value : ReadValue(r, cols[i]);
                table.Rows.Add(values);
            }
            table.AcceptChanges();
            return table;
        }

        private static void WriteValue(BinaryWriter w, TypeCode code, object v)
        {
            switch (code)
            {
                case TypeCode.Boolean: w.Write((bool)v); break;
                case TypeCode.Byte: w.Write((byte)v); break;
                case TypeCode.Int16: w.Write((short)v); break;
                case TypeCode.Int32: w.Write((int)v); break;
                case TypeCode.Int64: w.Write((long)v); break;
                case TypeCode.Single: w.Write((float)v); break;
                case TypeCode.Double: w.Write((double)v); break;
                case TypeCode.Decimal: w.Write((decimal)v); break;
                case TypeCode.DateTime: w.Write(((DateTime)v).ToBinary()); break;
                case TypeCode.Guid: w.Write(((Guid)v).ToByteArray()); break;
                case TypeCode.Bytes: var b = (byte[])v; w.Write(b.Length); w.Write(b); break;
                case TypeCode.Char: w.Write((char)v); break;
                case TypeCode.TimeSpan: w.Write(((TimeSpan)v).Ticks); break;
                case TypeCode.SByte: w.Write((sbyte)v); break;
                case TypeCode.UInt16: w.Write((ushort)v); break;
                case TypeCode.UInt32: w.Write((uint)v); break;
                case TypeCode.UInt64: w.Write((ulong)v); break;
                default: w.Write(Convert.ToString(v, CultureInfo.InvariantCulture)); break;
            }
        }

        private static object ReadValue(BinaryReader r, TypeCode code)
        {
            switch (code)
            {
                case TypeCode.Boolean: return r.ReadBoolean();
                case TypeCode.Byte: return r.ReadByte();
                case TypeCode.Int16: return r.ReadInt16();
                case TypeCode.Int32: return r.ReadInt32();
                case TypeCode.Int64: return r.ReadInt64();
                case TypeCode.Single: return r.ReadSingle();
                case TypeCode.Double: return r.ReadDouble();
                case TypeCode.Decimal: return r.ReadDecimal();
                case TypeCode.DateTime: return DateTime.FromBinary(r.ReadInt64());
                case TypeCode.Guid: return new Guid(r.ReadBytes(16));
                case TypeCode.Bytes: return r.ReadBytes(r.ReadInt32());
                case TypeCode.Char: return r.ReadChar();
                case TypeCode.TimeSpan: return new TimeSpan(r.ReadInt64());
                case TypeCode.SByte: return r.ReadSByte();
                case TypeCode.UInt16: return r.ReadUInt16();
                case TypeCode.UInt32: return r.ReadUInt32();
                case TypeCode.UInt64: return r.ReadUInt64();
                default: return r.ReadString();
            }
        }
    }
}
