using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace Ixdenex.DataAccessEx
{
    /// <summary>
    /// One database channel: SQL Server (<see cref="GetHelper"/>), a SQLite file
    /// (<see cref="GetSqliteHelper"/>) or a branch reached through its agent web address
    /// (<see cref="GetAgentHelper"/>). Callers work only against this class.
    /// </summary>
    public abstract class DbHelper : IDisposable
    {
        /// <summary>
        /// SQL Server channel on the given connection string.
        /// </summary>
        public static DbHelper GetHelper(string connectionString)
        {
            return new MsSqlHelper(connectionString);
        }

        /// <summary>
        /// SQLite channel. name is the name of a connection string in the program's config; a
        /// name that is not configured there is taken as the connection string itself.
        /// </summary>
        public static DbHelper GetSqliteHelper(string name)
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[name];
            return new SQLiteHelper(setting != null ? setting.ConnectionString : name);
        }

        /// <summary>
        /// Channel that sends each command to the branch agent at webAddress, as userId, for the
        /// branch serialNo.
        /// </summary>
        public static DbHelper GetAgentHelper(string webAddress, string userId, string serialNo)
        {
            return new AgentSqlHelper { Domain = webAddress, UserId = userId, SerialNo = serialNo };
        }

        /// <summary>
        /// Whether result models may be built from the columns a query returns.
        /// </summary>
        public bool CreateModelDynamic { get; set; } = true;

        public abstract void BeginTransaction();
        public abstract void CommitTransaction();
        public abstract void RollbackTransaction();
        public abstract void Dispose();
        public abstract DataTable ExecuteDataTable(string sqlText);
        public abstract DataTable ExecuteDataTable(string sqlText, params IDbDataParameter[] sqlParams);
        public abstract DataSet ExecuteDataSet(string sqlText, params IDbDataParameter[] sqlParams);
        public abstract int ExecuteNonQuery(string sqlText);
        public abstract int ExecuteNonQuery(string sqlText, params IDbDataParameter[] sqlParams);
        public abstract int ExecuteProcedureNonQuery(string storedProcedureName, params object[] parameterValues);
        public abstract DbDataReader ExecuteReader(string sqlText);
        public abstract DbDataReader ExecuteReader(string sqlText, params IDbDataParameter[] sqlParams);
        public abstract DbDataReader ExecuteReader(string storedProcedureName, ref IDbDataParameter[] sqlParams);
        public abstract object ExecuteScalar(string sqlText);
        public abstract object ExecuteScalar(string sqlText, params IDbDataParameter[] sqlParams);
        public abstract DataSet ExecuteStoredProcedure(string storedProcedureName, params object[] parameterValues);
        public abstract void UpdateTable(DataTable dt, string tableName);
        public abstract DbConnection GetConnection();

        /// <summary>
        /// Adds the parameters to the command; an input parameter without a value is sent as NULL.
        /// </summary>
        protected void AttachParameters(IDbCommand command, IDbDataParameter[] sqlParams)
        {
            if (sqlParams == null)
                return;
            foreach (IDbDataParameter p in sqlParams)
            {
                if (p == null)
                    continue;
                if (p.Value == null && (p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput))
                    p.Value = DBNull.Value;
                command.Parameters.Add(p);
            }
        }
    }
}
