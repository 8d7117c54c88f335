/*
 * Runs SQL text and stored procedures against SQL Server through SqlClient, and returns
 * DataTables, DataSets, data readers, scalar values or affected-row counts. Each Execute method
 * gets a connection from GetConnection and opens it if needed. If a transaction is active, it
 * binds the command to that transaction, and in every case it hands the connection to
 * ConnectionClose in a finally block. BeginTransaction stores a connection and transaction in t_cn
 * and m_Trans. While they are set, every call reuses that connection and ConnectionClose leaves it
 * open, until CommitTransaction or RollbackTransaction closes it. Stored procedure calls that pass
 * positional values discover the procedure's parameters once per connection string and name, cache
 * them in a static table, and fill clones of them by position.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Ixdenex.DataAccessEx.Tools;

namespace Ixdenex.DataAccessEx
{
    /// <summary>
    /// The SqlHelper class is intended to encapsulate high performance,
    /// scalable best practices for common uses of SqlClient.
    /// </summary>
    internal class MsSqlHelper : DbHelper, IDisposable
    {
        /// <summary>
        /// Holds the connection string as an object; GetConnection casts it back to string each
        /// time it builds a new connection.
        /// </summary>
        private object ConnString = null;
        /// <summary>
        /// The active SqlTransaction, or null; every Execute method checks whether this is null to
        /// decide whether to enlist its command and keep the connection open.
        /// </summary>
        private object m_Trans;
        /// <summary>
        /// The connection that carries m_Trans; set by BeginTransaction and cleared together with
        /// m_Trans on commit or rollback.
        /// </summary>
        private object t_cn;

        public MsSqlHelper(string connString)
        {
            ConnString = connString;
        }


        #region 事务管理...
        public override void BeginTransaction()
        {
            // Only one transaction is held at a time; calling this while one exists does nothing.
            // It starts on a new connection held in t_cn, which the Execute methods use while
            // the transaction is active.
            if (m_Trans == null)
            {
                t_cn = this.GetConnection();
                ((SqlConnection)t_cn).Open();
                m_Trans = ((SqlConnection)t_cn).BeginTransaction();
            }
        }
        public override void CommitTransaction()
        {
            // m_Trans is cleared and its connection released after the commit.
            if (m_Trans != null)
            {
                // Because the state is cleared in finally, a failing Commit still leaves the
                // helper with no transaction and a released connection, so the next
                // BeginTransaction starts fresh.
                try
                {
                    ((DbTransaction)m_Trans).Commit();
                }
                finally
                {
                    // m_Trans must be null before ConnectionClose runs, because that method skips
                    // closing while m_Trans is set and cn is t_cn.
                    m_Trans = null;
                    ConnectionClose((SqlConnection)t_cn);
                    t_cn = null;
                }
            }
        }
        public override void RollbackTransaction()
        {
            if (m_Trans != null)
            {
                // As with commit, a Rollback that throws still clears the transaction state and
                // closes its connection.
                try
                {
                    ((DbTransaction)m_Trans).Rollback();
                }
                finally
                {
                    m_Trans = null;
                    ConnectionClose((SqlConnection)t_cn);
                    t_cn = null;
                }
            }
        }
        #endregion


        #region GetData...
        public override DataTable ExecuteDataTable(string sqlText)
        {
            // The null binds to the params array itself, so the overload receives a null sqlParams
            // rather than an empty array.
            return this.ExecuteDataTable(sqlText, null);
        }

        public override DataTable ExecuteDataTable(string sqlText, params IDbDataParameter[] sqlParams)
        {
            DataTable dtResult = null;

            // Inside a transaction this is t_cn, which is already open; otherwise it is a new,
            // closed connection that this method owns and closes.
            SqlConnection conn = (SqlConnection)this.GetConnection();
            try
            {
                // The connection is opened only if it is not already open.
                if (conn.State != ConnectionState.Open)
                    conn.Open();
                using (SqlCommand comm = new SqlCommand(sqlText, conn))
                {
                    // SqlClient refuses to run a command on a connection with a pending local
                    // transaction unless the command's Transaction is set, so each Execute method
                    // enlists here; t_cn is re-stored with the same object GetConnection returned.
                    if (m_Trans != null)
                    {
                        t_cn = conn;
                        comm.Transaction = (SqlTransaction)m_Trans;
                    }
                    base.AttachParameters(comm, sqlParams);
                    SqlDataAdapter adapter = new SqlDataAdapter(comm);
                    dtResult = new DataTable();

                    adapter.Fill(dtResult);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The table is fully filled before this runs, so closing the connection does not
                // affect the returned DataTable; inside a transaction the connection stays open.
                ConnectionClose(conn);
            }

            return dtResult;
        }

        /// <summary>
        /// Fill adds one table to the DataSet for each result set the statement returns, in order.
        /// </summary>
        public override DataSet ExecuteDataSet(string sqlText, params IDbDataParameter[] sqlParams)
        {
            DataSet dataset = null;

            SqlConnection conn = (SqlConnection)this.GetConnection();
            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(sqlText, conn))
                {
                    if (m_Trans != null)
                    {
                        t_cn = conn;
                        comm.Transaction = (SqlTransaction)m_Trans;
                    }
                    base.AttachParameters(comm, sqlParams);
                    SqlDataAdapter adapter = new SqlDataAdapter(comm);
                    dataset = new DataSet();

                    adapter.Fill(dataset);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                ConnectionClose(conn);
            }

            return dataset;
        }

        public override int ExecuteNonQuery(string sqlText)
        {
            return this.ExecuteNonQuery(sqlText, null);
        }

        public override int ExecuteNonQuery(string sqlText, params IDbDataParameter[] sqlParams)
        {
            SqlConnection conn = (SqlConnection)this.GetConnection();
            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(sqlText, conn))
                {
                    if (m_Trans != null)
                    {
                        t_cn = conn;
                        comm.Transaction = (SqlTransaction)m_Trans;
                    }
                    base.AttachParameters(comm, sqlParams);
                    // The finally block still runs after this return, so the connection is closed
                    // only after the row count has been read.
                    return comm.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                ConnectionClose(conn);
            }
        }

        /// <summary>
        /// Values are matched to the procedure's parameters by position; with null or empty values,
        /// no discovery happens and the procedure runs with no parameters attached.
        /// </summary>
        public override int ExecuteProcedureNonQuery(string storedProcedureName, params object[] parameterValues)
        {
            SqlParameter[] commandParameters = null;

            SqlConnection conn = (SqlConnection)this.GetConnection();
            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(storedProcedureName, conn))
                {
                    if (m_Trans != null)
                    {
                        t_cn = conn;
                        comm.Transaction = (SqlTransaction)m_Trans;
                    }
                    comm.CommandType = CommandType.StoredProcedure;
                    // Discovery runs on this same connection and is given m_Trans, so it also
                    // works while a transaction holds the connection.
                    if (parameterValues != null && parameterValues.Length > 0)
                    {
                        // This function will ensure that the number and type of parameters are correct 
                        // by discovering the stored procedure's parameters and then filling in the values
                        // based on position.
                        commandParameters = GetSpParameterSet(conn, storedProcedureName, m_Trans);
                        // Counts must match or ArgumentException is thrown; with parameters @a, @b
                        // and values {1, null}, the array becomes {@a with Value 1, null}, because
                        // a null value replaces the parameter slot itself.
                        AssignParameterValues(commandParameters, parameterValues);
                        base.AttachParameters(comm, commandParameters);
                    }
                    return comm.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                ConnectionClose(conn);
            }
        }
        #endregion


        #region 操作SqlDataReader...
        public override DbDataReader ExecuteReader(string sqlText)
        {
            return this.ExecuteReader(sqlText, null);
        }

        public override DbDataReader ExecuteReader(string sqlText, params IDbDataParameter[] sqlParams)
        {
            SqlConnection conn = (SqlConnection)this.GetConnection();
            SqlDataReader reader = null;
            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                DbTools.SqlParamsToListstr(sqlParams);
                using (SqlCommand comm = new SqlCommand(sqlText, conn))
                {
                    if (m_Trans != null)
                    {
                        t_cn = conn;
                        comm.Transaction = (SqlTransaction)m_Trans;
                    }
                    base.AttachParameters(comm, sqlParams);
                    // Outside a transaction the connection closes when the caller closes the
                    // reader; the finally block closes it only if no reader was returned.
                    reader = comm.ExecuteReader(m_Trans != null ? CommandBehavior.Default : CommandBehavior.CloseConnection);
                    // The using block disposes only the command; the reader stays open and is the
                    // caller's to close.
                    return reader;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (reader == null)
                    ConnectionClose(conn);
            }
        }

        /// <summary>
        /// Unlike the positional stored procedure methods, this one attaches the given parameters
        /// as they are, with no discovery or caching.
        /// </summary>
        public override DbDataReader ExecuteReader(string storedProcedureName, ref IDbDataParameter[] sqlParams)
        {
            SqlConnection conn = (SqlConnection)this.GetConnection();
            SqlDataReader reader = null;
            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(storedProcedureName, conn))
                {
                    if (m_Trans != null)
                    {
                        t_cn = conn;
                        comm.Transaction = (SqlTransaction)m_Trans;
                    }
                    base.AttachParameters(comm, sqlParams);                   
                    // Setting CommandType after attaching parameters is fine, since both are read
                    // only when ExecuteReader runs.
                    comm.CommandType = CommandType.StoredProcedure;                   
                    reader = comm.ExecuteReader(m_Trans != null ? CommandBehavior.Default : CommandBehavior.CloseConnection);
                    return reader;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (reader == null)
                    ConnectionClose(conn);
            }
        }

        #endregion


        #region GetSingle...
        public override object ExecuteScalar(string sqlText)
        {
            return this.ExecuteScalar(sqlText, null);
        }

        /// <summary>
        /// SqlCommand.ExecuteScalar returns the first column of the first row, null when there are
        /// no rows, and DBNull.Value when that column holds SQL NULL.
        /// </summary>
        public override object ExecuteScalar(string sqlText, params IDbDataParameter[] sqlParams)
        {
            SqlConnection conn = (SqlConnection)this.GetConnection();
            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(sqlText, conn))
                {
                    if (m_Trans != null)
                    {
                        t_cn = conn;
                        comm.Transaction = (SqlTransaction)m_Trans;
                    }
                    base.AttachParameters(comm, sqlParams);
                    return comm.ExecuteScalar();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                ConnectionClose(conn);
            }
        }
        #endregion


        #region ExecuteStroedProcedure 调用存储过程返回其中的数据DataSet...
        /// <summary>
        /// Follows the same discovery and positional assignment path as ExecuteProcedureNonQuery,
        /// but fills a DataSet with one table per result set.
        /// </summary>
        public override DataSet ExecuteStoredProcedure(string storedProcedureName, params object[] parameterValues)
        {
            DataSet dsResult = null;
            SqlParameter[] commandParameters = null;

            SqlConnection conn = (SqlConnection)this.GetConnection();
            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                using (SqlCommand comm = new SqlCommand(storedProcedureName, conn))
                {
                    if (m_Trans != null)
                    {
                        t_cn = conn;
                        comm.Transaction = (SqlTransaction)m_Trans;
                    }
                    comm.CommandType = CommandType.StoredProcedure;
                    if (parameterValues != null && parameterValues.Length > 0)
                    {
                        // This function will ensure that the number and type of parameters are correct 
                        // by discovering the stored procedure's parameters and then filling in the values
                        // based on position.
                        commandParameters = GetSpParameterSet(conn, storedProcedureName, m_Trans);
                        AssignParameterValues(commandParameters, parameterValues);
                        base.AttachParameters(comm, commandParameters);
                    }
                    SqlDataAdapter adapter = new SqlDataAdapter(comm);
                    dsResult = new DataSet();
                    adapter.Fill(dsResult);
                    // The DataSet is complete before the finally block closes the connection, so
                    // the caller gets disconnected data.
                    return dsResult;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                ConnectionClose(conn);
            }
        }
        #endregion


        public override void Dispose()
        {
        }
        public override void UpdateTable(DataTable dt, string tableName)
        {
        }

        public override DbConnection GetConnection()
        {
            // Outside a transaction every call builds a new connection from ConnString; inside
            // one, the transaction's connection is returned.
            if (m_Trans != null)
                return (SqlConnection)t_cn;
            // A closed connection is returned; each caller opens it and later passes it to
            // ConnectionClose.
            return new SqlConnection((string)ConnString);
        }

        //关闭连接...
        private void ConnectionClose(SqlConnection cn)
        {
            // Runs in every finally block, so the connection is closed and disposed whether the
            // command succeeds or throws, unless it carries the active transaction.
            if (m_Trans != null && object.ReferenceEquals(cn, t_cn))
                return;
            // After this the connection can't be reused, which is why every call outside a
            // transaction asks GetConnection for a new one.
            cn.Close();
            cn.Dispose();
        }




        #region 缓存参数数组...
        /// <summary>
        /// Static, so all instances and threads share it; entries are discovered parameter arrays
        /// keyed by connection string and procedure name, and they are only handed out as clones.
        /// </summary>
        private static Hashtable paramCache = Hashtable.Synchronized(new Hashtable());
        #endregion 缓存参数数组...


        #region SqlCommand setup方法...
        /// <summary>
        /// attach array of SqlParameters to a SqlCommand
        /// </summary>
        /// <param name="command">The command to which the parameter array is to be attached</param>
        /// <param name="commandParameters">An array of SqlParamters to be attached to command</param>
        private static void AttachParameters(object command, object commandParameters)
        {
            // commandParameters must be a non-null SqlParameter array, because the loop reads its
            // Length; PrepareCommand checks for null before calling.
            SqlParameter[] parameters = (SqlParameter[])commandParameters;

            for (int i = 0; i < parameters.Length; i++)
            {
                SqlParameter param = parameters[i];
                // An InputOutput parameter with a null Value is sent as DBNull.Value, so the
                // database receives SQL NULL for it.
                if (param.Direction == ParameterDirection.InputOutput && param.Value == null)
                    param.Value = DBNull.Value;
                ((SqlCommand)command).Parameters.Add(param);
            }
        }

        /// <summary>
        ///将不确定的几个参数值赋值为NULL，如接口参数
        /// </summary>
        /// <param name="commandParameters">array of SqlParameters to be assigned values</param>
        /// <param name="parameterValues">array of objects holding the values to be assigned</param>
        private static void AssignParameterValues(object commandParameters, object parameterValues)
        {
            // Returns early only when both arrays are null; if just one is null, the Length read
            // below throws.
            if ((commandParameters == null) && (parameterValues == null))
                return;

            // For example, three discovered parameters with two values throw an ArgumentException
            // carrying Messages.ParameterMatching.
            if (((Array)commandParameters).Length != ((Array)parameterValues).Length)
                throw new ArgumentException(Messages.ParameterMatching);

            int index;
            int length;
            for (index = 0, length = ((Array)commandParameters).Length; index < length; index++)
            {
                // A null or DBNull value sets that position in the SqlParameter array to null; any
                // other value is stored as the Value of the parameter at the same position.
                if (((object[])parameterValues)[index] == null)
                    ((SqlParameter[])commandParameters)[index] = null;
                else if (((object[])parameterValues)[index].GetType() == typeof(DBNull))
                    ((SqlParameter[])commandParameters)[index] = null;
                else
                    ((SqlParameter)((object[])commandParameters)[index]).Value = (((object[])parameterValues)[index]);
            }
        }

        /// <summary>
        /// assigns array of values to array of SqlParameters
        /// </summary>
        /// <param name="commandParameters">array of SqlParameters to be assigned values</param>
        /// <param name="parameterValues">array of objects holding the values to be assigned</param>
        /// <param name="includeReturnValueParameter">returnvalue</param>
        private static void AssignParameterValues(object commandParameters, object parameterValues, bool includeReturnValueParameter)
        {
            if ((commandParameters == null) && (parameterValues == null))
                return;

            // When includeReturnValueParameter is true, the method returns before assigning
            // anything, leaving every parameter as it was.
            if (includeReturnValueParameter)
                return;

            if (((Array)commandParameters).Length != ((Array)parameterValues).Length)
                throw new ArgumentException(Messages.ParameterMatching);

            int j;
            int end;
            // Unlike the two-argument overload, null and DBNull values are copied into Value as
            // they are, so the parameter objects stay in place.
            for (j = 0, end = ((Array)commandParameters).Length; j < end; j++)
                ((SqlParameter)((object[])commandParameters)[j]).Value = (((object[])parameterValues)[j]);
        }

        /// <summary>
        /// 写sql语句的帮助方法
        /// </summary>
        /// <param name="command">待写的对像</param>
        /// <param name="connection">连接</param>
        /// <param name="transaction">如果有，就指定事务</param>
        /// <param name="commandType">命令类型</param>
        /// <param name="commandText">命令文本</param>
        /// <param name="commandParameters">参数</param>
        private static void PrepareCommand(object command,
            object connection,
            object transaction,
            CommandType commandType,
            object commandText,
            object commandParameters)
        {
            // Opens the connection only if needed, then sets the connection, text and type; the
            // transaction is set only when one is given, and parameters are attached only when the
            // array is non-null.
            if (((SqlConnection)connection).State != ConnectionState.Open)
                ((SqlConnection)connection).Open();

            ((SqlCommand)command).Connection = (SqlConnection)connection;
            ((SqlCommand)command).CommandText = ((string)(commandText));
            if (transaction != null)
                ((SqlCommand)command).Transaction = (SqlTransaction)transaction;
            ((SqlCommand)command).CommandType = commandType;
            if (commandParameters != null)
                AttachParameters(command, commandParameters);
        }
        #endregion SqlCommand setup方法结束...



        #region DiscoverSpParameterSet...
        /// <summary>
        /// .NET Discover (插询) the parameter set for a stored procedure 
        /// Discovers and populates stored procedure parameters
        /// This method works, but is slow, and should only be used for debugging purposes
        /// Should be avoided in live environments
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="spName"></param>
        /// <param name="includeReturnValueParameter"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        private static SqlParameter[] DiscoverSpParameterSet(object cn, object spName, bool includeReturnValueParameter, object transaction)
        {
            SqlCommand cmd = null;
            SqlParameter[] discoveredParameters = null;

            // Passing the transaction lets discovery run on a connection that has a pending
            // transaction, under the same SqlClient rule the Execute methods follow.
            cmd = new SqlCommand((string)spName, (SqlConnection)cn, (SqlTransaction)transaction);

            if (((SqlConnection)cn).State != ConnectionState.Open)
                ((SqlConnection)cn).Open();

            cmd.CommandType = CommandType.StoredProcedure;

            // DeriveParameters asks the server for the procedure's parameter list, which costs a
            // round trip; the return-value parameter comes first in that list.
            SqlCommandBuilder.DeriveParameters(cmd);  //.net
            if (!includeReturnValueParameter)
                cmd.Parameters.RemoveAt(0);

            discoveredParameters = new SqlParameter[cmd.Parameters.Count];

            cmd.Parameters.CopyTo(discoveredParameters, 0);

            return discoveredParameters;
        }
        #endregion DiscoverSpParameterSet 参数搜集器结束...

        #region 切入SP参数...
        /// <summary>
        /// deep copy of cached SqlParameter array
        /// </summary>
        /// <param name="originalParameters"></param>
        /// <returns></returns>
        private static SqlParameter[] CloneParameters(object originalParameters)
        {
            int parameterCount = ((Array)originalParameters).Length;
            SqlParameter[] clonedParameters = new SqlParameter[parameterCount];

            for (long i = 0; i < parameterCount; i++)
                clonedParameters[i] = ((ICloneable)((object[])originalParameters)[i]).Clone() as SqlParameter;

            return clonedParameters;
        }
        #endregion 切入SP参数...


        #region 缓存SP参数集合...
        private static SqlParameter[] GetSpParameterSet(object cn, object spName, object transaction)
        {
            // Leaves out the return value so that parameter positions line up with the caller's
            // positional values.
            return (SqlParameter[])GetSpParameterSet(cn, spName, false, transaction);
        }

        private static SqlParameter[] GetSpParameterSet(object cn, object spName, bool includeReturnValueParameter, object transaction)
        {
            SqlParameter[] spParameterSet = null;

            //每次调用先检查一下缓存，一样的也没有理由不缓存：把连接字符串加到key中
            string key = ((SqlConnection)cn).ConnectionString + ":" + spName + (includeReturnValueParameter ? ":include ReturnValue Parameter" : "");
            // The key joins the connection string, ":" and the procedure name, plus a suffix when
            // the return value is included, so the same procedure on different connection strings
            // gets separate entries.
            if (paramCache[key] == null)
                paramCache[key] = DiscoverSpParameterSet(cn, spName, includeReturnValueParameter, transaction);

            // The cached array itself is never returned; every caller gets a fresh clone to fill.
            spParameterSet = (SqlParameter[])CloneParameters(paramCache[key]);

            return spParameterSet;
        }
        #endregion 缓存SP参数集合...
    }
}
