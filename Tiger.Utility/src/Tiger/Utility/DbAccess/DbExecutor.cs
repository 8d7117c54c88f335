using System;
using System.Data;

namespace Tiger.Utility.DbAccess
{
    /// <summary>
    /// Runs SQL text against one database, named by a connection string. A call without a
    /// transaction opens its own connection and closes it before returning (a reader closes it
    /// when the reader is closed); a call with a transaction runs on the transaction's
    /// connection and leaves it open. Values always travel as parameters.
    /// </summary>
    public abstract class DbExecutor
    {
        protected DbExecutor(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; private set; }

        /// <summary>
        /// A new connection on the executor's database, not yet opened; the caller disposes it.
        /// </summary>
        public abstract IDbConnection GetConnection();

        private IDbConnection dbConnection;

        /// <summary>
        /// The executor's own connection, opened on first use and kept open for the callers that
        /// begin a transaction on it; the caller closes it through the transaction's connection.
        /// </summary>
        public IDbConnection DbConnection
        {
            get
            {
                if (dbConnection == null || dbConnection.State != ConnectionState.Open)
                {
                    dbConnection = GetConnection();
                    dbConnection.Open();
                }
                return dbConnection;
            }
        }

        protected abstract IDbDataAdapter CreateDataAdapter(IDbCommand command);

        /// <summary>
        /// An input parameter; a null value is sent as DBNull.
        /// </summary>
        public abstract IDbDataParameter MakeInParam(string name, object value);

        public IDbDataParameter GetInParameter(string name, object value)
        {
            return MakeInParam(name, value);
        }

        /// <summary>
        /// Opens a new connection and begins a transaction on it. The caller commits or rolls back
        /// and then closes trans.Connection.
        /// </summary>
        public IDbTransaction GetTransaction()
        {
            IDbConnection cn = GetConnection();
            try
            {
                cn.Open();
                return cn.BeginTransaction();
            }
            catch
            {
                cn.Dispose();
                throw;
            }
        }

        /// <summary>
        /// True when a connection can be opened; the failure is not thrown.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                using (IDbConnection cn = GetConnection())
                {
                    cn.Open();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public int ExecuteNonQuery(string sql, params IDbDataParameter[] parameters)
        {
            return Run(null, sql, CommandType.Text, parameters, cmd => cmd.ExecuteNonQuery());
        }

        public int ExecuteNonQuery(IDbTransaction trans, string sql, params IDbDataParameter[] parameters)
        {
            return Run(trans, sql, CommandType.Text, parameters, cmd => cmd.ExecuteNonQuery());
        }

        public object ExecuteScalar(string sql, params IDbDataParameter[] parameters)
        {
            return Run(null, sql, CommandType.Text, parameters, cmd => cmd.ExecuteScalar());
        }

        public object ExecuteScalar(IDbTransaction trans, string sql, params IDbDataParameter[] parameters)
        {
            return Run(trans, sql, CommandType.Text, parameters, cmd => cmd.ExecuteScalar());
        }

        public DataSet ExecuteDataSet(string sql, params IDbDataParameter[] parameters)
        {
            return Run(null, sql, CommandType.Text, parameters, Fill);
        }

        public DataSet ExecuteDataSet(IDbTransaction trans, string sql, params IDbDataParameter[] parameters)
        {
            return Run(trans, sql, CommandType.Text, parameters, Fill);
        }

        /// <summary>
        /// The query's results as a DataSet, returned as object.
        /// </summary>
        public object ExecuteQuery(string sql, params IDbDataParameter[] parameters)
        {
            return ExecuteDataSet(sql, parameters);
        }

        /// <summary>
        /// A reader over the results; closing the reader closes the connection it opened.
        /// </summary>
        public IDataReader ExecuteReader(string sql, params IDbDataParameter[] parameters)
        {
            IDbConnection cn = GetConnection();
            try
            {
                IDbCommand cmd = Prepare(cn, null, sql, CommandType.Text, parameters);
                cn.Open();
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                cn.Dispose();
                throw;
            }
        }

        public IDataReader ExecuteReader(IDbTransaction trans, string sql, params IDbDataParameter[] parameters)
        {
            IDbCommand cmd = Prepare(trans.Connection, trans, sql, CommandType.Text, parameters);
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Runs a batch or a stored procedure call written as SQL text and returns its results.
        /// </summary>
        public DataSet RunProcRetDataSet(string sql, params IDbDataParameter[] parameters)
        {
            return ExecuteDataSet(sql, parameters);
        }

        public void RunProcNoReturn(string sql, params IDbDataParameter[] parameters)
        {
            ExecuteNonQuery(sql, parameters);
        }

        [ThreadStatic]
        private static IDbTransaction openTransaction;

        /// <summary>
        /// Begins a transaction on a new connection (as GetTransaction) and keeps it, on the
        /// calling thread, for ExecSPCommand calls that follow.
        /// </summary>
        public IDbTransaction TransactionBegin()
        {
            openTransaction = GetTransaction();
            return openTransaction;
        }

        /// <summary>
        /// A new transaction on a new connection; hand both back with ReturnDbObj.
        /// </summary>
        public IDbTransaction GetDbObj
        {
            get { return GetTransaction(); }
        }

        /// <summary>
        /// Same as GetTransaction.
        /// </summary>
        public IDbTransaction BeginConnection()
        {
            return GetTransaction();
        }

        /// <summary>
        /// Same as GetTransaction.
        /// </summary>
        public IDbTransaction BeginTransaction()
        {
            return GetTransaction();
        }

        /// <summary>
        /// The executor's connection string.
        /// </summary>
        public static explicit operator string(DbExecutor executor)
        {
            return executor.ConnectionString;
        }

        /// <summary>
        /// Runs inside trans a stored procedure, when commandText is a bare name (no blank in it),
        /// or else SQL text; output parameters are filled when it returns.
        /// </summary>
        public int ExecuteNonQueryTransaction(IDbTransaction trans, string commandText, params IDbDataParameter[] parameters)
        {
            return Run(trans, commandText.Trim(), TypeOf(commandText), parameters, cmd => cmd.ExecuteNonQuery());
        }

        public int ExecuteSQL(IDbTransaction trans, string sql, params IDbDataParameter[] parameters)
        {
            return ExecuteNonQuery(trans, sql, parameters);
        }

        /// <summary>
        /// Runs a stored procedure with the given parameters, inside the transaction this thread
        /// began with TransactionBegin while that is still open, else on a connection of its own.
        /// </summary>
        public int ExecSPCommand(string procName, params IDbDataParameter[] parameters)
        {
            IDbTransaction trans = openTransaction != null && openTransaction.Connection != null ? openTransaction : null;
            return Run(trans, procName, CommandType.StoredProcedure, parameters, cmd => cmd.ExecuteNonQuery());
        }

        public DataSet DataSet(string sql, params IDbDataParameter[] parameters)
        {
            return ExecuteDataSet(sql, parameters);
        }

        /// <summary>
        /// Runs a query on the caller's connection, opening it when closed; returns a DataSet.
        /// </summary>
        public object ExecuteDataset(IDbConnection cn, string sql, params IDbDataParameter[] parameters)
        {
            if (cn.State == ConnectionState.Closed)
                cn.Open();
            return Fill(Prepare(cn, null, sql, CommandType.Text, parameters));
        }

        /// <summary>
        /// On the caller's connection (opened when closed, left open): a bare name (no blank in it)
        /// runs as a stored procedure, anything else as SQL text, as ExecuteNonQueryTransaction.
        /// </summary>
        public DataSet ExecuteDataSet(IDbConnection cn, string sql, params IDbDataParameter[] parameters)
        {
            return Fill(PrepareOn(cn, sql, parameters));
        }

        public int ExecuteNonQuery(IDbConnection cn, string sql, params IDbDataParameter[] parameters)
        {
            return PrepareOn(cn, sql, parameters).ExecuteNonQuery();
        }

        public object ExecuteScalar(IDbConnection cn, string sql, params IDbDataParameter[] parameters)
        {
            return PrepareOn(cn, sql, parameters).ExecuteScalar();
        }

        public IDataReader ExecuteReader(IDbConnection cn, string sql, params IDbDataParameter[] parameters)
        {
            return PrepareOn(cn, sql, parameters).ExecuteReader();
        }

        private static IDbCommand PrepareOn(IDbConnection cn, string sql, IDbDataParameter[] parameters)
        {
            if (cn.State == ConnectionState.Closed)
                cn.Open();
            return Prepare(cn, null, sql.Trim(), TypeOf(sql), parameters);
        }

        /// <summary>
        /// A bare name (no blank in it) is a stored procedure; anything else is SQL text.
        /// </summary>
        private static CommandType TypeOf(string commandText)
        {
            return commandText.Trim().IndexOfAny(new[] { ' ', '\t', '\r', '\n' }) < 0 ? CommandType.StoredProcedure : CommandType.Text;
        }

        /// <summary>
        /// Releases what GetTransaction or GetDbObj handed out; either may be null.
        /// </summary>
        public static void CloseDbConnection(IDbConnection cn, IDbTransaction trans)
        {
            if (trans != null)
            {
                if (ReferenceEquals(trans, openTransaction))
                    openTransaction = null;
                trans.Dispose();
            }
            if (cn != null)
                cn.Dispose();
        }

        public static void ReturnDbObj(IDbConnection cn, IDbTransaction trans)
        {
            CloseDbConnection(cn, trans);
        }

        private DataSet Fill(IDbCommand cmd)
        {
            var ds = new DataSet();
            CreateDataAdapter(cmd).Fill(ds);
            return ds;
        }

        private T Run<T>(IDbTransaction trans, string sql, CommandType type, IDbDataParameter[] parameters, Func<IDbCommand, T> action)
        {
            if (trans != null)
            {
                return action(Prepare(trans.Connection, trans, sql, type, parameters));
            }
            using (IDbConnection cn = GetConnection())
            {
                IDbCommand cmd = Prepare(cn, null, sql, type, parameters);
                cn.Open();
                return action(cmd);
            }
        }

        private static IDbCommand Prepare(IDbConnection cn, IDbTransaction trans, string sql, CommandType type, IDbDataParameter[] parameters)
        {
            IDbCommand cmd = cn.CreateCommand();
            cmd.CommandText = sql;
            cmd.CommandType = type;
            cmd.Transaction = trans;
            if (parameters != null)
            {
                foreach (IDbDataParameter p in parameters)
                {
                    if (p == null)
                        continue;
                    if (p.Value == null)
                        p.Value = DBNull.Value;
                    cmd.Parameters.Add(p);
                }
            }
            return cmd;
        }
    }
}
