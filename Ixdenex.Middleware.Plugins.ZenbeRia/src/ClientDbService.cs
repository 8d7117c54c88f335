/*
 * Runs SQL Server commands for a remote caller and carries the store-side discount-code,
 * price-tag, receipt and middleware-proxy operations. Each generic call takes SQL text, a
 * serialized parameter container and an optional transaction proxy. It runs the command either on
 * a fresh connection or on a connection pinned to a cached transaction, which stays open until
 * CommitTrans or RollbackTrans removes it. Results come back as byte arrays: a row count, a
 * scalar, or length-prefixed DataSerializer blocks, followed by any output parameters. The
 * business methods read settings from sys_option, post to local or headquarters middleware over
 * HTTP, and render images through the ticket and receipt helpers.
 */
using ProtoBuf.Data;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Threading.Tasks;
using Dapper;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.Abstracts.Product;
using Ixdenex.Abstracts;
using Ixdenex.ZenbeRia.Abstracts.OfflineSystem;
using ParameterContainer = Ixdenex.eShop.Abstracts.Rpc.ParameterContainer;
using IParameterContainer = Ixdenex.eShop.Abstracts.Rpc.IParameterContainer;
using ScalarResult = Ixdenex.eShop.Abstracts.Rpc.ScalarResult;
using Ixdenex.ZenbeRia.Abstracts;
using BarcodeLib;
using ZXing;
using ZXing.Rendering;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Text;
using System.Drawing;
using System.Drawing.Text;
using Ixdenex.ZenbeRia.Abstracts.Models;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using Serilog;
using GalriDex;
using System.ServiceModel;
using System.Web;
using Tiger.Print.Converter;
using Newtonsoft.Json.Linq;
using Serilog.Context;
using Tiger.Utility;

namespace Ixdenex.Middleware.Plugins.ZenbeRia
{
    /// <summary>
    /// Transactions belong to one instance, through transCache. The receipt painter and both
    /// middleware address caches are static, so every instance in the process shares them, and the
    /// addresses are loaded by whichever instance asks first.
    /// </summary>
    public class ClientDbService : IClientDb
    {
        /// <summary>
        /// Used by CreateAndOpen for every connection this service opens, including the ones that
        /// back cached transactions.
        /// </summary>
        private string connString;
        /// <summary>
        /// Read only by GetSysOptions, which passes it to SysOption.GetSysOptions together with the
        /// requested keys.
        /// </summary>
        private SystemType systemType;

        /// <summary>
        /// One painter serves every PrintTicketNew call on every instance; ParseOrder and Draw are
        /// called on this shared object.
        /// </summary>
        static RecieptPainter recieptPainter = new RecieptPainter();
        /// <summary>
        /// Empty means not loaded yet. GetZJJLocalAddress fills it on first use, and every instance
        /// shares it afterwards.
        /// </summary>
        static string ZJJLocalAddress = "";

        /// <summary>
        /// Maps a DbTransProxy Id to an open SqlTransaction whose connection stays open across
        /// calls. GetOrCreateTransaction adds entries, and CommitTrans or RollbackTrans removes
        /// them. A transaction begun through one instance is unknown to any other instance.
        /// </summary>
        private ConcurrentDictionary<Guid, SqlTransaction> transCache = new ConcurrentDictionary<Guid, SqlTransaction>();

        /// <summary>
        /// Only stores the settings; no connection is opened until a method needs one.
        /// </summary>
        public ClientDbService(SystemType sysType, string connectionString)
        {
            this.systemType = sysType;
            this.connString = connectionString;
        }

        /// <summary>
        /// The caller owns the returned open connection and must dispose it. The non-transactional
        /// paths do so with using, and transactional ones keep it until commit or rollback.
        /// </summary>
        private SqlConnection CreateAndOpen()
        {
            var cn = new SqlConnection(this.connString);
            cn.Open();
            return cn;
        }

        /// <summary>
        /// TryRemove leaves dbTrans null when the Id is unknown. Because the entry is removed
        /// before commit or rollback runs, a second commit or rollback for the same Id finds
        /// nothing and throws TransNotExists.
        /// </summary>
        private SqlTransaction GetAndRemoveTransaction(DbTransProxy trans)
        {
            transCache.TryRemove(trans.Id, out var dbTrans);
            return dbTrans;
        }

        /// <summary>
        /// The first call for a proxy Id opens a new connection and begins the transaction on it,
        /// and later calls with the same Id get the same transaction back. With no IsolationLevel
        /// on the proxy, the parameterless BeginTransaction uses the server default.
        /// </summary>
        private SqlTransaction GetOrCreateTransaction(DbTransProxy trans)
        {
            if (!transCache.TryGetValue(trans.Id, out var dbTrans))
            {
                var cn = this.CreateAndOpen();
                // The isolation level is applied only when the transaction is created; a different
                // level on a later proxy with the same Id has no effect.
                dbTrans = trans.IsolationLevel == null
                    ? cn.BeginTransaction()
                    : cn.BeginTransaction(trans.IsolationLevel.Value);
                transCache[trans.Id] = dbTrans;
            }

            return dbTrans;
        }

        /// <summary>
        /// Every public query method starts here, and the results are handled as possibly null
        /// through pc?. and null checks before output parameters are written back.
        /// </summary>
        private static IParameterContainer DeserializeParameters(byte[] buffer)
        {
            return ParameterContainer.Deserialize(buffer);
        }

        /// <summary>
        /// Runs the command for its affected-row count, then returns that count as four bytes
        /// written by WriteInt32, followed by any output parameter values. Example: an UPDATE
        /// touching 3 rows with no parameter container returns just the four bytes of 3.
        /// </summary>
        public byte[] ExecuteNonQuery(string sql, byte[] parameters, DbTransProxy trans)
        {
            // The guard runs before parameters are read or a transaction is started, so an empty
            // statement returns null instead of a buffer and does not open a transaction for the
            // proxy.
            if (string.IsNullOrEmpty(sql)) return null;
            var pc = DeserializeParameters(parameters);
            // With a proxy, this call may be the one that opens the transaction; the statement
            // then runs inside it.
            var dbTrans = trans == null ? null : this.GetOrCreateTransaction(trans);
            int ret = -1;
            if (dbTrans == null)
            {
                // The connection is disposed at the end of this block, so nothing stays open
                // between calls on this path.
                using (var cn = this.CreateAndOpen())
                {
                    var cmd = cn.CreateCommand();
                    CommandPrepare(cn, cmd, sql, pc);
                    ret = cmd.ExecuteNonQuery();
                }
            }
            else
            {
                // The command must share the transaction's connection. CommandPrepare receives
                // null for the connection and takes it from dbTrans, and it also sets
                // cmd.Transaction, which SqlClient requires on a connection with a pending local
                // transaction.
                var cmd = dbTrans.Connection.CreateCommand();
                CommandPrepare(null, cmd, sql, pc, dbTrans);
                ret = cmd.ExecuteNonQuery();
            }

            // Response layout: Int32 result first, then the serialized output parameters. The
            // caller reads them in that order.
            using (var ms = new MemoryStream())
            {
                ms.WriteInt32(ret);
                pc?.SerializeOutputs(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Unlike ExecuteNonQuery, this has no empty-SQL guard. The value from ExecuteScalar (null
        /// when no rows) is wrapped in a ScalarResult and serialized ahead of the output
        /// parameters.
        /// </summary>
        public byte[] ExecuteScalar(string sql, byte[] parameters, DbTransProxy trans)
        {
            var pc = DeserializeParameters(parameters);
            var dbTrans = trans == null ? null : this.GetOrCreateTransaction(trans);

            object ret = null;
            if (dbTrans == null)
            {
                using (var cn = this.CreateAndOpen())
                {
                    var cmd = cn.CreateCommand();
                    CommandPrepare(cn, cmd, sql, pc);
                    ret = cmd.ExecuteScalar();
                }
            }
            else
            {
                var cmd = dbTrans.Connection.CreateCommand();
                CommandPrepare(null, cmd, sql, pc, dbTrans);
                ret = cmd.ExecuteScalar();
            }
            var sr = new ScalarResult(ret);
            using (var ms = new MemoryStream())
            {
                sr.SerializeObject(ms);
                pc?.SerializeOutputs(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Same flow and response layout as ExecuteNonQuery, but it awaits the SqlClient async
        /// execution on either path.
        /// </summary>
        public async Task<byte[]> ExecuteNonQueryAsync(string sql, byte[] parameters, DbTransProxy trans)
        {
            if (string.IsNullOrEmpty(sql)) return null;
            var pc = DeserializeParameters(parameters);
            var dbTrans = trans == null ? null : this.GetOrCreateTransaction(trans);
            int ret = -1;
            if (dbTrans == null)
            {
                using (var cn = this.CreateAndOpen())
                {
                    var cmd = cn.CreateCommand();
                    CommandPrepare(cn, cmd, sql, pc);
                    ret = await cmd.ExecuteNonQueryAsync();
                }
            }
            else
            {
                var cmd = dbTrans.Connection.CreateCommand();
                CommandPrepare(null, cmd, sql, pc, dbTrans);
                ret = await cmd.ExecuteNonQueryAsync();
            }

            using (var ms = new MemoryStream())
            {
                ms.WriteInt32(ret);
                pc?.SerializeOutputs(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Hands the synchronous ExecuteScalar to Tasks.Run instead of using SqlClient's async API,
        /// so the same transaction and response rules apply.
        /// </summary>
        public Task<byte[]> ExecuteScalarAsync(string sql, byte[] parameters, DbTransProxy trans)
        {
            return Tasks.Run(() => { return this.ExecuteScalar(sql, parameters, trans); });
        }

        /// <summary>
        /// Writes one length-prefixed block: four placeholder bytes, the DataSerializer payload,
        /// then the real length written back over the placeholder. Example: start 0 and a 100-byte
        /// payload give Length 104, so the prefix is 104 - 4 - 0 = 100.
        /// </summary>
        private static void SerializeReader(MemoryStream ms, IDataReader dr)
        {
            // The length is computed from ms.Length, so this relies on the payload being appended
            // at the current end of the stream.
            var start = (int)ms.Position;
            ms.WriteInt32(0);
            DataSerializer.Serialize(ms, dr);
            ms.Position = start;
            ms.WriteInt32((int)ms.Length - 4 - start);
            // Moves back to the end so later writes, such as output parameters, follow the block
            // instead of overwriting it.
            ms.Seek(0, SeekOrigin.End);
        }

        /// <summary>
        /// Dataset layout: an Int16 table count, then one length-prefixed block per table in
        /// DataSet order, then the output parameters once. Example: two result sets give count 2,
        /// block A, block B, outputs.
        /// </summary>
        private static void SerializeDatasetAndParameters(MemoryStream ms, DataSet ds, IParameterContainer pc)
        {
            ms.WriteInt16((short)ds.Tables.Count);
            foreach (DataTable dataTable in ds.Tables)
            {
                // Null is passed so output parameters are not repeated after each table; they are
                // written once below.
                SerializeDataTableAndParameters(ms, dataTable, null);
            }

            // Outputs are written only when the container exists and has entries, so a call
            // without parameters ends right after the last table.
            if (pc != null && pc.GetCount() > 0)
            {
                pc.SerializeOutputs(ms);
            }
        }

        /// <summary>
        /// Writes a single length-prefixed table block and then, when a non-empty container is
        /// given, the output parameters right after it. QueryDataTable uses this form, while the
        /// dataset path passes null.
        /// </summary>
        private static void SerializeDataTableAndParameters(MemoryStream ms, DataTable table, IParameterContainer pc)
        {
            var start = (int)ms.Position;
            ms.WriteInt32(0);
            DataSerializer.Serialize(ms, table);
            ms.Position = start;
            ms.WriteInt32((int)ms.Length - 4 - start);
            ms.Seek(0, SeekOrigin.End);
            if (pc != null && pc.GetCount() > 0)
            {
                pc.SerializeOutputs(ms);
            }
        }

        /// <summary>
        /// Serializes the reader inside the block where the connection is still open. Output
        /// parameters are appended only after the reader has been disposed.
        /// </summary>
        public byte[] QueryDataReader(string sql, byte[] parameters, DbTransProxy trans)
        {
            var pc = DeserializeParameters(parameters);
            var dbTrans = trans == null ? null : this.GetOrCreateTransaction(trans);
            MemoryStream ms = new MemoryStream();
            if (dbTrans == null)
            {
                using (var cn = this.CreateAndOpen())
                {
                    var cmd = cn.CreateCommand();
                    CommandPrepare(cn, cmd, sql, pc);
                    using (var dr = cmd.ExecuteReader())
                    {
                        SerializeReader(ms, dr);
                    }
                }
            }
            else
            {
                var cmd = dbTrans.Connection.CreateCommand();
                CommandPrepare(null, cmd, sql, pc, dbTrans);

                using (var dr = cmd.ExecuteReader())
                {
                    SerializeReader(ms, dr);
                }
            }

            // This runs after the reader is closed, which is when SqlClient fills output parameter
            // values. Reading them while the reader is still open would not give the procedure's
            // outputs.
            if (pc != null && pc.GetCount() > 0)
            {
                pc.SerializeOutputs(ms);
            }

            return ms.ToArray();
        }

        /// <summary>
        /// Async twin of QueryDataReader: it awaits ExecuteReaderAsync but serializes the reader
        /// synchronously, and it writes outputs in the same place.
        /// </summary>
        public async Task<byte[]> QueryDataReaderAsync(string sql, byte[] parameters, DbTransProxy trans)
        {
            var pc = DeserializeParameters(parameters);
            var dbTrans = trans == null ? null : this.GetOrCreateTransaction(trans);
            MemoryStream ms = new MemoryStream();
            if (dbTrans == null)
            {
                using (var cn = this.CreateAndOpen())
                {
                    var cmd = cn.CreateCommand();
                    CommandPrepare(cn, cmd, sql, pc);
                    using (var dr = await cmd.ExecuteReaderAsync())
                    {
                        SerializeReader(ms, dr);
                    }
                }
            }
            else
            {
                var cmd = dbTrans.Connection.CreateCommand();
                CommandPrepare(null, cmd, sql, pc, dbTrans);
                using (var dr = await cmd.ExecuteReaderAsync())
                {
                    SerializeReader(ms, dr);
                }
            }

            if (pc != null && pc.GetCount() > 0)
            {
                pc.SerializeOutputs(ms);
            }

            return ms.ToArray();
        }

        /// <summary>
        /// FillDataset produces one DataTable per result set, and SerializeDatasetAndParameters
        /// frames them with the table count and the outputs.
        /// </summary>
        public byte[] QueryDataSet(string sql, byte[] parameters, DbTransProxy trans)
        {
            var pc = DeserializeParameters(parameters);
            var dbTrans = trans == null ? null : this.GetOrCreateTransaction(trans);
            DataSet ds = null;
            if (dbTrans == null)
            {
                using (var cn = this.CreateAndOpen())
                {
                    ds = FillDataset(cn, sql, null, pc);
                }
            }
            else
            {
                // In the transaction path the connection argument is null; FillDataset replaces it
                // with dbTrans.Connection before preparing the command.
                ds = FillDataset(null, sql, dbTrans, pc);
            }
            
            using (var ms = new MemoryStream())
            {
                SerializeDatasetAndParameters(ms, ds, pc);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// SqlDataAdapter.Fill into a single DataTable keeps only the first result set, so any
        /// further result sets of the batch are not returned here.
        /// </summary>
        public byte[] QueryDataTable(string sql, byte[] parameters, DbTransProxy trans)
        {
            var pc = DeserializeParameters(parameters);
            var dbTrans = trans == null ? null : this.GetOrCreateTransaction(trans);
            DataTable tb = null;
            if (dbTrans == null)
            {
                using (var cn = this.CreateAndOpen())
                {
                    tb = FillDataTable(cn, sql, null, pc);
                }
            }
            else
            {
                tb = FillDataTable(null, sql, dbTrans, pc);
            }

            using (var ms = new MemoryStream())
            {
                SerializeDataTableAndParameters(ms, tb, pc);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Both dataset wrappers run the synchronous query through Tasks.Run, so their results and
        /// transaction handling match the synchronous methods.
        /// </summary>
        public Task<byte[]> QueryDataSetAsync(string sql, byte[] parameters, DbTransProxy trans)
        {
            return Tasks.Run(() => { return this.QueryDataSet(sql, parameters, trans); });
        }

        public Task<byte[]> QueryDataTableAsync(string sql, byte[] parameters, DbTransProxy trans)
        {
            return Tasks.Run(() => { return this.QueryDataTable(sql, parameters, trans); });
        }

        /// <summary>
        /// Binds a command to a connection, the trimmed SQL text, a fixed timeout, the transaction
        /// and the container's parameters. It returns true only when it had to open the connection,
        /// so the caller knows to close it.
        /// </summary>
        static bool CommandPrepare(SqlConnection cn, SqlCommand cmd, string sql,
            IParameterContainer param, SqlTransaction trans = null)
        {
            var isnew = false;
            // When only a transaction is given, its connection is used. The transactional callers
            // pass null here for that reason.
            if (cn == null)
            {
                if (trans != null)
                {
                    cn = trans.Connection;
                }
            }
            // Connections from CreateAndOpen and from cached transactions are already open, so on
            // those paths this returns false and the callers leave the connection to their own
            // using or to commit/rollback.
            if (cn.State == ConnectionState.Closed)
            {
                cn.Open();
                isnew = true;
            }
            sql = sql.Trim();
            cmd.Connection = cn;
            cmd.CommandText = sql;
            // CommandTimeout is in seconds, so any statement gets 90 seconds before SqlClient
            // cancels it.
            cmd.CommandTimeout = 90;

            cmd.CommandType = CommandType.Text;
            // Clearing first keeps a reused command from carrying parameters from an earlier call.
            cmd.Parameters.Clear();
            cmd.Transaction = trans;
            // A null or empty container leaves the command with no parameters, so any @names in
            // the SQL must then be declared inside the batch itself.
            if (param == null || param.GetParameters().Count == 0) return isnew;
            foreach (var info in param.GetParameters().Values)
            {
                // Each container entry builds its own SqlParameter for this command. Output
                // parameters set up this way are the ones SerializeOutputs writes back later.
                var p = info.CreateDbParameter(cmd);
                cmd.Parameters.Add(p);
            }
            return isnew;
        }

        /// <summary>
        /// When a transaction is given, its connection replaces cn. Fill then loads each result set
        /// as a table in order, named Table, Table1 and so on by the adapter.
        /// </summary>
        static DataSet FillDataset(SqlConnection cn, string sql, SqlTransaction trans = null, IParameterContainer param = null)
        {
            if (trans != null)
            {
                cn = trans.Connection;
            }
            var cmd = cn.CreateCommand();
            var conflag = CommandPrepare(cn, cmd, sql, param, trans);
            DataSet ds = new DataSet();
            var da = new SqlDataAdapter(cmd);
            da.Fill(ds);
            // Closes only a connection that CommandPrepare opened here, so a caller's open
            // connection or a transaction's connection is left as it was.
            if (conflag)
            {
                cn.Close();
            }
            return ds;
        }

        /// <summary>
        /// Same flow as FillDataset but fills one DataTable, which keeps the first result set only.
        /// The business methods below also call it directly with their own connection.
        /// </summary>
        static DataTable FillDataTable(SqlConnection cn, string sql, SqlTransaction trans = null, IParameterContainer param = null)
        {
            if (trans != null)
            {
                cn = trans.Connection;
            }
            var cmd = cn.CreateCommand();
            var conflag = CommandPrepare(cn, cmd, sql, param, trans);
            DataTable dt = new DataTable();
            var da = new SqlDataAdapter(cmd);
            da.Fill(dt);
            if (conflag)
            {
                cn.Close();
            }
            return dt;
        }

        /// <summary>
        /// One exception object per service instance, thrown by every commit and rollback path when
        /// the proxy Id is not cached.
        /// </summary>
        Exception TransNotExists = new Exception("数据库事务已经不存在");

        /// <summary>
        /// Removes the transaction from the cache before committing, so the Id cannot be reused
        /// even when the commit throws.
        /// </summary>
        public int CommitTrans(DbTransProxy trans)
        {
            var dbTrans = this.GetAndRemoveTransaction(trans);

            if (dbTrans == null)
            {
                throw TransNotExists;
            }

            // The using disposes the transaction's connection once Commit returns or throws,
            // ending the connection opened in GetOrCreateTransaction. A successful commit returns
            // 1.
            using (dbTrans.Connection) dbTrans.Commit();
            return 1;
        }

        /// <summary>
        /// Mirrors CommitTrans: remove, check, roll back, then dispose the connection.
        /// </summary>
        public int RollbackTrans(DbTransProxy trans)
        {
            var dbTrans = this.GetAndRemoveTransaction(trans);

            if (dbTrans == null)
            {
                throw TransNotExists;
            }

            using (dbTrans.Connection) dbTrans.Rollback();
            return 1;
        }

        /// <summary>
        /// The lookup and the missing-transaction check run synchronously, so an unknown Id throws
        /// from this call itself instead of faulting the returned task.
        /// </summary>
        public Task<int> CommitTransAsync(DbTransProxy trans)
        {
            var dbTrans = this.GetAndRemoveTransaction(trans);

            if (dbTrans == null)
            {
                throw TransNotExists;
            }
            // Only the commit and the connection disposal run inside the task.
            return Tasks.Run(() =>
            {
                using (dbTrans.Connection) dbTrans.Commit();
                return 1;
            });
        }

        /// <summary>
        /// Same split as CommitTransAsync: a synchronous lookup and check, with the rollback and
        /// disposal inside the task.
        /// </summary>
        public Task<int> RollbackTransAsync(DbTransProxy trans)
        {
            var dbTrans = this.GetAndRemoveTransaction(trans);

            if (dbTrans == null)
            {
                throw TransNotExists;
            }

            return Tasks.Run(() =>
            {
                using (dbTrans.Connection) dbTrans.Rollback();
                return 1;
            });
        }

        /// <summary>
        /// Opens a short-lived connection for each call; the key lookup itself is done by
        /// SysOption.GetSysOptions using this instance's systemType.
        /// </summary>
        public Dictionary<string, string> GetSysOptions(string[] keys)
        {
            using (var cn = this.CreateAndOpen())
            {
                return SysOption.GetSysOptions(cn, this.systemType, keys);
            }
        }

        public Task<Dictionary<string, string>> GetSysOptionsAsync(string[] keys)
        {
            return Tasks.Run(() => { return this.GetSysOptions(keys); });
        }

        private string ZbZJJAddress
        {
            get
            {
                // An empty result is not kept as loaded, so when the option is unset the lookup
                // runs again on every access.
                if (string.IsNullOrEmpty(headquarterZjjUrl))
                {
                    // A null dictionary leaves the URL empty. Otherwise the first entry's value is
                    // used, since only one key is requested.
                    var kv = this.GetSysOptions(new[] { "zjj_posdown_item_url" });//中间件抽取商品的地址;
                    if (kv != null)
                    {
                        headquarterZjjUrl = kv.First().Value;
                    }
                    else
                    {
                        headquarterZjjUrl = "";
                    }
                    if (!string.IsNullOrEmpty(headquarterZjjUrl))
                    {
                        // The whole URL is lowercased first, so the case-sensitive checks below
                        // compare against the lowercase forms of "middleware".
                        headquarterZjjUrl = headquarterZjjUrl.ToLower();
                        if (!headquarterZjjUrl.StartsWith("http"))
                        {
                            headquarterZjjUrl = "http://" + headquarterZjjUrl;
                        }
                        // Replace swaps every occurrence of the lowercase text, not only the
                        // trailing one.
                        if (headquarterZjjUrl.EndsWith("middleware/"))
                        {
                            headquarterZjjUrl = headquarterZjjUrl.Replace("middleware/", "MiddleWareWeb/");
                        }
                        if (headquarterZjjUrl.EndsWith("middleware"))
                        {
                            headquarterZjjUrl = headquarterZjjUrl.Replace("middleware", "MiddleWareWeb/");
                        }

                        if (!headquarterZjjUrl.EndsWith("/"))
                        {
                            headquarterZjjUrl = headquarterZjjUrl + "/";
                        }

                        if (!headquarterZjjUrl.EndsWith("MiddleWareWeb/"))
                        {
                            headquarterZjjUrl = headquarterZjjUrl + "MiddleWareWeb/";
                        }
                        // The final address always ends in TigerActionBackByte, which
                        // RequestZbZjjHandler posts to and RequestNewHandler strips off again.
                        headquarterZjjUrl += "TigerActionBackByte";
                    }
                }
                return headquarterZjjUrl;
            }
        }

        /// <summary>
        /// 中间件Api代理
        /// </summary>
        /// <returns></returns>
        public Task<string> RequestNewHandler(string method, string postdata)
        {
            try
            {
                string api = "";
                if (method == "DZQUsedzqCalc" || method == "DZQGetdzqCalc")
                {
                    api = this.ZbZJJAddress.ToLower().TrimEnd('/').Replace("MiddleWareWeb".ToLower(), "").Replace("/TigerActionBackByte".ToLower(), "");
                }
                else
                {
                    api = this.GetZJJLocalAddress;
                }
                // Errors are returned as a JSON-serialized Tuple<bool, string>, which Newtonsoft
                // writes as Item1 and Item2 fields, instead of being thrown.
                if (string.IsNullOrEmpty(api))
                {
                    return Tasks.FromResult(JsonConvert.SerializeObject(new Tuple<bool, string>(false, "中间件未设置")));
                }
                string error = "";
                // The URL is base, then MiddleWareWeb, then "/method", with no separator before
                // MiddleWareWeb. The base address must therefore end with "/", as the stripped
                // headquarters URL and the built-in local default do.
                var result = BusinessClientUtil.PostHttpNew(string.Format("{0}{1}/{2}", api, "MiddleWareWeb", method), postdata, ref error, "application/x-www-form-urlencode");
                if (!string.IsNullOrEmpty(error))
                {
                    return Tasks.FromResult(JsonConvert.SerializeObject(new Tuple<bool, string>(false, error)));
                }
                else
                {
                    // The response body is taken as a quoted, possibly escaped Base64 string.
                    // Backslashes and quotes are removed, then the bytes are decoded as UTF-8 and
                    // returned as the result text.
                    return Tasks.FromResult(Encoding.UTF8.GetString(Convert.FromBase64String(result.Replace("\\", "").Replace("\"", ""))));
                }
            }
            catch (Exception ex)
            {
                // Any failure, including bad Base64, is reported as a false tuple with the
                // exception text, so callers always get a completed task.
                return Tasks.FromResult(JsonConvert.SerializeObject(new Tuple<bool, string>(false, ex.ToString())));
            }
        }

        /// <summary>
        /// 获取支付中间件的地址
        /// </summary>
        private string GetZJJLocalAddress
        {
            // Reads zjj_local_address once into the shared static field and falls back to a
            // built-in local default when the option row is missing.
            get
            {
                if (string.IsNullOrEmpty(ZJJLocalAddress))
                {
                    using (var cn = this.CreateAndOpen())
                    {
                        var dt = FillDataTable(cn, "select system_value from sys_option where system_id='zjj_local_address'");
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // A row holding an empty value leaves the cache empty, so the query
                            // repeats on the next access.
                            ZJJLocalAddress = dt.Rows[0][0].ToString();
                        }
                        else
                        {
                            ZJJLocalAddress = "http://127.0.0.1:9008/";
                        }
                    }
                }
                return ZJJLocalAddress;
            }
        }

        /// <summary>
        /// Shared by all instances; ZbZJJAddress fills it and then returns it unchanged while it
        /// stays non-empty.
        /// </summary>
        private static string headquarterZjjUrl = "";

        /// <summary>
        /// Sends SQL text to the headquarters middleware as a Query request and returns the first
        /// table of the answer as JSON in Data. HTTP and decoding failures come back as State false
        /// with a message.
        /// </summary>
        public Task<ZjjHandlerResult> RequestZbZjjHandler(string sql)
        {
            try
            {
                // Reading ZbZJJAddress triggers its lazy lookup, so this check also loads the
                // address on first use.
                if (string.IsNullOrEmpty(this.ZbZJJAddress))
                {
                    return Tasks.FromResult(new ZjjHandlerResult()
                    {
                        State = false,
                        Message = "主系统总部中间件地址未设置"
                    });
                }

                string error = "";
                // The SQL is URL-encoded into par1 of a form body, so characters such as & or = in
                // the statement cannot split the fields.
                var kv = BusinessClientUtil.PostHttpNew(this.ZbZJJAddress,
                    "type=Query&par1=" + System.Web.HttpUtility.UrlEncode(sql), ref error, "application/x-www-form-urlencode");
                if (!string.IsNullOrEmpty(error))
                {
                    return Tasks.FromResult(new ZjjHandlerResult()
                    {
                        State = false,
                        Message = error
                    });
                }
                // An empty body or a bare "[]" is treated as a failed execution rather than as an
                // empty result.
                if (!string.IsNullOrEmpty(kv) && kv != "[]")
                {
                    // Newtonsoft reads a JSON Base64 string into byte[], and
                    // BusinessClientUtil.ByteToObject turns those bytes back into a DataSet.
                    var res = BusinessClientUtil.ByteToObject<DataSet>(JsonConvert.DeserializeObject<byte[]>(kv), false);
                    if (res != null && res.Tables.Count > 0)
                    {
                        // Only the first table is returned, serialized by Newtonsoft as an array
                        // of row objects keyed by column name.
                        var result = JsonConvert.SerializeObject(res.Tables[0]);
                        return Tasks.FromResult(new ZjjHandlerResult()
                        {
                            State = true,
                            Message = "",
                            Data = result
                        });
                    }
                    else
                    {
                        return Tasks.FromResult(new ZjjHandlerResult()
                        {
                            State = false,
                            Message = "执行失败"
                        });
                    }
                }
                else
                {
                    return Tasks.FromResult(new ZjjHandlerResult()
                    {
                        State = false,
                        Message = "执行失败"
                    });
                }
            }
            catch (Exception ex)
            {
                return Tasks.FromResult(new ZjjHandlerResult()
                {
                    State = false,
                    Message = ex.ToString()
                });
            }
        }

        /// <summary>
        /// Resolves the scanned code to an item, possibly through a discount code or a fresh-item
        /// barcode. It then lists the discount types that apply now to that item at this branch,
        /// each with price and quantity for display.
        /// </summary>
        public Task<AjaxResp<List<DsctbarList>>> GetZKMList(SelectZKMRequest request)
        {
            try
            {
                var itemNo = request.ItemNo;
                using (var cn = this.CreateAndOpen())
                {
                    // With CodeType 1 the scanned text is a discount code; its barcode_no replaces
                    // itemNo, and a missing or empty barcode returns an error.
                    if (request.CodeType == 1) //扫描的是折扣码
                    {
                        var sqlcmd = "select top 1 isnull(barcode_no,'') as item_no from pos_dsctbar_info where dsctbar_no = @dsctbar_no";
                        var data1 = FillDataset(cn, sqlcmd, null, new ParameterContainer(new Dictionary<string, object>()
                        {
                            ["dsctbar_no"] = itemNo
                        }));
                        if (data1.Tables.Count == 0 || data1.Tables[0].Rows.Count == 0)
                        {
                            return Tasks.FromResult(AjaxResp.CreateError<List<DsctbarList>>($"折扣码不存在!"));
                        }
                        var inote = data1.Tables[0].Rows[0]["item_no"].ToString();
                        if (string.IsNullOrEmpty(inote))
                        {
                            return Tasks.FromResult(AjaxResp.CreateError<List<DsctbarList>>($"折扣码未查询到折扣商品!"));
                        }
                        itemNo = inote;
                    }

                    var RealItemNo = itemNo;
                    PosPluFreshInfo FreshSetting = null;
                    // Only 13- and 18-character codes are checked against the fresh-code prefix.
                    // Any other length keeps RealItemNo equal to itemNo, and FreshSetting stays
                    // null.
                    if ((itemNo.Length == 13 || itemNo.Length == 18))
                    {
                        FreshSetting = this.GetFreshSetting(cn);
                        // Requires a configured prefix, a code longer than it, and a match at the
                        // start. Otherwise RealItemNo stays as scanned and no price is decoded
                        // later.
                        if (FreshSetting != null && !string.IsNullOrEmpty(FreshSetting.PosPluFreshNO) && itemNo.Length > FreshSetting.PosPluFreshNO.Length && itemNo.Substring(0, FreshSetting.PosPluFreshNO.Length) == FreshSetting.PosPluFreshNO)
                        {
                            // Takes the characters after the prefix up to position 7. Example:
                            // prefix "2" and code "2012345001230" give Substring(1, 6) = "012345".
                            RealItemNo = itemNo.Substring(FreshSetting.PosPluFreshNO.Length, 7 - FreshSetting.PosPluFreshNO.Length);
                        }
                    }

                    // Returns one row per discount type that is enabled and whose date range
                    // covers today, through 23:59:59 of the end date. The current HHMM must also
                    // fall within the limit times, the item's limit rules (item, class,
                    // department, brand, supplier, or negated forms) must match, and the branch
                    // must be "*" or in the comma list. dsct_rate is ten times the stored rate
                    // except for flag 3, so 0.85 becomes 8.5.
                    var sql = @"
                        --declare @ls_item_no varchar(13),@ls_branchno varchar(4)
                        --set @ls_item_no = '00002'
                        --set @ls_branchno= '00'
                        select dt.dsctbar_type,dt.dsctbar_name,
						dsct_rate=case dt.dsctbar_flag when '3' then dt.dsct_rate else dt.dsct_rate*100/10 end,
						d.item_name,dt.dsctbar_flag,sale_price=isnull(bbs.sale_price,d.sale_price),d.weight_flag,
                        unit_name = case when ISNULL(unit.unit_name,'')='' then d.unit_no else unit.unit_name end
                        from pos_dsctbar_type dt
                        inner join item d on d.item_no = @ls_item_no or d.item_subno=@ls_item_no
						left join ba_unit_info unit on d.unit_no = unit.unit_no
                        left join ba_branch_sale_price as bbs on bbs.item_no = d.item_no and bbs.statue='Y' and bbs.branch_no=@ls_branchno
                        where dt.use_flag = '1'
                        and getdate() between convert(char(10),fix_start_date,120) and convert(char(10),fix_end_date,120)+' 23:59:59' 
                        and (substring(convert(char(16),getdate(),120),12,2)+substring(convert(char(16),getdate(),120),15,2)) between limit_begin_time and limit_end_time 
                        and ((isnull(dt.limit_item_type,'')='') 
			                        or (dt.limit_item_type = 'item' and exists(select 1 from pm_limit_item where sheet_no = dt.dsctbar_type and item_no = d.item_no)) 
			                        or (dt.limit_item_type = 'class' and exists(select 1 from pm_limit_item where sheet_no = dt.dsctbar_type and d.class_no like rtrim(item_no)+'%')) 
			                        or	(dt.limit_item_type = '*class' and not exists(select 1 from pm_limit_item where sheet_no = dt.dsctbar_type and d.class_no like rtrim(item_no)+'%' )) 
			                        or (dt.limit_item_type = 'depart' and exists(select 1 from pm_limit_item where sheet_no = dt.dsctbar_type and item_no = d.depart_no)) 
			                        or	(dt.limit_item_type = '*depart' and not exists(select 1 from pm_limit_item where sheet_no = dt.dsctbar_type and item_no = d.depart_no)) 
			                        or (dt.limit_item_type = 'brand' and exists(select 1 from pm_limit_item where sheet_no = dt.dsctbar_type and item_no = d.brand_no)) 
			                        or	(dt.limit_item_type = '*brand' and not exists(select 1 from pm_limit_item where sheet_no = dt.dsctbar_type and item_no = d.brand_no)) 
			                        or (dt.limit_item_type = 'sup' and exists(select 1 from pm_limit_item where sheet_no = dt.dsctbar_type and item_no = d.sup_no)) 
			                        ) 
                        and (dt.branch_list = '*' or charindex(','+@ls_branchno+',',','+rtrim(dt.branch_list)+',')>0) 
                        and ((dt.changepx_flag='0') or (dt.changepx_flag='1' and d.changepx_flag='1'));
                        ";

                    // The branch parameter also selects the branch sale price, which the query
                    // prefers over the item's own sale_price when present.
                    var param = new ParameterContainer(new Dictionary<string, object>()
                    {
                        ["ls_item_no"] = RealItemNo,
                        ["ls_branchno"] = request.BranchNo
                    });
                    var ds = FillDataset(cn, sql, null, param);
                    if (ds == null)
                    {
                        return Tasks.FromResult(AjaxResp.CreateError<List<DsctbarList>>($"获取商品编号:{RealItemNo}数据失败!"));
                    }

                    List<DsctbarList> list = new List<DsctbarList>();
                    if (ds.Tables.Count > 0)
                    {
                        // The item is matched by item_no or item_subno, so one row appears per
                        // matching item and discount type pair.
                        foreach (var item in ds.Tables[0].Rows)
                        {
                            var DsctbarType = ((DataRow)item)["dsctbar_type"].ToString();
                            var DsctbarName = ((DataRow)item)["dsctbar_name"].ToString();
                            decimal DsctRate;
                            // An unparsable value leaves the rate or price at 0 instead of failing
                            // the whole list.
                            decimal.TryParse(((DataRow)item)["dsct_rate"].ToString(), out DsctRate);
                            var ItemName = ((DataRow)item)["item_name"].ToString();
                            var DsctbarFlag = ((DataRow)item)["dsctbar_flag"].ToString();
                            var weight_flag = ((DataRow)item)["weight_flag"].ToString() == "1";
                            decimal price;
                            decimal.TryParse(((DataRow)item)["sale_price"].ToString(), out price);

                            var unitNO = ((DataRow)item)["unit_name"].ToString();

                            // The default quantity is one unit, shown with the unit name; for
                            // example "1" plus "kg" gives "1kg".
                            var qty = "1" + unitNO;

                            if (FreshSetting != null)
                            {
                                decimal realQty = 0;
                                decimal realPrice = 0;
                                decimal realAmount = 0;
                                bool requiredRefreshPrice = false;
                                bool isWeight = false;
                                // Fresh decoding runs only when the prefix matched, which is
                                // exactly when RealItemNo differs from the scanned itemNo.
                                if (RealItemNo != itemNo)
                                {
                                    GetFreshItemPrice(FreshSetting, itemNo, weight_flag, ref realQty, ref realPrice, ref realAmount, ref requiredRefreshPrice,ref isWeight);
                                    // GetFreshItemPrice leaves realAmount at -1 when it finds no
                                    // amount, so the database price is kept unless a positive
                                    // amount was decoded.
                                    if (realAmount > 0)
                                    {
                                        price = realAmount;
                                    }

                                    qty = realQty.ToString() + unitNO;
                                }
                            }

                            list.Add(new DsctbarList()
                            {
                                DsctbarType = DsctbarType,
                                DsctbarName = DsctbarName,
                                ItemName = ItemName,
                                DsctbarFlag = DsctbarFlag,
                                DsctRate = DsctRate,
                                SalePrice = price,
                                ItemNo = itemNo,
                                RealItemNo = RealItemNo,
                                Qty = qty
                            });
                        }
                    }
                    // No matching discount types still gives a successful response, with an empty
                    // list.
                    return Tasks.FromResult(AjaxResp.CreateSucced(list));
                }
            }
            catch (Exception ce)
            {
                // Any exception is logged in full and only its message is returned in the error
                // response.
                Log.Error(ce.ToString());
                return Tasks.FromResult(AjaxResp.CreateError<List<DsctbarList>>(ce.Message));
            }
        }

        /// <summary>
        /// 取鲜度码配置参数
        /// </summary>
        private PosPluFreshInfo GetFreshSetting(SqlConnection cn)
        {
            // Collects the pos_plu_ options into one settings object and returns null when there
            // is no fresh prefix or a value fails to parse, which turns fresh-code decoding off
            // for the caller.
            try
            {
                var info = new PosPluFreshInfo();
                var dt = FillDataTable(cn, "select system_id,system_value from sys_option where system_id like 'pos_plu_%'");
                if (dt != null)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        switch (row["system_id"].ToString().ToLower())
                        {
                            case "pos_plu_freshno": info.PosPluFreshNO = row["system_value"].ToString().Trim(); break;
                            // int.Parse throws on a non-numeric value, and the catch below turns
                            // that into a null result.
                            case "pos_plu_freshamt": info.PosPluFreshAMT = int.Parse(row["system_value"].ToString().Trim()); break;
                            case "pos_plu_fresh_type": info.PosPluFreshType = row["system_value"].ToString().Trim(); break;
                            case "pos_plu_fresh_type18": info.PosPluFreshType18 = row["system_value"].ToString().Trim(); break;
                        }
                    }
                }
                if (string.IsNullOrEmpty(info.PosPluFreshNO))
                {
                    return null;
                }
                return info;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Decodes amount, quantity and unit price from a fresh barcode. All three start at -1, so
        /// a code that is neither 13 nor 18 characters, or an unmatched mode, leaves them at -1.
        /// The precision setting gives the amount divisor 10 to the power PosPluFreshAMT.
        /// </summary>
        private static void GetFreshItemPrice(PosPluFreshInfo FreshSetting, string filter, bool weightFlag,
            ref decimal realQty, ref decimal realPrice, ref decimal realAmount, ref bool requiredRefreshPrice, ref bool isWeight)
        {
            realQty = -1;
            realAmount = -1;
            realPrice = -1;
            if (filter.Length == 13)
            {
                //PosPluFreshNO存在:鲜度码前缀，PosPluFreshAMT存在:鲜度码金额精度少位数,PosPluFreshType存在:鲜度码,PosPluFreshType18存在:鲜度码18
                var o = Math.Pow(10, FreshSetting.PosPluFreshAMT);
                var tmpType = FreshSetting.PosPluFreshType;
                // Five digits at positions 7 to 11. Example: code "2012345012500" gives n = 1250.
                var n = Convert.ToInt32(filter.Substring(7, 5));
                if (tmpType.Equals("金额"))//购物金额
                {
                    // With precision 1, n = 1250 gives 1250 × 0.1 / 10 = 12.5.
                    realAmount = n * 0.1m / (decimal)o;
                }
                else if (tmpType.Equals("6位金额"))//前6位表示购物金额
                {
                    // This mode reads six digits starting one position earlier, at 6 to 11,
                    // instead of the five-digit field.
                    n = Convert.ToInt32(filter.Substring(6, 6));
                    realAmount = n * 0.1m / (decimal)o;
                }
                else
                {
                    //执行允许金额折扣
                    isWeight = true;
                    // Any other mode treats the field as a quantity. With weightFlag set the
                    // divisor is 1000, so n = 1250 gives 125 / 1000 = 0.125; otherwise the
                    // precision divisor is used.
                    realQty = n * 0.1m / (decimal)(weightFlag ? 1000 : o);
                }
            }
            else if (filter.Length == 18)//取18位参数
            {
                requiredRefreshPrice = false;
                var o1 = Math.Pow(10, FreshSetting.PosPluFreshAMT);
                var o2 = o1;
                int n1, n2;
                var tmpType18 = FreshSetting.PosPluFreshType18;
                // "6位金额4位重量" reads a six-digit field at 7 and a four-digit field at 13; every
                // other mode reads five digits at 7 and five at 12.
                if (tmpType18 == "6位金额4位重量")
                {
                    n1 = Convert.ToInt32(filter.Substring(7, 6));
                    n2 = Convert.ToInt32(filter.Substring(13, 4));
                }
                else
                {
                    n1 = Convert.ToInt32(filter.Substring(7, 5));
                    n2 = Convert.ToInt32(filter.Substring(12, 5));
                }

                //执行允许金额折扣
                isWeight = true;

                // Example for "金额重量" with precision 1: n1 = 1250 gives 12.5. n2 = 500 gives 500 ×
                // 0.1 / 1000 = 0.05 without weightFlag, or 50 with it. In the unit-price modes the
                // amount is unit price times that quantity.
                switch (tmpType18)
                {
                    case "金额重量"://金额+重量(前5位表示金额部分,后5位表示重量部分)
                        realAmount =  n1 * 0.1m / ((decimal)o1);
                        realQty =  n2 * 0.1m / (decimal)(weightFlag?1:1000);
                        break;
                    case "单价重量"://单价+重量(前5位表示单价部分,后5位表示重量部分)
                        realQty = n2 * 0.1m / (decimal)(weightFlag ? 1 : 1000);
                        realAmount = n1 * 0.1m / (decimal)o1 * realQty;
                        break;
                    case "重量金额"://重量+金额(前5位表示重量部分,后5位表示金额部分)
                        realQty = n1 * 0.1m / (decimal)(weightFlag ? 1 : 1000);
                        realAmount = ( n2 * 0.1m / (decimal)o2);//传金额，不传单价了
                        break;
                    case "重量单价"://重量+单价(前5位表示重量部分,后5位表示单价部分)
                        realQty = n1 * 0.1m / (decimal)(weightFlag ? 1 : 1000);
                        realAmount = n2 * 0.1m / (decimal)o2 * realQty;
                        break;
                    case "6位金额4位重量"://金额+重量(前6位表示金额部分,后4位表示重量部分)
                        realAmount =  n1 * 0.1m / (decimal)o1; ;
                        realQty = n2 * 0.1m / (decimal)(weightFlag ? 1 : 1000);
                        break;
                }
                // The unit price is amount over quantity. An unmatched mode leaves both at -1,
                // giving 1. The quantity is then cut to four decimals through an F4 round trip, so
                // 0.123456 becomes 0.1235.
                realPrice = realAmount / realQty;//单价=总金额/重量
                realQty = decimal.Parse(realQty.ToString("F4"));//避免有需要是4位小数才扫进去的
            }
        }

        /// <summary>
        /// 折扣码打印
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public Task<AjaxResp<DsctbarResult>> PrintZKM(PrintZKMRequest request)
        {
            // One connection serves every query in this method and is disposed in finally,
            // including on the early error returns.
            SqlConnection sqlConnection = null;
            try
            {
                Ixdenex.Abstracts.Logging.Logger.Information("PrintZKM request :" + JsonConvert.SerializeObject(request));
                var DsctbarFlag = request.DsctbarFlag;
                var AdjustAmount = request.AdjustAmount;
                var DsctRate = request.DsctRate;
                var DsctbarType = request.DsctbarType;
                var SerialNo = request.SerialNo;
                var BranchNo = (request.BranchNo ?? "").Trim();
                var ItemNo = request.ItemNo;
                var sourcePrice = request.SalePrice;
                var DsctbarName = request.DsctbarName;
                var ItemName = request.ItemName;
                var qty = request.Qty;
                var printMode = request.PrinterMode;
                var printType = request.PrintType;
                sqlConnection = this.CreateAndOpen();
                // Flag 3 is a fixed-amount discount: a missing AdjustAmount falls back to
                // DsctRate, and the request fails if neither is positive.
                if (DsctbarFlag == "3")
                {
                    if (AdjustAmount <= 0)
                    {
                        AdjustAmount = DsctRate;
                    }
                    if (AdjustAmount <= 0)
                    {
                        return Tasks.FromResult(AjaxResp.CreateError<DsctbarResult>("商品价格不能小于0"));
                    }
                }
                var p = new ParameterContainer(new Dictionary<string, object>
                {
                    ["dsctbar_type"] = DsctbarType
                });
                // The first select only assigns the variable and returns no rows. The result sets
                // are therefore: [0] the zkm_pre_code option, [1] the highest existing code for
                // prefix plus branch, [2] pos_bill_title, [3] the branch number.
                var ds = FillDataset(sqlConnection, @"declare @g_branch_no varchar(2) 
                        select @g_branch_no = system_value from sys_option where system_id = 'g_branch_no';
                      select system_id,system_value from sys_option where system_id = 'zkm_pre_code';
                      select max_index= isnull(max(dsctbar_no) ,'') from pos_dsctbar_info where left(dsctbar_no,4)=((select system_value from sys_option where system_id = 'zkm_pre_code')+@g_branch_no);
                      select top 1 system_value from sys_option where system_id = 'pos_bill_title';select @g_branch_no as branch_no;", null, p);
                if (ds == null || ds.Tables.Count <= 0)
                {
                    return Tasks.FromResult(AjaxResp.CreateError<DsctbarResult>("获取折扣码设置出错"));
                }

                TagMaster tagMaster = new TagMaster();
                List<TagDetail> TagDetailList = new List<TagDetail>();

                // Templates are cached per SerialNo. On a miss they are loaded from the tag setup
                // tables under the name zkm_app_print and stored, so later prints reuse them
                // without querying.
                ZKMPrintTemplateCache.ZKMTemplate tpl = ZKMPrintTemplateCache.GetTemplateCache(SerialNo);
                if (tpl == null)
                {
                    var sql = @"select * from ba_t_tag_setup_master where tag_name = @tag_name;
                             select * from ba_t_tag_setup_detail where tag_name = @tag_name";
                    var param = new ParameterContainer(new Dictionary<string, object>()
                    {
                        ["tag_name"] = "zkm_app_print"
                    });
                    var ds_ = FillDataset(sqlConnection, sql, null, param);
                    // Exactly two tables are required, the master and the detail, or no template
                    // can be built.
                    if (ds_ == null || ds_.Tables.Count <= 0 || ds_.Tables.Count != 2)
                    {
                        return Tasks.FromResult(AjaxResp.CreateError<DsctbarResult>("未找到折扣码模板"));
                    }
                    var dtMaster = ds_.Tables[0];
                    var dtDetail = ds_.Tables[1];

                    // Every master row overwrites the same object, so with several rows the last
                    // one wins; tag_frame is always set to "0".
                    for (int i = 0; i < dtMaster.Rows.Count; i++)
                    {
                        tagMaster.tag_name = dtMaster.Rows[i]["tag_name"].ToString();
                        tagMaster.tag_size = dtMaster.Rows[i]["tag_size"].ToString();
                        tagMaster.row_spacing = dtMaster.Rows[i]["row_spacing"].ToString();
                        tagMaster.tag_frame = "0";
                        tagMaster.print_rotate = dtMaster.Rows[i]["print_rotate"].ToString();
                    }

                    for (int i = 0; i < dtDetail.Rows.Count; i++)
                    {
                        TagDetail tagDetail = new TagDetail();

                        tagDetail.tag_name = dtDetail.Rows[i]["tag_name"].ToString();
                        tagDetail.tag_ele = dtDetail.Rows[i]["tag_ele"].ToString();
                        tagDetail.text = dtDetail.Rows[i]["text"].ToString();
                        tagDetail.x = dtDetail.Rows[i]["x"].ToString();
                        tagDetail.y = dtDetail.Rows[i]["y"].ToString();
                        tagDetail.width = dtDetail.Rows[i]["width"].ToString();
                        tagDetail.height = dtDetail.Rows[i]["height"].ToString();
                        tagDetail.member = dtDetail.Rows[i]["member"].ToString();
                        tagDetail.display = dtDetail.Rows[i]["display"].ToString();
                        tagDetail.ele_type = dtDetail.Rows[i]["ele_type"].ToString();
                        tagDetail.folding = dtDetail.Rows[i]["folding"].ToString();
                        tagDetail.font_bold = dtDetail.Rows[i]["font_bold"].ToString();
                        tagDetail.font_border = dtDetail.Rows[i]["font_border"].ToString();
                        tagDetail.font_size = dtDetail.Rows[i]["font_size"].ToString();
                        tagDetail.format = dtDetail.Rows[i]["format"].ToString();
                        tagDetail.founts = dtDetail.Rows[i]["founts"].ToString();
                        tagDetail.other1 = dtDetail.Rows[i]["other1"].ToString();
                        tagDetail.other2 = dtDetail.Rows[i]["other2"].ToString();
                        tagDetail.other3 = dtDetail.Rows[i]["other3"].ToString();
                        tagDetail.barcode_format = dtDetail.Rows[i]["barcode_format"].ToString();

                        TagDetailList.Add(tagDetail);
                    }
                    ZKMPrintTemplateCache.AddOrUpdate(SerialNo, tagMaster, TagDetailList);
                }
                else
                {
                    tagMaster = tpl.Master;
                    TagDetailList = tpl.Detail;
                }

                string g_branch_no = string.Empty;
                string tmp = string.Empty;
                string sys_shop_name = string.Empty;
                // Table 0 holds the zkm_pre_code value, so g_branch_no here carries the code
                // prefix, and only the first row is read.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    g_branch_no = row["system_value"].ToString();
                    break;
                }
                foreach (DataRow row in ds.Tables[1].Rows)
                {
                    tmp = row["max_index"].ToString();
                    break;
                }
                foreach (DataRow row in ds.Tables[2].Rows)
                {
                    sys_shop_name = row["system_value"].ToString();
                    break;
                }

                // The variable select always yields one row, so the request's BranchNo is replaced
                // by the stored branch number; a NULL there becomes an empty string.
                foreach (DataRow row in ds.Tables[3].Rows)
                {
                    BranchNo = row["branch_no"].ToString();
                    break;
                }

                // Without a prefix no code can be numbered, so the request stops here.
                if (string.IsNullOrEmpty(g_branch_no))
                {
                    return Tasks.FromResult(AjaxResp.CreateError<DsctbarResult>("请先设置折扣码前缀"));
                }

                int tmp_max_index = 0;
                if (!string.IsNullOrEmpty(tmp))
                {
                    // Characters 4 to 11 of the highest existing code are its running number.
                    // Example: "2101000000417" gives "00000041", so the next number is 42.
                    int.TryParse(tmp.Substring(4, 8), out tmp_max_index);
                }
                tmp_max_index = tmp_max_index + 1;
                string _maxindex = tmp_max_index.ToString();
                // The number is left-padded to eight digits, so 42 becomes "00000042"; a number
                // that is already eight or more digits is used unchanged.
                if (_maxindex.Length < 8)
                {
                    _maxindex = tmp_max_index.ToString().PadLeft(8, '0');
                }
                // The input is prefix, branch number and running number in that order;
                // BusinessClientUtil.GenerateEAN13 builds the printed barcode from it.
                string _barcode = BusinessClientUtil.GenerateEAN13(g_branch_no + BranchNo + _maxindex);

                var sb = new StringBuilder();
                // The insert runs only when this type and code pair does not exist yet; either way
                // the select that follows returns the stored code.
                sb.AppendLine("if not exists (select 1 from pos_dsctbar_info where dsctbar_type = @dsctbar_type and dsctbar_no=@dsctbar_no) begin ");
                if (DsctbarFlag == "3")
                {
                    sb.AppendLine(@" insert into pos_dsctbar_info (dsctbar_type,dsctbar_no,branch_no,oper_date,print_flag,use_flag,use_branch_no,use_flow_no,barcode_no,dsct_amt,remark) 
                                                  values(@dsctbar_type,@dsctbar_no,@branch_no,getdate(),'0','0','','',@item_no,@dsct_amt,'移动办公');");
                }
                else
                {
                    sb.AppendLine(@" insert into pos_dsctbar_info (dsctbar_type,dsctbar_no,branch_no,oper_date,print_flag,use_flag,use_branch_no,use_flow_no,barcode_no,remark) 
                                                  values(@dsctbar_type,@dsctbar_no,@branch_no,getdate(),'0','0','','',@item_no,'移动办公');");
                }
                sb.AppendLine(" end select dsctbar_no from pos_dsctbar_info where dsctbar_type = @dsctbar_type and dsctbar_no=@dsctbar_no;");
                Dictionary<string, object> recdic = new Dictionary<string, object>();
                recdic.Add("dsctbar_type", DsctbarType);
                recdic.Add("dsctbar_no", _barcode);
                recdic.Add("branch_no", BranchNo);
                recdic.Add("item_no", ItemNo);
                // dsct_amt is bound only for flag 3, matching the insert text that names that
                // column.
                if (DsctbarFlag == "3")
                {
                    recdic.Add("dsct_amt", AdjustAmount);
                }
                var rds = FillDataTable(sqlConnection, sb.ToString(), null, new ParameterContainer(recdic));
                // An empty or NULL code from the select means no row could be inserted or found,
                // and the request fails before any image is made.
                if (rds == null || rds.Rows.Count == 0 || rds.Rows[0][0] == DBNull.Value || string.IsNullOrEmpty(rds.Rows[0][0].ToString()))
                {
                    return Tasks.FromResult(AjaxResp.CreateError<DsctbarResult>("生成折扣码失败!"));
                }
                Ixdenex.Abstracts.Logging.Logger.Information("PrintZKM 生成折扣码 :" + rds.Rows[0][0].ToString());
                // The discounted price is the source price times the rate over ten. Example: 20.00
                // at 8.5 gives 17.00, labelled "8.5折".
                string Price = ((sourcePrice * DsctRate) / 10).ToString("F2");
                var Source_price = sourcePrice.ToString("F2");
                string Grow_rates = DsctRate.ToString("0.##") + "折";
                if (DsctbarFlag == "3")
                {
                    Price = AdjustAmount.ToString("F2");
                    Grow_rates = "";
                    // For fixed amounts the label shows the implied rate only when the price
                    // drops. Example: 15 against 20 gives 15 / 20 × 10 = 7.5.
                    if (sourcePrice > AdjustAmount)
                    {
                        Grow_rates = (AdjustAmount / sourcePrice * 10).ToString("0.##") + "折";
                    }
                }
                // These values fill the template elements in GenerateTicketImage; item_subno
                // carries the new discount code, not the item's barcode.
                Dictionary<string, object> TagDict = new Dictionary<string, object>()
                {
                    { "dsctbar_name", DsctbarName },
                    { "item_subno", _barcode },
                    { "dsct_px", Price },
                    { "dsct_rate", Grow_rates },
                    { "item_name", ItemName },
                    { "qty", qty },
                    { "source_px", Source_price }
                };
                var info = TicketDesignerHelper.GenerateTicketImage(tagMaster, TagDetailList, TagDict, 203, 10);
                string Imgbase64 = "";
                ImageCommand imageCommand = null;
                if (info != null)
                {
                    // Any mode other than "sunmiR2" prints as POS58, and any PrintType other than
                    // 1 builds a BarTender command instead of a ticket.
                    info.PrinterMode = printMode == "sunmiR2" ? PrinterMode.SunmiR2 : PrinterMode.POS58;
                    info.CommandType = printType == 1 ? BuildCommandType.Ticket : BuildCommandType.BarTender;
                    var printCommand = Convert.ToBase64String(TicketDesignerHelper.BitmapConvertToPrintCommand(info, 128/*58 double origional 64;80mm is 128(德佟320高分屏为主)*/));
                    Imgbase64 = Convert.ToBase64String(BusinessClientUtil.GetByteImage(info.Image));
                    //添加base64的编码时如果存在+，则需要保存起来，不然后续base64解码无法解码
                    printCommand = printCommand.Replace("+", "%2B");
                    imageCommand = new ImageCommand()
                    {
                        Base64 = printCommand
                    };
                    // The bitmap is disposed only after both the print command and the preview
                    // Base64 have been produced from it.
                    info.Image.Dispose();
                }
                return Tasks.FromResult(AjaxResp.CreateSucced(new DsctbarResult()
                {
                    Imgbase64 = Imgbase64,
                    ImageCommand = imageCommand,
                    ItemNo = ItemNo,
                    RealItemNo = request.RealItemNo,
                    ZkmCode = _barcode
                }));
            }
            catch (Exception ce)
            {
                Log.Error(ce.ToString());
                return Tasks.FromResult(AjaxResp.CreateError<DsctbarResult>(ce.Message));
            }
            finally
            {
                // Runs on every path, so the connection from CreateAndOpen is released even after
                // an early return or an exception.
                if (sqlConnection != null)
                {
                    sqlConnection.Dispose();
                }
            }
        }

        public async Task<string> GetPriceTag(string branchNo, string barcode, string tag_name, Dictionary<string, object> data)
        {
            try
            {

                // isExp is never changed in this method, so Realize always receives false for it.
                bool isExp = false;
                bool isMw = false;
                // Only detail elements with display = 1 are loaded, so hidden elements never reach
                // the renderer.
                string sql = @"select * from ba_t_tag_setup_master where tag_name=@tag_name order by tag_name desc;
                       select * from ba_t_tag_setup_detail where tag_name=@tag_name and display=1 order by tag_name desc";

                using (var cn = this.CreateAndOpen())
                {
                    var param = new ParameterContainer(new Dictionary<string, object>()
                    {
                        ["tag_name"] = tag_name
                    });
                    var ds = FillDataset(cn, sql, null, param);
                    // A missing template or one with no visible elements returns null instead of
                    // an image.
                    if (ds == null || ds.Tables.Count < 2 || ds.Tables[0].Rows.Count == 0 || ds.Tables[1].Rows.Count == 0)
                    {
                        return null;
                    }
                    tag_name = ds.Tables[0].Rows[0]["tag_name"].ToString();//模板
                    // other1 holds lowercased "key=value" pairs separated by ";". Any pair
                    // containing "mw" sets isMw to whether its value is "1"; "mw=1;x=2" gives
                    // true.
                    foreach (var temp in ds.Tables[0].Rows[0]["other1"].ToString().ToLower().Split(';'))
                    {
                        if (temp.Contains("mw"))
                        {
                            isMw = temp.Split('=')[1].Trim() == "1";
                        }
                    }
                    // tag_size is split on an uppercase "X". Example: "400X300" gives w = 400 × 37
                    // / 100 + 3 = 151 and h = 300 × 37 / 100 + 3 = 114.
                    string val = ds.Tables[0].Rows[0]["tag_size"].ToString();//标签大小
                    string[] zs = val.Split('X');
                    int w = System.Convert.ToInt32(zs[0]) * 37 / 100 + 3;
                    int h = System.Convert.ToInt32(zs[1]) * 37 / 100 + 3;
                    var print_rotate = System.Convert.ToInt32(ds.Tables[0].Rows[0]["print_rotate"].ToString());//是否横版打印
                    // The JSON round trip maps detail columns onto PriceEle fields by name.
                    // Non-text elements, those with a non-zero ele_type, get extra handling from
                    // EleHandle.
                    var eles = JsonConvert.DeserializeObject<List<PriceTagHelp.PriceEle>>(JsonConvert.SerializeObject(ds.Tables[1]));
                    foreach (var ele in eles)
                    {
                        if (ele.ele_type != null && ele.ele_type != 0)//不是文字这里要特殊处理
                            PriceTagHelp.EleHandle(ele);
                    }

                    Dictionary<string, Dictionary<string, object>> inData = new Dictionary<string, Dictionary<string, object>>();
                    // The barcode "test" skips the database and renders with the fixed sample item
                    // below, so a template can be previewed without a real product.
                    if (barcode != "test")
                    {
                        // The first query fetches the item by item_subno with branch overrides.
                        // unit_price scales the sale price per item_size, using 1000 for GR, CM,
                        // CC and ML: 5.00 at 500 ML gives 5 × 1000 / 500 = 10.00, and a
                        // non-numeric size gives 0. The second query fetches one special price
                        // active now for this branch.
                        sql = @"select 
                    item.item_son_no,item.item_son_qty,item.in_stock_factor,item.item_no,item.item_subno,item.item_name,item.item_subname,item.pym,item.weight_flag,item.display_flag,item.stop_buy,
                    shelf_day= case when isnull(item.shelf_day,0)=0 then 365 else item.shelf_day end,
                    shelf_day_factor= case when isnull(item.shelf_day,0)=0 then (select system_value from sys_option where system_id='Days_From_Factor') else 0 end,
                    item.class_no,cls.class_name,item.brand_no,brand.brand_name,item.item_size, 
                    item.product_area,sup.sup_no,sup.sup_name,
                    case when isnull(bbs.sale_price, 0)= 0 then item.sale_price else bbs.sale_price end as sale_price,
                    case when isnull(ib.base_price,0)=0 then item.base_price else ib.base_price end as base_price,
                    case when isnull(ib.in_price, 0)= 0 then item.in_price else ib.in_price end as in_price,
                    case when isnull(ib.vip_price,0)=0 then item.vip_price else ib.vip_price end as vip_price,
                    isnull(item.unit_no,'99') as unit_no,isnull(unit.unit_name,'') as unit_name,
                    isnull(item.in_stock_unit,'') as in_stock_unit,isnull(big_unit.unit_name,'') as in_stock_unit_name,
                    isnull(ct.counter_name,'') as counter_name,isnull(ct.counter_no,'') as counter_no,
                    isnull(ib.stock_flag,item.stock_flag) as stock_flag,
                    item.other2,item.other3,
                    item.num1,item.num2,item.num3,item.num4,item.num5,shelf.shelf_no,
                    other1= case when unit.unit_name in ('GR','CM','CC','ML')  then '1000' else '1' end + unit.unit_name,
                    unit_price= convert(decimal(16,2),case when item.item_size is null or rtrim(item.item_size) in ('', '.', '+','-','￥','$') or 
                    isnumeric(item.item_size)=0 or item.item_size='0' or item.item_size like '%-%' or (isnumeric(item.item_size)=0 and PATINDEX('%[^0-9-]%',rtrim(item.item_size)) !=len(rtrim(item.item_size)))
                    then 0 else (case when isnull(ib.sale_price, 0)= 0 then item.sale_price else ib.sale_price end)*
                    (case when  upper(unit.unit_name) in ('GR','CM','CC','ML')  then 1000 else 1 end)
                    /convert(decimal(16,2),item.item_size) end )
                    from item 
                    left join ba_cls_info as cls on  cls.class_no = item.class_no  
                    left join ba_brand_info as  brand on brand.brand_no = item.brand_no  
                    left join ba_unit_info as unit on unit.unit_no = item.unit_no 
                    left join ba_unit_info as big_unit on big_unit.unit_no = item.in_stock_unit
                    left join item_branch as ib on ib.item_no =item.item_no and ib.branch_no=@branchNo
                    left join ba_sup_info as sup on sup.sup_no =case when isnull(ib.sup_no, '') = '' then item.sup_no else ib.sup_no end
                    left join ct_counter_info as ct on isnull(ib.counter_no,item.counter_no)= ct.counter_no
                    left join ba_shelf_item as shelf on shelf.item_no = item.item_no 
                    left join ba_branch_sale_price as bbs on bbs.item_no = item.item_no and bbs.statue='Y' and bbs.branch_no=@branchNo
                    where item.item_subno = @barcode;
                    SELECT top 1 pm_spec_price.item_no,item.sale_price,pm_spec_price.special_type,bpi.parm_name as special_name
                    ,item.in_price,pm_spec_price.old_price,pm_spec_price.spe_price,pm_spec_price.discount,pm_spec_price.sale_qty,pm_spec_price.sold_qty
                    ,pm_spec_price.start_date,pm_spec_price.end_date,pm_spec_price.other1,pm_spec_price.other2,pm_spec_price.other3,pm_spec_price.branch_no,bsi.branch_name 
                    FROM pm_spec_price 
                    INNER join item ON pm_spec_price.item_no = item.item_no 
                    INNER JOIN ba_stock_info AS bsi ON pm_spec_price.branch_no = bsi.branch_no 
                    INNER JOIN ba_parm_info AS bpi  on pm_spec_price.special_type=bpi.parm_value and bpi.parm_type='调价类型'
                    where  GETDATE() BETWEEN pm_spec_price.start_date and pm_spec_price.end_date and item.item_subno = @barcode and pm_spec_price.branch_no = @branchNo 
                    ";
                        var param2 = new ParameterContainer(new Dictionary<string, object>()
                        {
                            ["branchNo"] = branchNo,
                            ["barcode"] = barcode
                        });
                        var ds2 = FillDataset(cn, sql, null, param2);
                        // Only the first row of each result set is passed on, under the keys
                        // "item" and "pm_spec_price"; a missing special price simply leaves that
                        // key out.
                        if (ds2.Tables[0].Rows.Count > 0)
                        {
                            var temp = JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(JsonConvert.SerializeObject(ds2.Tables[0]));
                            inData.Add("item", temp.First());
                        }
                        if (ds2.Tables[1].Rows.Count > 0)
                        {
                            var temp = JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(JsonConvert.SerializeObject(ds2.Tables[1]));
                            inData.Add("pm_spec_price", temp.First());//调价部分
                        }
                    }
                    else
                    {
                        Dictionary<string, object> item = new Dictionary<string, object>();
                        item.Add("item_son_qty", 0);
                        item.Add("in_stock_factor", 0.1m);
                        item.Add("item_no", "00001");
                        item.Add("item_subno", "test");
                        item.Add("item_name", "测试商品");
                        item.Add("item_subname", "测试商品");
                        item.Add("pym", "cssp");
                        item.Add("weight_flag", "1");
                        item.Add("display_flag", "1");
                        item.Add("stop_buy", "");
                        item.Add("shelf_day", 365);
                        item.Add("shelf_day_factor", 365);
                        item.Add("class_no", "001");
                        item.Add("class_name", "称重");
                        item.Add("brand_no", "001");
                        item.Add("brand_name", "娃哈哈");
                        item.Add("item_size", "250ml");
                        item.Add("product_area", "广东");
                        item.Add("sup_no", "001");
                        item.Add("sup_name", "深圳供应商");
                        item.Add("sale_price", 15.99);
                        item.Add("base_price", 14.99);
                        item.Add("in_price", 9.00);
                        item.Add("vip_price", 14.99);
                        item.Add("unit_no", "99");
                        item.Add("unit_name", "公斤");
                        item.Add("in_stock_unit", "");
                        item.Add("in_stock_unit_name", "公斤");
                        item.Add("counter_name", "");
                        item.Add("counter_no", "");
                        item.Add("stock_flag", "");
                        item.Add("other2", "");
                        item.Add("other3", "");
                        item.Add("num1", 0.0);
                        item.Add("num2", 0.0);
                        item.Add("num3", 0.0);
                        item.Add("num4", 0.0);
                        item.Add("num5", 0.0);
                        item.Add("shelf_no", "");
                        item.Add("other1", "");
                        item.Add("unit_price", 10);
                        inData.Add("item", item);
                    }

                    // Realize receives the elements, the data, the computed pixel size, and the
                    // first size value divided by ten (400 gives 40), plus the rotation flag.
                    var res = PriceTagHelp.Realize(eles, inData, isMw, w, h, System.Convert.ToInt32(val.Split('X')[0]) / 10, print_rotate, isExp);

                    string img64 = await Tasks.FromResult(res.img64);
                    return img64;
                }

            }
            catch (Exception ce)
            {
                // Errors are logged and an empty string is returned, which callers receive instead
                // of the null used for a missing template.
                Serilog.Log.Error("GetPriceTag 出错：" + ce.ToString());
                var img64 = await Tasks.FromResult("");
                return img64;
            }
        }


        /// <summary>
        /// Loads a sale's payment rows, sale lines and receipt settings, then has the shared
        /// painter parse and draw them. It returns null when the sale is not found and an empty
        /// string on error.
        /// </summary>
        public async Task<string> PrintTicketNew(string branchNo, string flowNo)
        {
            try
            {
                using (var cn = this.CreateAndOpen())
                {
                    // Payment rows match flow_no or other2, but sale lines match flow_no only. A
                    // lookup by the other2 value therefore finds payments but no lines and returns
                    // null. pay_way codes map to fixed display names.
                    string sql = @"select flow_no,sale_amt,flow.branch_no,flow.oper_date, flow.pay_amt,sale_way ,
                        isnull(flow.other1,'') as other1,isnull(flow.other2,'') as other2,
                        isnull(card_no,'') as card_no,integral,flow.vip_no,vip_total_integral, 
                        'pay_way_name'=case when pay_way='I3' then '支付宝支付' when pay_way='I6' then '微信支付' when pay_way='IT'then '聚合支付' when pay_way='A' then '现金支付' when pay_way='E' then '储值卡' else  '其他方式支付' end
                         from pos_t_payflow as flow
                            left join pos_vip_info as vip on flow.vip_no = vip.card_id 
                            where flow.branch_no=@branch_no and (flow_no =@flow_no or flow.other2=@flow_no);
                        select flow_id,flow.item_no,item_subno,item_name,source_price,flow.sale_price,sale_qty,sale_amt from pos_t_saleflow as flow 
                            inner join item on flow.item_no = item.item_no 
                            where flow.flow_no=@flow_no and flow.branch_no=@branch_no;
                         select (select param_value from mbc_param where branch_no=@branch_no and param_code='TicketType') as TicketType,
                        (select param_value from mbc_param where branch_no=@branch_no and param_code='PrintTitle') as PrintTitle,
                        (select param_value from mbc_param where branch_no=@branch_no and param_code='PrintPageFoot') as PrintPageFoot";

                    var param = new ParameterContainer(new Dictionary<string, object>()
                    {
                        ["branch_no"] = branchNo,
                        ["flow_no"] = flowNo
                    });
                    var ds = FillDataset(cn, sql, null, param);
                    if (ds == null || ds.Tables.Count < 2 || ds.Tables[0].Rows.Count == 0 || ds.Tables[1].Rows.Count == 0)
                    {
                        return null;
                    }

                    // These defaults apply only when the settings result set is missing. Its
                    // subquery select always returns one row, with NULLs for unset parameters.
                    var TicketType = 58;//小票类型
                    var PrintTitle = "";//小票标题
                    var PrintPageFoot = "";//页尾
                    if (ds.Tables.Count > 2)
                    {
                        TicketType = ds.Tables[2].Rows[0]["TicketType"].ToInt();//小票类型
                        PrintTitle = ds.Tables[2].Rows[0]["PrintTitle"].ToString();//小票标题
                        PrintPageFoot = ds.Tables[2].Rows[0]["PrintPageFoot"].ToString();//页尾
                    }
                    var dt = ds.Tables[0];
                    var old = JsonConvert.SerializeObject(dt);
                    var sale = JsonConvert.SerializeObject(ds.Tables[1]);
                    // The order's points come from the largest integral across its payment rows,
                    // while the member number and balance come from the first row.
                    var orderIntegral = dt.Compute("MAX(integral)", "").ToDecimal();
                    var vipIntegral = dt.Rows[0]["vip_total_integral"].ToDecimal();
                    var vipId = dt.Rows[0]["vip_no"].ToString();
                    // Both tables go to the painter as JSON strings, together with the title,
                    // footer, ticket width type and member values.
                    var receiptInfo = recieptPainter.ParseOrder(PrintTitle, old, sale, PrintPageFoot, TicketType, vipId, vipIntegral, orderIntegral);

                    var img64 = await Tasks.FromResult(recieptPainter.Draw(receiptInfo));
                    return img64;
                }

            }
            catch (Exception ce)
            {
                // The branch and flow number are included in the log so the failing sale can be
                // found; the caller gets an empty string.
                Serilog.Log.Error("PrintTicketNew 出错： branchNo:" + branchNo + " flowNo:" + flowNo + ce.ToString());
                var img64 = await Tasks.FromResult("");
                return img64;
            }
        }
    }
}
