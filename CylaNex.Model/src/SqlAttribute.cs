/*
 * Describes a stored procedure or user-defined function call as a mapping attribute. The routine
 * name goes into the base column name with all operation flags off. Four comma-separated strings
 * list parameter aliases, parameter names, type names and default values in matching positions.
 * The list properties split these strings on each read and return null for an empty string.
 * GetSqlParameter checks that all four lists exist and have the same count, then builds one
 * SqlParameter per position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

namespace CylaNex.Model
{
    /// <summary>
    /// 用来设置存储过程或自定义函数的信息特性
    /// </summary>
    public class SqlAttribute : DefaultCustomAttribute
    {
        /// <summary>
        /// 设置存储过程或自定义函数的信息
        /// </summary>
        /// <param name="sqlStr">存储过程的名称或是自定义函数</param>
        /// <param name="parAliasNames">参数的别名,格式如："name,code,num"(字符串与字符串之间要使用","隔开)</param>
        /// <param name="parameterNames">存储过程或自定义函数的参数名称，格式如:"name,code,num"(字符串与字符串之间要使用","隔开)</param>
        /// <param name="parameterTypes">存储过程或自定义函数的参数类型名称，格式如："System.String,System.String,System.Int32"(字符串与字符串之间要使用","隔开)</param>
        /// <param name="parameterDefaultValues">参数默认值,格式如"node,system,:"(字符串与字符串之间要使用","隔开)</param>
        public SqlAttribute(string sqlStr,
            string parAliasNames, string parameterNames, string parameterTypes, string parameterDefaultValues)
            : base(sqlStr, "", "", false, false, false, false)
        {
            _ParAliasNames = parAliasNames;

            // parameterNames goes into _ParNames, which the named property Alias writes, while the
            // named property Parameter writes the alias list. The single-string constructor leaves
            // all four lists null until these named properties are set.
            _ParNames = parameterNames;

            _ParTypes = parameterTypes;

            _ParDefaultValues = parameterDefaultValues;
        }
        /// <summary>
        /// 只给出SQL语句，参数用命名参数 Parameter、Alias、Type、Filter 设置
        /// </summary>
        public SqlAttribute(string sqlStr) : this(sqlStr, "", "", "", "") { }
        /// <summary>参数的别名（同构造函数的 parAliasNames）</summary>
        public string Parameter { get { return _ParAliasNames; } set { _ParAliasNames = value; } }
        /// <summary>参数名称（同构造函数的 parameterNames）</summary>
        public string Alias { get { return _ParNames; } set { _ParNames = value; } }
        /// <summary>参数类型名称（同构造函数的 parameterTypes）</summary>
        public string Type { get { return _ParTypes; } set { _ParTypes = value; } }
        /// <summary>参数默认值（同构造函数的 parameterDefaultValues）</summary>
        public string Filter { get { return _ParDefaultValues; } set { _ParDefaultValues = value; } }
        /// <summary>
        /// 存储过程或自定义函数的参数别名
        /// </summary>
        private string _ParAliasNames { get; set; }

        /// <summary>
        /// 存储过程或自定义函数的参数别名
        /// </summary>
        public List<String> ParAliasNames
        {
            get
            {
                if (string.IsNullOrEmpty(_ParAliasNames))
                    return null;
                return _ParAliasNames.Split(new char[] { ',' }).ToList();
            }
        }
        /// <summary>
        /// 存储过程或自定义函数的参数名称
        /// </summary>
        private string _ParNames { get; set; }
        /// <summary>
        /// 存储过程或自定义函数的参数名称
        /// </summary>
        public List<String> ParNames
        {
            get
            {
                if (string.IsNullOrEmpty(_ParNames))
                    return null;
                return _ParNames.Split(new char[] { ',' }).ToList();
            }
        }
        /// <summary>
        /// 存储过程或自定义函数的参数类型
        /// </summary>
        private string _ParTypes { get; set; }
        /// <summary>
        /// 存储过程或自定义函数的参数类型
        /// </summary>
        public List<Type> ParTypes{
            get{
                if (string.IsNullOrEmpty(_ParTypes))
                    return null;
                    List<Type> pars = new List<Type>();
                foreach(var par in _ParTypes.Split(new char[]{','}).ToList()){
                    // A single name that Type.GetType cannot resolve makes the whole list null.
                    // For example, "string" fails where "System.String" works, and GetSqlParameter
                    // then stops with the type message.
                    if(System.Type.GetType(par)==null)
                        return null;
                    pars.Add(System.Type.GetType(par));
                }
                return pars;
            }
        }
        /// <summary>
        /// 存储过程或自定义函数的参数默认值
        /// </summary>
        public string _ParDefaultValues{get;set;}
        /// <summary>
        /// 存储过程或自定义函数的参数默认值
        /// </summary>
        public List<String> ParDefaultValues
        {
            get
            {
                if (string.IsNullOrEmpty(_ParDefaultValues))
                    return null;
                return _ParDefaultValues.Split(new char[] { ',' }).ToList();
            }
        }
        public bool GetSqlParameter(List<Conditions> cons,ref string msg, ref List<SqlParameter> pars) {
            // ParTypes is checked only for presence and count; values are passed as strings, and
            // the types are never used to convert them.
            if (ParTypes == null)
            {
                msg = "找不到定义的参数类型";
                return false;
            }
            if (ParAliasNames == null || ParNames == null || ParDefaultValues == null
                || ParAliasNames.Count() != ParNames.Count() 
                || ParNames.Count() != ParTypes.Count()
                || ParTypes.Count() != ParDefaultValues.Count())
            {
                msg = "键值关系不对应！";
                return false;
            }

            for (int i = 0; i < ParAliasNames.Count(); i++)
            {
                string _s = "";
                // Only the first condition whose AttributeName equals the alias is used, and a
                // missing or empty value falls back to the default at the same position. With
                // aliases "name,code", names "n,c", defaults "x,y" and one condition code=A01, the
                // result is @n="x" and @c="A01".
                if (cons != null && cons.Where(a => a.AttributeName == ParAliasNames[i]).Count() > 0)
                {
                    _s = cons.Where(a => a.AttributeName == ParAliasNames[i]).First().Value;
                }
                // Parameters are appended to the caller's list, so that list must already exist,
                // and entries from earlier calls stay in it.
                pars.Add(new SqlParameter("@" + ParNames[i]
                    , string.IsNullOrEmpty(_s) ? ParDefaultValues[i] : _s));
            }
            return true;
        }
    }
}
