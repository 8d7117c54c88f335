/*
 * Central database access point built on a single connection string and connection factory. Init
 * must run before any connection is created, and SetSoftwareVersion must run after Init so the
 * database name needed for tenant routing is known. Tenant-aware creation looks up each tenant's
 * independent-database flag once, caches it, and for independent tenants swaps the database name
 * in the connection string. The Dapper extension wrappers use the connection they are given, or
 * else create a default connection and dispose it after the call.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data.Common;
using System.Data;
using System.Threading.Tasks;
using Dapper;
using Newtonsoft.Json;
using Ixdenex.ZenbeRia.Abstracts.Models;

namespace Ixdenex.ZenbeRia.Abstracts
{
    public static class DbUtil
    {
        /// <summary>
        /// Set by Init, so callers can check whether the connection string and factory are in
        /// place.
        /// </summary>
        public static bool InitFlag { get; private set; } = false;
        private static string connectionString;
        private static Func<string, DbConnection> factory;
        private static int _softwareVersion = 0;
        private static string _dataBaseName;

        /// <summary>
        /// Caches each tenant key's independent-database flag, so sys_tenant is queried at most
        /// once per tenant that has a row.
        /// </summary>
        private static ConcurrentDictionary<string, int> tenantDic = new ConcurrentDictionary<string, int>();

        /// <summary>
        /// Stores the connection string and factory used by every other member; until it runs,
        /// factory is null and creating a connection throws.
        /// </summary>
        public static void Init(string cnstr, Func<string, DbConnection> cnFactory)
        {
            connectionString = cnstr;
            factory = cnFactory;
            InitFlag = true;
        }

        /// <summary>
        /// Probes the database by opening a throwaway connection, calling onError after each
        /// failure and waiting 10 seconds between attempts; a maxTryTimes of zero or less retries
        /// forever.
        /// </summary>
        public async static Task<bool> TryConnectToDb(Action<Exception> onError = null, int maxTryTimes = -1)
        {
            int i = 0;

            while (true)
            {
                i++;

                using (var cn = CreateConnection())
                {
                    try
                    {
                        // The synchronous Open runs on the thread pool so the caller can await it;
                        // the connection is disposed right after, as it only proves reachability.
                        await Task.Run(cn.Open);

                        return true;
                    }
                    catch (Exception e)
                    {
                        onError?.Invoke(e);
                    }
                }

                // Example: with maxTryTimes 3, the third failure makes i equal 3 and the loop
                // ends, returning false after two delays.
                if (maxTryTimes > 0 && i >= maxTryTimes)
                {
                    break;
                }

                await Task.Delay(10000);
            }

            return false;
        }

        /// <summary>
        /// Uses the default connection string and ignores tenants; the connection comes back closed
        /// and the caller must dispose it.
        /// </summary>
        public static DbConnection CreateConnection()
        {
            return factory(connectionString);
        }

        /// <summary>
        /// Opens before returning, so the caller owns an open connection and must dispose it.
        /// </summary>
        public static DbConnection CreateAndOpenConnection()
        {
            DbConnection cn = CreateConnection();
            cn.Open();
            return cn;
        }

        /// <summary>
        /// Besides storing the version, captures the database name from the connection string,
        /// which the tenant overload needs for its Replace call.
        /// </summary>
        public static void SetSoftwareVersion(int softwareVersion)
        {
            _softwareVersion = softwareVersion;
            _dataBaseName = GetDataBase(connectionString);
        }

        /// <summary>
        /// Picks the tenant's own database when its flag is 1; otherwise, or when there is no user
        /// or tenant key, returns the default connection.
        /// </summary>
        public static DbConnection CreateConnection(UserInfo userInfo)
        {
            int dbIndependenceFlag = 0;
            if (userInfo != null && !string.IsNullOrEmpty(userInfo.TenantKey))
            {
                // A cached flag skips the sys_tenant lookup entirely.
                if (tenantDic.ContainsKey(userInfo.TenantKey))
                {
                    tenantDic.TryGetValue(userInfo.TenantKey, out dbIndependenceFlag);
                }
                else
                {
                    // The flag is read from sys_tenant in the default database, keyed by the
                    // tenant key.
                    var sql = " select F_DbIndependenceFlag from sys_tenant where F_Id=@TenantKey";
                    var c = SqlMapper.QueryFirstOrDefault<UserInfo>(factory(connectionString), sql, new { TenantKey = userInfo.TenantKey });
                    // When no row is found, nothing is cached and the flag stays 0, so the next
                    // call queries again.
                    if (c != null)
                    {
                        dbIndependenceFlag = c.F_DbIndependenceFlag;
                        tenantDic.TryAdd(userInfo.TenantKey, dbIndependenceFlag);
                    }
                }
            }
            if (dbIndependenceFlag == 1)
            {
                if (string.IsNullOrEmpty(userInfo?.TenantKey))
                {
                    throw new Exception("独立库必须传公司号");
                }
                // Example: with "Server=s;Database=Main" and tenant key "42", the string becomes
                // "Server=s;Database=T42"; every occurrence of the stored name is replaced.
                var cnstr = connectionString.Replace(_dataBaseName, "T" + userInfo.TenantKey);
                return factory(cnstr);
            }

            // Default database, used for shared tenants and for calls without a tenant key.
            return factory(connectionString);
        }

        public static DbConnection CreateAndOpenConnection(UserInfo userInfo)
        {
            DbConnection cn = CreateConnection(userInfo);
            cn.Open();
            return cn;
        }

        /// <summary>
        /// Takes the first ';'-separated segment whose lowercase text contains "database" and
        /// returns the text after its first '='; returns an empty string when no segment matches.
        /// </summary>
        private static string GetDataBase(string connectionString)
        {
            string dataBase = string.Empty;
            string[] kvs = connectionString.Trim().Split(';');
            foreach (var kv in kvs)
            {
                // Example: "Server=a;Database=Main" yields "Main"; the value is not trimmed, so
                // any spaces around it stay.
                if (kv.ToLower().IndexOf("database") > -1)
                {
                    dataBase = kv.Split('=')[1];
                    break;
                }
            }
            return dataBase;
        }

        /// <summary>
        /// A supplied connection is used as is and left for the caller to dispose; with null, a
        /// default non-tenant connection is created and disposed after the call.
        /// </summary>
        public static int Execute(this DbConnection cn, string sql, object param = null, IDbTransaction trans = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            if (cn != null)
                return SqlMapper.Execute(cn, sql, param, trans, commandTimeout, commandType);

            using (cn = CreateConnection())
            {
                return SqlMapper.Execute(cn, sql, param, trans, commandTimeout, commandType);
            }
        }

        /// <summary>
        /// The handler must read every grid inside the callback, because the reader is disposed as
        /// soon as it returns.
        /// </summary>
        public static void QueryMultiple(this DbConnection cn, Action<SqlMapper.GridReader> handler, string sql, object param = null, IDbTransaction trans = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            if (cn != null)
            {
                using (var reader = cn.QueryMultiple(sql, param, trans, commandTimeout, commandType))
                {
                    handler(reader);
                }

                return;
            }

            using (cn = CreateConnection())
            {
                using (var reader = cn.QueryMultiple(sql, param, trans, commandTimeout, commandType))
                {
                    handler(reader);
                }
            }
        }

        /// <summary>
        /// Same as the action overload, but returns whatever the handler builds from the grids.
        /// </summary>
        public static TResult QueryMultiple<TResult>(this DbConnection cn, Func<SqlMapper.GridReader, TResult> handler, string sql, object param = null, IDbTransaction trans = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            if (cn != null)
            {
                using (var reader = cn.QueryMultiple(sql, param, trans, commandTimeout, commandType))
                {
                    return handler(reader);
                }
            }

            using (cn = CreateConnection())
            {
                using (var reader = cn.QueryMultiple(sql, param, trans, commandTimeout, commandType))
                {
                    return handler(reader);
                }
            }
        }

        /// <summary>
        /// Same connection rule as Execute; with null, the default database is used even for
        /// tenant-specific data.
        /// </summary>
        public static IEnumerable<T> Query<T>(this DbConnection cn, string sql, object param = null, IDbTransaction trans = null, bool bufferd = true, int? commandTimeout = null, CommandType? commandType = null)
        {
            if (cn != null)
                return SqlMapper.Query<T>(cn, sql, param, trans, bufferd, commandTimeout, commandType);

            using (cn = CreateConnection())
            {
                return SqlMapper.Query<T>(cn, sql, param, trans, bufferd, commandTimeout, commandType);
            }
        }

        /// <summary>
        /// QueryFirst throws when there are no rows; QueryFirstOrDefault below returns the type's
        /// default value instead.
        /// </summary>
        public static T QueryFirst<T>(this DbConnection cn, string sql, object param = null, IDbTransaction trans = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            if (cn != null)
                return SqlMapper.QueryFirst<T>(cn, sql, param, trans, commandTimeout, commandType);

            using (cn = CreateConnection())
            {
                return SqlMapper.QueryFirst<T>(cn, sql, param, trans, commandTimeout, commandType);
            }
        }

        public static T QueryFirstOrDefault<T>(this DbConnection cn, string sql, object param = null, IDbTransaction trans = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            if (cn != null)
                return SqlMapper.QueryFirstOrDefault<T>(cn, sql, param, trans, commandTimeout, commandType);

            using (cn = CreateConnection())
            {
                return SqlMapper.QueryFirstOrDefault<T>(cn, sql, param, trans, commandTimeout, commandType);
            }
        }
    }
}
