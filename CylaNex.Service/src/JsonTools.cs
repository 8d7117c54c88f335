/*
 * Static helpers that convert data between forms. They turn objects into JSON and back with
 * JavaScriptSerializer, zip a file on disk with SharpZipLib, read a file into a byte array, and
 * turn an object's public properties into an INSERT column list with matching SqlParameters. They
 * also pass byte arrays through gzip or raw deflate. The methods share no state and need no call
 * order. JavaObjectToJson, JavaJsonToObject and CompressionFile catch exceptions, log them through
 * LogUtility, and return a failure value; Compression returns null without logging, and the other
 * three methods let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using CylaNex.Model;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Data;
using System.IO.Compression;
using Tiger.Utility;

namespace CylaNex.Service {
    /// <summary>
    /// Holds only static members, so callers use it without creating an instance.
    /// </summary>
    public class JsonTools {
        /// <summary>
        /// Creates a new serializer on each call and returns its JSON text for obj; any exception
        /// is logged with its message and swallowed.
        /// </summary>
        public static string JavaObjectToJson(object obj) {
            try
            {
                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                // Raised to the maximum so large result sets serialize instead of failing the
                // length check.
                jsonSerializer.MaxJsonLength = int.MaxValue;
                return jsonSerializer.Serialize(obj);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("对象转json发生异常，详细错误信息：" + ex.Message);
                // An empty string signals failure; callers cannot tell it from a serialized
                // result.
                return "";
            }
        }
        /// <summary>
        /// 返回转换后json与，转换过程中是否发生异常
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonString"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool JavaJsonToObject<T>(string jsonString, out T obj) {
            try
            {
                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                // Deserialize runs with this new serializer's default MaxJsonLength, not the
                // raised limit that JavaObjectToJson sets.
                obj = jsonSerializer.Deserialize<T>(jsonString);
                return true;
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("json转对象发生异常，json值："+jsonString+",详细错误信息：" + ex.Message);
                // On failure obj is set to default(T), which is null for reference types, so the
                // false return is the signal callers should test.
                obj = default(T);
                return false;
            }
        }
        /// <summary>
        /// 压缩服务器备份的数据库 保存到指定的路径路径
        /// </summary>
        /// <param name="tempFileFullName">源文件（备份数据库）全名（包含路径）</param>
        /// <param name="zipFileName">压缩文件压缩全名（包含路径）</param>
        public static int CompressionFile(string tempFileFullName, string zipFileName) {
            // Returns the zip's size in bytes on success, and 0 when the source file is missing or
            // any step throws, so 0 means nothing usable was produced.
            int alllength = 0;
            if (!File.Exists(tempFileFullName))//备份后的数据库文件不存在
                return 0;
            try
            {
                using (ICSharpCode.SharpZipLib.Zip.ZipFile zf = ICSharpCode.SharpZipLib.Zip.ZipFile.Create(zipFileName))
                {
                    zf.BeginUpdate();
                    // The entry is stored under the bare file name with no folder, so
                    // C:\bak\db.bak is added as db.bak.
                    zf.Add(tempFileFullName, Path.GetFileName(tempFileFullName));
                    zf.CommitUpdate();
                }
                // Deletion happens only after the using block has committed and disposed the
                // archive; if zipping throws, control jumps to the catch and the source file stays
                // on disk.
                File.Delete(tempFileFullName);
                // Cast to int, so the size is only right for zips under 2 GB.
                alllength = (int)new FileInfo(zipFileName).Length;
                return alllength;
            }
            catch (Exception er)
            {
                LogUtility.WriteErrorLog("CompressionDatabase异常,详细信息为：" + er.ToString());
                return 0;
            }
        }
        /// <summary>
        /// 获取指定路径文件二进制流
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static byte[] GetObjDBContent(string path) {
            string p = path;
            int fileSize = 0;

            // Reads the whole file into memory in one array, so it suits files under 2 GB.
            FileStream fs = new FileStream(p, FileMode.Open);
            fileSize = (int)fs.Length;
            Byte[] fileImage = new Byte[fileSize];

            fs.Seek(0, SeekOrigin.Begin);
            fs.Read(fileImage, 0, fileSize);
            fs.Close();

            return fileImage;
        }

        /// <summary>
        /// 根据类类型组织sql参数
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="sqlParameters"></param>
        /// <returns></returns>
        public static string GetInsertSql(object obj, ref List<SqlParameter> sqlParameters) {
            // Returns only the text after the table name, so the caller must prepend the INSERT
            // INTO and table name plus "(". Each property's parameter is appended to
            // sqlParameters, which must be non-null and is not cleared first.
            string sql = "";
            PropertyInfo[] pi = obj.GetType().GetProperties();

            // Both loops walk the same pi array, so column names and @ parameters stay in the same
            // order; with no properties, the Substring call throws because the length would be -1.
            foreach (PropertyInfo p in pi)
            {
                sql += p.Name.Trim() + ",";
            }
            // For properties Id and Name, sql becomes "Id,Name)values(" here and
            // "Id,Name)values(@Id,@Name)" after the second loop.
            sql = sql.Substring(0, sql.Length - 1) + ")values(";
            foreach (PropertyInfo p in pi)
            {
                sql += "@" + p.Name.Trim() + ",";
                object value = p.GetValue(obj, null);
                // Only a property typed exactly bool takes this branch; a bool? property goes
                // through the else branch with its raw value.
                if (p.PropertyType == typeof(bool))
                {
                    // Booleans are sent as "1" or "0".
                    sqlParameters.Add(new SqlParameter("@" + p.Name.Trim(), bool.Parse(value.ToString()) ? "1" : "0"));
                }
                else
                {
                    // Null strings become an empty string; other null values become DBNull.
                    sqlParameters.Add(new SqlParameter("@" + p.Name.Trim(), value ?? (p.PropertyType == typeof(string) ? (object)"" : DBNull.Value)));
                }
            }
            sql = sql.Substring(0, sql.Length - 1) + ")";
            return sql;
        }
        public static byte[] GZipCompression(byte[] bytes, CompressionMode mode) {
            // Any mode other than Compress is handled as decompression.
            if (mode == CompressionMode.Compress)//如果mode是Compress则执行压缩操作 可解压
            {
                using (MemoryStream cms = new MemoryStream())
                {
                    GZipStream gzip = new GZipStream(cms, CompressionMode.Compress);
                    gzip.Write(bytes, 0, bytes.Length);
                    // Closing flushes the gzip footer; ToArray before this would return truncated
                    // data.
                    gzip.Close();
                    return cms.ToArray();
                }
            }
            else
            {
                using (MemoryStream ums = new MemoryStream())
                {
                    // The input array is wrapped for reading, and the output grows in ums until
                    // the gzip stream reports the end.
                    using (MemoryStream ims = new MemoryStream(bytes))
                    {
                        GZipStream gzip = new GZipStream(ims, CompressionMode.Decompress);
                        // Decompresses in 1024-byte chunks until Read returns 0.
                        byte[] dezipData = new byte[1024];//1kb的数据单位解压数据
                        int r;
                        while ((r = gzip.Read(dezipData, 0, dezipData.Length)) > 0)
                        {
                            ums.Write(dezipData, 0, r);
                        }
                        gzip.Close();
                        return ums.ToArray();
                    }
                }
            }
        }


        /// <summary>
        /// Works like GZipCompression but uses raw deflate with no gzip header, so the two methods'
        /// outputs are not interchangeable. Unlike that method, any failure returns null instead of
        /// throwing.
        /// </summary>
        public static byte[] Compression(byte[] data, CompressionMode mode) {
            DeflateStream zipStream = null;
            {
                try
                {
                    if (mode == CompressionMode.Compress)
                    {//压缩操作，true表示压缩之后不关闭原始数据流（该参数请参考msdn中的说明）
                        MemoryStream outStream = new MemoryStream();
                        // leaveOpen true keeps outStream usable after the deflate stream is closed
                        // to flush.
                        zipStream = new DeflateStream(outStream, mode, true);
                        zipStream.Write(data, 0, data.Length);
                        zipStream.Close();
                        return outStream.ToArray();
                    }
                    else
                    {//解压缩操作
                        // Copies data into a fresh stream and rewinds it to position 0 so the
                        // deflate reader starts at the first byte.
                        MemoryStream inStream = new MemoryStream();
                        inStream.Write(data, 0, data.Length);
                        inStream.Flush();
                        inStream.Position = 0;
                        zipStream = new DeflateStream(inStream, mode, true); ;
                        MemoryStream outStream = new MemoryStream();
                        int size = 1024;
                        byte[] writedata = new byte[size];
                        int i = 0;
                        while (true)
                        {
                            i = zipStream.Read(writedata, 0, size);
                            // One extra read after a 0 result before ending the loop.
                            if (i == 0)
                                i = zipStream.Read(writedata, 0, size);//从data中读出size个到writedata, 
                            // Each nonzero read is appended in order; when both reads return 0,
                            // this write adds nothing and the check below ends the loop.
                            outStream.Write(writedata, 0, i);
                            if (i == 0)
                                break;//如果写完了就跳出while循环
                        }
                        zipStream.Close();
                        return outStream.ToArray();
                    }
                }
                catch//如果成功，则上面的try模块已经把压缩的数据流返回了，否则返回null
                {
                    if (zipStream != null)
                        zipStream.Close();
                    return null;
                }
                finally
                {
                    // The finally block runs even after the return inside try, so zipStream is
                    // closed on every path; calling Close twice, after the catch or the try, has
                    // no further effect.
                    if (zipStream != null)
                        zipStream.Close();
                }
            }
        }
    }
}
