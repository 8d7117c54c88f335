using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

// ReSharper disable once CheckNamespace
namespace Ixdenex.Abstracts
{
    /// <summary>
    /// 提供连接数据的工具方法，依赖于<see cref="System.Data.Common"/>.
    /// </summary>
    public static class DbHelper
    {

        #region Prepare

        /// <summary>
        /// Binds the command to the connection and transaction, and replaces its text and
        /// parameters. Returns true only when this call opened the connection, so callers close
        /// only what they opened. A connection in any state other than Closed is left as it is.
        /// </summary>
        private static bool CommandPrepare(IDbConnection cn, IDbCommand cmd, string sql, IDbDataParameter[] param, DbTransaction trans)
        {
            bool openStatus = false;
            if (cn.State == ConnectionState.Closed)
            {
                cn.Open();
                openStatus = true;
            }

            // A null sql throws here, before the command is changed.
            sql = sql.Trim();
            cmd.Connection = cn;
            cmd.CommandText = sql;
            // The timeout is in seconds and replaces the provider default on every call.
            cmd.CommandTimeout = 90;
            cmd.CommandType = CommandType.Text;
            // Cleared so a reused command never keeps parameters from an earlier statement. A null
            // or empty array leaves the command with none.
            cmd.Parameters.Clear();
            cmd.Transaction = trans;
            if (param == null || param.Length == 0)
                return openStatus;

            foreach (var tObj in param)
            {
                cmd.Parameters.Add(tObj);
            }

            return openStatus;
        }

        /// <summary>
        /// Same contract as the array overload. Each key is used verbatim as the parameter name, so
        /// any prefix the provider expects must be part of the key.
        /// </summary>
        private static bool CommandPrepare(IDbConnection cn, IDbCommand cmd, string sql, IDictionary<string, object> param, DbTransaction trans)
        {
            bool openStatus = false;
            if (cn.State == ConnectionState.Closed)
            {
                cn.Open();
                openStatus = true;
            }

            sql = sql.Trim();
            cmd.Connection = cn;
            cmd.CommandText = sql;
            cmd.CommandTimeout = 90;
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Clear();
            cmd.Transaction = trans;
            if (param == null || param.Count == 0)
                return openStatus;
            foreach (var tm in param)
            {
                var par = cmd.CreateParameter();
                par.ParameterName = tm.Key;
                par.Value = tm.Value;
                cmd.Parameters.Add(par);
            }

            return openStatus;
        }

        #endregion

        #region Execute Methods

        /// <summary>
        /// Executes a SQL statement.
        /// </summary>
        /// <param name="cn">A <see cref="DbConnection"/> to be bound of.</param>
        /// <param name="sql">A SQL statement.</param>
        /// <param name="trans">The transaction object.</param>
        /// <param name="param">A array of SQL statement parameters assumed by database provider.</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(this DbConnection cn, string sql, DbTransaction trans = null, params IDbDataParameter[] param)
        {
            var cmd = cn.CreateCommand();
            var openStatus = CommandPrepare(cn, cmd, sql, param, trans);
            var ret = cmd.ExecuteNonQuery();
            // Closes only a connection that CommandPrepare opened, so a connection the caller
            // opened stays open for further work.
            if (openStatus)
                cn.Close();
            return ret;
        }

        /// <summary>
        /// Executes a SQL statement.
        /// </summary>
        /// <param name="cn">A <see cref="DbConnection"/> to be bound of.</param>
        /// <param name="sql">A SQL statement.</param>
        /// <param name="param">A array of SQL statement parameters assumed by database provider.</param>
        /// <param name="trans">The transaction object.</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(this DbConnection cn, string sql, IDictionary<string, object> param, DbTransaction trans = null)
        {
            var cmd = cn.CreateCommand();
            var openStatus = CommandPrepare(cn, cmd, sql, param, trans);
            var ret = cmd.ExecuteNonQuery();
            if (openStatus)
                cn.Close();
            return ret;
        }

        /// <summary>
        /// Executes and retrieves a single scalar value from SQL statement.
        /// </summary>
        /// <param name="cn">A <see cref="DbConnection"/> to be bound of.</param>
        /// <param name="sql">A SQL statement.</param>
        /// <param name="trans">The transaction object.</param>
        /// <param name="param">A array of SQL statement parameters assumed by database provider.</param>
        /// <returns></returns>
        public static object ExecuteScalar(this DbConnection cn, string sql, DbTransaction trans = null, params IDbDataParameter[] param)
        {
            var cmd = cn.CreateCommand();
            var openStatus = CommandPrepare(cn, cmd, sql, param, trans);
            var ret = cmd.ExecuteScalar();
            if (openStatus)
                cn.Close();
            return ret;
        }

        /// <summary>
        /// Executes and retrieves a single scalar value from SQL statement.
        /// </summary>
        /// <param name="cn">A <see cref="DbConnection"/> to be bound of.</param>
        /// <param name="sql">A SQL statement.</param>
        /// <param name="param">A array of SQL statement parameters assumed by database provider.</param>
        /// <param name="trans">The transaction object.</param>
        /// <returns></returns>
        public static object ExecuteScalar(this DbConnection cn, string sql, IDictionary<string, object> param, DbTransaction trans = null)
        {
            var cmd = cn.CreateCommand();
            var openStatus = CommandPrepare(cn, cmd, sql, param, trans);
            var ret = cmd.ExecuteScalar();
            if (openStatus)
                cn.Close();
            return ret;
        }

        /// <summary>
        /// Executes a SQL statement and retrieves the query results as a <see cref="DbDataReader"/>.
        /// </summary>
        /// <param name="cn">A <see cref="DbConnection"/> to be bound of.</param>
        /// <param name="sql">A SQL statement.</param>
        /// <param name="trans">The transaction object.</param>
        /// <param name="param">A array of SQL statement parameters assumed by database provider.</param>
        /// <returns>A <see cref="DbDataReader"/> object.</returns>
        public static DbDataReader ExecuteReader(this DbConnection cn, string sql, DbTransaction trans = null, params IDbDataParameter[] param)
        {
            var cmd = cn.CreateCommand();
            // The open flag is discarded because the returned reader still needs the connection.
            // If the connection was closed before the call, it stays open and the caller must
            // close it after disposing the reader.
            CommandPrepare(cn, cmd, sql, param, trans);
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Executes a SQL statement and retrieves the query results as a <see cref="DbDataReader"/>.
        /// </summary>
        /// <param name="cn">A <see cref="DbConnection"/> to be bound of.</param>
        /// <param name="sql">A SQL statement.</param>
        /// <param name="param">A array of SQL statement parameters assumed by database provider.</param>
        /// <param name="trans">The transaction object.</param>
        /// <returns>A <see cref="DbDataReader"/> object.</returns>
        public static DbDataReader ExecuteReader(this DbConnection cn, string sql, IDictionary<string, object> param, DbTransaction trans = null)
        {
            var cmd = cn.CreateCommand();
            CommandPrepare(cn, cmd, sql, param, trans);
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Keeps one factory per connection type, found by using the type's namespace as the
        /// provider invariant name. For example, a connection type in System.Data.SqlClient looks
        /// up "System.Data.SqlClient". That name must be registered with DbProviderFactories or
        /// GetFactory throws.
        /// </summary>
        private static DbProviderFactory GetProviderFactory(this DbConnection cn)
        {
            var type = cn.GetType();
            // Under contention GetOrAdd may run the lookup more than once, but only one result is
            // kept per type.
            return _cache.GetOrAdd(type, t => DbProviderFactories.GetFactory(t.Namespace));
        }

        private static ConcurrentDictionary<System.Type, DbProviderFactory> _cache = new ConcurrentDictionary<System.Type, DbProviderFactory>();

        /// <summary>
        /// Executes a SQL statement and retrieves the query results as a <see cref="DataSet"/> object.
        /// </summary>
        /// <param name="cn">A <see cref="DbConnection"/> to be bound of.</param>
        /// <param name="sql">A SQL statement.</param>
        /// <param name="trans">The transaction object.</param>
        /// <param name="param">A array of SQL statement parameters assumed by database provider.</param>
        /// <returns>A <see cref="DataSet"/> object.</returns>
        public static DataSet Fill(this DbConnection cn, string sql, DbTransaction trans = null, params IDbDataParameter[] param)
        {
            var cmd = cn.CreateCommand();
            var openStatus = CommandPrepare(cn, cmd, sql, param, trans);

            var ds = new DataSet();
            var factory = cn.GetProviderFactory();
            var sda = factory.CreateDataAdapter();
            // The adapter runs the prepared command, so its parameters and transaction apply to
            // the fill.
            sda.SelectCommand = cmd;
            sda.Fill(ds);
            if (openStatus)
                cn.Close();
            return ds;
        }

        /// <summary>
        /// Executes a SQL statement and retrieves the query results as a <see cref="DataSet"/> object.
        /// </summary>
        /// <param name="cn">A <see cref="DbConnection"/> to be bound of.</param>
        /// <param name="sql">A SQL statement.</param>
        /// <param name="param">A array of SQL statement parameters assumed by database provider.</param>
        /// <param name="trans">The transaction object.</param>
        /// <returns>A <see cref="DataSet"/> object.</returns>
        public static DataSet Fill(this DbConnection cn, string sql, IDictionary<string, object> param, DbTransaction trans = null)
        {
            var cmd = cn.CreateCommand();
            var openStatus = CommandPrepare(cn, cmd, sql, param, trans);

            var ds = new DataSet();
            var factory = cn.GetProviderFactory();
            var sda = factory.CreateDataAdapter();
            sda.SelectCommand = cmd;
            sda.Fill(ds);
            if (openStatus)
                cn.Close();
            return ds;
        }

        /// <summary>
        /// Creates a dictionary object, a key-value pair, which is generated from a specified table.
        /// </summary>
        /// <param name="cn">A <see cref="DbConnection"/> to be bound of.</param>
        /// <param name="tableName">Table name, e.g. "UserId".</param>
        /// <param name="keyField">A column uses as key, e.g. "UserId".</param>
        /// <param name="valField">A column uses as value, e.g. "DeptName".</param>
        /// <param name="filter">A optional string uses after "Where" statement, e.g. "IsValid=1"</param>
        /// <param name="trans">The transaction object.</param>
        /// <returns>A <see cref="IDictionary{TKey,TValue}"/> object.</returns>
        public static Dictionary<string, string> GetDictionary(
            this DbConnection cn,
            string tableName,
            string keyField,
            string valField,
            string filter = null, DbTransaction trans = null)
        {
            // Only the two column names are quoted; tableName and filter are inserted verbatim.
            // When a key repeats, the last row read wins, and a DBNull value becomes "".
            var filterTxt = "";
            if (!string.IsNullOrEmpty(filter))
            {
                filterTxt = " where " + filter;
            }
            // Doubling ']' keeps the name one bracketed identifier, e.g. "a]b" becomes "[a]]b]". A
            // null name becomes "[]". This assumes a provider that accepts [name] syntax.
            var safeKeyField = (keyField ?? "").Replace("]", "]]");
            var safeValField = (valField ?? "").Replace("]", "]]");
            // e.g. "UserId", "DeptName", "Dept" and "IsValid=1" give "select [UserId],[DeptName]
            // from Dept  where IsValid=1".
            var sql = string.Format("select [{0}],[{1}] from {2} {3}", safeKeyField, safeValField, tableName, filterTxt);

            var dict = new Dictionary<string, string>();
            // Must be read before ExecuteReader, which opens a closed connection and leaves it
            // open. The close happens only after the reader is disposed.
            bool openStatus = cn.State == ConnectionState.Closed;
            using (var dr = cn.ExecuteReader(sql, trans))
            {
                while (dr.Read())
                {
                    // A DBNull key turns into "" here, so all null keys share one entry.
                    var key = dr[0].ToString();
                    var valObj = dr[1];
                    var val = (valObj == System.DBNull.Value) ? "" : valObj.ToString();
                    dict[key] = val;
                }
            }
            if (openStatus)
                cn.Close();
            return dict;
        }

        #endregion
    }
}
