/*
 * Reads and writes key/value system options in a product database. The fashion product keeps them
 * in sys_t_system (sys_var_id, sys_var_value, sys_var_name), and every other product uses
 * sys_option (system_id, system_value, system_name). The two batch readers build SQL filter text
 * around the [SOKEY] placeholder, which getSysOptions swaps for the real key column before
 * DbHelper.GetDictionary runs it. Single-key reads and writes pass key and value as parameters. An
 * optional transaction is passed through to DbHelper on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Text;

namespace Ixdenex.Abstracts.Product
{
    public static class SysOption
    {
        /// <summary>
        /// Placeholder for the key column in filter text. The Replace in getSysOptions also
        /// rewrites it inside quoted key values.
        /// </summary>
        private const string SYSOPTION_KEYFIELD = "[SOKEY]";
        private const string SYSOPTION_VALUEFIELD = "[SOVALUE]";

        public static Dictionary<string, string> GetSysOptions(DbConnection cn, SystemType prodType, string[] keys, DbTransaction trans = null)
        {
            //keys这样写是，防止keys中存在大于1000条的key，降低sql级别。
            if (keys.Length == 0)
                return new Dictionary<string, string>();

            StringBuilder condition = new StringBuilder(SYSOPTION_KEYFIELD + " in(");
            // Duplicate keys are removed. A null key becomes '', and single quotes are doubled so
            // each key stays a string literal.
            foreach (var k in keys.Distinct())
            {
                condition.Append(string.Format("'{0}',", (k ?? "").Replace("'", "''")));
            }
            // Drops the trailing comma, so ["A","B"] gives [SOKEY] in('A','B').
            condition.Remove(condition.Length - 1, 1).Append(")");

            return getSysOptions(cn, prodType, condition.ToString(), trans);
        }

        /// <summary>
        /// 修改兼容类。 原始如下 select system_value from sys_option where system_id='REGISTERID',
        /// 可能出现，记录为null的情况，改为获得所有的值
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="prodType"></param>
        /// <param name="key"></param>
        /// <param name="defValue"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public static string GetSysOption(DbConnection cn, SystemType prodType, string key, string defValue, DbTransaction trans = null)
        {
            string tableName;
            string keyName;
            string valName;

            // Same table choice as in getSysOptions and SetSysOption.
            if (prodType == SystemType.fashion)
            {
                tableName = "sys_t_system";
                keyName = "sys_var_id";
                valName = "sys_var_value";
            }
            else
            {
                tableName = "sys_option";
                keyName = "system_id";
                valName = "system_value";
            }
            
            // max() yields one value even when several rows share the key. It ignores nulls, so
            // both a missing row and a null value fall back to the default.
            string sql = string.Format("select isnull(max({0}),@defValue) from {1} where {2}=@key",valName,tableName,keyName);
            // A null key or default is sent as "".
            return DbHelper.ExecuteScalar(cn, sql, new Dictionary<string, object> { { "@defValue", defValue ?? "" }, { "@key", key ?? "" } }, trans)?.ToString();
        }

        /// <summary>
        /// 获得以某个关键字开始的所有系统参数
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="prodType"></param>
        /// <param name="keyPrefix"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetSysOptions(DbConnection cn, SystemType prodType, string keyPrefix,DbTransaction trans = null)
        {
            // An empty prefix returns an empty dictionary without querying.
            if (string.IsNullOrEmpty(keyPrefix))
                return new Dictionary<string, string>();

            //非like '前缀%'方式，会导致查询语句使用索引时出现表扫描的问题。
            var condition = string.Format(" {0} like '{1}%'",SYSOPTION_KEYFIELD, keyPrefix.Replace("'", "''"));

            // Prefix "REG" becomes [SOKEY] like 'REG%'. Only quotes are escaped, so % or _ in the
            // prefix still act as wildcards.
            return getSysOptions(cn, prodType, condition, trans);
        }

        private static Dictionary<string, string> getSysOptions(DbConnection cn, SystemType prodType,string filter, DbTransaction trans = null)
        {
            string tableName;
            string keyName;
            string valName;

            if (SystemType.fashion == prodType)
            {
                tableName = "sys_t_system";
                keyName = "sys_var_id";
                valName = "sys_var_value";
            }
            else
            {
                tableName = "sys_option";
                keyName = "system_id";
                valName = "system_value";
            }

            //将关键字替换为系统参数真实的字段名称
            filter = filter.Replace(SYSOPTION_KEYFIELD, keyName);

            // The filter is passed to DbHelper as finished SQL text, so it must already be
            // escaped.
            return DbHelper.GetDictionary(cn, tableName, keyName, valName, filter,trans);
        }

        /// <summary>
        /// 设置系统有参数
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="prodType"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public static bool SetSysOption(DbConnection cn, SystemType prodType, string key, string value, DbTransaction trans = null)
        {
            string tableName;
            string keyName;
            string valName;
            string nameName;

            if (prodType == SystemType.fashion)
            {
                tableName = "sys_t_system";
                keyName = "sys_var_id";
                valName = "sys_var_value";
                nameName = "sys_var_name";
            }
            else
            {
                tableName = "sys_option";
                keyName = "system_id";
                valName = "system_value";
                nameName = "system_name";
            }

            // Updates the value when the key exists and inserts otherwise. New rows reuse the key
            // as the name column and mark is_changed as '是'.
            string sql = string.Format(@"if exists(select 1 from {0} where {1}=@key)
	                    update {0} set {2} = @value where {1}=@key
                    else
	                    insert into {0} ({1},{3},{2},is_changed)
	                    values(@key,@key,@value,'是')"
                , tableName, keyName, valName, nameName);

            try
            {
                // Unlike GetSysOption, a null key or value is passed through unchanged.
                DbHelper.ExecuteNonQuery(cn, sql, new Dictionary<string, object> { { "@key", key }, { "@value", value } }, trans);
                return true;
            }
            catch (Exception)
            {
                // Any failure reports false, so callers see no exception.
                return false;
            }
        }
    }
}
