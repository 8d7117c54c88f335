/*
 * Maps database rows onto objects and builds SQL text from objects by reflection over their public
 * properties or their AttributeInfo-marked members. SetVal and cst copy column values into the
 * DateTime, decimal, bool and string properties of an existing object, matching each property to
 * the column of the same name, and log and return null on any exception. GetInsertSql,
 * GetSelectSql and GetAttributeSql go the other way, turning property names or attribute column
 * names into SQL fragments. The insert and update builders also fill a caller-supplied
 * SqlParameter list whose names follow the "@iPar" + name pattern used in the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ixdenex.MiddleWare.Models;
using System.Reflection;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.Service.BLL
{
    class CreateSqlHelper
    {
        /// <summary>
        /// Fills obj from a DataRow passed as object; only properties of the four handled types are
        /// set, others keep their value. A property with no matching column, an unparsable value or
        /// a non-DataRow argument throws, which the catch turns into a null result.
        /// </summary>
        public static object SetVal(object obj, object dr)
        {
            try
            {
                DataRow row = (DataRow)dr;
                PropertyInfo[] propertys = obj.GetType().GetProperties();
                foreach (PropertyInfo item in propertys)
                {
                    // DateTime.Parse uses the current culture, and an empty or DBNull cell fails
                    // to parse, so it ends in the catch block.
                    if (item.PropertyType == typeof(DateTime))
                    {
                        item.SetValue(obj, DateTime.Parse(row[item.Name].ToString()), null);
                    }
                    else if (item.PropertyType == typeof(decimal))
                    {
                        // An empty cell, including DBNull whose text is empty, becomes 0 rather
                        // than failing.
                        item.SetValue(obj, decimal.Parse(string.IsNullOrEmpty(row[item.Name].ToString()) ? "0" : row[item.Name].ToString()), null);
                    }
                    else if (item.PropertyType == typeof(bool))
                    {
                        // The text "0" or "False" maps to false; anything else, including an
                        // empty string or DBNull, maps to true.
                        item.SetValue(obj, (row[item.Name].ToString().Trim() != "0" && !string.Equals(row[item.Name].ToString().Trim(), "False", StringComparison.OrdinalIgnoreCase)), null);
                    }
                    else if (item.PropertyType == typeof(string))
                    {
                        // Strings are trimmed, so a fixed-width value such as "ab  " is stored as
                        // "ab".
                        item.SetValue(obj, row[item.Name].ToString().Trim(), null);
                    }
                }


                return obj;
            }
            catch (Exception ex)
            {
                // Every failure is logged with the exception text and reported to the caller only
                // as null.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("分配值错误", "错误信息为:" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Same mapping as SetVal but over an IDataRecord such as an open data reader; DBNull
        /// columns are skipped, so those properties keep whatever value obj already had.
        /// </summary>
        public static object cst(object obj, object idr)
        {
            try
            {
                IDataRecord record = (IDataRecord)idr;
                PropertyInfo[] propertys = obj.GetType().GetProperties();
                for (int i = 0; i < propertys.Length; i++)
                {
                    PropertyInfo item = propertys[i];

                    // Each branch tests DBNull first; a null DateTime column therefore leaves the
                    // property untouched instead of throwing as in SetVal.
                    if (item.PropertyType == typeof(DateTime) && !(record[item.Name] is DBNull))
                    {
                        item.SetValue(obj, DateTime.Parse(record[item.Name].ToString()), null);
                    }
                    else if (item.PropertyType == typeof(decimal) && !(record[item.Name] is DBNull))
                    {
                        item.SetValue(obj, decimal.Parse(string.IsNullOrEmpty(record[item.Name].ToString()) ? "0" : record[item.Name].ToString()), null);
                    }
                    else if (item.PropertyType == typeof(bool) && !(record[item.Name] is DBNull))
                    {
                        // "0" or "False" in any case, after trimming, gives false; "1", "Y" or any
                        // other text gives true.
                        item.SetValue(obj, 
                            (record[item.Name].ToString().Trim() != "0" && !string.Equals(record[item.Name].ToString().Trim(), "False", StringComparison.OrdinalIgnoreCase)), null);
                    }
                    else if (item.PropertyType == typeof(string) && !(record[item.Name] is DBNull))
                    {
                        item.SetValue(obj, record[item.Name].ToString().Trim(), null);
                    }
                }


                return obj;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("分配值错误", "错误信息为:" + ex.ToString());
                return null;
            }
        }

        


        public static string GetInsertSql(object obj, ref List<SqlParameter> sqlParameters)
        {
            PropertyInfo[] propertys = obj.GetType().GetProperties();
            string tsql = "";

            foreach (PropertyInfo item in propertys)
            {

                tsql = tsql + item.Name.ToString().Trim() + ",";
            }
            // Drops the trailing comma left by the loop before the values list opens.
            tsql = tsql.Substring(0, tsql.Length - 1);

            tsql = tsql + ")values(";

            // Walks the properties in the same order as the column list, so column and parameter
            // positions line up.
            foreach (PropertyInfo item in propertys)
            {
                tsql = tsql + "@iPar" + item.Name.ToString().Trim() + ",";

                object value = item.GetValue(obj, null);
                if (item.PropertyType == typeof(bool))
                {
                    // Booleans are sent as the strings "1" or "0".
                    sqlParameters.Add(new SqlParameter("@iPar" + item.Name.ToString().Trim(), bool.Parse(value.ToString()) ? "1" : "0"));
                }
                else
                {
                    // A null property value is sent as an empty string, not as a database NULL.
                    sqlParameters.Add(new SqlParameter("@iPar" + item.Name.ToString().Trim(), value == null ? "" : value));
                }

            }

            tsql = tsql.Substring(0, tsql.Length - 1);

            tsql = tsql + ")";
            return tsql;
        }


        /// <summary>
        /// Returns the comma-joined property names with a trailing space, e.g. "A,B ", for use as a
        /// select column list.
        /// </summary>
        public static string GetSelectSql(object obj)
        {
            string tsql = "";


            PropertyInfo[] propertys = obj.GetType().GetProperties();
            foreach (PropertyInfo item in propertys)
            {
                tsql = tsql + item.Name.ToString().Trim() + ",";
            }
            tsql = tsql.Substring(0, tsql.Length - 1) + " ";
            return tsql;
        }

        /// <summary>
        /// Builds a full statement from AttributeInfo attributes: the class attribute's ColumnsName
        /// is the table name, and each member attribute supplies a column and flags saying which
        /// statement kinds include it. Insert and Update also append parameters to pars; Create,
        /// Delete and unknown kinds return an empty string.
        /// </summary>
        public static string GetAttributeSql(object objValue, SqlType sql, ref List<SqlParameter> pars)
        {
            string tableName = "";
            string cols = "(";
            string values = "(";

            Type types = objValue.GetType();
            object[] attributeValues = types.GetCustomAttributes(typeof(AttributeInfo), false);
            // If the class carries several AttributeInfo attributes, the last one read sets the
            // table name.
            for (int i = 0; i < attributeValues.Length; i++)
            {
                AttributeInfo info = (AttributeInfo)attributeValues[i];
                tableName = info.ColumnsName;

            }

            // Fields and properties, public or not, are scanned, but values are later read only
            // through public properties with the member's name.
            MemberInfo[] members = types.GetMembers(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

            switch (sql)
            {
                case SqlType.Insert:

                    foreach (MemberInfo member in members)
                    {
                        attributeValues = member.GetCustomAttributes(typeof(AttributeInfo), false);
                        if (attributeValues.Length == 0)
                        {
                            continue;
                        }
                        foreach (object attribute in attributeValues)
                        {
                            AttributeInfo info = (AttributeInfo)attribute;
                            if (info.IsInsert)
                            {
                                cols += info.ColumnsName + ",";

                                // A non-empty DefaultValue takes priority over the property's own
                                // value; a null property value becomes an empty string.
                                if (!string.IsNullOrEmpty(info.DefaultValue))
                                {
                                    pars.Add(new SqlParameter("@iPar" + info.ColumnsName, info.DefaultValue));
                                }
                                else if (types.GetProperties().Where(t => t.Name == member.Name).First().GetValue(objValue, null) != null)
                                {
                                    pars.Add(new SqlParameter("@iPar" + info.ColumnsName, types.GetProperties().Where(t => t.Name == member.Name).First().GetValue(objValue, null)));
                                }
                                else
                                {
                                    pars.Add(new SqlParameter("@iPar" + info.ColumnsName, ""));
                                }
                                // With IsInsert columns Id and Name on table T the result is
                                // "insert into T (Id,Name) values(@iParId,@iParName)".
                                values += "@iPar" + info.ColumnsName + ",";
                            }
                        }
                    }

                    if (cols != "(")
                    {
                        cols = cols.Substring(0, cols.Length - 1) + ")";
                    }
                    if (values != "(")
                    {
                        values = values.Substring(0, values.Length - 1) + ")";
                    }


                    return "insert into " + tableName + " " + cols + " values" + values;
                case SqlType.Create:
                    break;
                case SqlType.Delete:
                    break;
                case SqlType.Update:
                    foreach (MemberInfo member in members)
                    {
                        attributeValues = member.GetCustomAttributes(typeof(AttributeInfo), false);
                        if (attributeValues.Length == 0)
                        {
                            continue;
                        }
                        foreach (object attribute in attributeValues)
                        {
                            AttributeInfo info = (AttributeInfo)attribute;
                            if (info.IsUpdate)
                            {
                                // Each column becomes an assignment, e.g. "Name=@iParName,", and
                                // its parameter follows the same default, value or empty-string
                                // order as for Insert.
                                cols += info.ColumnsName + "=@iPar" + info.ColumnsName + ",";

                                if (!string.IsNullOrEmpty(info.DefaultValue))
                                {
                                    pars.Add(new SqlParameter("@iPar" + info.ColumnsName, info.DefaultValue));
                                }
                                else if (types.GetProperties().Where(t => t.Name == member.Name).First().GetValue(objValue, null) != null)
                                {
                                    pars.Add(new SqlParameter("@iPar" + info.ColumnsName, types.GetProperties().Where(t => t.Name == member.Name).First().GetValue(objValue, null)));

                                }
                                else
                                {
                                    pars.Add(new SqlParameter("@iPar" + info.ColumnsName, ""));
                                }
                            }
                        }

                    }

                    if (cols != "(")
                    {
                        cols = cols.Substring(0, cols.Length - 1) + ")";
                    }
                    // The wrapping parentheses are cut off, so columns A and B on table T give
                    // "update T set A=@iParA,B=@iParB" with nothing after the set list.
                    return "update " + tableName + " set " + cols.Substring(1, cols.Length - 2);
                case SqlType.Select:

                    foreach (MemberInfo member in members)
                    {
                        attributeValues = member.GetCustomAttributes(typeof(AttributeInfo), false);
                        if (attributeValues.Length == 0)
                        {
                            continue;
                        }
                        foreach (object attribute in attributeValues)
                        {
                            AttributeInfo info = (AttributeInfo)attribute;
                            // Select adds no parameters; only the column names are collected.
                            if (info.IsSelect)
                            {
                                cols += info.ColumnsName + ",";
                            }
                        }
                    }

                    if (cols != "(")
                    {
                        cols = cols.Substring(0, cols.Length - 1) + ")";
                    }
                    // For IsSelect columns Id and Name on table T this returns "select Id,Name
                    // from T".
                    return "select " + cols.Substring(1, cols.Length - 2) + " from " + tableName;
                default:
                    break;
            }

            return "";

        }
    }
}
