/*
 * Runs Dapper commands against SQL Server using one shared connection string set by Init. Each
 * command method takes an optional connection. When one is given, the command runs on it and can
 * join the caller's transaction. When it is null, a new connection is made for that one call and
 * disposed afterwards. Init must run first.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using Dapper;
using System.Collections.Generic;

namespace Ixdenex.Middleware.Plugins.Components
{
    public class DbUtil
    {
        /// <summary>
        /// Shared by every connection this class creates; each Init call replaces it.
        /// </summary>
        static string connectionString = string.Empty;
        public static void Init(string cnstr)
        {
            connectionString = cnstr;
        }
        public static DbConnection CreateConnection()
        {
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// The caller owns the open connection and must dispose it; the other methods rely on
        /// Dapper to open a closed connection for each call.
        /// </summary>
        public static DbConnection CreateConnectionAndOpen()
        {
            var cn = CreateConnection();
            cn.Open();
            return cn;
        }

        public static int Execute(DbConnection cn, string sql, object param = null, IDbTransaction trans = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            if (cn != null)
                return cn.Execute(sql, param, trans, commandTimeout, commandType);
            else
                using (cn = CreateConnection())
                    return cn.Execute(sql, param, trans, commandTimeout, commandType);
        }
        /// <summary>
        /// The reader is disposed as soon as handler returns, so handler must read every result
        /// grid inside the callback, in the order the SQL returns them.
        /// </summary>
        public static void QueryMultiple(DbConnection cn, Action<SqlMapper.GridReader> handler, string sql, object param = null, IDbTransaction trans = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            if (cn != null)
            {
                using (var rd = cn.QueryMultiple(sql, param, trans, commandTimeout, commandType))
                {
                    handler(rd);
                }
            }
            else
                using (cn = CreateConnection())
                using (var rd = cn.QueryMultiple(sql, param, trans, commandTimeout, commandType))
                    handler(rd);
        }
        public static IEnumerable<T> Query<T>(DbConnection cn, string sql, object param = null, IDbTransaction trans = null, bool bufferd = true, int? commandTimeout = null, CommandType? commandType = null)
        {
            if (cn != null)
                return cn.Query<T>(sql, param, trans, bufferd, commandTimeout, commandType);
            else
                using (cn = CreateConnection())
                    return cn.Query<T>(sql, param, trans, true, commandTimeout, commandType);
        }
        public static T QueryFirst<T>(DbConnection cn, string sql, object param = null, IDbTransaction trans = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            if (cn != null)
                return cn.QueryFirst<T>(sql, param, trans, commandTimeout, commandType);
            else
                using (cn = CreateConnection())
                    return cn.QueryFirst<T>(sql, param, trans, commandTimeout, commandType);
        }
        public static T QueryFirstOrDefault<T>(DbConnection cn, string sql, object param = null, IDbTransaction trans = null, int? commandTimeout = null, CommandType? commandType = null)
        {
            if (cn != null)
                return cn.QueryFirstOrDefault<T>(sql, param, trans, commandTimeout, commandType);
            else
                using (cn = CreateConnection())
                    return cn.QueryFirstOrDefault<T>(sql, param, trans, commandTimeout, commandType);
        }

    }
}
