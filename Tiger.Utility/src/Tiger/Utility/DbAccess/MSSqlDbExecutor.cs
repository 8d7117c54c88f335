/*
 * Supplies the SQL Server parts the DbExecutor base asks for: a connection on the stored string, a
 * data adapter over a command, and input parameters with null sent as DBNull.
 */
using System.Data;
using System.Data.SqlClient;

namespace Tiger.Utility.DbAccess
{
    /// <summary>
    /// DbExecutor on SQL Server, through System.Data.SqlClient.
    /// </summary>
    public class MSSqlDbExecutor : DbExecutor
    {
        public MSSqlDbExecutor(string connectionString) : base(connectionString)
        {
        }

        public override IDbConnection GetConnection()
        {
            // Each call gives a new, closed connection that the caller must dispose.
            return new SqlConnection(ConnectionString);
        }

        protected override IDbDataAdapter CreateDataAdapter(IDbCommand command)
        {
            // The cast throws unless the command is a SqlCommand.
            return new SqlDataAdapter((SqlCommand)command);
        }

        public override IDbDataParameter MakeInParam(string name, object value)
        {
            return new SqlParameter(name, value ?? System.DBNull.Value);
        }
    }
}
