/*
 * Wraps a single SQLite connection behind the DbHelper API so that callers can run text queries,
 * procedure-style commands and DataTable updates. Each Execute method builds a new SQLiteCommand
 * on the shared m_Conn and enlists it in m_Trans when a transaction is active. It then attaches
 * the parameters and runs the command. Most paths open the connection lazily and leave it open,
 * and only Dispose closes it. BeginTransaction, the Execute calls, then CommitTransaction or
 * RollbackTransaction form the expected order for transactional work.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using Ixdenex.DataAccessEx.Tools;

namespace Ixdenex.DataAccessEx
{
    /// <summary>
    /// SQLite数据库操作类
    /// </summary>
    internal class SQLiteHelper : DbHelper, IDisposable
    {
        /// <summary>
        /// Created in the constructor and reused by every command, so all calls on one helper share
        /// this connection and its open state.
        /// </summary>
        private SQLiteConnection m_Conn;
        /// <summary>
        /// Holds the active transaction. It is null outside a transaction, and every command built
        /// while it is set is enlisted in it.
        /// </summary>
        private SQLiteTransaction m_Trans = null;

        public SQLiteHelper(string connString)
        {
            // The connection is only constructed here. It stays closed until an Execute method or
            // a data adapter opens it.
            m_Conn = new SQLiteConnection(connString);
        }

        /// <summary>
        /// 开启事务
        /// </summary>
        public override void BeginTransaction()
        {
            // A second call while a transaction is active is ignored rather than nesting. This
            // method does not open m_Conn itself, so the connection must already be open, for
            // example from an earlier Execute call.
            if (m_Trans == null)
                m_Trans = m_Conn.BeginTransaction();
        }

        /// <summary>
        /// 强制提交事务
        /// </summary>
        public override void CommitTransaction()
        {
            // m_Trans is cleared after the commit, so later commands run without it and
            // BeginTransaction can start a new one.
            if (m_Trans != null)
            {
                m_Trans.Commit();
                m_Trans = null;
            }
        }

        /// <summary>
        /// 关闭SQLite数据库连接
        /// </summary>
        public override void Dispose()
        {
            // Closes but does not dispose the connection. Calling Dispose twice is harmless
            // because of the state check.
            if (m_Conn.State != ConnectionState.Closed)
                m_Conn.Close();
        }

        /// <summary>
        /// 执行sql查询
        /// </summary>
        /// <param name="sqlText">sql文本</param>
        /// <returns>datatable</returns>
        public override DataTable ExecuteDataTable(string sqlText)
        {
            // The null becomes the params array itself, so the two-argument overload sees
            // sqlParams == null rather than an empty array.
            return ExecuteDataTable(sqlText, null);
        }

        /// <summary>
        /// 执行sql查询,并附带参数
        /// </summary>
        /// <param name="sqlText">sql文本</param>
        /// <param name="sqlParams">sql参数</param>
        /// <returns>datatable</returns>
        public override DataTable ExecuteDataTable(string sqlText, params IDbDataParameter[] sqlParams)
        {
            // The rows come from a reader produced by ExecuteReader, so logging, opening and
            // transaction enlistment happen there. ReaderToTable turns that reader into a table
            // with an empty table name.
            return ExecuteReader(sqlText, sqlParams).ReaderToTable("");
        }

        /// <summary>
        /// 执行sql查询,并附带参数
        /// </summary>
        /// <param name="sqlText">sql文本</param>
        /// <param name="sqlParams">sql参数</param>
        /// <returns>dataset</returns>
        public override DataSet ExecuteDataSet(string sqlText, params IDbDataParameter[] sqlParams)
        {
            // Unlike the other Execute methods, this one does not open m_Conn explicitly. The data
            // adapter's Fill opens a closed connection for the duration of the fill and closes it
            // again afterwards.
            SQLiteCommand cmd = new SQLiteCommand(sqlText, m_Conn);
            AttachParameters(cmd, sqlParams);

            //如果存在事务,将此事务串入到cmd上
            if (m_Trans != null)
                cmd.Transaction = m_Trans;

            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            DataSet ds = new DataSet();
            // Fill adds one DataTable per result set returned by sqlText, so a batch of two
            // SELECTs yields ds.Tables[0] and ds.Tables[1].
            da.Fill(ds);
            return ds;
        }

        /// <summary>
        /// 执行sql查询,返回受影响的行数
        /// </summary>
        /// <param name="sqlText">sql文本</param>
        /// <returns>int</returns>
        public override int ExecuteNonQuery(string sqlText)
        {
            return ExecuteNonQuery(sqlText, null);
        }

        /// <summary>
        /// 执行sql查询,返回受影响的行数
        /// </summary>
        /// <param name="sqlText">sql文本</param>
        /// <param name="sqlParams">sql参数</param>
        /// <returns>int</returns>
        public override int ExecuteNonQuery(string sqlText, params IDbDataParameter[] sqlParams)
        {
            // The parameters are flattened to strings only for the debug log below. With two
            // parameters the logged text ends in something like "参数：a:b".
            List<string> list = sqlParams.SqlParamsToListstr();

            LogUtils.Debug(this.GetType(), "执行sql：" + sqlText + "\r\n参数：" + string.Join(":", list.ToArray()));

            if (m_Conn.State != ConnectionState.Open)
            {
                m_Conn.Open();
            }
            // The command is created and enlisted before AttachParameters runs, and the order does
            // not affect the outcome because both only set properties before execution.
            SQLiteCommand cmd = new SQLiteCommand(sqlText, m_Conn);

            //如果存在事务,将此事务串入到cmd上
            if (m_Trans != null)
                cmd.Transaction = m_Trans;

            AttachParameters(cmd, sqlParams);

            // Returns the number of rows affected as reported by SQLite.
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// 执行一个存储过程,返回受影响的行数
        /// </summary>
        /// <param name="storedProcedureName">过程名</param>
        /// <param name="parameterValues">参数值</param>
        /// <returns>int</returns>
        public override int ExecuteProcedureNonQuery(string storedProcedureName, params object[] parameterValues)
        {
            // Stays empty when parameterValues is null, so the log line then shows no parameters.
            string sqlParams = "";

            if (parameterValues != null)
            {
                string[] paramStr = new string[parameterValues.Length];
                for (int i = 0; i < parameterValues.Length; i++)
                {
                    // Each value is converted with ToString only for logging, so for values 1 and
                    // "x" the logged text is "1:x".
                    paramStr[i] = parameterValues[i].ToString();
                }
                sqlParams = string.Join(":", paramStr);
            }

            LogUtils.Debug(this.GetType(), "执行存储过程：" + storedProcedureName + "\r\n参数：" + sqlParams);

            SQLiteCommand cmd = new SQLiteCommand(storedProcedureName, m_Conn);

            //如果存在事务,将此事务串入到cmd上
            if (m_Trans != null)
                cmd.Transaction = m_Trans;
            // The command text is the procedure name and runs as CommandType.StoredProcedure.
            cmd.CommandType = CommandType.StoredProcedure;

            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// 执行sql查询,返回DataReader
        /// </summary>
        /// <param name="sqlText">sql文本</param>
        /// <returns>IDataReader</returns>
        public override DbDataReader ExecuteReader(string sqlText)
        {
            // Delegates with a null params array, like the other single-argument overloads.
            return ExecuteReader(sqlText, null);
        }

        /// <summary>
        /// 执行sql查询,返回DataReader
        /// </summary>
        /// <param name="sqlText">sql文本</param>
        /// <param name="sqlParams">sql参数</param>
        /// <returns>IDataReader</returns>
        public override DbDataReader ExecuteReader(string sqlText, params IDbDataParameter[] sqlParams)
        {
            List<string> list = sqlParams.SqlParamsToListstr();

            LogUtils.Debug(this.GetType(), "执行sql：" + sqlText + "\r\n参数：" + string.Join(":", list.ToArray()));

            if (m_Conn.State != ConnectionState.Open)
            {
                m_Conn.Open();
            }
            SQLiteCommand cmd = new SQLiteCommand(sqlText, m_Conn);

            //如果存在事务,将此事务串入到cmd上
            if (m_Trans != null)
                cmd.Transaction = m_Trans;

            AttachParameters(cmd, sqlParams);

            // The reader stays bound to m_Conn and to any active transaction, so the caller must
            // finish with it before committing or issuing conflicting commands.
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// 执行存储过程，获取DataReader
        /// </summary>
        /// <param name="storedProcedureName">过程名</param>
        /// <param name="sqlParams">sql参数</param>
        /// <returns>DbDataReader</returns>
        public override DbDataReader ExecuteReader(string storedProcedureName, ref IDbDataParameter[] sqlParams)
        {
            // The ref array is passed in and attached as it is, and it is used here only for
            // logging and binding.
            List<string> list = sqlParams.SqlParamsToListstr();
            string sqlParamsText = string.Join(":", list.ToArray());

            LogUtils.Debug(this.GetType(), "执行存储过程：" + storedProcedureName + "\r\n参数：" + sqlParamsText);

            if (m_Conn.State != ConnectionState.Open)
            {
                m_Conn.Open();
            }
            SQLiteCommand cmd = new SQLiteCommand(storedProcedureName, m_Conn);

            //如果存在事务,将此事务串入到cmd上
            if (m_Trans != null)
                cmd.Transaction = m_Trans;

            AttachParameters(cmd, sqlParams);
            // CommandType is set after the parameters are attached. Both are only properties read
            // at execution time, so the order is free.
            cmd.CommandType = CommandType.StoredProcedure;

            return cmd.ExecuteReader();
        }

        /// <summary>
        /// 执行sql查询,返回执行后的首行首列
        /// </summary>
        /// <param name="sqlText">sql文本</param>
        /// <returns>object</returns>
        public override object ExecuteScalar(string sqlText)
        {
            // Delegates with a null params array.
            return ExecuteScalar(sqlText, null);
        }

        /// <summary>
        /// 执行sql查询,返回执行后的首行首列
        /// </summary>
        /// <param name="sqlText">sql文本</param>
        /// <returns>object</returns>
        public override object ExecuteScalar(string sqlText, params IDbDataParameter[] sqlParams)
        {
            List<string> list = sqlParams.SqlParamsToListstr();

            LogUtils.Debug(this.GetType(), "执行sql：" + sqlText + "\r\n参数：" + string.Join(":", list.ToArray()));

            if (m_Conn.State != ConnectionState.Open)
            {
                m_Conn.Open();
            }
            SQLiteCommand cmd = new SQLiteCommand(sqlText, m_Conn);

            //如果存在事务,将此事务串入到cmd上
            if (m_Trans != null)
                cmd.Transaction = m_Trans;

            AttachParameters(cmd, sqlParams);

            // Returns the first column of the first row, or null when the query yields no rows.
            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// 执行一个存储过程,返回DataSet
        /// </summary>
        /// <param name="storedProcedureName">过程名</param>
        /// <param name="parameterValues">参数值</param>
        /// <returns>DataSet</returns>
        public override DataSet ExecuteStoredProcedure(string storedProcedureName, params object[] parameterValues)
        {
            string sqlParams = "";

            if (parameterValues != null)
            {
                string[] paramStr = new string[parameterValues.Length];
                for (int i = 0; i < parameterValues.Length; i++)
                {
                    paramStr[i] = parameterValues[i].ToString();
                }
                // The joined values go only into the log message below.
                sqlParams = string.Join(":", paramStr);
            }

            LogUtils.Debug(this.GetType(), "执行存储过程：" + storedProcedureName + "\r\n参数：" + sqlParams);

            if (m_Conn.State != ConnectionState.Open)
            {
                m_Conn.Open();
            }

            SQLiteCommand cmd = new SQLiteCommand(storedProcedureName, m_Conn);
            // The command text is the procedure name.
            cmd.CommandType = CommandType.StoredProcedure;

            //如果存在事务,将此事务串入到cmd上
            if (m_Trans != null)
                cmd.Transaction = m_Trans;

            // Fill reads every result set into the DataSet, one table per set.
            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            DataSet ds = new DataSet();
            da.Fill(ds);

            return ds;
        }

        /// <summary>
        /// 强制回滚事务
        /// </summary>
        public override void RollbackTransaction()
        {
            // As with commit, m_Trans is cleared after rollback, so the rule above holds here too.
            if (m_Trans != null)
            {
                // Rolls back every command enlisted since BeginTransaction, including inserts and
                // updates made through UpdateTable.
                m_Trans.Rollback();
                m_Trans = null;
            }
        }

        /// <summary>
        /// 将数据更新到指定表
        /// </summary>
        /// <param name="dt">数据源DataTable，该表名与表名一致</param>
        /// <param name="tableName">表名</param>
        public override void UpdateTable(DataTable dt, string tableName)
        {
            // The column names of dt decide which columns the generated INSERT and UPDATE
            // statements touch. For columns Id and Name on table Users the query is " Select
            // Id,Name from Users where 1=2 ".
            List<string> list = new List<string>();
            foreach (DataColumn dc in dt.Columns)
            {
                list.Add(dc.ColumnName);
            }

            // "where 1=2" returns no rows but still gives the schema, which SQLiteCommandBuilder
            // needs to derive the commands. Names are concatenated directly, so they must be valid
            // SQLite identifiers.
            string sqlText = " Select " + string.Join(",", list.ToArray()) + " from " + tableName + " where 1=2 ";

            LogUtils.Debug(this.GetType(), "执行sql：" + sqlText + "\r\n参数：");

            if (m_Conn.State != ConnectionState.Open)
            {
                m_Conn.Open();
            }

            SQLiteCommand cmdSelect = new SQLiteCommand(sqlText, m_Conn);

            //如果存在事务,将此事务串入到cmd上
            if (m_Trans != null)
                cmdSelect.Transaction = m_Trans;

            // The builder derives its commands from this adapter's select command, so the select
            // must be attached first.
            SQLiteDataAdapter da = new SQLiteDataAdapter(cmdSelect);

            SQLiteCommandBuilder sqlCommandBuilder = new SQLiteCommandBuilder(da);

            // Update and delete commands need a key in the selected columns to locate rows.
            // Without one, building them fails.
            da.UpdateCommand = sqlCommandBuilder.GetUpdateCommand();
            da.InsertCommand = sqlCommandBuilder.GetInsertCommand();
            da.DeleteCommand = sqlCommandBuilder.GetDeleteCommand();

            // Each row's RowState picks the command: Added rows are inserted, Modified rows are
            // updated and Deleted rows are deleted, and the rows are then accepted as unchanged.
            da.Update(dt);
        }

        /// <summary>
        /// Exposes the shared connection itself. Commands created on it by callers are not enlisted
        /// in m_Trans automatically.
        /// </summary>
        public override System.Data.Common.DbConnection GetConnection()
        {
            return m_Conn;
        }
    }
}
