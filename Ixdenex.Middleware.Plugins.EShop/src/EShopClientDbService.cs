/*
 * Runs SQL sent as serialized requests against SQL Server and returns the results packed as byte
 * arrays. It also handles system option lookups, compressed database update payloads, plugin log
 * reads and a card check against a web service. Each query method deserializes the parameter
 * buffer, then either opens a short-lived connection or joins a cached transaction chosen by the
 * DbTransProxy Id. It prepares the command through CommandPrepare and writes the result, followed
 * by any output parameters, into a MemoryStream. A cached transaction lives from the first call
 * that names its Id until CommitTrans or RollbackTrans removes it and closes its connection, or
 * until Dispose releases whatever is left. Several Async methods pass the synchronous version to
 * Tasks.Run.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Data;
using ProtoBuf.Data;
using Ixdenex.Abstracts;
using Ixdenex.eShop.Abstracts;
using Ixdenex.eShop.Abstracts.Rpc;
using Ixdenex.eShop.DbSchema.Models;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Ixdenex.Abstracts.Product;
using Dapper;
using System.Data.Common;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Text;

namespace Ixdenex.Middleware.Plugins.EShop
{
    /// <summary>
    /// Connection string and system type are fixed at construction. The only state that changes
    /// between calls is transCache, a ConcurrentDictionary, so concurrent requests can add and
    /// remove transactions without an outer lock.
    /// </summary>
    public class EShopClientDbService : IEShopClientDb, IDisposable
    {
        /// <summary>
        /// Built once in the constructor and thrown by every commit and rollback method when no
        /// cached transaction has the given Id, so each such failure throws this same instance.
        /// </summary>
        Exception TransNotExists;
        /// <summary>
        /// Open transactions keyed by DbTransProxy.Id. Each entry owns its own open SqlConnection,
        /// which stays open across calls until the transaction is committed, rolled back or
        /// disposed.
        /// </summary>
        ConcurrentDictionary<Guid, SqlTransaction> transCache;
        string connString;
        /// <summary>
        /// Passed to SysOption and DbUpdateExecutor so they work for the configured system.
        /// </summary>
        SystemType systemType;
        /// <summary>
        /// Only stores settings; no connection is opened until a request needs one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EShopClientDbService(SystemType sysType, string connectionString)
        {
            connString = connectionString;
            TransNotExists = new Exception("transaction not exists");
            transCache = new ConcurrentDictionary<Guid, SqlTransaction>();
            systemType = sysType;
        }

        /// <summary>
        /// Callers always receive an already open connection and become its owner: they either
        /// dispose it in a using block or keep it alive under a cached transaction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        SqlConnection CreateAndOpen()
        {
            SqlConnection conn = new SqlConnection(connString);
            conn.Open();
            return conn;
        }
        /// <summary>
        /// Removing the entry, rather than just reading it, means a transaction can be finished
        /// only once; a second commit or rollback with the same Id gets null back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        SqlTransaction GetAndRemoveTransaction(DbTransProxy trans)
        {
            SqlTransaction tran;
            transCache.TryRemove(trans.Id, out tran);
            return tran;
        }
        /// <summary>
        /// The first call with a new Id opens a dedicated connection and starts a transaction on
        /// it. Later calls with the same Id reuse that transaction, so their statements run inside
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        SqlTransaction GetOrCreateTransaction(DbTransProxy trans)
        {
            SqlTransaction tran;
            if (!transCache.TryGetValue(trans.Id, out tran))
            {
                SqlConnection conn = null;
                conn = CreateAndOpen();
                // A null IsolationLevel leaves SqlClient's default level; otherwise the requested
                // level is applied when the transaction begins.
                tran = trans.IsolationLevel == null ? conn.BeginTransaction() : conn.BeginTransaction(trans.IsolationLevel.Value);
                transCache[trans.Id] = tran;
            }
            return tran;
        }

        /// <summary>
        /// The argument is cast to byte[], so any other type fails with InvalidCastException.
        /// Callers test the returned container for null before writing outputs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static IParameterContainer DeserializeParameters(object buffer)
        {
            return ParameterContainer.Deserialize((byte[])buffer);
        }
        /// <summary>
        /// Reply layout: the affected-row count as an Int32, then any output parameters. A null or
        /// empty sql returns null before parameters are read or a transaction is created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ExecuteNonQuery(string sql, byte[] parameters, DbTransProxy trans)
        {
            IParameterContainer param;
            SqlTransaction tran;
            int result;
            SqlConnection conn;
            SqlCommand cmd;
            if (string.IsNullOrEmpty(sql))
                return null;
            param = (IParameterContainer)DeserializeParameters(parameters);
            // Passing a proxy starts or joins its transaction before the command runs. The
            // transaction then stays cached until it is committed or rolled back.
            tran = trans == null ? null : GetOrCreateTransaction(trans);
            result = -1;
            if (tran == null)
            {
                //需要临时创建连接
                conn = CreateAndOpen();
                // The temporary connection closes when this block ends. In the transaction branch
                // the connection stays open for later calls that use the same Id.
                using (conn)
                {
                    CommandPrepare(conn, cmd = conn.CreateCommand(), sql, param, null);
                    result = cmd.ExecuteNonQuery();
                }
            }
            else
            {
                cmd = (SqlCommand)tran.Connection.CreateCommand();
                CommandPrepare(null, cmd, sql, param, tran);
                result = cmd.ExecuteNonQuery();
            }
            // Example: an UPDATE that touches 3 rows writes the Int32 value 3, then the outputs.
            // The receiver therefore reads a fixed-size count before the variable-length part.
            using (MemoryStream ms = new MemoryStream())
            {
                ms.WriteInt32(result);
                // Outputs are written only after execution, so they carry the values the server
                // set.
                if (param != null)
                    param.SerializeOutputs(ms);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Unlike ExecuteNonQuery, this method does not check sql for emptiness. The reply is the
        /// serialized ScalarResult, followed by any outputs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ExecuteScalar(string sql, byte[] parameters, DbTransProxy trans)
        {
            IParameterContainer param;
            SqlTransaction tran;
            object result;
            SqlConnection conn;
            SqlCommand cmd;
            param = (IParameterContainer)DeserializeParameters(parameters);
            tran = trans == null ? null : GetOrCreateTransaction(trans);
            result = null;
            if (tran == null)
            {
                //需要临时创建连接
                conn = CreateAndOpen();
                using (conn)
                {
                    CommandPrepare(conn, cmd = conn.CreateCommand(), sql, param, null);
                    result = cmd.ExecuteScalar();
                }
            }
            else
            {
                cmd = (SqlCommand)tran.Connection.CreateCommand();
                CommandPrepare(null, cmd, sql, param, tran);
                result = cmd.ExecuteScalar();
            }
            // SqlCommand.ExecuteScalar yields null when the query returns no rows and DBNull when
            // the first column is null. Either value is wrapped as it is.
            ScalarResult rs = new ScalarResult(result);
            using (MemoryStream ms = new MemoryStream())
            {
                rs.SerializeObject(ms);
                if (param != null)
                    param.SerializeOutputs(ms);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Same reply layout as ExecuteNonQuery, without the empty-sql check. Only the execution is
        /// awaited; opening the connection and creating the transaction still run synchronously.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<byte[]> ExecuteNonQueryAsync(string sql, byte[] parameters, DbTransProxy trans)
        {
            IParameterContainer param;
            SqlTransaction tran;
            int result;
            SqlConnection conn;
            SqlCommand cmd;
            param = (IParameterContainer)DeserializeParameters(parameters);
            tran = trans == null ? null : GetOrCreateTransaction(trans);
            result = -1;
            if (tran == null)
            {
                //需要临时创建连接
                conn = CreateAndOpen();
                using (conn)
                {
                    CommandPrepare(conn, cmd = conn.CreateCommand(), sql, param, null);
                    result = await cmd.ExecuteNonQueryAsync();
                }
            }
            else
            {
                cmd = (SqlCommand)tran.Connection.CreateCommand();
                CommandPrepare(null, cmd, sql, param, tran);
                result = await cmd.ExecuteNonQueryAsync();
            }
            using (MemoryStream ms = new MemoryStream())
            {
                ms.WriteInt32(result);
                if (param != null)
                    param.SerializeOutputs(ms);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Same reply as ExecuteScalar, produced by running it through Tasks.Run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<byte[]> ExecuteScalarAsync(string sql, byte[] parameters, DbTransProxy trans)
        {
            return Tasks.Run(() => ExecuteScalar(sql, parameters, trans));
        }
        /// <summary>
        /// Writes the reader's rows with a length prefix so several blocks can follow each other in
        /// one stream. Example: with p = 0 and 100 bytes of rows, Length becomes 104, and 104 - 4 -
        /// 0 = 100 is written back at position 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SerializeReader(MemoryStream ms, SqlDataReader dr)
        {
            int p = (int)ms.Position;
            ms.WriteInt32(0);//写入一个占位数据，代表将来数据的长度
            DataSerializer.Serialize(ms, dr);
            // Rewinding to the placeholder and then seeking to the end keeps later writes, such as
            // the output parameters, appended after the rows instead of overwriting them.
            ms.Position = p;
            ms.WriteInt32((int)ms.Length - 4 - p);//这里写入真正的数据长度，长度不包括前面4个字节
            ms.Seek(0, SeekOrigin.End);
        }
        /// <summary>
        /// Layout: an Int16 table count, then each table with its own length prefix, then the
        /// outputs. The tables get a null container so the outputs appear only once, at the end.
        /// Example: two tables give count 2, [len1][table1], [len2][table2], then the outputs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SerializeDatasetAndParameters(MemoryStream ms, DataSet ds, IParameterContainer pc)
        {
            // The count is narrowed to short to match the Int16 field the receiver reads first.
            short tableCount = (short)ds.Tables.Count;
            ms.WriteInt16(tableCount);
            foreach (DataTable dt in ds.Tables)
            {
                SerializeDataTableAndParameters(ms, dt, null);
            }
            if(pc != null && pc.GetCount() > 0)
            {
                pc.SerializeOutputs(ms);
            }
        }
        /// <summary>
        /// Uses the same length-prefix framing as SerializeReader. The outputs are appended only
        /// when the container holds at least one parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SerializeDataTableAndParameters(MemoryStream ms, DataTable table, IParameterContainer pc)
        {
            int p = (int)ms.Position;
            ms.WriteInt32(0);//写入一个占位数据，代表将来数据的长度
            DataSerializer.Serialize(ms, table);
            ms.Position = p;
            ms.WriteInt32((int)ms.Length - 4 - p);//这里写入真正的数据长度，长度不包括前面4个字节
            ms.Seek(0, SeekOrigin.End);
            if (pc != null && pc.GetCount() > 0)
                pc.SerializeOutputs(ms);
        }
        /// <summary>
        /// Reply: the length-prefixed rows from the reader, then the outputs if any parameters were
        /// sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] QueryDataReader(string sql, byte[] parameters, DbTransProxy trans)
        {
            IParameterContainer param;
            SqlTransaction tran;
            SqlDataReader dr;
            MemoryStream ms;
            SqlConnection conn;
            SqlCommand cmd;
            param = (IParameterContainer)DeserializeParameters(parameters);
            tran = trans == null ? null : GetOrCreateTransaction(trans);
            ms = new MemoryStream();
            if (tran == null)
            {
                //需要临时创建连接
                conn = CreateAndOpen();
                using (conn)
                {
                    cmd = (SqlCommand)conn.CreateCommand();
                    CommandPrepare(conn, cmd, sql, param, null);
                    using (SqlDataReader rd = (SqlDataReader)cmd.ExecuteReader())
                    {
                        SerializeReader(ms, rd);
                    }
                }
            }
            else
            {
                cmd = (SqlCommand)tran.Connection.CreateCommand();
                CommandPrepare(null, cmd, sql, param, tran);
                dr = (SqlDataReader)cmd.ExecuteReader();
                using (dr)
                {
                    SerializeReader(ms, dr);
                }
            }
            // The outputs are read after the reader has been disposed, because SqlClient fills
            // output parameter values only once the data reader is closed.
            if (param != null && param.GetCount() > 0)
            {
                param.SerializeOutputs(ms);
            }
            return ms.ToArray();
        }
        /// <summary>
        /// Same reply as QueryDataReader. The reader is awaited, then serialized synchronously into
        /// the buffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<byte[]> QueryDataReaderAsync(string sql, byte[] parameters, DbTransProxy trans)
        {
            IParameterContainer param;
            SqlTransaction tran;
            MemoryStream ms;
            SqlConnection conn;
            SqlCommand cmd;
            SqlDataReader dr;
            param = (IParameterContainer)DeserializeParameters(parameters);
            ms = new MemoryStream();
            tran = trans == null ? null : GetOrCreateTransaction(trans);
            if (tran == null)
            {
                //需要临时创建连接
                conn = CreateAndOpen();
                using (conn)
                {
                    cmd = (SqlCommand)conn.CreateCommand();
                    CommandPrepare(conn, cmd, sql, param, null);
                    dr = await cmd.ExecuteReaderAsync();
                    using (dr)
                    {
                        SerializeReader(ms, dr);
                    }
                }
            }
            else
            {
                cmd = (SqlCommand)tran.Connection.CreateCommand();
                CommandPrepare(null, cmd, sql, param, tran);
                dr = await cmd.ExecuteReaderAsync();
                using (dr)
                {
                    SerializeReader(ms, dr);
                }
            }
            if (param != null && param.GetCount() > 0)
            {
                param.SerializeOutputs(ms);
            }
            return ms.ToArray();
        }
        /// <summary>
        /// Loads every result set into a DataSet and replies in the layout of
        /// SerializeDatasetAndParameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] QueryDataSet(string sql, byte[] parameters, DbTransProxy trans)
        {
            IParameterContainer param;
            SqlTransaction tran;
            DataSet ds;
            SqlConnection conn;
            param = (IParameterContainer)DeserializeParameters(parameters);
            tran = trans == null ? null : GetOrCreateTransaction(trans);
            ds = null;
            
            if (tran == null)
            {
                //需要临时创建连接
                conn = CreateAndOpen();
                using (conn)
                {
                    ds = FillDataset(conn, sql, null, param);
                }
            }
            else
            {
                ds = FillDataset(null, sql, tran, param);
            }
            using (MemoryStream ms = new MemoryStream())
            {
                SerializeDatasetAndParameters(ms, ds, param);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Reply: one length-prefixed table, then the outputs. There is no table count, unlike
        /// QueryDataSet, so the receiver must know which method produced the bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] QueryDataTable(string sql, byte[] parameters, DbTransProxy trans)
        {
            IParameterContainer param;
            SqlTransaction tran;
            DataTable dt;
            SqlConnection conn;
            param = (IParameterContainer)DeserializeParameters(parameters);
            tran = trans == null ? null : GetOrCreateTransaction(trans);
            dt = null;
            if (tran == null)
            {
                //需要临时创建连接
                conn = CreateAndOpen();
                using (conn)
                {
                    dt = FillDataTable(conn, sql, null, param);
                }
            }
            else
            {
                dt = FillDataTable(null, sql, tran, param);
            }
            using (MemoryStream ms = new MemoryStream())
            {
                SerializeDataTableAndParameters(ms, dt, param);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Same reply as QueryDataSet, produced through Tasks.Run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<byte[]> QueryDataSetAsync(string sql, byte[] parameters, DbTransProxy trans)
        {
            return Tasks.Run(() => QueryDataSet(sql, parameters, trans));
        }
        /// <summary>
        /// Same reply as QueryDataTable, produced through Tasks.Run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<byte[]> QueryDataTableAsync(string sql, byte[] parameters, DbTransProxy trans)
        {
            return Tasks.Run(() => QueryDataTable(sql, parameters, trans));
        }
        /// <summary>
        /// Points the command at the connection, text, transaction and parameters. It returns true
        /// only when it had to open a closed connection itself, which tells the caller to close it
        /// afterwards. When cn is null, the transaction's connection is used instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool CommandPrepare(SqlConnection cn, SqlCommand cmd, string sql, IParameterContainer param, SqlTransaction trans = null)
        {
            bool needDispose = false;
            if (cn == null && trans != null)
                cn = trans.Connection;
            // Connections from CreateAndOpen and from cached transactions are already open, so
            // these callers normally get false.
            if (cn.State == ConnectionState.Closed)
            {
                cn.Open();
                needDispose = true;
            }
            sql = sql.Trim();
            cmd.Connection = cn;
            cmd.CommandText = sql;
            // Every command gets a 90-second timeout.
            cmd.CommandTimeout = 90;
            cmd.CommandType = CommandType.Text;
            // Clearing first keeps a reused command from carrying over earlier parameters.
            cmd.Parameters.Clear();
            // SqlClient rejects a command on a connection with a pending local transaction unless
            // Transaction is set to it. This assignment therefore has to match the connection
            // chosen above.
            cmd.Transaction = trans;

            // A null or empty container adds no parameters, and the SQL runs as plain text.
            if (param != null && param.GetParameters().Count != 0)
            {
                foreach (ParameterInfo info in param.GetParameters().Values)
                {
                    IDbDataParameter dbParam = info.CreateDbParameter(cmd);
                    cmd.Parameters.Add(dbParam);
                }
            }
            return needDispose;
        }
        /// <summary>
        /// A transaction, when given, overrides cn so the command runs on the transaction's
        /// connection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static DataSet FillDataset(SqlConnection cn, string sql, SqlTransaction trans = null, IParameterContainer param = null)
        {
            SqlCommand cmd;
            if (trans != null)
            {
                cn = trans.Connection;
            }
            cmd = (SqlCommand)cn.CreateCommand();
            bool disposeFlag = CommandPrepare(cn, cmd, sql, param, trans);
            DataSet ds = new DataSet();
            // SqlDataAdapter.Fill adds one table per result set. It leaves an already open
            // connection open, so closing is left to the disposeFlag check below.
            new SqlDataAdapter(cmd).Fill(ds);
            if (disposeFlag)
                cn.Close();
            return ds;
        }
        /// <summary>
        /// Same steps as FillDataset, but DataAdapter.Fill into a single DataTable loads only the
        /// first result set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static DataTable FillDataTable(SqlConnection cn, string sql, SqlTransaction trans = null, IParameterContainer param = null)
        {
            SqlCommand cmd;
            if (trans != null)
            {
                cn = trans.Connection;
            }
            cmd = (SqlCommand)cn.CreateCommand();
            bool disposeFlag = CommandPrepare(cn, cmd, sql, param, trans);
            DataTable dt = new DataTable();
            new SqlDataAdapter(cmd).Fill(dt);
            if (disposeFlag)
                cn.Close();
            return dt;
        }

        /// <summary>
        /// Takes the transaction out of the cache, commits it, and disposes its connection through
        /// the using block even if Commit throws. It returns 1 on success; an unknown Id throws
        /// TransNotExists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CommitTrans(DbTransProxy trans)
        {
            SqlTransaction dbTrans = GetAndRemoveTransaction(trans);
            if (dbTrans == null)
                throw TransNotExists;
            using (dbTrans.Connection) dbTrans.Commit();
            return 1;
        }
        /// <summary>
        /// Same steps as CommitTrans, but ends the transaction with Rollback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int RollbackTrans(DbTransProxy trans)
        {
            SqlTransaction dbTrans = GetAndRemoveTransaction(trans);
            if (dbTrans == null)
                throw TransNotExists;
            using (dbTrans.Connection) dbTrans.Rollback();
            return 1;
        }
        /// <summary>
        /// The cache removal and the unknown-Id exception happen synchronously, so a bad Id throws
        /// from this call rather than from the returned task. Because the entry is already gone, no
        /// other request can join the transaction while the commit is pending.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<int> CommitTransAsync(DbTransProxy trans)
        {
            SqlTransaction dbTrans = GetAndRemoveTransaction(trans);
            if (dbTrans == null)
                throw TransNotExists;
            return Tasks.Run(() =>
            {
                using (dbTrans.Connection) dbTrans.Commit();
                return 1;
            });
        }
        /// <summary>
        /// Same split as CommitTransAsync: the lookup runs at once, and only the rollback and
        /// connection disposal go to Tasks.Run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<int> RollbackTransAsync(DbTransProxy trans)
        {
            SqlTransaction dbTrans = GetAndRemoveTransaction(trans);
            if (dbTrans == null)
                throw TransNotExists;
            return Tasks.Run(() =>
            {
                 using (dbTrans.Connection) dbTrans.Rollback();
                 return 1;
             });
        }
        /// <summary>
        /// Opens a short-lived connection for each lookup and passes the configured systemType
        /// along with the requested keys.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, string> GetSysOptions(string[] keys)
        {
            using (var cn = CreateAndOpen())
            {
                return SysOption.GetSysOptions(cn, systemType, keys, null);
            }
        }

        /// <summary>
        /// Same result as GetSysOptions, produced through Tasks.Run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<Dictionary<string, string>> GetSysOptionsAsync(string[] keys)
        {
            return Tasks.Run(() => GetSysOptions(keys));
        }
        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="data">传入的更新数据</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbUpdateResult UpdateDb(Stream data)
        {
            // The stream must be a MemoryStream holding Snappy-compressed bytes. ToArray copies
            // its whole content regardless of the current Position.
            byte[] cdata = (data as MemoryStream).ToArray(), udata;
            // The Snappy header gives the uncompressed size, which sizes the target buffer
            // exactly. Decompress returns the number of bytes it wrote, and that number bounds the
            // stream below.
            int length = Snappier.Snappy.GetUncompressedLength(cdata);
            udata = new byte[length];
            length = Snappier.Snappy.Decompress(cdata, udata);
            // A read-only stream over the decompressed bytes; publiclyVisible set to true allows
            // GetBuffer on it.
            MemoryStream ms = new MemoryStream(udata, 0, length, false, true);
            DbUpdateData dud;
            using (ms)
            {
                dud = DbUpdateData.Deserialize(ms);
            }
            // Only the connection string is passed on, so this update uses no connection or
            // transaction from transCache.
            return DbUpdateExecutor.UpdateDb(dud, systemType, connString);
        }

        /// <summary>
        /// 将数据批量拷贝到客户数据库，并更新相关表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DbUpdateResult BulkCopyToCusDBAndUpdatePoint(Stream data)
        {
            // Same decompression steps as UpdateDb, but the payload is read as DownloadData.
            byte[] cdata = (data as MemoryStream).ToArray(), udata;
            int length = Snappier.Snappy.GetUncompressedLength(cdata);
            udata = new byte[length];
            length = Snappier.Snappy.Decompress(cdata, udata);
            MemoryStream ms = new MemoryStream(udata, 0, length, false, true);
            DownloadData dud;
            using (ms)
            {
                dud = DownloadData.Deserialize(ms);
            }
            return DbUpdateExecutor.BulkCopyToCusDBAndUpdatePoint(dud, systemType, connString);
        }

        /// <summary>
        /// Returns an in-memory copy of the log file for the date and the error flag, or null when
        /// no file name is found. The broad FileShare flags let the file be opened while it is
        /// still being written, renamed or deleted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Stream GetPluginLog(DateTime date, bool errorFlag)
        {
            string fileName = LogInstance.GetLogFileName(date, errorFlag);
            if (string.IsNullOrEmpty(fileName))
                return null;
            using (FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read,
                FileShare.Read | FileShare.Write | FileShare.Delete |
                    FileShare.Inheritable))
            {
                // The buffer is sized from the length at open time, so bytes appended after that
                // are not included.
                byte[] buff = new byte[fs.Length];
                fs.Read(buff, 0, buff.Length);
                return new MemoryStream(buff);
            }
        }
        /// <summary>
        /// Reads three system options, optionally confirms the card with a web service, then runs a
        /// card query whose state filter depends on that confirmation. Failures are reported
        /// through ErrorMsg instead of exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OpenDoorResult OpenDoor(string cardId, int openType = 0)
        {
            var result = new OpenDoorResult();
            // Example: openType 0 gives the label "CardOpenDoorTime"; any other value, such as 2,
            // gives "TempCardOpenDoorTime". The label prefixes every error message and appears in
            // the query text.
            string opentime = openType == 0 ? "CardOpenDoorTime" : "TempCardOpenDoorTime";
            Dictionary<string, string> sysConfig = null;
            
            try
            {
                using (SqlConnection cn = CreateAndOpen())
                {
                    sysConfig = SysOption.GetSysOptions(cn, systemType, new string[] { "schoolNo", "XKRootUrl", "XKWebOpen" }, null);
                    SqlCommand cmd = (SqlCommand)cn.CreateCommand();
                    // With fewer than three options the web check is skipped. Succed is set only
                    // from that check, so the query that follows uses the wider state filter.
                    if (sysConfig == null || sysConfig.Count < 3)
                    {
                        result.ErrorMsg = opentime + "参数配置错误，不能进行指纹报价";
                    }
                    else
                    {
                        int webOpen = 0;
                        int schoolNo = 0;
                        // A parse failure sets ErrorMsg but does not stop the method. The value
                        // stays 0, which skips the web check. If both parses fail, the schoolNo
                        // message replaces the first one.
                        if (!int.TryParse(sysConfig["XKWebOpen"], out webOpen))
                        {
                            result.ErrorMsg = opentime + "参数是否开启网络传输配置错误，不能进行指纹报价";
                        }
                        if (!int.TryParse(sysConfig["schoolNo"], out schoolNo))
                        {
                            result.ErrorMsg = opentime + "参数配置错误，不能进行指纹报价";
                        }
                        // Example: XKWebOpen "1" and schoolNo "1203" send the request; XKWebOpen
                        // "0" goes straight to the card query.
                        if (webOpen > 0 && schoolNo > 0)
                        {
                            // The body holds two fixed fields, a data array with one object
                            // carrying both parsed values, and the action code 1001.
                            JObject json = new JObject();
                            json.Add(new JProperty("field1", "value1"));
                            json.Add(new JProperty("field2", "value2"));
                            json.Add(new JProperty("data", new JArray(new JObject(
                                new JProperty("XKWebOpen", webOpen),
                                new JProperty("schoolNo", schoolNo)))));
                            json.Add(new JProperty("action", 1001));

                            // The URL is the XKRootUrl option with the checkcard path appended
                            // after a slash, and the request timeout is 4000 ms.
                            var string_result = PushToWebWithjson(string.Format("{0}/api/Terminioal/checkcard", sysConfig["XKRootUrl"]), json.ToString(), 4000);
                            // PushToWebWithjson returns an empty string both on an empty body and
                            // on any failure, so both cases end up here as not verified.
                            if (string_result.Length != 0)
                            {
                                result.Succed = successIsTrue(string_result);
                            }
                            else
                            {
                                result.ErrorMsg = opentime + "餐厅验证码未通过";
                            }
                        }
                    }
                    // The state filter follows the web check: a verified card matches only state =
                    // 1, otherwise state 0 or 1 matches. The card id is compared with both cardid
                    // and qrvalue through the single @cardId parameter.
                    string cmdtxt = "select cardid,sid,state,cardtype,subsidy,qrvalue,'" + opentime
                        + "' as opentype from v_dms_card_info where (cardid=@cardId or qrvalue=@cardId) and '"
                        + opentime + "' <> '' and "
                        + (result.Succed ? "state = 1" : " (state = 0 or state = 1) ") + " ";

                    // CommandPrepare clears the parameter list, so @cardId has to be added after
                    // this call; adding it earlier would lose it.
                    CommandPrepare(cn, cmd, cmdtxt, null, null);
                    // A null card id is bound as an empty string.
                    cmd.Parameters.AddWithValue("@cardId", cardId ?? string.Empty);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Any exception in the block, including a missing option key or an SQL error, is
                // written into ErrorMsg with its full text, and the result is still returned.
                result.ErrorMsg = opentime + ":记录是否已经匹配异常：" + ex.ToString();
            }
            return result;
        }
        /// <summary>
        /// Reads data.success from the response JSON. Example: {"data":{"success":true}} gives
        /// true. Invalid JSON, a missing data or success key, or a value that does not convert to
        /// bool is caught and gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool successIsTrue(string strResult)
        {
            bool result = false;
            try
            {
                result = (bool)JObject.Parse(strResult)["data"]["success"];
            }
            catch
            {

            }
            return result;
        }

        /// <summary>
        /// POSTs the string as UTF-8 JSON and returns the response body. Any failure is printed to
        /// the console and turns into an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string PushToWebWithjson(string weburl, string data, int TimeoutMs = 4000)
        {
            string Html = "";
            try
            {
      
                Encoding encoding = Encoding.UTF8;
                byte[] bytes = encoding.GetBytes(data);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(weburl));
                // With chunking off, ContentLength must equal the body size; it is set from the
                // encoded byte count below.
                request.SendChunked = false;
                request.KeepAlive = false;
                request.Timeout = TimeoutMs;
                request.Method = "POST";
                request.ContentType = "text/json";
                request.ContentLength = bytes.Length;
                // The request stream is closed after the whole body is written, before GetResponse
                // sends the request and waits up to the timeout.
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    Html = reader.ReadToEnd();
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            return Html;
        }
        /// <summary>
        /// Releases every transaction still cached, together with its connection, which rolls back
        /// work that was never committed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            foreach (var item in transCache.Values)
            {
                // The connection is read before the transaction is disposed, because a finished
                // transaction no longer reports its connection.
                SqlConnection cn = item?.Connection;
                try
                {
                    // Each disposal has its own empty catch, so a failure on one item does not
                    // skip its connection or the remaining entries.
                    item?.Dispose();
                }
                catch { }
                if (cn != null)
                    try
                    {
                        cn?.Dispose();
                    }
                    catch { }
            }
        }
    }
}
