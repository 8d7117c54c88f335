/*
 * Client-side data access that sends SQL text and parameters to a remote database service through
 * the IEShopClientDb supplied to Init, then rebuilds the binary replies into ADO.NET tables, data
 * sets, readers or Dapper-mapped rows. Each query method resolves the proxy, wraps the parameters
 * in a container, serializes it, and passes along a transaction handle if one is given. It then
 * decodes the reply with the matching Deserialize method, which also writes output parameter
 * values back into that container. QueryMultiple returns a grid reader that walks the result sets
 * in order. Update payloads are Snappy-compressed before sending. Init must run before any other
 * member, because every call invokes the stored provider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Dapper;
using ProtoBuf;
using ProtoBuf.Data;
using Ixdenex.eShop.DbSchema.Models;

namespace Ixdenex.eShop.Abstracts.Rpc
{
    public static partial class DbProxy
    {
        /// <summary>
        /// Ordinal of the split column name at or after start, so that repeated names (the default
        /// "id,id,...") split at each one in turn; a name not found there falls back to GetOrdinal.
        /// </summary>
        internal static int FindSplit(IDataReader dr, string name, int start)
        {
            // The search is case-insensitive and starts at start, so for columns id,name,id,title
            // a search from 0 returns 0 and a search from 1 returns 2.
            for (int i = start; i < dr.FieldCount; i++)
                if (string.Equals(dr.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                    return i;
            // This is reached only when no column at or after start matches, so the lookup falls
            // back to the reader's own rules over the whole row.
            return dr.GetOrdinal(name);
        }

        /// <summary>
        /// Set only by Init and invoked on every Connected and GetProxy call, so the provider can
        /// return a different proxy, or null, at any time.
        /// </summary>
        static Func<IEShopClientDb> proxyCtor;
        /// <summary>
        /// Dapper's AsList hands back the same list when the source already is a List&lt;T&gt;, and
        /// otherwise materializes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<T> AsList<T>(this IEnumerable<T> src) => SqlMapper.AsList(src);

        /// <summary>
        /// Returns a container that is shared with the caller, not copied, so output values written
        /// after the call are visible through the caller's ParameterContainer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static IParameterContainer CreateParameterContainer(object param)
        {
            // A null param maps to the shared empty container, so later code never has to
            // null-check pc.
            if (param == null) return ParameterContainer.Empty;
            var pp = param as ParameterContainer;
            if (pp != null) return pp;
            return new ParameterContainer(param);
        }
        /// <summary>
        /// Each of these four helpers casts the handle to DbTransProxy, so passing any other object
        /// type throws InvalidCastException before the remote call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DoCommitTrans(this object trans) => GetProxy().CommitTrans((DbTransProxy)trans);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DoRoolbackTrans(this object trans) => GetProxy().RollbackTrans((DbTransProxy)trans);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Task DoCommitTransAsync(this object trans) => GetProxy().CommitTransAsync((DbTransProxy)trans);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Task DoRoolbackTransAsync(this object trans) => GetProxy().RollbackTransAsync((DbTransProxy)trans);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Init(Func<IEShopClientDb> proxyProvider) => proxyCtor = proxyProvider;
        /// <summary>
        /// Invokes the provider on each read, so the value reflects the current connection and is
        /// not cached.
        /// </summary>
        public static bool Connected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => proxyCtor() != null;
        }
        /// <summary>
        /// Every remote call goes through here, so a missing connection always surfaces as an
        /// RpcException with ConnectionDisconnected instead of a null reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEShopClientDb GetProxy()
        {
            var proxy = proxyCtor();
            if (proxy == null) throw new GalriDex.RpcException(GalriDex.RpcError.ConnectionDisconnected, "Not Connected.");
            return proxy;
        }
        /// <summary>
        /// The wire layout is a 4-byte table length, then the table bytes, then any output
        /// parameters. With a length of 100, the table occupies bytes 4 to 103 and outputs start at
        /// 104.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static DataTable DeserializeTable(object buffer, object pc)
        {
            // The read-only view wraps the reply array without copying it.
            using (var ms = new MemoryStream((byte[])buffer, 0, ((byte[])buffer).Length, false, true))
            {
                var sizeOfTable = ms.ReadInt32();
                var dt = default(DataTable);
                // A second stream bounded to exactly sizeOfTable bytes stops the table
                // deserializer from reading into the output-parameter section.
                using (var ms1 = new MemoryStream((byte[])buffer, (int)ms.Position, sizeOfTable, false, true))
                    dt = DataSerializer.DeserializeDataTable(ms1);
                // ms1 read the table independently, so the outer position has to be moved past the
                // table by hand before outputs are read.
                ms.Position = ms.Position + sizeOfTable;
                // Outputs are read only when the container holds parameters; with none, trailing
                // bytes are ignored.
                if (pc != null && ((IParameterContainer)pc).GetCount() > 0)
                    ((IParameterContainer)pc).DeserializeOutputs(ms);
                return dt;
            }
        }
        /// <summary>
        /// The layout is a 2-byte table count, then each table as a 4-byte length followed by its
        /// bytes, then outputs. For two tables of 50 and 30 bytes, outputs start at 2 + 54 + 34 =
        /// 90.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static DataSet DeserializeDataSet(object buffer, object pc)
        {
            using (var ms = new MemoryStream((byte[])buffer, 0, ((byte[])buffer).Length, false, true))
            {
                // The count is a 16-bit value, unlike the 32-bit per-table lengths.
                var sizeOfTables = ms.ReadInt16();
                var ds = new DataSet();
                for (int i = 0; i < sizeOfTables; i++)
                {
                    var sizeOfTable = ms.ReadInt32();
                    using (var ms1 = new MemoryStream((byte[])buffer, (int)ms.Position, sizeOfTable, false, true))
                    {
                        var dr = (DataTable)DataSerializer.DeserializeDataTable(ms1);
                        ds.Tables.Add(dr);
                    }
                    // This skips past the table just read so the next length prefix is read from
                    // the right offset.
                    ms.Position = ms.Position + sizeOfTable;
                }
                if (pc != null && ((IParameterContainer)pc).GetCount() > 0)
                    ((IParameterContainer)pc).DeserializeOutputs(ms);
                return ds;
            }
        }
        /// <summary>
        /// The layout is the 4-byte affected-row count first, then any output parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int DeserializeNonQuery(object buffer, object pc)
        {
            var ms = new MemoryStream((byte[])buffer, 0, ((byte[])buffer).Length, false, true);
            var i = ms.ReadInt32();
            if (pc != null && ((IParameterContainer)pc).GetCount() > 0)
                ((IParameterContainer)pc).DeserializeOutputs(ms);
            return i;
        }
        /// <summary>
        /// ScalarResult.Deserialize consumes the value from the front of the stream and leaves the
        /// position at the start of any output parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static object DeserializeScalar(object buffer, object pc)
        {
            var ms = new MemoryStream((byte[])buffer, 0, ((byte[])buffer).Length, false, true);
            var i = ScalarResult.Deserialize(ms);
            if (pc != null && ((IParameterContainer)pc).GetCount() > 0)
                ((IParameterContainer)pc).DeserializeOutputs(ms);
            return i;
        }
        /// <summary>
        /// Uses the same length-prefixed layout as DeserializeTable but returns a streaming reader
        /// instead of a filled table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static IDataReader DeserializeDataReader(object buffer, object pc)
        {
            using (var ms = new MemoryStream((byte[])buffer, 0, ((byte[])buffer).Length, false, true))
            {
                var sizeOfTable = ms.ReadInt32();
                // The reader gets its own stream over the shared array, so it stays usable after
                // the outer stream is disposed at the end of this block.
                var dr = DataSerializer.Deserialize(new MemoryStream((byte[])buffer, (int)ms.Position, sizeOfTable, false, true));
                ms.Position = ms.Position + sizeOfTable;
                if (pc != null && ((IParameterContainer)pc).GetCount() > 0)
                    ((IParameterContainer)pc).DeserializeOutputs(ms);
                return (IDataReader)dr;
            }
        }

        /// <summary>
        /// This is an iterator, so no row is parsed until enumeration begins. The reader is
        /// disposed when the loop finishes or the enumerator is disposed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static IEnumerable<T> ReadItems<T>(IDataReader dr)
        {
            using (dr)
            {
                // A Dapper row parser built once from the reader's columns maps every row to T.
                var parser = SqlMapper.GetRowParser(dr, typeof(T));
                while (dr.Read())
                {
                    yield return (T)parser(dr);
                }
            }
        }
        /// <summary>
        /// Reads only the first row and does not dispose the reader; the callers' using blocks do
        /// that.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static T ReadFirst<T>(IDataReader dr)
        {
            var parser = SqlMapper.GetRowParser(dr, typeof(T));
            if (dr.Read())
            {
                return (T)parser(dr);
            }
            else
            {
                // The message matches LINQ's First, so callers see the same error text for an
                // empty result.
                throw new InvalidOperationException("Sequence contains no elements");
            }
        }
        /// <summary>
        /// Same as ReadFirst, but an empty result yields default(T): null for reference types, zero
        /// values for structs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static T ReadFirstOrDefault<T>(IDataReader dr)
        {
            var parser = SqlMapper.GetRowParser(dr, typeof(T));
            if (dr.Read())
            {
                return (T)parser(dr);
            }
            else
            {
                return default(T);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IDbTransProxy GetTrans(IsolationLevel? isolationLevel = null) => DbTransProxy.Create(isolationLevel);

        /// <summary>
        /// The proxy is resolved before parameters are serialized, so a disconnected client fails
        /// with RpcException before any work is done.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ExecuteNonQuery(string sql, object param = null, IDbTransProxy trans = null)
        {
            var proxy = GetProxy();
            var pc = (IParameterContainer)CreateParameterContainer(param);
            // A trans that is null or not a DbTransProxy sends a null handle, so the statement
            // runs outside any transaction.
            return DeserializeNonQuery(proxy.ExecuteNonQuery(sql, pc.Serialize(), (trans as DbTransProxy)?.Increase()), pc);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<int> ExecuteNonQueryAsync(string sql, object param = null, IDbTransProxy trans = null)
        {
            var proxy = GetProxy();
            var pc = (IParameterContainer)CreateParameterContainer(param);
            // Output parameters are decoded only after the awaited reply arrives, so the caller's
            // container is updated once the task completes.
            return DeserializeNonQuery(await proxy.ExecuteNonQueryAsync(sql, pc.Serialize(), (trans as DbTransProxy)?.Increase()), pc);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ExecuteScalar(string sql, object param = null, IDbTransProxy trans = null)
        {
            var proxy = GetProxy();
            var pc = (IParameterContainer)CreateParameterContainer(param);
            return DeserializeScalar(proxy.ExecuteScalar(sql, pc.Serialize(), (trans as DbTransProxy)?.Increase()), pc);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<object> ExecuteScalarAsync(string sql, object param = null, IDbTransProxy trans = null)
        {
            var proxy = GetProxy();
            var pc = (IParameterContainer)CreateParameterContainer(param);
            return DeserializeScalar(await proxy.ExecuteScalarAsync(sql, pc.Serialize(), (trans as DbTransProxy)?.Increase()), pc);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IDataReader GetDataReader(string sql, object param = null, IDbTransProxy trans = null)
        {
            var proxy = GetProxy();
            var pc = (IParameterContainer)CreateParameterContainer(param);
            return (IDataReader)DeserializeDataReader(proxy.QueryDataReader(sql, pc.Serialize(), (trans as DbTransProxy)?.Increase()), pc);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<IDataReader> GetDataReaderAsync(string sql, object param = null, IDbTransProxy trans = null)
        {
            var proxy = GetProxy();
            var pc = (IParameterContainer)CreateParameterContainer(param);
            return (IDataReader)DeserializeDataReader(await proxy.QueryDataReaderAsync(sql, pc.Serialize(), (trans as DbTransProxy)?.Increase()), pc);
        }
        /// <summary>
        /// The remote query runs right away, but rows are parsed lazily as the result is
        /// enumerated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<T> Query<T>(string sql, object param = null, IDbTransProxy trans = null) => ReadItems<T>(GetDataReader(sql, param, trans));
        /// <summary>
        /// The reply is awaited here, but the returned sequence is still lazy over the decoded
        /// reader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<IEnumerable<T>> QueryAsync<T>(string sql, object param = null, IDbTransProxy trans = null) => ReadItems<T>(await GetDataReaderAsync(sql, param, trans));
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<object> Query(string sql, object param = null, IDbTransProxy trans = null)
        {
            // Uses Dapper's untyped parsing of the reader to produce one dynamic row object per
            // row.
            return SqlMapper.Parse(GetDataReader(sql, param, trans));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<IEnumerable<object>> QueryAsync(string sql, object param = null, IDbTransProxy trans = null)
        {
            return SqlMapper.Parse(await GetDataReaderAsync(sql, param, trans));
        }
        /// <summary>
        /// The grid reader takes ownership of the decoded reader and releases it when the grid
        /// reader is disposed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DbProxyGridReader QueryMultiple(string sql, object param = null, IDbTransProxy trans = null) => new DbProxyGridReader(GetDataReader(sql, param, trans));
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<DbProxyGridReader> QueryMultipleAsync(string sql, object param = null, IDbTransProxy trans = null) => new DbProxyGridReader(await GetDataReaderAsync(sql, param, trans));
        /// <summary>
        /// The using block disposes the reader once the first row is read, even if more rows came
        /// back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T First<T>(string sql, object param = null, IDbTransProxy trans = null)
        {
            using (var dr = GetDataReader(sql, param, trans))
            {
                return ReadFirst<T>(dr);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<T> FirstAsync<T>(string sql, object param = null, IDbTransProxy trans = null)
        {
            using (var dr = await GetDataReaderAsync(sql, param, trans))
            {
                return ReadFirst<T>(dr);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T FirstOrDefault<T>(string sql, object param = null, IDbTransProxy trans = null)
        {
            using (var dr = GetDataReader(sql, param, trans))
            {
                return ReadFirstOrDefault<T>(dr);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<T> FirstOrDefaultAsync<T>(string sql, object param = null, IDbTransProxy trans = null)
        {
            using (var dr = await GetDataReaderAsync(sql, param, trans))
            {
                return ReadFirstOrDefault<T>(dr);
            }
        }

        /// <summary>
        /// The whole result arrives as one DataTable, and output parameters are filled in before it
        /// is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetDataTable(string sql, object param = null, IDbTransProxy trans = null)
        {
            var proxy = GetProxy();
            var pc = (IParameterContainer)CreateParameterContainer(param);
            return (DataTable)DeserializeTable(proxy.QueryDataTable(sql, pc.Serialize(), (trans as DbTransProxy)?.Increase()), pc);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<DataTable> GetDataTableAsync(string sql, object param = null, IDbTransProxy trans = null)
        {
            var proxy = GetProxy();
            var pc = (IParameterContainer)CreateParameterContainer(param);
            return (DataTable)DeserializeTable(await proxy.QueryDataTableAsync(sql, pc.Serialize(), (trans as DbTransProxy)?.Increase()), pc);
        }
        /// <summary>
        /// The reply can hold several tables, and they are added to the DataSet in the order they
        /// were sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataSet GetDataSet(string sql, object param = null, IDbTransProxy trans = null)
        {
            var proxy = GetProxy();
            var pc = (IParameterContainer)CreateParameterContainer(param);
            return (DataSet)DeserializeDataSet(proxy.QueryDataSet(sql, pc.Serialize(), (trans as DbTransProxy)?.Increase()), pc);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<DataSet> GetDataSetAsync(string sql, object param = null, IDbTransProxy trans = null)
        {
            var proxy = GetProxy();
            var pc = (IParameterContainer)CreateParameterContainer(param);
            return (DataSet)DeserializeDataSet(await proxy.QueryDataSetAsync(sql, pc.Serialize(), (trans as DbTransProxy)?.Increase()), pc);
        }

        /// <summary>
        /// Forwards the keys straight to the proxy; the returned dictionary is the remote result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, string> GetSysOptions(string[] keys) => GetProxy().GetSysOptions(keys);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Task<Dictionary<string, string>> GetSysOptionsAsync(string[] keys) => GetProxy().GetSysOptionsAsync(keys);
        /// <summary>
        /// The data is serialized to a byte array and Snappy-compressed, and only the compressed
        /// bytes are sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DbUpdateResult UpdateDb(DbUpdateData data)
        {
            byte[] originalBuffer, transferBuffer;
            int size;
            using (var ms = new MemoryStream())
            {
                data.Serialize(ms);
                originalBuffer = ms.ToArray();
            }
            // The buffer is sized for the worst case, which can exceed the input length, so the
            // real compressed size comes from Compress.
            transferBuffer = new byte[Snappier.Snappy.GetMaxCompressedLength(originalBuffer.Length)];
            size = Snappier.Snappy.Compress(originalBuffer, transferBuffer);
            // The stream covers only the first size bytes, so the unused tail of the worst-case
            // buffer is not sent.
            using (var ms = new MemoryStream(transferBuffer, 0, size, false, true))
            {
                return GetProxy().UpdateDb(ms);
            }
        }

        /// <summary>
        /// Follows the same serialize, compress and send steps as UpdateDb, with a DownloadData
        /// payload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DbUpdateResult BulkCopyToCusDBAndUpdatePoint(DownloadData data)
        {
            byte[] originalBuffer, transferBuffer;
            int size;
            using (var ms = new MemoryStream())
            {
                data.Serialize(ms);
                originalBuffer = ms.ToArray();
            }
            transferBuffer = new byte[Snappier.Snappy.GetMaxCompressedLength(originalBuffer.Length)];
            size = Snappier.Snappy.Compress(originalBuffer, transferBuffer);
            using (var ms = new MemoryStream(transferBuffer, 0, size, false, true))
            {
                return GetProxy().BulkCopyToCusDBAndUpdatePoint(ms);
            }
        }
        /// <summary>
        /// Reads result sets one after another from a single decoded reader; each read call
        /// consumes the next set.
        /// </summary>
        public class DbProxyGridReader : IDisposable
        {
            IDataReader dr;
            /// <summary>
            /// True until the first read, because the reader starts positioned on the first result
            /// set and needs no NextResult for it.
            /// </summary>
            bool isFirstResult;
            internal IDataReader DataReader => dr;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal DbProxyGridReader(IDataReader reader)
            {
                isFirstResult = true;
                dr = reader;
            }
            /// <summary>
            /// Leaves the first read on the current set and advances on each later read. With three
            /// result sets, the first read uses set one, the next two call NextResult, and a fourth
            /// read throws NotSupportedException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void TryNextResult()
            {
                if (isFirstResult)
                    isFirstResult = false;
                else if (!dr.NextResult())
                    throw new NotSupportedException();
            }
            /// <summary>
            /// Because this is an iterator, TryNextResult runs only when enumeration starts, so
            /// each sequence must be enumerated before the next read is requested.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public IEnumerable<T> Read<T>()
            {
                TryNextResult();
                var parser = SqlMapper.GetRowParser(dr, typeof(T));
                while (dr.Read())
                {
                    yield return (T)parser(dr);
                }
            }
            /// <summary>
            /// Unlike Read&lt;T&gt;, this advances immediately and reads only the first row,
            /// leaving any other rows of the set unread.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public T ReadFirst<T>()
            {
                TryNextResult();
                return DbProxy.ReadFirst<T>(dr);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public T ReadFirstOrDefault<T>()
            {
                TryNextResult();
                return DbProxy.ReadFirstOrDefault<T>(dr);
            }
            /// <summary>
            /// Disposing the grid reader disposes the shared reader, which ends every wrapper
            /// created by As.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Dispose()
            {
                dr.Dispose();
            }

            /// <summary>
            /// Each As overload wraps this same grid reader, so multi-type reads continue from the
            /// current result-set position.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DbProxyGridReader<T1> As<T1>() => new DbProxyGridReader<T1>(this);
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DbProxyGridReader<T1, T2> As<T1, T2>() => new DbProxyGridReader<T1, T2>(this);
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DbProxyGridReader<T1, T2, T3> As<T1, T2, T3>() => new DbProxyGridReader<T1, T2, T3>(this);
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DbProxyGridReader<T1, T2, T3, T4> As<T1, T2, T3, T4>() => new DbProxyGridReader<T1, T2, T3, T4>(this);
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DbProxyGridReader<T1, T2, T3, T4, T5> As<T1, T2, T3, T4, T5>() => new DbProxyGridReader<T1, T2, T3, T4, T5>(this);
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DbProxyGridReader<T1, T2, T3, T4, T5, T6> As<T1, T2, T3, T4, T5, T6>() => new DbProxyGridReader<T1, T2, T3, T4, T5, T6>(this);
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DbProxyGridReader<T1, T2, T3, T4, T5, T6, T7> As<T1, T2, T3, T4, T5, T6, T7>() => new DbProxyGridReader<T1, T2, T3, T4, T5, T6, T7>(this);

        }
        public partial class DbProxyGridReader<T1>
        {
            /// <summary>
            /// The shared grid reader, whose result-set position this wrapper advances.
            /// </summary>
            DbProxyGridReader innerReader;
            /// <summary>
            /// TryNextResult is called before the sequence is returned, so the set advances even if
            /// the result is never enumerated.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public IEnumerable<TReturn> Read<TReturn>(Func<T1, TReturn> map)
            {
                innerReader.TryNextResult();
                return DbProxy<T1>.ReadAndMapItems<TReturn>(innerReader.DataReader, map, false);
            }
        }
        public partial class DbProxyGridReader<T1, T2>
        {
            DbProxyGridReader innerReader;
            /// <summary>
            /// Two types need one split point, so the default splitOn names a single column.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public IEnumerable<TReturn> Read<TReturn>(Func<T1, T2, TReturn> map, string splitOn = "id")
            {
                innerReader.TryNextResult();
                return DbProxy<T1, T2>.ReadAndMapItems<TReturn>(innerReader.DataReader, map, splitOn, false);
            }
        }
        public partial class DbProxyGridReader<T1, T2, T3>
        {
            DbProxyGridReader innerReader;
            /// <summary>
            /// With three types the default has two split names; FindSplit resolves repeated names
            /// left to right.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public IEnumerable<TReturn> Read<TReturn>(Func<T1, T2, T3, TReturn> map, string splitOn = "id,id")
            {
                innerReader.TryNextResult();
                return DbProxy<T1, T2, T3>.ReadAndMapItems<TReturn>(innerReader.DataReader, map, splitOn, false);
            }
        }
        public partial class DbProxyGridReader<T1, T2, T3, T4>
        {
            DbProxyGridReader innerReader;
            /// <summary>
            /// N mapped types need N - 1 split names, here three.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public IEnumerable<TReturn> Read<TReturn>(Func<T1, T2, T3, T4, TReturn> map, string splitOn = "id,id,id")
            {
                innerReader.TryNextResult();
                return DbProxy<T1, T2, T3, T4>.ReadAndMapItems<TReturn>(innerReader.DataReader, map, splitOn, false);
            }
        }
        public partial class DbProxyGridReader<T1, T2, T3, T4, T5>
        {
            DbProxyGridReader innerReader;
            /// <summary>
            /// N mapped types need N - 1 split names, here four.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public IEnumerable<TReturn> Read<TReturn>(Func<T1, T2, T3, T4, T5, TReturn> map, string splitOn = "id,id,id,id")
            {
                innerReader.TryNextResult();
                return DbProxy<T1, T2, T3, T4, T5>.ReadAndMapItems<TReturn>(innerReader.DataReader, map, splitOn, false);
            }
        }
        public partial class DbProxyGridReader<T1, T2, T3, T4, T5, T6>
        {
            DbProxyGridReader innerReader;
            /// <summary>
            /// N mapped types need N - 1 split names, here five.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public IEnumerable<TReturn> Read<TReturn>(Func<T1, T2, T3, T4, T5, T6, TReturn> map, string splitOn = "id,id,id,id,id")
            {
                innerReader.TryNextResult();
                return DbProxy<T1, T2, T3, T4, T5, T6>.ReadAndMapItems<TReturn>(innerReader.DataReader, map, splitOn, false);
            }
        }
        public partial class DbProxyGridReader<T1, T2, T3, T4, T5, T6, T7>
        {
            DbProxyGridReader innerReader;
            /// <summary>
            /// N mapped types need N - 1 split names, here six.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public IEnumerable<TReturn> Read<TReturn>(Func<T1, T2, T3, T4, T5, T6, T7, TReturn> map, string splitOn = "id,id,id,id,id,id")
            {
                innerReader.TryNextResult();
                return DbProxy<T1, T2, T3, T4, T5, T6, T7>.ReadAndMapItems<TReturn>(innerReader.DataReader, map, splitOn, false);
            }
        }
    }
}
