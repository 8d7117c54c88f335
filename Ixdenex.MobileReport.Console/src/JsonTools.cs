/*
 * Conversion helpers for the report console: two JSON engines, BinaryFormatter round trips, file
 * reading, a reflection-built insert fragment, base64 text and Deflate compression. The pairs that
 * reverse each other are ObjectToByte with ByteToObject, DataSetToString with
 * Convert.FromBase64String followed by ByteToObject<DataSet>, stringToBase64String with
 * Base64StringToString, and Compression in its two modes. Failures propagate as exceptions
 * everywhere except Compression, which returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization.Formatters.Binary;

namespace Ixdenex.MobileReport.Console
{
    [Serializable()]
    public class JsonTools
    {
        /// <summary>
        /// 将Java对象转换成Json字符串
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns></returns>
        public static string JavaObjectToJson(object obj)
        {
            // MaxJsonLength is raised to Int32.MaxValue so the serializer's default length limit
            // does not reject large objects. JavaJsonToObject uses the same setting for the
            // reverse step.
            return new System.Web.Script.Serialization.JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue }.Serialize(obj);
        }


        /// <summary>
        /// 将C#对象转换为JSON格式数据
        /// </summary>
        /// <param name="obj">object</param>
        /// <returns>json</returns>
        public static string ObjectToJson(object obj)
        {
            // The contract is built from the runtime type, so obj must not be null. The
            // serializer's output bytes are decoded as UTF-8.
            DataContractJsonSerializer dataJson = new DataContractJsonSerializer(obj.GetType());
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            dataJson.WriteObject(stream, obj);
            byte[] dataBytes = new byte[stream.Length];
            stream.Position = 0;
            stream.Read(dataBytes, 0, (int)stream.Length);
            return System.Text.Encoding.UTF8.GetString(dataBytes);
        }


        /// <summary>
        /// 将JSON格式的字符串转换为对象
        /// </summary>
        /// <param name="jsonString">json数据格式的字符串</param>
        /// <param name="obj">object</param>
        /// <returns></returns>
        public static object JsonToObject(string jsonString, object obj)
        {
            // obj is used only for its runtime type. The result is a new instance that the caller
            // must cast, and obj itself is left unchanged.
            DataContractJsonSerializer dataJson = new DataContractJsonSerializer(obj.GetType());
            MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(jsonString));
            return dataJson.ReadObject(stream);
        }


        /// <summary>
        /// 将Java Json字符串转换成对象
        /// </summary>
        /// <param name="jsonString"></param>
        /// <returns></returns>
        public static T JavaJsonToObject<T>(string jsonString)
        {
            try
            {
                return new System.Web.Script.Serialization.JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue }.Deserialize<T>(jsonString);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// 对象转换成二进制
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static byte[] ObjectToByte(object ds)
        {
            // BinaryFormatter needs every type in the graph to be serializable, otherwise it
            // throws. ByteToObject<T> reverses the result.
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            try
            {
                //序列化对象
                binaryFormatter.Serialize(ms, ds);
                ms.Seek(0, SeekOrigin.Begin);
                return ms.ToArray();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ms.Close();
                ms.Dispose();
            }
        }

        /// <summary>
        /// 根据文件路径获取文件二进制信息
        /// </summary>
        /// <param name="path">文件信息</param>
        /// <returns></returns>
        public static byte[] GetObjDBContent(string path)
        {
            string path1 = path;
            int filelen = 0;

            // FileMode.Open throws if the file does not exist. The file is read in one call into
            // an array sized by its length.
            FileStream filestream = new FileStream(path1, FileMode.Open);
            filelen = (int)filestream.Length;

            byte[] a = new byte[filelen];//建立一个字节数组

            filestream.Seek(0, SeekOrigin.Begin);
            filestream.Read(a, 0, filelen);

            filestream.Close();

            return a;
        }

        /// <summary>
        /// 获取insert语句
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetInsertSql(object obj, ref List<SqlParameter> sqlParameters)
        {
            // Builds only the part after the table name: properties A and B give
            // "A,B)values(@A,@B)", so the caller supplies the leading "insert into table(" text.
            // One parameter per property is appended to sqlParameters, which must not be null and
            // is not cleared first.
            string sql = "";

            foreach (System.Reflection.PropertyInfo property in obj.GetType().GetProperties())
            {
                sql += property.Name.Trim() + ",";
            }
            // With no public properties sql is still empty here, so Substring gets a length of -1
            // and throws.
            sql = sql.Substring(0, sql.Length - 1) + ")values(";

            foreach (System.Reflection.PropertyInfo property in obj.GetType().GetProperties())
            {
                sql += "@" + property.Name.Trim() + ",";

                object value = property.GetValue(obj, null);

                if (property.PropertyType == typeof(bool))
                {
                    // bool values are sent as the strings "1" and "0". Null values of other types
                    // are sent as "".
                    sqlParameters.Add(new SqlParameter("@" + property.Name.Trim(), (bool.Parse(value.ToString()) ? "1" : "0")));
                }
                else
                {
                    sqlParameters.Add(new SqlParameter("@" + property.Name.Trim(), value == null ? "" : value));
                }
            }
            sql = sql.Substring(0, sql.Length - 1) + ")";

            return sql;
        }

        /// <summary>
        /// base64转字符串
        /// </summary>
        /// <param name="base64"></param>
        /// <returns></returns>
        public static string Base64StringToString(string base64)
        {
            if (string.IsNullOrEmpty(base64))
            {
                return "";
            }
            byte[] bytes = Convert.FromBase64String(base64);
            // Encoding.Default is the machine's ANSI code page, so text round-trips with
            // stringToBase64String only on machines that share that code page.
            return Encoding.Default.GetString(bytes);
        }

        /// <summary>
        /// 字符串转成base64
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string stringToBase64String(string str)
        {
            // A null str makes GetBytes throw.
            return Convert.ToBase64String(Encoding.Default.GetBytes(str));
        }


        /// <summary>
        /// dataset序列化
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static string DataSetToString(DataSet ds)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            try
            {
                //序列化对象
                binaryFormatter.Serialize(ms, ds);
                
                ms.Seek(0, SeekOrigin.Begin);

                // The binary form is base64-encoded so the DataSet can travel as text. Decode it
                // with Convert.FromBase64String and ByteToObject<DataSet> to restore it.
                return Convert.ToBase64String(ms.ToArray());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ms.Close();
                ms.Dispose();
            }
        }

        /// <summary>
        /// 字节转对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T ByteToObject<T>(byte[] obj)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream(obj);
            try
            {
                // The cast throws InvalidCastException if the stored object is not a T.
                return (T)binaryFormatter.Deserialize(ms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ms.Close();
                ms.Dispose();
            }
        }

        public static byte[] Compression(byte[] data, System.IO.Compression.CompressionMode mode)
        {
            System.IO.Compression.DeflateStream ds = null;
           

            try
            {
                // leaveOpen is true so ms survives ds.Close(), and that Close flushes the final
                // Deflate block before ToArray. Reading ms earlier could miss the trailing bytes.
                if (mode == System.IO.Compression.CompressionMode.Compress)
                {
                    MemoryStream ms = new MemoryStream();
                    ds = new System.IO.Compression.DeflateStream(ms, mode, true); 
                    ds.Write(data, 0, data.Length);
                    ds.Close();
                    return ms.ToArray();
                }
                else
                {
                    // The input is copied into a rewound stream and inflated in 1024-byte chunks
                    // into outStream.
                    MemoryStream ms = new MemoryStream();
                    ms.Write(data, 0, data.Length);
                    ms.Flush();
                    ms.Position = 0;

                    ds = new System.IO.Compression.DeflateStream(ms, mode, true); 
                    MemoryStream outStream = new MemoryStream();
                    const int bsize = 1024;
                    var buf = new byte[bsize]; 
                    var count = 0;
                    do
                    {
                        count = ds.Read(buf, 0, bsize);
                        // A zero-byte read is retried once, so the loop ends only after two reads
                        // in a row return 0.
                        if (count == 0)
                            count = ds.Read(buf, 0, bsize);
                        outStream.Write(buf, 0, count);
                    }
                    while (count != 0); 

                    ds.Close();

                    return outStream.ToArray();
                }


            }
            catch
            {
                // Any exception, including null data or input that is not valid Deflate, yields
                // null instead of a throw.
                if (ds != null)
                    ds.Close();
                return null;
            }
            finally
            {
                if (ds != null)
                    ds.Close();
            }
        }
    }
}
