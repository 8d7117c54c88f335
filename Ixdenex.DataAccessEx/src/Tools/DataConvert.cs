/*
 * Turns database reader results into GZip-compressed UTF-8 JSON byte arrays, except that a
 * DataTable target goes through a separate table-to-byte helper. Reader2Object picks the path.
 * DataTable and generic targets are buffered by ReaderToTable and handed to Table2List, which
 * first uses CorrectList to rename columns to property names. Any other type gets the first row
 * copied onto a new instance, which Object2Byte then serializes. Column lookups ignore case and
 * replace the caller's name with the exact spelling found, so later indexing by name matches.
 */
using Globals.Attributes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO.Compression;
using System.Reflection;
using Ixdenex.DataAccessEx.Tools;
using System.Data.SQLite;

namespace Ixdenex.DataAccessEx.Tools
{
    public class DataConvert
    {
        /// <summary>
        /// For a non-generic type only the first row is read and later rows are ignored. The type
        /// needs a parameterless constructor for Activator.CreateInstance. When the reader has no
        /// rows, the result is null.
        /// </summary>
        public static byte[] Reader2Object(DbDataReader reader, Type _type)
        {
            if (_type == typeof(DataTable) || _type.IsGenericType)
            {
                return (byte[])Table2List(ReaderToTable(reader, "Result"), _type);
            }
            if (!reader.Read())
            {
                reader.Close();
                return null;
            }
            object Object = null;
            PropertyInfo[] pis = _type.GetProperties();
            Object = Activator.CreateInstance(_type);
            for (int i = 0; i < pis.Length; i++)
            {
                PropertyInfo pi = pis[i];
                string ColName = pi.Name;
                ColumnAttribute attr = GetColumnAttribute(pi);
                if (null != attr)
                {
                    ColName = attr.ColumnName;
                }
                if (false == pi.CanWrite) continue;
                // Besides checking that the column exists, this rewrites ColName to the reader's
                // own casing, which is the name the indexer on the following lines uses.
                if (!ReaderHasCol(reader, ref ColName)) continue;
                if (reader[ColName] == DBNull.Value) continue;
                try
                {
                    // Int32 and Int64 properties go through Convert, so a provider value of
                    // another numeric type still fits; a long 5 becomes an int 5. Every other type
                    // is assigned as read, including int?, whose FullName differs. SetValue throws
                    // when the stored type does not match.
                    if (string.Equals(pi.PropertyType.FullName, "System.Int32"))
                    {
                        pi.SetValue(Object, System.Convert.ToInt32(reader[ColName]), null);
                    }
                    else if (string.Equals(pi.PropertyType.FullName, "System.Int64"))
                    {
                        pi.SetValue(Object, System.Convert.ToInt64(reader[ColName]), null);
                    }
                    else
                    {
                        pi.SetValue(Object, reader[ColName], null);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            reader.Close();
            return (byte[])Object2Byte(Object);
        }
        /// <summary>
        /// Even an empty DataTable goes to the byte helper; the other targets return null when
        /// there are no rows.
        /// </summary>
        public static byte[] Table2List(DataTable dt, Type _type)
        {
            if (_type == typeof(DataTable))
            {
                return (byte[])Globals.TigerConver.TableToByte(dt);
            }
            if (dt.Rows.Count == 0) return null;
            // The renaming happens in dt itself, so the caller's table keeps the property names
            // afterwards.
            CorrectList(dt, _type);
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(dt);
            // For a non-generic target, the outer brackets of the JSON array are cut off.
            // "[{"Id":1}]" becomes "{"Id":1}", so a single row deserializes as one object.
            if (!_type.IsGenericType)
            {
                json = json.Substring(1, json.Length - 1);
                json = json.Substring(0, json.Length - 1);
            }
            return (byte[])Globals.ZipHelper.GZipCompression((System.Text.Encoding.UTF8).GetBytes(json), CompressionMode.Compress);
        }
        /// <summary>
        /// A null argument serializes to the JSON text null and is still compressed.
        /// </summary>
        public static byte[] Object2Byte(object o)
        {
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(o);
            return (byte[])Globals.ZipHelper.GZipCompression((System.Text.Encoding.UTF8).GetBytes(json), CompressionMode.Compress);
        }
        public static object Json2Object(string json, Type _type)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject(json, _type);
        }

        private static bool ReaderHasCol(DbDataReader reader, ref string colName)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                // Matching uses the current culture's case rules.
                if (reader.GetName(i).Equals(colName, StringComparison.CurrentCultureIgnoreCase))
                {
                    colName = reader.GetName(i);
                    return true;
                }
            }
            return false;
        }

        private static bool TableHasCol(DataTable dt, ref string colName)
        {
            foreach (DataColumn dc in dt.Columns)
            {
                if (dc.ColumnName.Equals(colName, StringComparison.CurrentCultureIgnoreCase))
                {
                    colName = dc.ColumnName;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For List&lt;T&gt; the properties of T are used. Only properties carrying a
        /// ColumnAttribute whose ColumnName differs from the property name, ignoring case, and that
        /// appears in the table are remapped. A property UserId marked with user_id renames the
        /// column user_id to UserId, so the JSON keys match the properties.
        /// </summary>
        private static void CorrectList(DataTable dt, Type _type)
        {
            if (_type.IsGenericType)
            {
                _type = _type.GetGenericArguments()[0];
            }
            Dictionary<string, string> dic = new Dictionary<string, string>();
            DataColumn[] dcs = new DataColumn[0];
            int dcsCount = 0;
            PropertyInfo[] pis = _type.GetProperties();
            for (int i = 0; i < pis.Length; i++)
            {
                PropertyInfo pi = pis[i];
                string ColName = pi.Name;
                string COlumnName = null;
                ColumnAttribute attr = GetColumnAttribute(pi);
                if (attr == null) continue;
                COlumnName = attr.ColumnName;
                if (pi.CanWrite && COlumnName.ToLower() != ColName.ToLower())
                {
                    if (TableHasCol(dt, ref COlumnName))
                    {
                        dic.Add(ColName, COlumnName);
                    }
                }
                if (false == attr.IsPrimary) continue;
                if (!TableHasCol(dt, ref COlumnName)) continue;
                Array.Resize(ref dcs, dcsCount + 1);
                dcs[dcsCount] = dt.Columns[COlumnName];
                dcsCount = dcsCount + 1;
            }
            if (dic.Count == 0) return;
            // Renames run only after the loop, so the TableHasCol lookups inside the loop still
            // see the original column names.
            foreach (KeyValuePair<string, string> pair in dic)
            {
                dt.Columns[pair.Value].ColumnName = pair.Key;
            }
        }

        /// <summary>
        /// Returns the first ColumnAttribute declared on the property itself, since inherit is
        /// false, or null if there is none.
        /// </summary>
        private static ColumnAttribute GetColumnAttribute(PropertyInfo pi)
        {
            object[] Attrs = pi.GetCustomAttributes(false);
            for (int i = 0; i < Attrs.Length; i++)
            {
                object Attr = Attrs[i];
                if (Attr is Globals.Attributes.ColumnAttribute)
                {
                    return (ColumnAttribute)Attr;
                }
            }
            return null;
        }
        /// <summary>
        /// A duplicated reader column name creates only one table column, and its value is read by
        /// name through the reader's indexer. An empty TableName becomes "Result". AcceptChanges
        /// leaves every row Unchanged, and the finally block closes the reader even when reading
        /// fails.
        /// </summary>
        private static DataTable ReaderToTable(DbDataReader reader, string TableName)
        {
            DataTable dt = new DataTable(); try
            {
                DataColumn dc;
                DataRow dr;
                for (int i = 0; i <= reader.FieldCount - 1; i++)
                {
                    dc = new DataColumn();
                    dc.ColumnName = reader.GetName(i);
                    dc.DataType = reader.GetFieldType(i);
                    if ((!dt.Columns.Contains(dc.ColumnName))) dt.Columns.Add(dc);
                }
                while (reader.Read())
                {
                    dr = dt.NewRow();
                    for (int i = 0; i <= dt.Columns.Count - 1; i++) dr[i] = reader[dt.Columns[i].ColumnName];
                    dt.Rows.Add(dr);
                }
                if ((TableName == "")) dt.TableName = "Result"; else dt.TableName = TableName; dt.AcceptChanges();
            }
            catch
            {
                throw;
            }
            finally { reader.Close(); }
            return dt;
        }
    }
}
