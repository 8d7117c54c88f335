/*
 * Carries SQL Server command parameters and command results in a form that can be serialized.
 * SqlParameterBase holds a parameter's name, SqlDbType, direction, size and scale, plus its value
 * flattened to a byte array. FromSqlParameter and SerializeObject build that form from a
 * System.Data.SqlClient.SqlParameter, and ToSqlParameter and ToObject rebuild the parameter from
 * it. Both directions switch on the same SqlDbType, so the byte layout written for a type must
 * match the one read back for it. Decimals go through the paired helpers GetBytesFromDeciaml and
 * GetDecimal. The result classes carry a success flag and a message, optionally with a typed,
 * string or object payload.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace RalriTix.ClientModels
{
    /// <summary>
    /// 对应 System.Data.SqlClient.SqlParameter
    /// </summary>
    [Serializable]
    public class SqlParameterBase
    {
        /// <summary>
        /// 变量名
        /// </summary>
        public string ParameterName
        {
            set;
            get;
        }

        /// <summary>
        /// 将来要传输的值
        /// </summary>
        public byte[] Value
        {
            // Holds the bytes SerializeObject produced for DbType. A null array stands for a
            // database null, which ToObject turns back into DBNull.Value.
            set;
            get;
        }

        /// <summary>
        /// 是否输出参数
        /// </summary>
        public bool isOutPut
        {
            set;
            get;
        }

        /// <summary>
        /// 变量类型（注意要和实际相同，不然会报异常）
        /// </summary>
        public System.Data.SqlDbType DbType
        {
            // Chooses both the SqlParameter constructor in ToSqlParameter and the byte layout in
            // SerializeObject and ToObject, so it must be the type the value was serialized with.
            set;
            get;
        }

        /// <summary>
        /// ParameterDirection： Input、Output、 InputOutput、 ReturnValue
        /// Input 仅将实际参数传入到 stored procedures（存储过程）或 parameterized queries（参数化查询）中的 parameter object（参数对象）内， 如果参数未指定方向， 即为此默认值。
        /// Output Output 表示将值从 stored procedures（存储过程）或 parameterized queries（参数化查询）的 parameter object（参数对象）传到实际参数， 以进一步处理。
        /// InputOutput 一个参数可以将值传入 stored procedures（存储过程）或 parameterized queries（参数化查询）， 并将其值返回到实际参数， 以进一步处理。
        /// ReturnValue 指示此参数表示从存储过程或其他调用程序中返回的值。
        /// </summary>
        public System.Data.ParameterDirection Direction
        {
            set;
            get;
        }

        /// <summary>
        /// Backing field that stays 0 unless set. ToSqlParameter passes it as the size for
        /// character, binary and Decimal types and ignores it for all other types.
        /// </summary>
        Int32 length = 0;
        /// <summary>
        /// 变量长度
        /// </summary>
        public Int32 Length
        {
            set
            {
                length = value;
            }
            get
            {
                return length;
            }
        }

        /// <summary>
        /// Backing field. Only the Decimal branch of ToSqlParameter copies it onto the rebuilt
        /// parameter.
        /// </summary>
        Byte scale = 0;
        /// <summary>
        /// 变量小数点后的位数，（属性对decimal有效）
        /// </summary>
        public Byte Scale
        {
            set
            {
                scale = value;
            }
            get
            {
                return scale;
            }
        }


        /// <summary>
        /// 转换为SqlParameter
        /// </summary>
        public System.Data.SqlClient.SqlParameter ToSqlParameter()
        {
            // Delegates to the static overload, so both give the same result and throw
            // NotSupportedException in the same cases.
            return ToSqlParameter(this);
        }


        /// <summary>
        /// Rebuilds a SqlParameter in three steps: choose a constructor by DbType, copy Direction,
        /// then decode Value. Fixed-size types get only a name and a type. Char, VarChar, NChar,
        /// NVarChar, Binary and VarBinary also get Length as the size. Decimal gets Length as the
        /// size plus Scale. Variant, Timestamp, Udt, Time, DateTimeOffset and any unlisted type
        /// throw NotSupportedException before anything is decoded.
        /// </summary>
        public static System.Data.SqlClient.SqlParameter ToSqlParameter(SqlParameterBase p)
        {
            System.Data.SqlClient.SqlParameter parameter = null;

            switch (p.DbType)
            {
                case System.Data.SqlDbType.SmallInt:
                case System.Data.SqlDbType.Int:
                case System.Data.SqlDbType.Real:
                case System.Data.SqlDbType.UniqueIdentifier:
                case System.Data.SqlDbType.SmallDateTime:
                case System.Data.SqlDbType.TinyInt:
                case System.Data.SqlDbType.Bit:
                case System.Data.SqlDbType.NText:
                case System.Data.SqlDbType.Xml:
                case System.Data.SqlDbType.Float:
                case System.Data.SqlDbType.Image:
                case System.Data.SqlDbType.Text:
                case System.Data.SqlDbType.DateTime:
                case System.Data.SqlDbType.Date:
                case System.Data.SqlDbType.BigInt:
                case System.Data.SqlDbType.Money:
                case System.Data.SqlDbType.SmallMoney:
                case System.Data.SqlDbType.DateTime2:
                    parameter = new System.Data.SqlClient.SqlParameter(p.ParameterName, p.DbType);
                    break;
                case System.Data.SqlDbType.Char:
                case System.Data.SqlDbType.VarChar:
                case System.Data.SqlDbType.NChar:
                case System.Data.SqlDbType.NVarChar:
                case System.Data.SqlDbType.Binary:
                case System.Data.SqlDbType.VarBinary:
                    parameter = new System.Data.SqlClient.SqlParameter(p.ParameterName, p.DbType, p.Length);
                    break;
                case System.Data.SqlDbType.Decimal:
                    parameter = new System.Data.SqlClient.SqlParameter(p.ParameterName, p.DbType, p.Length);
                    parameter.Scale = p.Scale;
                    break;
                case System.Data.SqlDbType.Variant:
                case System.Data.SqlDbType.Timestamp:
                case System.Data.SqlDbType.Udt:
                case System.Data.SqlDbType.Time:
                case System.Data.SqlDbType.DateTimeOffset:
                    throw new System.NotSupportedException();
                default:
                    throw new System.NotSupportedException();
            }

            parameter.Direction = p.Direction;
            // A null Value becomes DBNull.Value here, the value ADO.NET uses for a database null.
            parameter.Value = ToObject(p.DbType, p.Value);
            return parameter;
        }

        /// <summary>
        /// 将SqlParameter转换为可传输的参数，值序列化为数组
        /// </summary>
        /// <param name="parameter"></param>
        public static SqlParameterBase FromSqlParameter(System.Data.SqlClient.SqlParameter parameter)
        {
            // Copies the metadata straight across: Size becomes Length, and Scale is kept so
            // ToSqlParameter can restore a Decimal's size and scale. isOutPut is not set here and
            // keeps its default of false.
            SqlParameterBase param = new SqlParameterBase()
            {
                DbType = parameter.SqlDbType,
                Direction = parameter.Direction,
                Length = parameter.Size,
                ParameterName = parameter.ParameterName,
                Scale = parameter.Scale,
            };
            // Encodes by the declared SqlDbType rather than by the value's runtime type. A value
            // whose boxed type does not match the declared type fails at the cast inside
            // SerializeObject.
            param.Value = SerializeObject(parameter.SqlDbType, parameter.Value);
            return param;
        }



        /// <summary>
        /// 序列化 SQL 参数 自定义
        /// </summary>
        /// <param name="dbType"></param>
        /// <param name="o"></param>
        public static byte[] SerializeObject(System.Data.SqlDbType dbType, object o)
        {
            // Turns a value into bytes using the layout of its SqlDbType. Integers, floats and Bit
            // use BitConverter bytes in the machine's byte order, and GUIDs use ToByteArray. Every
            // date type stores DateTime.ToBinary as 8 bytes. Money, SmallMoney and Decimal store
            // the 16 bytes from Decimal.GetBits, and binary types store the array as given. Each
            // cast is an unboxing or reference cast, so the boxed value must be exactly that type:
            // a long passed for Int, for example, throws InvalidCastException, which the catch
            // passes on.
            try
            {
                // Null and DBNull both map to a null array, the form ToObject turns back into
                // DBNull.Value. A null therefore round-trips without any type check.
                if (o == null || o == DBNull.Value) return null;

                byte[] result = null;

                switch (dbType)
                {
                    case System.Data.SqlDbType.BigInt:
                        result = BitConverter.GetBytes((Int64)o);
                        break;
                    case System.Data.SqlDbType.SmallInt:
                        result = BitConverter.GetBytes((Int16)o);
                        break;
                    case System.Data.SqlDbType.Int:
                        result = BitConverter.GetBytes((Int32)o);
                        break;
                    case System.Data.SqlDbType.UniqueIdentifier:
                        // Guid.ToByteArray yields 16 bytes, the length the Guid(byte[])
                        // constructor in ToObject needs.
                        result = ((Guid)o).ToByteArray();
                        break;
                    case System.Data.SqlDbType.Date:
                        // ToBinary packs ticks and DateTimeKind into one Int64, so FromBinary on
                        // the reading side restores both. The same 8-byte form is used for Date,
                        // DateTime, SmallDateTime and DateTime2.
                        result = BitConverter.GetBytes(((DateTime)o).ToBinary());
                        break;
                    case System.Data.SqlDbType.DateTime:
                        result = BitConverter.GetBytes(((DateTime)o).ToBinary());
                        break;
                    case System.Data.SqlDbType.SmallDateTime:
                        result = BitConverter.GetBytes(((DateTime)o).ToBinary());
                        break;
                    case System.Data.SqlDbType.DateTime2:
                        result = BitConverter.GetBytes(((DateTime)o).ToBinary());
                        break;
                    case System.Data.SqlDbType.Float:
                        result = BitConverter.GetBytes((double)o);
                        break;
                    case System.Data.SqlDbType.Real:
                        result = BitConverter.GetBytes((float)o);
                        break;
                    case System.Data.SqlDbType.TinyInt:
                        // The value is widened to short, so two bytes are written, and ToObject
                        // reads only the first. On a little-endian machine that first byte is the
                        // value itself: 200 gives bytes 200, 0.
                        result = BitConverter.GetBytes((short)(byte)o);
                        break;
                    case System.Data.SqlDbType.Bit:
                        result = BitConverter.GetBytes((bool)o);
                        break;

                    case System.Data.SqlDbType.Money:
                        // Money and SmallMoney share the Decimal layout, so all three decode with
                        // GetDecimal.
                        result = GetBytesFromDeciaml((Decimal)o);
                        break;
                    case System.Data.SqlDbType.SmallMoney:
                        result = GetBytesFromDeciaml((Decimal)o);
                        break;
                    case System.Data.SqlDbType.Text:
                        // Text, NText, NChar and NVarChar are written as UTF-8, while Char,
                        // VarChar and Xml below use Encoding.Default. ToObject decodes each type
                        // with the same encoding it was written with. Encoding.Default depends on
                        // the runtime and the machine, so both ends must share it for non-ASCII
                        // text to round-trip.
                        result = System.Text.Encoding.UTF8.GetBytes((String)o);
                        break;
                    case System.Data.SqlDbType.NText:
                        result = System.Text.Encoding.UTF8.GetBytes((String)o);
                        break;

                    case System.Data.SqlDbType.Char:
                        result = System.Text.Encoding.Default.GetBytes((String)o);
                        break;
                    case System.Data.SqlDbType.NChar:
                        result = System.Text.Encoding.UTF8.GetBytes((String)o);
                        break;
                    case System.Data.SqlDbType.NVarChar:
                        result = System.Text.Encoding.UTF8.GetBytes((String)o);
                        break;
                    case System.Data.SqlDbType.VarChar:
                        result = System.Text.Encoding.Default.GetBytes((String)o);
                        break;
                    case System.Data.SqlDbType.Xml:
                        result = System.Text.Encoding.Default.GetBytes((String)o);
                        break;

                    case System.Data.SqlDbType.Binary:
                        // The array itself is stored, not a copy, so later changes to the caller's
                        // array show up in Value.
                        result = (Byte[])o;
                        break;
                    case System.Data.SqlDbType.Image:
                        result = (Byte[])o;
                        break;
                    case System.Data.SqlDbType.VarBinary:
                        result = (Byte[])o;
                        break;
                    case System.Data.SqlDbType.Decimal:
                        result = GetBytesFromDeciaml((Decimal)o);
                        break;
                    // These types have no byte layout here and throw NotSupportedException, as
                    // does any type not listed.
                    case System.Data.SqlDbType.Variant:
                    case System.Data.SqlDbType.Timestamp:
                    case System.Data.SqlDbType.Udt:
                    case System.Data.SqlDbType.Time:
                    case System.Data.SqlDbType.DateTimeOffset:
                        throw new System.NotSupportedException();
                    default:
                        throw new System.NotSupportedException();
                }
                return result;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 反序列化 SQL 参数 自定义
        /// </summary>
        /// <param name="dbType"></param>
        /// <param name="buffer"></param>
        public static object ToObject(System.Data.SqlDbType dbType, byte[] buffer)
        {
            // Reverses SerializeObject for the same SqlDbType, reading from offset 0 of the
            // buffer. A buffer shorter than the type's width, for example 2 bytes for BigInt,
            // makes BitConverter throw, and that exception is passed on. Strings decode with the
            // encoding they were written with, and binary types return the buffer itself.
            try
            {
                // A null buffer is the serialized form of null or DBNull. It returns DBNull.Value
                // for every type, even an unsupported one, because this check runs before the
                // switch can throw.
                if (buffer == null) return DBNull.Value;

                switch (dbType)
                {
                    case System.Data.SqlDbType.BigInt:
                        return BitConverter.ToInt64(buffer, 0);
                    case System.Data.SqlDbType.SmallInt:
                        return BitConverter.ToInt16(buffer, 0);
                    case System.Data.SqlDbType.Int:
                        return BitConverter.ToInt32(buffer, 0);
                    case System.Data.SqlDbType.UniqueIdentifier:
                        // Needs exactly 16 bytes, as written by Guid.ToByteArray.
                        return new System.Guid(buffer);
                    case System.Data.SqlDbType.Date:
                        return DateTime.FromBinary(BitConverter.ToInt64(buffer, 0));
                    case System.Data.SqlDbType.DateTime:
                        return DateTime.FromBinary(BitConverter.ToInt64(buffer, 0));
                    case System.Data.SqlDbType.SmallDateTime:
                        return DateTime.FromBinary(BitConverter.ToInt64(buffer, 0));
                    case System.Data.SqlDbType.DateTime2:
                        return DateTime.FromBinary(BitConverter.ToInt64(buffer, 0));
                    case System.Data.SqlDbType.Float:
                        return BitConverter.ToDouble(buffer, 0);
                    case System.Data.SqlDbType.Real:
                        return BitConverter.ToSingle(buffer, 0);
                    case System.Data.SqlDbType.TinyInt:
                        // Reads the low byte of the two bytes written for TinyInt and ignores the
                        // other.
                        return (byte)buffer[0];
                    case System.Data.SqlDbType.Bit:
                        return BitConverter.ToBoolean(buffer, 0);

                    case System.Data.SqlDbType.Money:
                        // Money, SmallMoney and Decimal all use GetDecimal, which needs the full
                        // 16 bytes.
                        return GetDecimal(buffer);
                    case System.Data.SqlDbType.SmallMoney:
                        return GetDecimal(buffer);
                    case System.Data.SqlDbType.Text:
                        return System.Text.Encoding.UTF8.GetString(buffer);
                    case System.Data.SqlDbType.NText:
                        return System.Text.Encoding.UTF8.GetString(buffer);

                    case System.Data.SqlDbType.Char:
                        return System.Text.Encoding.Default.GetString(buffer);
                    case System.Data.SqlDbType.NChar:
                        return System.Text.Encoding.UTF8.GetString(buffer);
                    case System.Data.SqlDbType.NVarChar:
                        return System.Text.Encoding.UTF8.GetString(buffer);
                    case System.Data.SqlDbType.VarChar:
                        return System.Text.Encoding.Default.GetString(buffer);
                    case System.Data.SqlDbType.Xml:
                        return System.Text.Encoding.Default.GetString(buffer);

                    case System.Data.SqlDbType.Binary:
                        return (Byte[])buffer;
                    case System.Data.SqlDbType.Image:
                        return buffer;
                    case System.Data.SqlDbType.VarBinary:
                        return buffer;
                    case System.Data.SqlDbType.Decimal:
                        return GetDecimal(buffer);
                    case System.Data.SqlDbType.Variant:
                    case System.Data.SqlDbType.Timestamp:
                    case System.Data.SqlDbType.Udt:
                    case System.Data.SqlDbType.Time:
                    case System.Data.SqlDbType.DateTimeOffset:
                        throw new System.NotSupportedException();
                    default:
                        throw new System.NotSupportedException();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Decimal.GetBits returns four ints: the low, middle and high 32 bits of the 96-bit
        /// integer, then a flags word with the scale in bits 16 to 23 and the sign in bit 31. Each
        /// int becomes 4 bytes in that order, giving 16 bytes. Example: 1.5m is 15 with scale 1, so
        /// the ints are 15, 0, 0 and 0x00010000.
        /// </summary>
        private static byte[] GetBytesFromDeciaml(decimal d)
        {
            int[] bits = Decimal.GetBits(d);

            List<byte> buffer = new List<byte>();
            foreach (int i in bits)
                buffer.AddRange(BitConverter.GetBytes(i));

            return buffer.ToArray();
        }

        /// <summary>
        /// Reads the four ints back from offsets 0, 4, 8 and 12, so the buffer needs at least 16
        /// bytes.
        /// </summary>
        private static decimal GetDecimal(byte[] buffer)
        {
            int i1 = BitConverter.ToInt32(buffer, 0);
            int i2 = BitConverter.ToInt32(buffer, 4);
            int i3 = BitConverter.ToInt32(buffer, 8);
            int i4 = BitConverter.ToInt32(buffer, 12);

            bool sign;
            // Bit 31 of the flags word is the sign. It is tested and then cleared so the shift
            // below sees only the scale. Example: -1.5m has flags 0x80010000, giving sign true and
            // flags 0x00010000.
            if ((i4 & (1 << 31)) == 0)
            {
                sign = false;
            }
            else
            {
                sign = true;
                i4 ^= (1 << 31);
            }

            // Shifting right by 16 moves the scale to the low byte, so 0x00010000 gives scale 1.
            // With the low int 15, the -1.5m example becomes new decimal(15, 0, 0, true, 1).
            byte scale = (byte)(i4 >> 16);

            return new decimal(i1, i2, i3, sign, scale);
        }
    }



    /// <summary>
    /// 客户端注册给上位机的Reply参数类型,用来进行不同业务走不同类型.
    /// </summary>
    [Serializable]
    public class ClientMobileReportResult
    {
        /// <summary>For readers that need it (JavaScriptSerializer in the report console).</summary>
        public ClientMobileReportResult() { }
        /// <summary>
        /// Sets both members at once. The parameterless constructor leaves State false and Message
        /// null.
        /// </summary>
        public ClientMobileReportResult(bool state, string message)
        {
            State = state;
            Message = message;
        }

        /// <summary>
        /// 结果：成功 或者 错误
        /// </summary>
        public bool State { get; set; }
        /// <summary>
        /// 结果说明
        /// </summary>
        public string Message { get; set; }
    }


    /// <summary>
    /// 客户端转发客户端的 ReportResult<T> 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    public class ClientMobileReportResult<T>: ClientMobileReportResult
    {
        /// <summary>
        /// Lets readers that need a parameterless constructor build the generic type too. It leaves
        /// Result as default(T) and State false.
        /// </summary>
        public ClientMobileReportResult() { }
        /// <summary>
        /// Passes state and message to the base constructor, so code that ignores Result can treat
        /// this as a plain ClientMobileReportResult.
        /// </summary>
        public ClientMobileReportResult(T result,bool state,string message)
            : base(state, message)
        {
            Result = result;
            
        }
        /// <summary>
        /// 返回的结果
        /// </summary>
        public T Result { get; set; }
    }
    /// <summary>
    /// Has the same State and Message pair as ClientMobileReportResult, plus a string payload in
    /// Result and an object payload in Value, which different constructors fill.
    /// </summary>
    [Serializable]
    public class ResultInfo
    {
        /// <summary>
        /// Leaves State false and every other member null.
        /// </summary>
        public ResultInfo() { }

        public ResultInfo(bool state, string message)
        {
            State = state;
            Message = message;
        }

        /// <summary>
        /// When the third argument is a string or the literal null, overload resolution picks this
        /// constructor over the object one. The text goes into Result and Value stays null.
        /// </summary>
        public ResultInfo(bool state, string message, string result)
        {
            State = state;
            Message = message;
            Result = result;
        }

        /// <summary>
        /// Chosen when the argument's compile-time type is not string. A string held in an object
        /// variable still lands here, in Value, and Result stays null.
        /// </summary>
        public ResultInfo(bool state, string message, object result)
        {
            State = state;
            Message = message;
            Value = result;
        }


        /// <summary>
        /// 结果：成功 或者 错误
        /// </summary>
        public bool State { get; set; }
        /// <summary>
        /// 结果说明
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 返回的结果集
        /// </summary>
        public string Result { get; set; }
        /// <summary>
        /// 返回的值
        /// </summary>
        public object Value { get; set; }
    }
}
