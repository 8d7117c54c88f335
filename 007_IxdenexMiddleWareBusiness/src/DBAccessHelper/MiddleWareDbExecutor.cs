using System.Data;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.Business.DBAccessHelper
{
    /// <summary>
    /// The middleware database's executor as GlobalHelper hands it out: the framework's SQL Server
    /// executor, with the other names its callers in the service and the window use for the same
    /// calls.
    /// </summary>
    public class MiddleWareDbExecutor : MSSqlDbExecutor
    {
        public MiddleWareDbExecutor(string connectionString) : base(connectionString)
        {
        }

        public IDbConnection GetSafeDbConnection()
        {
            return GetConnection();
        }

        public IDbConnection CreateConnection()
        {
            return GetConnection();
        }

        public DataSet Sql(string sql, params IDbDataParameter[] parameters)
        {
            return ExecuteDataSet(sql, parameters);
        }

        public DataSet SelectList(string sql, params IDbDataParameter[] parameters)
        {
            return ExecuteDataSet(sql, parameters);
        }

        public DataSet GetDataSet(string sql, params IDbDataParameter[] parameters)
        {
            return ExecuteDataSet(sql, parameters);
        }

        public DataSet ExecuteDataset(string sql, params IDbDataParameter[] parameters)
        {
            return ExecuteDataSet(sql, parameters);
        }

        /// <summary>
        /// A query on the caller's connection, opened when closed.
        /// </summary>
        public DataSet ExecuteDataSet(IDbConnection cn, string sql, params IDbDataParameter[] parameters)
        {
            return (DataSet)ExecuteDataset(cn, sql, parameters);
        }

        /// <summary>
        /// A reader on the caller's connection, opened when closed; the connection stays the
        /// caller's to close.
        /// </summary>
        public IDataReader QueryDeveloper(IDbConnection cn, string sql, params IDbDataParameter[] parameters)
        {
            return GlobalHelper.OpenReader(cn, sql, parameters);
        }
    }
}
