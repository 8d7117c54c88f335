using System.Data;
using System.Data.SqlClient;

namespace CylaNex.Service
{
    /// <summary>
    /// 接口程序访问产品数据库（SQL Server）的帮助类；连接串由 APIController.Open 设置。
    /// </summary>
    public static class DBHelper
    {
        /// <summary>
        /// A static connection string shared by every caller in the process. Until SetConnection
        /// runs it is null, and opening a connection fails.
        /// </summary>
        private static string _connectionString;

        /// <summary>
        /// 设置数据库连接串
        /// </summary>
        public static void SetConnection(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// 新的（未打开的）数据库连接
        /// </summary>
        public static SqlConnection GetConnection()
        {
            return new SqlConnection(_connectionString);
        }

        /// <summary>
        /// 在新打开的连接上开始一个事务；提交或回滚由调用者负责
        /// </summary>
        public static SqlTransaction GetTransaction()
        {
            // Nothing in this class closes this connection. The caller owns it together with the
            // transaction.
            SqlConnection con = GetConnection();
            con.Open();
            return con.BeginTransaction();
        }

        /// <summary>
        /// 执行SQL，影响了数据行时返回true
        /// </summary>
        public static bool ExecuteNonQuery(string sql, SqlParameter[] pars)
        {
            using (SqlConnection con = GetConnection())
            {
                con.Open();
                return ExecuteNonQuery(CreateCommand(con, null, sql, pars));
            }
        }

        /// <summary>
        /// 在事务中执行SQL，影响了数据行时返回true
        /// </summary>
        public static bool ExecuteNonQuery(SqlTransaction tran, string sql, SqlParameter[] pars)
        {
            // The command runs on the transaction's own connection and is enlisted in that
            // transaction. SqlClient rejects a command on a connection with a pending transaction
            // unless it is enlisted.
            return ExecuteNonQuery(CreateCommand(tran.Connection, tran, sql, pars));
        }

        public static object ExecuteScalar(string sql, SqlParameter[] pars)
        {
            using (SqlConnection con = GetConnection())
            {
                con.Open();
                return ExecuteScalar(CreateCommand(con, null, sql, pars));
            }
        }

        public static object ExecuteScalar(SqlTransaction tran, string sql, SqlParameter[] pars)
        {
            return ExecuteScalar(CreateCommand(tran.Connection, tran, sql, pars));
        }

        public static DataSet ExecuteDataSet(string sql, SqlParameter[] pars)
        {
            // Fill opens and closes the connection itself, so no explicit Open is needed.
            using (SqlConnection con = GetConnection())
            {
                DataSet ds = new DataSet();
                using (SqlCommand cmd = CreateCommand(con, null, sql, pars))
                {
                    new SqlDataAdapter(cmd).Fill(ds);
                    // A SqlParameter can belong to only one parameter collection at a time.
                    // Clearing detaches the parameters so the caller can add them to another
                    // command.
                    cmd.Parameters.Clear();
                }
                return ds;
            }
        }

        // 执行后清空命令的参数集合，调用者可以把同一组参数再用于下一条语句（输出参数的值保留在参数对象中）
        private static bool ExecuteNonQuery(SqlCommand cmd)
        {
            // If execution throws, the command is still disposed, but Parameters.Clear is skipped
            // and the parameters stay attached.
            using (cmd)
            {
                int rows = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                // Statements run under SET NOCOUNT ON report -1, so they return false even when
                // rows changed.
                return rows > 0;
            }
        }

        private static object ExecuteScalar(SqlCommand cmd)
        {
            using (cmd)
            {
                // The result is null when no row comes back and DBNull when the first column of
                // the first row is null.
                object value = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return value;
            }
        }

        private static SqlCommand CreateCommand(SqlConnection con, SqlTransaction tran, string sql, SqlParameter[] pars)
        {
            SqlCommand cmd = new SqlCommand(sql, con, tran);
            if (pars != null)
            {
                foreach (SqlParameter par in pars)
                {
                    // Null entries are skipped and a null array adds nothing, so optional
                    // parameters can be passed as null.
                    if (par != null)
                    {
                        cmd.Parameters.Add(par);
                    }
                }
            }
            return cmd;
        }
    }
}
