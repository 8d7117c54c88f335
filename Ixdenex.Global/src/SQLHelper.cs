using System.Data;
using System.Data.SqlClient;

namespace Ixdenex.Global
{
    /// <summary>
    /// SQL Server calls on a connection string, each on a connection of its own that is closed
    /// before returning; values travel as parameters. A bare name (no blank in it) runs as a stored
    /// procedure, anything else as SQL text.
    /// </summary>
    public static class SQLHelper
    {
        public static int ExecuteNonQuery(string connectionString, string commandText, params SqlParameter[] parameters)
        {
            using (var cn = new SqlConnection(connectionString))
            using (var cmd = Prepare(cn, commandText, parameters))
            {
                cn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(string connectionString, string commandText, params SqlParameter[] parameters)
        {
            using (var cn = new SqlConnection(connectionString))
            using (var cmd = Prepare(cn, commandText, parameters))
            {
                cn.Open();
                return cmd.ExecuteScalar();
            }
        }

        public static DataSet ExecuteDataset(string connectionString, string commandText, params SqlParameter[] parameters)
        {
            using (var cn = new SqlConnection(connectionString))
            using (var cmd = Prepare(cn, commandText, parameters))
            {
                var ds = new DataSet();
                new SqlDataAdapter(cmd).Fill(ds);
                return ds;
            }
        }

        private static SqlCommand Prepare(SqlConnection cn, string commandText, SqlParameter[] parameters)
        {
            string text = commandText.Trim();
            var cmd = new SqlCommand(text, cn);
            cmd.CommandType = text.IndexOfAny(new[] { ' ', '\t', '\r', '\n' }) < 0 ? CommandType.StoredProcedure : CommandType.Text;
            if (parameters != null)
                cmd.Parameters.AddRange(parameters);
            return cmd;
        }
    }
}
