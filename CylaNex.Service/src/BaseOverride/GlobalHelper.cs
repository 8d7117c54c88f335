/*
 * Turns annotated objects into SQL Server statements and back. Each builder reads
 * DefaultCustomAttribute on the object's type for the table name, then walks its public
 * properties, using each property's attribute for the column, alias, and select, update, delete,
 * insert and not-null flags. Conditions are matched to properties by AttributeName, rendered by
 * GetRelation into where fragments and turned into typed parameters by GetSqlParameter; both use
 * the "@" + name convention, so the text and the parameter list line up. The SetVal overloads read
 * results back by the alias the select builder emits, and GetSheetNo issues counters inside one
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Reflection;
using CylaNex.Model;
using Tiger.Utility;

namespace CylaNex.Service.BaseOverride
{
    internal static partial class GlobalHelper
    {
        /// <summary>
        /// Loaded once per process by the static constructor, before the first use of any member of
        /// this class.
        /// </summary>
        private static APIArgs _DiArgs;
        static GlobalHelper()
        {
            // If LoadServiceArgs throws, the type initializer fails, and every later access to any
            // GlobalHelper member throws TypeInitializationException for the life of the process.
            _DiArgs = APIController.LoadServiceArgs();
        }
        /// <summary>
        /// 生成查询的SQL语句
        /// </summary>
        /// <param name="o">对象</param>
        /// <param name="sql">SQL</param>
        /// <param name="listCon">参数</param>
        /// <param name="pars">参数列表</param>
        /// <param name="msg">返回信息</param>
        /// <returns>是否成功</returns>
        public static bool GetSelectSqlOfAttribute(object o, ref string sql, List<Conditions> listCon, ref List<SqlParameter> pars, ref string msg)
        {
            // Every exception inside, including the explicit null check below, lands in the catch.
            // The catch logs the exception message and replaces msg with one generic text, so msg
            // never carries the specific cause.
            try
            {
                if (o == null) { throw new Exception("传入的参数为NULL"); }
                Type t = o.GetType();
                string tableName = "";
                StringBuilder sqlStr = new StringBuilder();
                // Each selected column is appended as "Column as Alias,", so the list always ends
                // in a comma, which is cut off when the statement is assembled.
                sqlStr.Append("select ");
                StringBuilder sbPars = new StringBuilder();

                // The class-level attribute supplies the table name; a type without it yields
                // false with msg left unchanged.
                DefaultCustomAttribute defaultAttr = GetAttribute(t.GetCustomAttributes(typeof(DefaultCustomAttribute), true)) as DefaultCustomAttribute;
                if (defaultAttr == null)
                {
                    return false;
                }
                tableName = defaultAttr.CoulumnsName;
                string tableAliasName = defaultAttr.AliasName;
                // Reflection does not guarantee the order of GetProperties results, so column
                // order and where-clause order follow whatever order the runtime returns.
                PropertyInfo[] oFields = t.GetProperties();
                foreach (PropertyInfo p in oFields)
                {
                    // The same variable is reused for each property's attribute, so the table name
                    // must be read before this loop.
                    defaultAttr = GetAttribute(p.GetCustomAttributes(typeof(DefaultCustomAttribute), true)) as DefaultCustomAttribute;
                    if (defaultAttr != null)
                    {
                        // Conditions are looked up only inside this block, so a condition naming a
                        // property not marked IsSelect is skipped and adds no filter.
                        if (defaultAttr.IsSelect == true)
                        {
                            // Example: a property Qty with column "qty_num" and alias "Qty" adds
                            // "qty_num as Qty,". SetVal later reads the row by the alias "Qty", so
                            // the alias is what links the query to the object.
                            sqlStr.Append(defaultAttr.CoulumnsName + " as " + defaultAttr.AliasName + ",");
                            // A null listCon skips every condition and gives a select without a
                            // where clause.
                            if (listCon != null)
                            {
                                // Only the first condition whose AttributeName matches the
                                // property is used; later duplicates for the same property are
                                // ignored.
                                if (listCon.Where<Conditions>(a => a.AttributeName == p.Name).Count() > 0)
                                {
                                    Conditions con = listCon.Where<Conditions>(a => a.AttributeName == p.Name).First();
                                    SqlParameter par = new SqlParameter();
                                    // On failure msg holds the parameter error, and pars keeps
                                    // whatever parameters were added for earlier properties, so a
                                    // caller reusing the list sees a partial set.
                                    if (!GetSqlParameter(p, ref par, con, ref msg))
                                    {
                                        return false;
                                    }
                                    // Parameters are added in property order, not in the order of
                                    // listCon.
                                    pars.Add(par);
                                    // Each fragment ends with the Relation text, e.g. " qty >=@qty
                                    // and", and the parameter is named after the condition, not
                                    // the column.
                                    sbPars.Append(" " + defaultAttr.CoulumnsName + " " + GetRelation(con.Symbols, con.AttributeName) + " " + con.Relation.ToString());
                                }
                            }
                        }
                    }
                }
                if (sbPars.Length > 0)
                {
                    // Drops the last three characters, which assumes the final Relation renders as
                    // three characters such as "and"; a two-letter value like "or" would leave a
                    // stray character.
                    sbPars.Remove(sbPars.Length - 3, 3).Insert(0, " where");
                }
                // Trace: table "t_item", columns "code as Code" and "qty_num as Qty", and one
                // EgreaterThan condition on Qty whose Relation renders as "and" give "select code
                // as Code,qty_num as Qty from t_item  where qty_num >=@Qty ", with one parameter
                // @Qty.
                if (!string.IsNullOrEmpty(tableName))
                {
                    // Substring removes the trailing comma of the column list; with no selectable
                    // property it would cut the "t" from "select".
                    sql = sqlStr.ToString().Substring(0, sqlStr.Length - 1) + " from " + tableName + " " + sbPars.ToString();
                    return true;
                }
                else
                {
                    // Reached when the class attribute exists but its CoulumnsName is null or
                    // empty.
                    msg = "没有要查询的表名！";
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = "生成查询语句发生异常，详细信息请查看星河第三方API数据接口程序日志。";
                LogUtility.WriteErrorLog("生成查询语句时发生异常，错误信息：" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The object contributes only its runtime type here. None of its property values are read,
        /// and the statement text comes whole from a SqlAttribute on that type.
        /// </summary>
        public static bool GetSelectSqlOfAutoSql(object o, ref string sqlStr, List<Conditions> listCon, ref List<SqlParameter> pars, ref string msg)
        {
            try
            {
                // A null o throws here and is reported through the catch, unlike the other
                // builders, which check for null explicitly.
                Type t = o.GetType();
                SqlAttribute sqlAttr = GetAttribute(t.GetCustomAttributes(typeof(SqlAttribute), true)) as SqlAttribute;
                if (sqlAttr == null)
                {
                    // A type without SqlAttribute returns false and leaves sqlStr and msg
                    // unchanged.
                    return false;
                }
                // For this attribute CoulumnsName holds a complete SQL text, and the attribute
                // itself builds the parameters.
                sqlStr = sqlAttr.CoulumnsName;
                // sqlStr has already been set at this point, even when the attribute's parameter
                // building reports false.
                return sqlAttr.GetSqlParameter(listCon, ref msg, ref pars);
            }
            catch (Exception ex)
            {
                msg = "生成查询语句发生异常，详细信息请查看星河第三方API数据接口程序日志。";
                LogUtility.WriteErrorLog("生成查询语句时发生异常，错误信息：" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 生成修改的SQL语句
        /// </summary>
        /// <param name="o">对象</param>
        /// <param name="sqlStr">SQL</param>
        /// <param name="listCon">条件参数</param>
        /// <param name="pars">参数列表</param>
        /// <param name="msg">返回信息</param>
        /// <returns>是否成功</returns>
        public static bool GetUpdateSqlOfAttribute(object o, List<string> columnNames, List<Conditions> listCon, ref string sqlStr, ref List<SqlParameter> pars, ref string msg)
        {
            try
            {
                if (o == null) { throw new Exception("传入的参数为NULL"); }
                Type t = o.GetType();
                string tableName = "";
                StringBuilder sbSqlStr = new StringBuilder();
                StringBuilder sbPars = new StringBuilder();

                DefaultCustomAttribute defaultAttr = GetAttribute(t.GetCustomAttributes(typeof(DefaultCustomAttribute), true)) as DefaultCustomAttribute;
                if (defaultAttr == null)
                {
                    return false;
                }
                tableName = defaultAttr.CoulumnsName;
                string tableAliasName = defaultAttr.AliasName;
                PropertyInfo[] oFields = t.GetProperties();
                // One pass over the properties collects both the where fragments and the set list,
                // so a property can contribute to either, both or neither.
                foreach (PropertyInfo p in oFields)
                {
                    // columnNames is consulted only after IsUpdate is true. A null list therefore
                    // throws, and lands in the catch, only when some annotated property is
                    // updatable.
                    defaultAttr = GetAttribute(p.GetCustomAttributes(typeof(DefaultCustomAttribute), true)) as DefaultCustomAttribute;
                    if (defaultAttr != null)
                    {
                        // Conditions are collected from every annotated property, whether or not
                        // it is updatable, so keys outside the update list can still filter.
                        if (listCon != null)
                        {
                            // As in the select builder, only the first matching condition for each
                            // property is used.
                            if (listCon.Where<Conditions>(a => a.AttributeName == p.Name).Count() > 0)
                            {
                                Conditions con = listCon.Where<Conditions>(a => a.AttributeName == p.Name).First();
                                SqlParameter par = new SqlParameter();
                                if (!GetSqlParameter(p, ref par, con, ref msg))
                                {
                                    return false;
                                }
                                pars.Add(par);
                                sbPars.Append(" " + defaultAttr.CoulumnsName + " " + GetRelation(con.Symbols, con.AttributeName) + " " + con.Relation.ToString());
                            }
                        }
                        // Only columns named in columnNames are written, so a partial update
                        // leaves the other columns untouched.
                        if (defaultAttr.IsUpdate == true && columnNames.Contains(p.Name))
                        {
                            // The value is read through the property getter at build time, so the
                            // statement carries the object's current values, not values from the
                            // condition list.
                            object val = p.GetValue(o, null);
                            if (defaultAttr.IsNotNull == true)
                            {
                                // The check rejects null and values whose text is empty, such as
                                // "". A numeric 0 or false renders as non-empty text and passes.
                                if (val == null || string.IsNullOrEmpty(val.ToString()))
                                {
                                    // The attribute's own message is returned instead of a generic
                                    // one, and no statement is produced.
                                    msg = defaultAttr.IsNotNullMsg;
                                    return false;
                                }
                            }
                            // The set-clause parameter is named after the column, while
                            // where-clause parameters use the condition name; a condition named
                            // the same as an updated column would add the same parameter name
                            // twice.
                            sbSqlStr.Append(defaultAttr.CoulumnsName + "=@" + defaultAttr.CoulumnsName + ",");
                            // A null property value is replaced by the attribute's DefaultValue.
                            // Non-null values are sent as read, with the parameter type inferred
                            // from their runtime type.
                            pars.Add(new SqlParameter("@" + defaultAttr.CoulumnsName, val == null ? defaultAttr.DefaultValue : val));
                        }
                    }
                }
                // Trace: columnNames ["Qty"] and one Equal condition on Code whose Relation
                // renders as "and" give set text "qty_num=@qty_num," and where text " code =@Code
                // and". Together they make "update t_item set qty_num=@qty_num where code =@Code
                // ".
                if (sbPars.Length > 0)
                {
                    sbPars.Remove(sbPars.Length - 3, 3).Insert(0, " where");
                }
                else if (listCon != null && listCon.Count > 0)
                {
                    // Conditions were supplied but none matched an annotated property, so the
                    // update is refused instead of running without a where clause.
                    msg = "修改条件字段不存在！";
                    return false;
                }
                // With no column to set, false is returned without a message.
                if (sbSqlStr.Length == 0)
                {
                    // Also reached when columnNames names only properties that are not IsUpdate or
                    // that lack the attribute.
                    return false;
                }
                // An empty condition list produces an update with no where clause, which affects
                // every row.
                sqlStr = "update " + tableName + " set " + sbSqlStr.ToString().Substring(0, sbSqlStr.Length - 1) + sbPars.ToString();
                return true;
            }
            catch (Exception ex)
            {
                msg = "生成修改语句发生异常，详细信息请查看星河第三方API数据接口程序日志。";
                LogUtility.WriteErrorLog("生成修改语句时发生异常，错误信息：" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 生成删除的SQL语句
        /// </summary>
        /// <param name="o">对象</param>
        /// <param name="listCon">条件参数</param>
        /// <param name="sql">SQL</param>
        /// <param name="pars">参数列表</param>
        /// <param name="msg">返回信息</param>
        /// <returns>是否成功</returns>
        public static bool GetDeleteSqlOfAttribute(object o, List<Conditions> listCon, ref string sql, ref List<SqlParameter> pars, ref string msg)
        {
            try
            {
                if (o == null) { throw new Exception("传入的参数为NULL"); }
                Type t = o.GetType();
                string tableName = "";
                StringBuilder sqlStr = new StringBuilder();
                StringBuilder sbPars = new StringBuilder();

                DefaultCustomAttribute defaultAttr = GetAttribute(t.GetCustomAttributes(typeof(DefaultCustomAttribute), true)) as DefaultCustomAttribute;
                if (defaultAttr == null)
                {
                    return false;
                }
                tableName = defaultAttr.CoulumnsName;
                string tableAliasName = defaultAttr.AliasName;
                PropertyInfo[] oFields = t.GetProperties();
                foreach (PropertyInfo p in oFields)
                {
                    defaultAttr = GetAttribute(p.GetCustomAttributes(typeof(DefaultCustomAttribute), true)) as DefaultCustomAttribute;
                    if (defaultAttr != null)
                    {
                        // Only properties marked IsDelete may serve as delete keys; conditions on
                        // other properties are rejected.
                        if (defaultAttr.IsDelete == true)
                        {
                            // Within delete keys, matching works as in the other builders: the
                            // first condition per property is used, and the fragment ends in the
                            // Relation text.
                            if (listCon != null)
                            {
                                if (listCon.Where<Conditions>(a => a.AttributeName == p.Name).Count() > 0)
                                {
                                    Conditions con = listCon.Where<Conditions>(a => a.AttributeName == p.Name).First();
                                    SqlParameter par = new SqlParameter();
                                    if (!GetSqlParameter(p, ref par, con, ref msg))
                                    {
                                        return false;
                                    }
                                    pars.Add(par);
                                    sbPars.Append(" " + defaultAttr.CoulumnsName + " " + GetRelation(con.Symbols, con.AttributeName) + " " + con.Relation.ToString());
                                }
                            }
                        }
                        else if (listCon != null && listCon.Any(a => a.AttributeName == p.Name))
                        {
                            // One condition on a non-key property fails the whole call, even when
                            // other conditions name valid keys. pars may already hold parameters
                            // for keys processed earlier.
                            msg = "删除条件字段不是删除键！";
                            return false;
                        }
                    }
                }
                if (sbPars.Length > 0)
                {
                    sbPars.Remove(sbPars.Length - 3, 3).Insert(0, " where");
                }
                else if (listCon != null && listCon.Count > 0)
                {
                    // Reached when conditions were given but none named an annotated property at
                    // all.
                    msg = "删除条件字段不是删除键！";
                    return false;
                }
                // The table name is tested by Length, so a null CoulumnsName throws here and is
                // reported through the catch with the generic delete message.
                if (tableName.Length > 0)
                {
                    // Without any condition the statement has no where clause and deletes the
                    // whole table.
                    sql = "delete " + tableName + " " + sbPars.ToString();
                    // Trace: an Equal condition on the key Code, with Relation rendering as "and",
                    // gives "delete t_item  where code =@Code ".
                    return true;
                }
                else
                {
                    msg = "没有要删除的表名！";
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = "生成删除语句发生异常，详细信息请查看星河第三方API数据接口程序日志。";
                LogUtility.WriteErrorLog("生成删除语句时发生异常，错误信息：" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Builds an insert from the object's own values for every IsInsert property. No conditions
        /// are taken, and msg is set only on a not-null failure or an exception.
        /// </summary>
        public static bool InsertOfRetrieveInfo(object o, ref string sql, ref List<SqlParameter> pars, ref string msg)
        {
            try
            {
                if (o == null) { throw new Exception("传入的参数为NULL"); }
                Type t = o.GetType();
                string tableName = "";
                StringBuilder sqlStr = new StringBuilder();
                StringBuilder sbPars = new StringBuilder();
                StringBuilder sbVPars = new StringBuilder();

                DefaultCustomAttribute defaultAttr = GetAttribute(t.GetCustomAttributes(typeof(DefaultCustomAttribute), true)) as DefaultCustomAttribute;
                if (defaultAttr == null)
                {
                    return false;
                }
                tableName = defaultAttr.CoulumnsName;
                string tableAliasName = defaultAttr.AliasName;
                PropertyInfo[] oFields = t.GetProperties();
                foreach (PropertyInfo p in oFields)
                {
                    defaultAttr = GetAttribute(p.GetCustomAttributes(typeof(DefaultCustomAttribute), true)) as DefaultCustomAttribute;
                    if (defaultAttr != null)//判断属性上有无自定义属性
                    {
                        if (defaultAttr.IsInsert == true)
                        {
                            object val = p.GetValue(o, null);
                            if (defaultAttr.IsNotNull == true)
                            {
                                if (val == null || string.IsNullOrEmpty(val.ToString()))
                                {
                                    msg = defaultAttr.IsNotNullMsg;
                                    return false;
                                }
                            }
                            // Column names and their "@column" placeholders are appended in the
                            // same step, so the two lists stay in matching positions.
                            sbPars.Append(defaultAttr.CoulumnsName + ",");
                            sbVPars.Append("@" + defaultAttr.CoulumnsName + ",");
                            // Only a plain DateTime property matches. A nullable DateTime property
                            // skips this step, and its null value falls through to DefaultValue.
                            if (p.PropertyType == typeof(DateTime))
                            {
                                // Year 1 is DateTime.MinValue, the default for an unset field, and
                                // is replaced with the current time. A DateTime property marked
                                // not-null always passes the check above, since it cannot be null.
                                if (((DateTime)val).Year == 1)
                                {
                                    val = DateTime.Now;
                                }
                            }
                            // Null strings are stored as empty text rather than the attribute
                            // default.
                            if (p.PropertyType == typeof(string) && val == null)
                            {
                                val = "";
                            }
                            // DefaultValue applies only to null values of non-string reference or
                            // nullable types.
                            pars.Add(new SqlParameter("@" + defaultAttr.CoulumnsName, val == null ? defaultAttr.DefaultValue : val));
                        }
                    }
                }
                // Both builders grow together, so this fails, without a message, only when no
                // property is marked IsInsert.
                if (sbPars.Length > 0 && sbVPars.Length > 0)
                {
                    // Trace: insertable Code and Qty with columns "code" and "qty_num" give
                    // "insert into t_item(code,qty_num)values(@code,@qty_num)".
                    sql = "insert into " + tableName + "(" + sbPars.ToString().Substring(0, sbPars.Length - 1) + ")values(" + sbVPars.ToString().Substring(0, sbVPars.Length - 1) + ")";
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                msg = "生成插入语句发生异常，详细信息请查看星河第三方API数据接口程序日志。";
                LogUtility.WriteErrorLog("生成插入语句时发生异常，错误信息：" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns the comparison part of a where fragment. The name after "@" is the trimmed
        /// valueName; the builders pass the condition's AttributeName, which is the same name
        /// GetSqlParameter gives the parameter.
        /// </summary>
        public static string GetRelation(ConditionSymbols relation, string valueName)
        {
            switch (relation)
            {
                // Example: NotEqual with "Code" gives "<>@Code".
                case ConditionSymbols.NotEqual:
                    return "<>@" + valueName.Trim();
                case ConditionSymbols.GreaterThan:
                    return ">@" + valueName.Trim();
                case ConditionSymbols.EgreaterThan:
                    return ">=@" + valueName.Trim();
                case ConditionSymbols.Equal:
                    return "=@" + valueName.Trim();
                // Example: Like with "Name" gives "like '%'+@Name+'%'", so the wildcards are
                // joined in SQL and the parameter value itself stays plain.
                case ConditionSymbols.Like:
                    // Wraps the value in wildcards so Like matches the text anywhere in the
                    // column.
                    return "like '%'+@" + valueName.Trim() + "+'%'";
                case ConditionSymbols.LessThan:
                    return "<@" + valueName.Trim();
                case ConditionSymbols.ElessThan:
                    return "<=@" + valueName.Trim();
                // Any symbol not listed yields an empty string, so the fragment holds only the
                // column name and the Relation text.
                default:
                    return "";
            }
        }

        /// <summary>
        /// 将数据库查询的数据，通过反射赋值给对象
        /// </summary>
        /// <param name="obj">需要返回值的对象</param>
        /// <param name="dr">datarow</param>
        public static object SetVal(object obj, DataRow dr)
        {
            // The object is filled in place. On any exception the error is logged and null is
            // returned, though properties assigned before the failure keep their new values on
            // obj.
            try
            {

                // A null obj throws here and also ends in a null result.
                PropertyInfo[] oFields = obj.GetType().GetProperties();
                foreach (PropertyInfo p in oFields)
                {
                    DefaultCustomAttribute defaultAttr = GetAttribute(p.GetCustomAttributes(typeof(DefaultCustomAttribute), true)) as DefaultCustomAttribute;
                    if (defaultAttr != null)
                    {
                        // Only writable properties marked IsSelect are filled, each from the
                        // column named by AliasName. A missing column makes the DataRow indexer
                        // throw, which fails the whole fill.
                        if (p.CanWrite && defaultAttr.IsSelect == true)
                        {
                            // Only bool, decimal, DateTime and string properties are assigned; a
                            // property of any other type, such as int, keeps its current value.
                            if (p.PropertyType == typeof(bool))
                            {
                                if (!(dr[defaultAttr.AliasName] is DBNull))
                                {
                                    // Any value other than "0" counts as true, including "N" or
                                    // "false".
                                    p.SetValue(obj, dr[defaultAttr.AliasName].ToString().Trim() == "0" ? false : true, null);
                                }
                                else
                                {
                                    // DBNull sets false explicitly, unlike the reader overload,
                                    // which leaves the property unchanged.
                                    p.SetValue(obj, false, null);
                                }
                            }
                            if (p.PropertyType == typeof(decimal))
                            {
                                if (!(dr[defaultAttr.AliasName] is DBNull))
                                {
                                    // Example: "12.50" sets 12.50, and "abc" with DefaultValue "0"
                                    // sets 0.
                                    decimal tempVal = 0;
                                    // Unparsable decimals fall back to DefaultValue, which must
                                    // itself parse or the whole fill fails.
                                    p.SetValue(obj, decimal.TryParse(dr[defaultAttr.AliasName].ToString(), out tempVal) ? tempVal : decimal.Parse(defaultAttr.DefaultValue), null);
                                }

                            }

                            // DBNull or unparsable dates leave the property at its current value.
                            if (p.PropertyType == typeof(DateTime))
                            {
                                DateTime tempVal;
                                if (!(dr[defaultAttr.AliasName] is DBNull) && DateTime.TryParse(dr[defaultAttr.AliasName].ToString(), out tempVal))
                                {
                                    p.SetValue(obj, tempVal, null);
                                }
                            }

                            if (p.PropertyType == typeof(string))
                            {
                                if (!(dr[defaultAttr.AliasName] is DBNull))
                                {
                                    p.SetValue(obj, dr[defaultAttr.AliasName].ToString().Trim(), null);
                                }
                                else
                                {
                                    // DBNull becomes an empty string, while other text is trimmed
                                    // of surrounding whitespace.
                                    p.SetValue(obj, "", null);
                                }
                            }
                        }
                    }
                }
                // The same instance that was passed in is returned.
                return obj;
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// 将数据库查询的数据，通过反射赋值给对象
        /// </summary>
        /// <param name="obj">需要返回值的对象</param>
        /// <param name="idr">datareader</param>
        public static object SetVal(object obj, IDataReader idr)
        {
            // Reads the reader's current record, so the caller must have advanced it with Read
            // first. Unlike the DataRow overload, it does not check CanWrite, it leaves bool and
            // string properties unchanged on DBNull, and it parses decimal and DateTime with no
            // fallback.
            try
            {
                PropertyInfo[] oFields = obj.GetType().GetProperties();
                foreach (PropertyInfo p in oFields)
                {
                    DefaultCustomAttribute defaultAttr = GetAttribute(p.GetCustomAttributes(typeof(DefaultCustomAttribute), true)) as DefaultCustomAttribute;
                    if (defaultAttr != null)
                    {
                        if (defaultAttr.IsSelect == true)
                        {
                            if (p.PropertyType == typeof(bool))
                            {
                                if (!(idr[defaultAttr.AliasName] is DBNull))
                                {
                                    // Same rule as the DataRow overload: "0" is false, and any
                                    // other text is true.
                                    p.SetValue(obj, idr[defaultAttr.AliasName].ToString().Trim() == "0" ? false : true, null);
                                }
                            }
                            if (p.PropertyType == typeof(decimal))
                            {
                                if (!(idr[defaultAttr.AliasName] is DBNull))
                                {
                                    // Example: empty text becomes 0 and "12.5" becomes 12.5, but
                                    // "abc" throws and the whole fill returns null, with no
                                    // DefaultValue fallback.
                                    p.SetValue(obj, decimal.Parse(string.IsNullOrEmpty(idr[defaultAttr.AliasName].ToString()) ? "0" : idr[defaultAttr.AliasName].ToString()), null);
                                }
                            }
                            if (p.PropertyType == typeof(DateTime))
                            {
                                if (!(idr[defaultAttr.AliasName] is DBNull))
                                {
                                    // DateTime.Parse throws on unparsable text, so a bad date
                                    // fails the whole fill instead of being skipped.
                                    p.SetValue(obj, DateTime.Parse(idr[defaultAttr.AliasName].ToString()), null);
                                }
                            }
                            if (p.PropertyType == typeof(string))
                            {
                                if (!(idr[defaultAttr.AliasName] is DBNull))
                                {
                                    p.SetValue(obj, idr[defaultAttr.AliasName].ToString().Trim(), null);
                                }
                            }
                        }
                    }
                }

                return obj;
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// 生成查询所需的Sql参数
        /// </summary>
        /// <param name="p"></param>
        /// <param name="cond"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private static bool GetSqlParameter(PropertyInfo p, ref SqlParameter par, Conditions cond, ref string msg)
        {
            // Fills the caller's SqlParameter in place. The name is "@" plus the condition's
            // AttributeName, and the value is parsed from the condition's text according to the
            // property's type.
            try
            {
                par.ParameterName = "@" + cond.AttributeName;
                if (p.PropertyType == typeof(bool))
                {
                    par.SqlDbType = SqlDbType.NChar;
                    // Booleans are sent as "1"/"0" text, matching how they are read back in
                    // SetVal.
                    par.Value = bool.Parse(cond.Value) == true ? "1" : "0";
                }
                else if (p.PropertyType == typeof(decimal))
                {
                    par.SqlDbType = SqlDbType.Decimal;
                    // decimal.Parse and DateTime.Parse follow the current culture, so "12.5"
                    // parses as twelve and a half only where the dot is the decimal separator.
                    par.Value = decimal.Parse(cond.Value);
                }
                else if (p.PropertyType == typeof(DateTime))
                {
                    par.SqlDbType = SqlDbType.DateTime;
                    par.Value = DateTime.Parse(cond.Value);
                }
                else if (p.PropertyType == typeof(string))
                {
                    // NChar is fixed-length, so values may compare with trailing-space padding.
                    par.SqlDbType = SqlDbType.NChar;
                    par.Value = cond.Value;
                }
                else
                {
                    // Other property types pass the raw text. With no SqlDbType set, the parameter
                    // type is inferred from the string value.
                    par.Value = cond.Value;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Reached when parsing fails, for example "abc" against a decimal property or
                // "yes" against a bool, since bool.Parse accepts only "True" or "False" in any
                // letter case.
                LogUtility.WriteErrorLog("条件值格式错误！错误信息：" + ex.ToString());
                msg = "条件值格式错误!.详细错误请查看数据接口错误日志！";
                return false;
            }
        }
        /// <summary>
        /// 生成单据流水号Sheet_No
        /// </summary>
        /// <param name="sheetType"></param>
        /// <returns></returns>
        public static W83ResultInfo GetSheetNo(string sheetType, string branchNo)
        {
            // Issues the next number for a sheet type inside one transaction and returns it
            // formatted, or a failed result with a message. Every early failure rolls back before
            // returning.
            W83ResultInfo rulst = new W83ResultInfo();
            try
            {
                using (SqlConnection con = DBHelper.GetConnection())
                {
                    con.Open();
                    // -1 marks that no counter value has been read yet.
                    int sheetNumInt = -1;
                    // If an exception is thrown, the open transaction is rolled back when the
                    // connection is disposed.
                    SqlTransaction tran = con.BeginTransaction();
                    // The option value selects the mode: "0" keeps one running counter per sheet
                    // type in sys_sheet_no, and any other value keeps a counter per type and day
                    // in sys_sheet_no_detail.
                    object val0 = DBHelper.ExecuteScalar(tran, "select system_value from sys_option where  system_id='sheet_no_day' ", null);
                    if (val0 != null)
                    {
                        object val1;
                        if (val0.ToString().Trim() == "0")
                        {
                            // updlock with holdlock keeps the row, or the empty key range when no
                            // row exists, locked until the transaction ends. Two callers therefore
                            // cannot read the same counter before one of them writes.
                            val1 = DBHelper.ExecuteScalar(tran, "select sheet_value from sys_sheet_no with (updlock, holdlock) where sheet_ID=@sheetType", new SqlParameter[] { new SqlParameter("@sheetType", sheetType.Trim()) });
                        }
                        else
                        {
                            val1 = DBHelper.ExecuteScalar(tran, "select value_id from sys_sheet_no_detail with (updlock, holdlock) where sheet_no=@sheetType and sheet_date='" + DateTime.Now.ToString("yyyy-MM-dd") + "'", new SqlParameter[] { new SqlParameter("@sheetType", sheetType.Trim()) });
                        }
                        if (val1 != null)
                        {
                            // A non-numeric stored value makes int.Parse throw, which ends in the
                            // catch without a commit.
                            sheetNumInt = int.Parse(val1.ToString());
                        }
                    }
                    else
                    {
                        rulst.State = false;
                        rulst.Message = "获取单据流水号生成规则异常";
                        // The option row is missing, so no mode can be chosen.
                        tran.Rollback();
                        return rulst;
                    }
                    // A missing daily row means this is the first number today; a row is inserted
                    // with -1, so after the increment the first number is 0.
                    if (sheetNumInt == -1)
                    {
                        // The running-counter mode needs an existing sys_sheet_no row; only the
                        // daily mode creates its row on demand.
                        if (val0.ToString().Trim() == "0")
                        {
                            rulst.State = false;
                            rulst.Message = "系统获取程序单据流水号时错误：sys_sheet_no表没有单据流水号";
                            tran.Rollback();
                            return rulst;
                        }
                        //第一次插入记录
                        if (!DBHelper.ExecuteNonQuery(tran, "insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values(@sheetType,Convert(char(10),Getdate(),120),-1)", new SqlParameter[] { new SqlParameter("@sheetType", sheetType.Trim()) }))
                        {
                            rulst.State = false;
                            rulst.Message = "添加每日单据流水表号数据表出错！";
                            tran.Rollback();
                            return rulst;
                        }
                    }
                    // From the stored value n, the new value n+1 is written back and becomes the
                    // issued number.
                    sheetNumInt += 1;
                    //更新
                    if (val0.ToString().Trim() == "0")
                    {

                        if (!DBHelper.ExecuteNonQuery(tran, "update sys_sheet_no set sheet_value='" + sheetNumInt + "' where sheet_ID=@sheetType", new SqlParameter[] { new SqlParameter("@sheetType", sheetType.Trim()) }))
                        {
                            rulst.State = false;
                            rulst.Message = "更新每日单据流水表号数据表出错！";
                            tran.Rollback();
                            return rulst;
                        }
                    }
                    else
                    {
                        if (!DBHelper.ExecuteNonQuery(tran, "update sys_sheet_no_detail set value_id='" + sheetNumInt + "'  where sheet_no=@sheetType and sheet_date='" + DateTime.Now.ToString("yyyy-MM-dd") + "' ", new SqlParameter[] { new SqlParameter("@sheetType", sheetType.Trim()) }))
                        {
                            rulst.State = false;
                            rulst.Message = "更新每日单据流水表号数据表出错！";
                            tran.Rollback();
                            return rulst;
                        }
                    }
                    // The counter is committed before the text is built, so each successful call
                    // uses up a number whether or not the caller keeps it.
                    tran.Commit();
                    // Example: type "PO", branch "01", 2024-03-05, number 7 gives
                    // "PO012403050007". Numbers above 9999 grow past four digits.
                    string sheetNumStr = sheetType + branchNo + DateTime.Now.ToString("yyMMdd") + sheetNumInt.ToString().PadLeft(4, '0');
                    rulst.State = true;
                    rulst.Result = sheetNumStr;
                    return rulst;
                }
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("生成单据流水号失败，错误信息：" + ex.Message);
                rulst.State = false;
                rulst.Message = "生成单据流水号失败，详细信息请查看星河第三方API数据接口程序日志。";
                return rulst;
            }
        }

        /// <summary>
        /// Extension on bool: true.GetResultInfoStr("saved") gives a W83ResultInfo with State true
        /// and Message "saved". The catch covers only a failure while creating or initialising that
        /// object.
        /// </summary>
        public static W83ResultInfo GetResultInfoStr(this bool state, string message)
        {
            try
            {
                return new W83ResultInfo { State = state, Message = message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("获取结果信息发生异常；详细信息：" + ex.Message);
                return new W83ResultInfo { State = false, Message = ex.Message };
            }

        }
        /// <summary>
        /// Works like GetResultInfoStr but produces a W83ResultByteInfo.
        /// </summary>
        public static W83ResultByteInfo GetResultByteInfoStr(this bool state, string message)
        {
            try
            {
                return new W83ResultByteInfo { State = state, Message = message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("获取结果信息发生异常；详细信息：" + ex.Message);
                return new W83ResultByteInfo { State = false, Message = ex.Message };
            }
        }
    }
    /// <summary>
    /// Base for pharmacy product adapters; it adds nothing to CylaNexBase.
    /// </summary>
    public class Medicine : CylaNexBase
    {
    }

    /// <summary>
    /// Common base for the supermarket product adapters below, which inherit all behaviour
    /// unchanged.
    /// </summary>
    public class SuperMarket : CylaNexBase
    {
    }

    /// <summary>
    /// Adds no members to CylaNexBase.
    /// </summary>
    public class Tigercy : CylaNexBase
    {

    }
}
