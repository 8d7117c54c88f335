/*
 * Static helpers that turn objects into bytes or text and back, and that compress data.
 * JavaScriptSerializer backs the Java* methods, Stringify and GetJsonValue;
 * DataContractJsonSerializer backs ObjectToJson and JsonToObject; BinaryFormatter backs
 * ObjectToByte, DataSetToString and ByteToObject. GZipCompression serves every isCompress path, so
 * a reader must pass the same flag the writer used. Compression (raw Deflate), Compress/DeCompress
 * (SharpZipLib zlib streams) and GZipCompression write different formats, so only matching pairs
 * read each other's output. The class keeps no fields, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace Ixdenex.Global
{
    /// <summary>
    /// 系统公用方法
    /// </summary>
    [Serializable]
    public class JsonTools
    {
        #region Json

        /// <summary>
        /// Json方式序列化
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static byte[] JavaObjectToJson(object obj, bool isCompress = false)
        {
            // Raising MaxJsonLength to int.MaxValue lifts JavaScriptSerializer's small default
            // limit, which otherwise makes Serialize throw InvalidOperationException on large
            // output. A call with one argument binds to the string overload below, so this
            // overload runs only when the flag is written out.
            JavaScriptSerializer s = new JavaScriptSerializer();
            //设置最大长度
            s.MaxJsonLength = int.MaxValue;
            //转换成json格式的字符串
            string strResult = s.Serialize(obj);
            // The text is encoded as UTF-8 and then gzipped. The result can be read only by
            // JavaJsonToObject<T>(bytes, true).
            if (isCompress)
            {
                var bytes = Encoding.UTF8.GetBytes(strResult);
                bytes = GZipCompression(bytes, CompressionMode.Compress);
                return bytes;
            }
            return Encoding.UTF8.GetBytes(strResult);

        }

        /// <summary>
        /// Json方式反序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonString"></param>
        /// <returns></returns>
        public static T JavaJsonToObject<T>(byte[] jsonString, bool isCompress = false)
        {
            // The bytes are un-gzipped before they are decoded as UTF-8, so the flag must match
            // the writer's. Bytes that were not gzipped make GZipStream throw
            // InvalidDataException.
            if (isCompress)
            {
                jsonString = GZipCompression(jsonString, CompressionMode.Decompress);
            }
            JavaScriptSerializer s = new JavaScriptSerializer();
            //设置最大长度
            s.MaxJsonLength = int.MaxValue;
            //转换成对象 
            return s.Deserialize<T>(Encoding.UTF8.GetString(jsonString));
        }

        /// <summary>
        /// Json方式序列化
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string JavaObjectToJson(object obj)
        {
            // Any call with a single object argument lands here and gets plain JSON text.
            JavaScriptSerializer s = new JavaScriptSerializer();
            //设置最大长度
            s.MaxJsonLength = int.MaxValue;
            //转换成json格式的字符串
            return s.Serialize(obj);
        }


        /// <summary>
        /// 对象JSON序列化
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
		public static string ObjectToJson(object obj)
        {
            // The object is written to a MemoryStream as UTF-8 JSON, the stream is rewound, and
            // its full length is copied into an array that is decoded back to a string.
            var stream = new MemoryStream();
            var dataBytes = new byte[stream.Length];
            if (true)
            {
                // The contract comes from the runtime type, not the declared one. A null obj
                // throws NullReferenceException at GetType.
                var serializer = new DataContractJsonSerializer(obj.GetType());
                stream = new MemoryStream();
                serializer.WriteObject(stream, obj);
                dataBytes = new byte[stream.Length];
                // Rewinding is needed because WriteObject leaves the position at the end, where
                // Read would copy nothing.
                stream.Position = 0;
            }
            stream.Read(dataBytes, 0, (int)stream.Length);
            return Encoding.UTF8.GetString(dataBytes);
        }

        /// <summary>
        /// JSON序列化成对象
        /// </summary>
        /// <param name="jsonString"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
		public static object JsonToObject(string jsonString, object obj)
        {
            // obj only supplies the target type. A new object is returned, and obj itself is left
            // unchanged.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
            MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
            return serializer.ReadObject(mStream);
        }

        /// <summary>
        /// Json方式反序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonString"></param>
        /// <returns></returns>
        public static T JavaJsonToObject<T>(string jsonString)
        {
            // The same length limit applies as on the serializing side, so very long input text
            // does not throw.
            JavaScriptSerializer s = new JavaScriptSerializer();
            //设置最大长度
            s.MaxJsonLength = int.MaxValue;
            //转换成对象 
            return s.Deserialize<T>(jsonString);
        }

        /// <summary>
        /// Json方式序列化 (same text as JavaObjectToJson)
        /// </summary>
        public static string ObjectToJavaJson(object obj)
        {
            // With one argument this binds to the string-returning JavaObjectToJson, so the output
            // is identical.
            return JavaObjectToJson(obj);
        }

        /// <summary>
        /// 对象转Json文本 (same text as JavaObjectToJson)
        /// </summary>
        public static string Stringify(object obj)
        {
            return JavaObjectToJson(obj);
        }

        /// <summary>
        /// Json对象中某个键的值的文本; null when the key is absent or its value is null
        /// </summary>
        public static string GetJsonValue(string json, string key)
        {
            // The whole text is parsed as a JSON object. Text that is not an object, such as an
            // array, fails the conversion to a dictionary.
            Dictionary<string, object> obj = JavaJsonToObject<Dictionary<string, object>>(json);
            object value;
            // For example, with {"a":1,"b":true,"c":null}, key "a" gives "1", "b" gives "True",
            // and "c" or a missing key gives null. A nested object gives its Dictionary type name,
            // not JSON.
            return obj != null && obj.TryGetValue(key, out value) && value != null ? value.ToString() : null;
        }

        #endregion
        #region 二进制序列化

        /// <summary>
        /// 对象序列化
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
		public static byte[] ObjectToByte(object ds)
        {
            BinaryFormatter binFormat = null;
            // A call with one argument binds to this overload and never to ObjectToByte(object,
            // bool), so it never compresses.
            MemoryStream memStream = new MemoryStream();
            if (true)
            {
                binFormat = new BinaryFormatter();
                memStream = new MemoryStream();
            }
            try
            {
                // BinaryFormatter throws SerializationException for any type in the graph that is
                // not marked [Serializable].
                binFormat.Serialize(memStream, ds);
                if (true)
                {
                    memStream.Seek(0, SeekOrigin.Begin);
                }
                // ToArray copies the whole buffer whatever the position, so the Seek has no effect
                // on the result.
                return memStream.ToArray();
            }
            finally
            {
                memStream.Close();
                memStream.Dispose();
            }
        }
        #endregion


        #region 文件处理



        /// <summary>
        /// 配置一把二进制文件的字节
        /// </summary>
        /// <param name="path">配置文件路径</param>
        /// <returns>返回配置文件的串</returns>
        public static byte[] GetObjDBContent(string path)
        {
            string tmpPath = path;
            int iLen = 0;
            if (true)
            {
                // The file is opened read-write with no sharing, and a missing path throws
                // FileNotFoundException. The whole length is read in a single call and returned as
                // raw bytes.
                var fileStream = new FileStream(tmpPath, FileMode.Open);
                iLen = (int)fileStream.Length;
                var dataBytes = new byte[iLen];
                if (true)
                {
                    fileStream.Seek(0, SeekOrigin.Begin);
                }
                fileStream.Read(dataBytes, 0, iLen);
                fileStream.Close();
                return dataBytes;
            }
        }

        /// <summary>
        /// 生成insert 语句 带参数
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="sqlParameters"></param>
        /// <returns></returns>
        public static string GetInsertSql(object obj, ref List<SqlParameter> sqlParameters)
        {
            // The column list is built from the public property names, in the order GetProperties
            // returns them. The second loop walks the same list, so the nth column lines up with
            // the nth @parameter. The parameters are appended to the caller's list, which must not
            // be null.
            string txtSQL = "";
            //获取obj的所有属性
            PropertyInfo[] ps = obj.GetType().GetProperties();
            for (int i = 0; i < ps.Length; i++)
            {
                PropertyInfo p = ps[i];
                // For properties A and B this builds "A,B," before the trailing comma is cut off.
                txtSQL = txtSQL + p.Name.Trim() + ",";
            }
            // Cutting the last character removes the trailing comma. A type with no public
            // properties leaves an empty string here, and Substring(0, -1) throws
            // ArgumentOutOfRangeException.
            txtSQL = txtSQL.Substring(0, txtSQL.Length - 1) + Resources2.ResourceLookup.Get(1306);
            ps = obj.GetType().GetProperties();
            for (int i = 0; i < ps.Length; i++)
            {
                PropertyInfo p = ps[i];
                txtSQL = txtSQL + "@" + p.Name.Trim() + ",";
                object objValue = p.GetValue(obj, null);
                // A bool value is not passed as-is. It is mapped to lookup text 1338 when true and
                // 1332 when false.
                if (p.PropertyType == typeof(bool))
                {
                    sqlParameters.Add(new SqlParameter(("@" + p.Name.Trim()), bool.Parse(objValue.ToString()) ? Resources2.ResourceLookup.Get(1338) : Resources2.ResourceLookup.Get(1332)));
                    continue;//跳过本次循环
                }
                // A null property value becomes an empty string rather than DBNull.
                sqlParameters.Add(new SqlParameter(("@" + p.Name.Trim()), objValue == null ? "" : objValue));
            }
            // The trailing comma of the parameter list is cut off before the closing lookup text
            // 1344 is appended.
            txtSQL = txtSQL.Substring(0, txtSQL.Length - 1) + Resources2.ResourceLookup.Get(1344);
            return txtSQL;
        }
        #endregion



        #region 接口处理的方法

        /// <summary>
        /// base64 解码成 string
        /// </summary>
        /// <param name="base64"></param>
        /// <returns></returns>
        public static string Base64StringToString(string base64)
        {
            // Null and empty input both return "" before decoding. Text that is not Base64 throws
            // FormatException.
            if (string.IsNullOrEmpty(base64))
            {
                return "";
            }
            byte[] bytes = Convert.FromBase64String(base64);
            // Encoding.Default is the machine's ANSI code page on .NET Framework. Text therefore
            // round-trips with stringToBase64String only when both run under the same code page.
            return Encoding.Default.GetString(bytes);
        }

        /// <summary>
        /// string 编码成  base64 
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string stringToBase64String(string str)
        {
            // A null str throws ArgumentNullException in GetBytes.
            var bytes = Encoding.Default.GetBytes(str);
            return Convert.ToBase64String(bytes);
        }
        #endregion
        /// <summary>
        /// 将DataSet对象序列化成字符串S
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
		public static string DataSetToString(DataSet ds)
        {
            // The DataSet is binary-serialized, and the bytes are returned as Base64 text so they
            // can travel as a string.
            BinaryFormatter binFormat = null;
            MemoryStream memStream = new MemoryStream();
            if (true)
            {
                binFormat = new BinaryFormatter();
                memStream = new MemoryStream();
            }
            try
            {
                binFormat.Serialize(memStream, ds);
                if (true)
                {
                    memStream.Seek(0, SeekOrigin.Begin);
                }
                // For example, three bytes of output become four Base64 characters.
                return Convert.ToBase64String(memStream.ToArray());
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                memStream.Close();
                memStream.Dispose();
            }
        }

        /// <summary>
        /// 对象序列化
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static byte[] ObjectToByte(object ds, bool isCompress = false)
        {
            // This overload runs only when the flag is passed explicitly, for example
            // ObjectToByte(x, false). With the flag set, the BinaryFormatter bytes are gzipped.
            BinaryFormatter binFormat = null;
            MemoryStream memStream = new MemoryStream();
            if (true)
            {
                binFormat = new BinaryFormatter();
                memStream = new MemoryStream();
            }
            try
            {
                binFormat.Serialize(memStream, ds);
                if (true)
                {
                    memStream.Seek(0, SeekOrigin.Begin);
                }
                // The compressed result must be read with ByteToObject<T>(bytes, true).
                if (isCompress)
                {
                    return GZipCompression(memStream.ToArray(), CompressionMode.Compress);
                }
                return memStream.ToArray();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                memStream.Close();
                memStream.Dispose();
            }
        }


        /// <summary>
        /// 二进制byte[] 反序列化
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T ByteToObject<T>(byte[] obj, bool isCompress = false)
        {
            // The stream stays null until it is built, so the cleanup below checks it before
            // closing.
            MemoryStream memStream = null;
            try
            {
                var formatter = new BinaryFormatter();
                if (isCompress)
                {
                    // The input is un-gzipped first, so the flag must match the one given to
                    // ObjectToByte. The cast to T throws InvalidCastException when the stored type
                    // differs.
                    obj = GZipCompression(obj, CompressionMode.Decompress);
                    memStream = new MemoryStream(obj);
                }
                else
                {
                    memStream = new MemoryStream(obj);
                }
                return (T)formatter.Deserialize(memStream);
            }
            catch (Exception e)
            {
                // Closing a MemoryStream twice, here and in finally, does not throw.
                if (memStream != null)
                {
                    memStream.Close();
                    memStream.Dispose();
                }
                throw e;
            }
            finally
            {
                if (memStream != null)
                {
                    memStream.Close();
                    memStream.Dispose();
                }
            }
        }

        /// <summary>
        /// 使用GZip压缩和解压数据流
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="mode">压缩还是解压</param>
        /// <returns>压缩之后或解压之后的数据流</returns>
        public static byte[] GZipCompression(byte[] bytes, CompressionMode mode)
        {
            byte[] rBytes;

            // Only two CompressionMode values exist. The null branch is reached only by an
            // out-of-range cast value.
            if (mode == CompressionMode.Compress)
            {
                //压缩数据
                using (var cms = new MemoryStream())
                {
                    using (var gzipStream = new GZipStream(cms, CompressionMode.Compress))
                    {
                        gzipStream.Write(bytes, 0, bytes.Length);
                        // Closing the GZipStream writes the gzip footer into cms before ToArray
                        // reads it. Without the close, the output would be truncated.
                        gzipStream.Close();
                    }
                    rBytes = cms.ToArray();
                }
            }
            else if (mode == CompressionMode.Decompress)
            {
                //解压数据
                using (var cms = new MemoryStream(bytes))
                {
                    using (var outStream = new MemoryStream())
                    {
                        using (var zipStream = new GZipStream(cms, CompressionMode.Decompress))
                        {
                            // Decompressed data is copied in 1 KiB chunks until Read returns 0.
                            var temp = new byte[1024];
                            int read;
                            while ((read = zipStream.Read(temp, 0, temp.Length)) > 0)
                            {
                                outStream.Write(temp, 0, read);
                            }
                            zipStream.Close();
                        }
                        rBytes = outStream.ToArray();
                    }
                }
            }
            else
            {
                // A caller passing an undefined mode gets null rather than an exception.
                rBytes = null;
            }
            return rBytes;
        }
        /// <summary>
        /// 压缩流数据
        /// </summary>
        /// <param name="data">数据流</param>
        /// <param name="mode">压缩/解压缩</param>
        /// <returns></returns>
        public static byte[] Compression(byte[] data, CompressionMode mode)
        {
            // This produces raw Deflate data with no gzip or zlib header. Any failure in either
            // direction is caught, and the method returns null instead of throwing.
            byte[] returnData;
            DeflateStream stream = null;
            try
            {
                if (mode == CompressionMode.Compress) //压缩
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // leaveOpen true keeps ms usable after the DeflateStream closes. Closing
                        // the DeflateStream flushes the last compressed block before ToArray.
                        stream = new DeflateStream(ms, mode, true);
                        stream.Write(data, 0, data.Length);
                        stream.Close();
                        returnData = ms.ToArray();
                    }
                }
                else //解压缩
                {
                    MemoryStream ms = new MemoryStream();
                    ms.Write(data, 0, data.Length);
                    ms.Flush();
                    ms.Position = 0;
                    // The input is copied into a rewound MemoryStream so the DeflateStream reads
                    // it from the start.
                    stream = new DeflateStream(ms, mode, true);
                    MemoryStream ms2 = new MemoryStream();
                    int size = 1024;
                    byte[] writeData = new byte[size];
                    int length = 0;
                    while (true)
                    {
                        // A read returning 0 is retried once. The loop ends only when the retry
                        // also returns 0, and writing 0 bytes first does nothing.
                        length = stream.Read(writeData, 0, size);
                        if (length == 0)
                        {
                            //如果第一次读取不到数据，重读一次
                            length = stream.Read(writeData, 0, size);
                        }
                        ms2.Write(writeData, 0, length);
                        if (length == 0)
                            break;
                    }
                    stream.Close();
                    returnData = ms2.ToArray();
                }
            }
            catch (Exception)
            {
                if (stream != null)
                    stream.Close();
                // Corrupt or non-Deflate input reaches this catch, so the caller must check for
                // null.
                returnData = null;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return returnData;
        }

        /// <summary>
        /// 将Xml字符串转换成SortedDictionary<string, object>
        /// </summary>
        /// <param name="xml">xml字符串</param>
        public static SortedDictionary<string, object> FromXml(string xml)
        {
            // The input is flattened into a dictionary of the root element's child names and their
            // inner texts, sorted by name.
            SortedDictionary<string, object> dic = new SortedDictionary<string, object>();
            if (string.IsNullOrEmpty(xml))
                throw new Exception("xml can't be empty" + xml);

            // Only text after position 0 triggers the trim. For "ab<xml>..." the index is 2, so
            // the leading "ab" is dropped. Input already starting with "<xml" is kept whole.
            if (xml.IndexOf("<xml") > 0)
            {
                xml = xml.Substring(xml.IndexOf("<xml"), xml.Length - xml.IndexOf("<xml"));
            }
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);
            // The first child is taken as the root, and its children become the keys.
            XmlNode xmlNode = xmlDoc.FirstChild;//获取到根节点<xml>
            XmlNodeList nodes = xmlNode.ChildNodes;
            foreach (XmlNode xn in nodes)
            {
                XmlElement xe = (XmlElement)xn;
                // Every child of the root must be an element, or the cast throws
                // InvalidCastException. A repeated name keeps the last value, and nested markup is
                // reduced to its text.
                dic[xe.Name] = xe.InnerText;//获取xml的键值对
            }
            return dic;
        }

        #region compression file
        /// <summary>
        /// 压缩单个文件
        /// </summary>
        /// <param name="tempFileFullName">待压缩文件名，需要包含完整路径</param>
        /// <param name="zipFileName">生成的压缩文件名，需要包含完成路径</param>
        public static int CompressionFile(string tempFileFullName, string zipFileName)
        {
            // Returns 0 when the source file does not exist. Otherwise the file is zipped, the
            // source is deleted, and the archive's byte size is returned.
            if (!File.Exists(tempFileFullName))
            {
                return 0;
            }
            else
            {
                using (ICSharpCode.SharpZipLib.Zip.ZipFile zip = ICSharpCode.SharpZipLib.Zip.ZipFile.Create(zipFileName))
                {
                    zip.BeginUpdate();
                    // The entry is named by the file name alone, so the archive holds no directory
                    // path.
                    zip.Add(tempFileFullName, Path.GetFileName(tempFileFullName));
                    zip.CommitUpdate();
                }
            }
            // The source is removed only after the using block has committed and closed the
            // archive.
            File.Delete(tempFileFullName);
            // The size is cast to int, which fits archives under 2 GiB.
            return (int)(new FileInfo(zipFileName).Length);
        }



        /// <summary>
        /// 压缩数据流
        /// </summary>
        /// <param name="pBytes">需要压缩的数据流</param>
        /// <returns></returns>
        public static byte[] Compress(byte[] pBytes)
        {
            MemoryStream ms = null;
            Deflater def = null;
            DeflaterOutputStream dfts = null;
            try
            {
                ms = new MemoryStream();
                // Level 9 is the strongest and slowest compression.
                def = new Deflater(9);//0-9  9 压缩力最大
                // 131072 bytes (128 KiB) is the output buffer size. SharpZipLib's default Deflater
                // writes a zlib header and checksum, which is the format DeCompress expects.
                dfts = new DeflaterOutputStream(ms, def, 131072);
                dfts.Write(pBytes, 0, pBytes.Length);
            }
            finally
            {
                if (dfts != null)
                {
                    // Disposing the stream finishes the Deflate data, so ms.ToArray sees the
                    // complete output. ToArray still works after the MemoryStream is closed.
                    dfts.Dispose();
                }
            }
            // If the write throws, the exception propagates after the finally block, so this line
            // is reached only on success.
            return ms.ToArray();
        }

        /// <summary>
        /// 解压缩数据流
        /// </summary>
        /// <param name="pBytes">需要解压缩的数据流</param>
        /// <returns></returns>
        public static byte[] DeCompress(byte[] pBytes)
        {
            MemoryStream ms = null;
            InflaterInputStream infis = null;
            try
            {
                // InflaterInputStream expects the zlib-wrapped output of Compress, not the raw
                // output of Compression or gzip data.
                infis = new InflaterInputStream(new MemoryStream(pBytes));
                ms = new MemoryStream();

                int onePackSize = 4096;
                byte[] bytes = new byte[onePackSize];
                int size = 0;
                while (true)
                {
                    // Data is read in 4 KiB packets until Read returns 0 or less.
                    size = infis.Read(bytes, 0, bytes.Length);
                    if (size <= 0)
                        break;
                    ms.Write(bytes, 0, size);
                }
            }
            finally
            {
                if (infis != null)
                {
                    infis.Dispose();
                }
            }
            // Only fully read data is returned. A read failure propagates after infis is disposed.
            return ms.ToArray();
        }
        #endregion
    }
}
