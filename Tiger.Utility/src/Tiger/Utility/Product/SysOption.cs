using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Tiger.Utility.DbAccess;
using AbstractsSysOption = Ixdenex.Abstracts.Product.SysOption;
using SystemType = Ixdenex.Abstracts.SystemType;

namespace Tiger.Utility.Product
{
    /// <summary>
    /// Reads and writes a store system's options (sys_option, or sys_t_system for the fashion
    /// system). The SQL is Ixdenex.Abstracts.Product.SysOption's; this class takes the callers'
    /// ProductType, IDbConnection and DbExecutor and hands on to it.
    /// </summary>
    public static class SysOption
    {
        public const string BoolOn = "1";
        public const string BoolOff = "0";
        public const string BoolDefaultValue1 = BoolOff;
        public const string DecimalDefaultValue1 = "0";
        // Key of the middleware's own address, as the pay helpers read it (the middleware service's BestPay: "MiddleWareUrl").
        public const string MiddleWare = "MiddleWareUrl";

        public static Dictionary<string, string> GetSysOptions(IDbConnection cn, ProductType prodType, params string[] keys)
        {
            return AbstractsSysOption.GetSysOptions((DbConnection)cn, ToSystemType(prodType), keys ?? new string[0]);
        }

        /// <summary>
        /// Every option whose key starts with keyPrefix.
        /// </summary>
        public static Dictionary<string, string> GetSysOptions(IDbConnection cn, ProductType prodType, string keyPrefix)
        {
            return AbstractsSysOption.GetSysOptions((DbConnection)cn, ToSystemType(prodType), keyPrefix);
        }

        public static string GetSysOption(IDbConnection cn, ProductType prodType, string key, string defValue)
        {
            return AbstractsSysOption.GetSysOption((DbConnection)cn, ToSystemType(prodType), key, defValue);
        }

        public static string GetSysOption(DbExecutor executor, ProductType prodType, string key, string defValue)
        {
            using (IDbConnection cn = executor.GetConnection())
            {
                return GetSysOption(cn, prodType, key, defValue);
            }
        }

        /// <summary>
        /// The option's value, or "" when it is not set.
        /// </summary>
        public static string GetSysOption(this DbExecutor executor, ProductType prodType, string key)
        {
            return GetSysOption(executor, prodType, key, "");
        }

        public static bool SetSysOption(IDbConnection cn, ProductType prodType, string key, string value)
        {
            return AbstractsSysOption.SetSysOption((DbConnection)cn, ToSystemType(prodType), key, value);
        }

        /// <summary>
        /// Writes every pair, inside trans when one is given, else inside a transaction of its own,
        /// so either all are saved or none. A failure throws.
        /// </summary>
        public static void SetSysOption(DbExecutor executor, IDbTransaction trans, ProductType prodType, Dictionary<string, string> options)
        {
            IDbTransaction own = trans == null ? executor.GetTransaction() : null;
            IDbTransaction t = trans ?? own;
            try
            {
                foreach (var pair in options)
                {
                    if (!AbstractsSysOption.SetSysOption((DbConnection)t.Connection, ToSystemType(prodType), pair.Key, pair.Value, (DbTransaction)t))
                        throw new DataException("保存系统参数失败：" + pair.Key);
                }
                if (own != null)
                    own.Commit();
            }
            catch
            {
                if (own != null)
                    own.Rollback();
                throw;
            }
            finally
            {
                if (own != null)
                {
                    IDbConnection cn = own.Connection;
                    own.Dispose();
                    if (cn != null)
                        cn.Dispose();
                }
            }
        }

        /// <summary>
        /// The same system under Ixdenex.Abstracts' numbering (see ProductType).
        /// </summary>
        internal static SystemType ToSystemType(ProductType prodType)
        {
            return (SystemType)(int)prodType;
        }
    }
}
