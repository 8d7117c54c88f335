/*
 * Wraps an IClientDb so callers can run SQL through Dapper-style methods while the client does the
 * actual execution: it takes the SQL plus a serialized parameter block and answers with byte
 * arrays. Each query method turns the argument object into a parameter container and sends its
 * serialized form with an optional transaction token. It then decodes the returned buffer into
 * rows, a table, a data set, a scalar or an affected-row count, and reads any trailing output data
 * back into that same container. Row objects come from Dapper row parsers, and multi-result reads
 * go through a grid reader that advances one shared reader a result set at a time. A static map
 * keyed by managed thread id lets a thread register and later fetch its DbProxy, and the remaining
 * members forward to the client unchanged.
 */
using Dapper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using ProtoBuf.Data;
using Ixdenex.ZenbeRia.Abstracts.Models;
using Ixdenex.eShop.Abstracts.Rpc;

namespace Ixdenex.ZenbeRia.Abstracts.OfflineSystem
{
    using System = global::System; // Ixdenex.ZenbeRia.Abstracts holds a namespace Ixdenex.ZenbeRia.Abstracts.System
    /// <summary>
    /// 数据库代理
    /// </summary>
    public struct DbProxy
    {
        /// <summary>
        /// 设置数据库代理
        /// </summary>
        /// <param name="proxy">代理类型</param>
        public static void SetProxy(DbProxy proxy)
        {
            // Keyed by managed thread id, so a later call on the same thread overwrites the
            // earlier proxy. Entries are never dropped here, and only RemoveProxy clears them, so
            // a pooled thread that is reused keeps whatever proxy was last set on it.
            proxyCache[System.Threading.Thread.CurrentThread.ManagedThreadId] = proxy;
        }

        /// <summary>
        /// 当前线程的Proxy
        /// </summary>
        public static DbProxy? Current
        {
            get
            {
                DbProxy db;
                // Looks up the calling thread only. After an await, the code may resume on another
                // thread, which sees that thread's entry or none. A null here therefore does not
                // mean SetProxy was never called in the logical flow.
                if (proxyCache.TryGetValue(System.Threading.Thread.CurrentThread.ManagedThreadId, out db))
                {
                    return db;
                }
                return null;
            }
        }

        /// <summary>
        /// 移除线程的Proxy
        /// </summary>
        public static void RemoveProxy(int threadId)
        {
            DbProxy db;
            // Takes an explicit thread id rather than the current one, so cleanup can run from a
            // different thread. Removing an id that has no entry does nothing.
            proxyCache.TryRemove(threadId, out db);
        }

        /// <summary>
        /// Proxy缓存
        /// </summary>
        private static ConcurrentDictionary<int, DbProxy> proxyCache = new ConcurrentDictionary<int, DbProxy>();

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="clientDb"></param>
        public DbProxy(IClientDb clientDb)
        {
            // DbProxy is a struct, so copies share this same client reference. default(DbProxy)
            // leaves it null, and every call that dereferences GetProxy() would then fail with a
            // NullReferenceException.
            db = clientDb;
        }

        /// <summary>
        /// 创建参数容器
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private static IParameterContainer CreateParameterContainer(object param)
        {
            // A null argument maps to the shared Empty container rather than a new one per call.
            if (param == null) return ParameterContainer.Empty;
            ParameterContainer pc = param as ParameterContainer;
            // An existing ParameterContainer is used as is, not wrapped. The caller's own instance
            // is therefore the one later handed to the Deserialize helpers, and it can be
            // inspected afterwards for whatever they read back into it.
            if (pc != null) return pc;

            // Any other object, such as an anonymous type, is wrapped in a new container.
            return new ParameterContainer(param);
        }

        /// <summary>
        /// 数据库连接
        /// </summary>
        private IClientDb db;

        /// <summary>
        /// 提交事务
        /// </summary>
        internal void DoCommitTrans(DbTransProxy trans)
        {
            // Commit and rollback go straight to the client with the transaction object; DbProxy
            // itself keeps no transaction state.
            GetProxy().CommitTrans(trans);
        }

        /// <summary>
        /// 回滚事务
        /// </summary>
        internal void DoRoolbackTrans(DbTransProxy trans)
        {
            GetProxy().RollbackTrans(trans);
        }


        /// <summary>
        /// 提交事务
        /// </summary>
        internal Task DoCommitTransAsync(DbTransProxy trans)
        {
            // The async counterparts forward the same way and return the client's task without
            // awaiting it.
            return GetProxy().CommitTransAsync(trans);
        }

        /// <summary>
        /// 回滚事务
        /// </summary>
        internal Task DoRoolbackTransAsync(DbTransProxy trans)
        {
            return GetProxy().RollbackTransAsync(trans);
        }

        /// <summary>
        /// 获得连接
        /// </summary>
        /// <returns></returns>
        public IClientDb GetProxy()
        {
            // Every execution path goes through here, so this is the single point where the
            // wrapped client is reached.
            return db;
        }

        #region BYTE数组解析

        /// <summary>
        /// 反序列化一个表
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pc"></param>
        /// <returns></returns>
        private static DataTable DeserializeTable(byte[] buffer, IParameterContainer pc)
        {
            // Wraps the response read-only without copying it. Layout: a 32-bit table length, that
            // many table bytes, then output-parameter data when the container has entries.
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer, 0, buffer.Length, false, true))
            {
                int len = ms.ReadInt32();

                DataTable result;
                // A separate stream over exactly len bytes bounds the table parser so it cannot
                // run into the output data that follows. Example: if len is 120 and the prefix
                // took four bytes, the table is bytes 4 to 123 and the outputs start at 124.
                using (var table_ms = new System.IO.MemoryStream(buffer, (int)ms.Position, len, false, true))
                {
                    result = DataSerializer.DeserializeDataTable(table_ms);
                }
                // Reading the slice does not move ms, so the outer position is advanced by hand to
                // land on the output section.
                ms.Position += len;

                // Output data is read only when the container holds parameters. With an empty
                // container, any bytes after the table are left unread.
                if (pc != null && pc.GetCount() > 0)
                {
                    pc.DeserializeOutputs(ms);
                }
                return result;
            }
        }

        /// <summary>
        /// 反序列化一个表集
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pc"></param>
        /// <returns></returns>
        private static DataSet DeserializeDataSet(byte[] buffer, IParameterContainer pc)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer, 0, buffer.Length, false, true))
            {
                // Layout: a 16-bit table count, then a 32-bit length and the table bytes for each
                // table, then any output data. A count of zero yields an empty DataSet and goes
                // straight to the outputs.
                short tablecount = ms.ReadInt16();

                DataSet result = new DataSet();
                for (int i = 0; i < tablecount; i++)
                {
                    var len = ms.ReadInt32();

                    // Each table is parsed from its own bounded slice. The next length prefix is
                    // found by adding len to ms, not by relying on how far the parser read.
                    using (var table_ms = new System.IO.MemoryStream(buffer, (int)ms.Position, len, false, true))
                    {
                        DataTable table = DataSerializer.DeserializeDataTable(table_ms);
                        // Tables are added in stream order, so index 0 holds the first result set.
                        result.Tables.Add(table);
                    }

                    ms.Position += len;
                }

                if (pc != null && pc.GetCount() > 0)
                {
                    pc.DeserializeOutputs(ms);
                }
                return result;
            }
        }

        /// <summary>
        /// 反序列化一个影响行数集
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pc"></param>
        /// <returns></returns>
        private static int DeserializeNonQuery(byte[] buffer, IParameterContainer pc)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer, 0, buffer.Length, false, true))
            {
                // Layout: the affected-row count as a 32-bit value, followed directly by any
                // output data.
                var effectRow = ms.ReadInt32();

                if (pc != null && pc.GetCount() > 0)
                {
                    pc.DeserializeOutputs(ms);
                }

                return effectRow;
            }
        }

        /// <summary>
        /// 反序列化一个标量集
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pc"></param>
        /// <returns></returns>
        private static object DeserializeScalar(byte[] buffer, IParameterContainer pc)
        {
            // This layout has no length prefix. ScalarResult.Deserialize reads from ms itself, so
            // the output data is taken from wherever that call leaves the position.
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer, 0, buffer.Length, false, true))
            {
                //单值
                var value = ScalarResult.Deserialize(ms);

                if (pc != null && pc.GetCount() > 0)
                {
                    pc.DeserializeOutputs(ms);
                }
                return value;
            }
        }

        /// <summary>
        /// 反序列化一个数据阅读器
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="pc"></param>
        /// <returns></returns>
        private static IDataReader DeserializeDataReader(byte[] buffer, IParameterContainer pc)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer, 0, buffer.Length, false, true))
            {
                // Uses the same length-prefixed layout as DeserializeTable, but the rows come back
                // as an IDataReader instead of a loaded table.
                var len = ms.ReadInt32();

                // The slice is not wrapped in using. It is a separate stream over the same array,
                // so disposing ms when this method ends does not close it, and the returned reader
                // keeps it.
                var dataReader = DataSerializer.Deserialize(new System.IO.MemoryStream(buffer, (int)ms.Position, len, false, true));
                ms.Position += len;

                if (pc != null && pc.GetCount() > 0)
                {
                    // Output parameters are filled here, before the caller reads any row from the
                    // returned reader.
                    pc.DeserializeOutputs(ms);
                }
                return dataReader;
            }
        }

        #endregion

        #region 公共数据处理

        /// <summary>
        /// Ordinal of the split column splits[n]. Each name is looked for after the previous split
        /// (the first after column 0), so repeated names such as the default "id,id" split at each
        /// id in turn, not all at T1's own id.
        /// </summary>
        internal static int FindSplit(IDataReader dr, string[] splits, int n)
        {
            // pos holds the ordinal found for the previous split. Starting at 0 means the first
            // name is searched from column 1, so column 0 always stays with T1.
            int pos = 0;
            // Every split up to n is walked, so splits must hold at least n+1 names; with fewer,
            // splits[k] throws IndexOutOfRangeException.
            for (int k = 0; k <= n; k++)
            {
                int i = pos + 1;
                // Names are trimmed and compared ignoring case, so "Id, ID" matches columns named
                // id.
                while (i < dr.FieldCount && !string.Equals(dr.GetName(i), splits[k].Trim(), StringComparison.OrdinalIgnoreCase))
                    i++;
                // Example: with columns id,name,id,title,id,label and splits "id,id", n=0 starts
                // scanning at column 1 and stops at 2. For n=1 the scan restarts at 3 and stops at
                // 4. If no match lies after pos, the reader's GetOrdinal lookup is used for that
                // name, which is not limited to columns after pos.
                pos = i < dr.FieldCount ? i : dr.GetOrdinal(splits[k].Trim());
            }
            return pos;
        }

        /// <summary>
        /// 读几个相同的项目
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dr"></param>
        /// <returns></returns>
        private static IEnumerable<T> ReadItems<T>(IDataReader dr)
        {
            // This is an iterator, so nothing here runs until enumeration. The reader is disposed
            // when enumeration finishes or the enumerator is disposed, not when the method
            // returns. Abandoning the sequence without disposing its enumerator leaves the reader
            // open.
            using (dr)
            {
                // The row parser is built once from the reader's current columns and reused for
                // every row.
                Func<IDataReader, object> func = SqlMapper.GetRowParser(dr, typeof(T));
                while (dr.Read())
                {
                    yield return (T)func(dr);
                }
            }
        }

        /// <summary>
        /// 获取首项目
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dr"></param>
        /// <returns></returns>
        private static T ReadFirst<T>(IDataReader dr)
        {
            // Does not dispose the reader; First and FirstOrDefault wrap the call in using. Only
            // the first row is read, and any further rows are ignored.
            var readeFunc = SqlMapper.GetRowParser(dr, typeof(T)) as Func<IDataReader, object>;
            if (dr.Read())
            {
                return (T)readeFunc(dr);
            }
            else
            {
                // An empty result throws instead of returning a default, which is the only
                // difference from ReadFirstOrDefault.
                throw new InvalidOperationException("源结果为空");
            }
        }

        /// <summary>
        /// 获取首项目
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dr"></param>
        /// <returns></returns>
        private static T ReadFirstOrDefault<T>(IDataReader dr)
        {
            var readeFunc = SqlMapper.GetRowParser(dr, typeof(T)) as Func<IDataReader, object>;
            if (dr.Read())
            {
                return (T)readeFunc(dr);
            }
            else
            {
                // default(T) is null for reference and nullable types and zero or a zeroed struct
                // otherwise. A missing row and a row that maps to that default therefore look the
                // same.
                return default(T);
            }
        }

        #endregion

        #region 执行

        /// <summary>
        /// 获取一个事务
        /// </summary>
        /// <param name="isolationLevel"></param>
        /// <returns></returns>
        public IDbTransProxy GetTrans(IsolationLevel? isolationLevel = default(IsolationLevel?))
        {
            // Each call makes a fresh Guid, so two calls never share a transaction identity. A
            // null isolation level is passed on as is.
            Guid id = Guid.NewGuid();
            return new DbTransProxy(this, id, isolationLevel);
        }

        /// <summary>
        /// 执行，返回受影响行数
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            // The parameter block is serialized before sending, and the same container is given to
            // the decoder. Any output values therefore land in the object created or passed in
            // here.
            var dbProxy = GetProxy();
            IParameterContainer parameterContainer = CreateParameterContainer(param);
            // A trans that is null or not a DbTransProxy sends null, and the command runs outside
            // any transaction. Otherwise Increase() is called once for this command and its result
            // is sent along.
            return DeserializeNonQuery(dbProxy.ExecuteNonQuery(sql, parameterContainer.Serialize(), (trans as DbTransProxy)?.Increase()), parameterContainer);
            #endregion
        }

        /// <summary>
        /// 执行，返回受影响行数
        /// </summary>
        /// <param name="sql">SQL命令</param>
        /// <param name="param">参数</param>
        /// <param name="trans">事务</param>
        /// <returns></returns>
        public async Task<int> ExecuteNonQueryAsync(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            var dbProxy = GetProxy();
            IParameterContainer parameterContainer = CreateParameterContainer(param);
            // Same flow as ExecuteNonQuery, with only the client call awaited; decoding runs on
            // the continuation.
            return
                DeserializeNonQuery(
                    await dbProxy.ExecuteNonQueryAsync(sql, parameterContainer.Serialize(), (trans as DbTransProxy)?.Increase()),
                    parameterContainer);

            #endregion
        }

        /// <summary>
        /// 执行，返回第一行第一列
        /// </summary>
        /// <param name="sql">SQL</param>
        /// <param name="param">参数</param>
        /// <param name="trans">事务</param>
        /// <returns></returns>
        public object ExecuteScalar(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            var dbProxy = GetProxy();
            IParameterContainer parameterContainer = CreateParameterContainer(param);

            // The client returns raw bytes, from which the scalar and any outputs are decoded
            // below.
            var obj = dbProxy.ExecuteScalar(sql, parameterContainer.Serialize(), (trans as DbTransProxy)?.Increase());

            return DeserializeScalar(obj, parameterContainer);
            #endregion
        }

        /// <summary>
        /// 执行，返回第一行第一列
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public async Task<object> ExecuteScalarAsync(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            var dbProxy = GetProxy();
            IParameterContainer parameterContainer = CreateParameterContainer(param);

            // Awaits the client, then decodes exactly as ExecuteScalar does.
            var obj = await dbProxy.ExecuteScalarAsync(sql, parameterContainer.Serialize(), (trans as DbTransProxy)?.Increase());

            return DeserializeScalar(obj, parameterContainer);
            #endregion
        }

        /// <summary>
        /// 获取代理的阅读器
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public IDataReader GetDataReader(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            var dbProxy = GetProxy();
            IParameterContainer parameterContainer = CreateParameterContainer(param);

            // The whole result comes back as one buffer, so every row is already local before the
            // reader is created. Only the mapping to objects can be deferred.
            var obj = dbProxy.QueryDataReader(sql, parameterContainer.Serialize(), (trans as DbTransProxy)?.Increase());

            // The caller owns the returned reader and must dispose it.
            return DeserializeDataReader(obj, parameterContainer);
            #endregion
        }

        /// <summary>
        /// 获取代理的阅读器
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public async Task<IDataReader> GetDataReaderAsync(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            var dbProxy = GetProxy();
            IParameterContainer parameterContainer = CreateParameterContainer(param);

            var obj = await dbProxy.QueryDataReaderAsync(sql, parameterContainer.Serialize(), (trans as DbTransProxy)?.Increase());

            return DeserializeDataReader(obj, parameterContainer);
            #endregion
        }

        /// <summary>
        /// 查询解析
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public IEnumerable<T> Query<T>(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            // GetDataReader runs as an argument, so the command executes now, while ReadItems maps
            // rows only as the sequence is enumerated. The reader is released only after the
            // sequence has been enumerated to the end or its enumerator disposed.
            return ReadItems<T>(GetDataReader(sql, param, trans));
            #endregion
        }

        /// <summary>
        /// 查询解析
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public async Task<IEnumerable<T>> QueryAsync<T>(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            // The command is awaited before returning. The returned sequence still maps rows
            // lazily and disposes the reader the way ReadItems does.
            return ReadItems<T>(await GetDataReaderAsync(sql, param, trans));
            #endregion
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public IEnumerable<dynamic> Query(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            // Rows are turned into dynamic objects by Dapper's Parse over the same locally decoded
            // reader.
            return SqlMapper.Parse(GetDataReader(sql, param, trans));
            #endregion
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public async Task<IEnumerable<dynamic>> QueryAsync(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            return SqlMapper.Parse(await GetDataReaderAsync(sql, param, trans));
            #endregion
        }

        /// <summary>
        /// 多结果处理
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public DbProxyGridReader QueryMultiple(string sql, object param = null, IDbTransProxy trans = null)
        {
            // The caller must dispose the grid reader, which disposes the underlying reader.
            // Result sets can only be taken in the order they were returned.
            return new DbProxyGridReader(GetDataReader(sql, param, trans));
        }

        /// <summary>
        /// 多结果处理
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public async Task<DbProxyGridReader> QueryMultipleAsync(string sql, object param = null, IDbTransProxy trans = null)
        {
            // Only the fetch is awaited; each result set is then read synchronously from the local
            // reader.
            return
                new DbProxyGridReader(
                    await GetDataReaderAsync(sql, param, trans));
        }

        /// <summary>
        /// 每次读取的结果集
        /// </summary>
        public class DbProxyGridReader : IDisposable
        {
            /// <summary>
            /// 当前的阅读器
            /// </summary>
            private IDataReader dr;
            /// <summary>
            /// Exposed so the typed wrappers created by As can map from the same shared reader.
            /// </summary>
            internal IDataReader DataReader { get { return dr; } }

            // 是否第一次读取
            private bool isFirstResult = true;

            /// <summary>
            /// The reader arrives positioned on its first result set, which is why the first
            /// TryNextResult does not advance.
            /// </summary>
            internal DbProxyGridReader(IDataReader reader)
            {
                dr = reader;
            }

            /// <summary>
            /// Try to read the next result &amp; throws an exception if no next result
            /// </summary>
            internal void TryNextResult()
            {
                // The first read of any kind consumes the result set the reader already sits on,
                // and each later read moves to the next one. Example: with three result sets, a
                // fourth read call throws NotSupportedException.
                if (isFirstResult)
                {
                    isFirstResult = false;
                }
                else if (!dr.NextResult())
                {
                    throw new System.NotSupportedException();
                }
            }

            /// <summary>
            /// Read is an iterator, so TryNextResult and parsing run only when enumeration starts.
            /// Result sets are handed out in the order reads actually start, not the order Read was
            /// called. Enumerate each sequence before issuing the next read.
            /// </summary>
            public IEnumerable<T> Read<T>()
            {
                TryNextResult();
                // The parser is built after advancing, so it matches the columns of this result
                // set.
                Func<IDataReader, object> func = SqlMapper.GetRowParser(dr, typeof(T)) as Func<IDataReader, object>;
                while (dr.Read())
                {
                    yield return (T)func(dr);
                }
            }

            public T ReadFirst<T>()
            {
                // Unlike Read, this runs immediately and advances at call time. An empty result
                // set throws, and any leftover rows are skipped by the next advance.
                TryNextResult();
                var readeFunc = SqlMapper.GetRowParser(dr, typeof(T)) as Func<IDataReader, object>;
                if (dr.Read())
                {
                    return (T)readeFunc(dr);
                }
                else
                {
                    throw new InvalidOperationException("源结果为空");
                }
            }

            public T ReadFirstOrDefault<T>()
            {
                // Returns default(T) for an empty result set instead of throwing.
                TryNextResult();
                var readeFunc = SqlMapper.GetRowParser(dr, typeof(T)) as Func<IDataReader, object>;
                if (dr.Read())
                {
                    return (T)readeFunc(dr);
                }
                else
                {
                    return default(T);
                }
            }

            public void Dispose()
            {
                // Disposing ends access to every remaining result set, including through any
                // wrapper made by As.
                dr.Dispose();
            }

            /// <summary>
            /// Each As wrapper holds this reader, not a copy. Its reads share the same result
            /// position and first-read flag as reads made here.
            /// </summary>
            public DbProxyGridReader<T1> As<T1>()
            {
                return new DbProxyGridReader<T1>(this);
            }
            public DbProxyGridReader<T1, T2> As<T1, T2>()
            {
                return new DbProxyGridReader<T1, T2>(this);
            }
            public DbProxyGridReader<T1, T2, T3> As<T1, T2, T3>()
            {
                return new DbProxyGridReader<T1, T2, T3>(this);
            }
            public DbProxyGridReader<T1, T2, T3, T4> As<T1, T2, T3, T4>()
            {
                return new DbProxyGridReader<T1, T2, T3, T4>(this);
            }
            public DbProxyGridReader<T1, T2, T3, T4, T5> As<T1, T2, T3, T4, T5>()
            {
                return new DbProxyGridReader<T1, T2, T3, T4, T5>(this);
            }
            public DbProxyGridReader<T1, T2, T3, T4, T5, T6> As<T1, T2, T3, T4, T5, T6>()
            {
                return new DbProxyGridReader<T1, T2, T3, T4, T5, T6>(this);
            }
            public DbProxyGridReader<T1, T2, T3, T4, T5, T6, T7> As<T1, T2, T3, T4, T5, T6, T7>()
            {
                return new DbProxyGridReader<T1, T2, T3, T4, T5, T6, T7>(this);
            }

        }

        /// <summary>
        /// 每次读取的结果集1
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        public class DbProxyGridReader<T1>
        {
            private DbProxyGridReader innerReader;
            internal DbProxyGridReader(DbProxyGridReader reader)
            {
                innerReader = reader;
            }

            public IEnumerable<TReturn> Read<TReturn>(Func<T1, TReturn> map)
            {
                // Advances the shared reader as soon as Read is called, unlike the iterator
                // Read<T>, then leaves the mapping to DbProxy<T1>.ReadAndMapItems.
                innerReader.TryNextResult();
                return DbProxy<T1>.ReadAndMapItems<TReturn>(innerReader.DataReader, map, false);
            }
        }

        /// <summary>
        /// 每次读取的结果集2
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2"></typeparam>
        public class DbProxyGridReader<T1, T2>
        {
            private DbProxyGridReader innerReader;
            internal DbProxyGridReader(DbProxyGridReader reader)
            {
                innerReader = reader;
            }

            /// <summary>读取</summary>
            public IEnumerable<TReturn> Read<TReturn>(Func<T1, T2, TReturn> map, string splitOn = "id")
            {
                // splitOn holds one name per type after T1, so two types default to a single "id".
                // The shared reader advances before the mapping starts.
                innerReader.TryNextResult();
                return DbProxy<T1, T2>.ReadAndMapItems<TReturn>(innerReader.DataReader, map, splitOn, false);
            }
        }

        /// <summary>
        /// 每次读取的结果集3
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2"></typeparam>
        /// <typeparam name="T3"></typeparam>
        public class DbProxyGridReader<T1, T2, T3>
        {
            private DbProxyGridReader innerReader;
            internal DbProxyGridReader(DbProxyGridReader reader)
            {
                innerReader = reader;
            }

            /// <summary>读取</summary>
            public IEnumerable<TReturn> Read<TReturn>(Func<T1, T2, T3, TReturn> map, string splitOn = "id,id")
            {
                // The default again holds one name per type after T1. Repeated names like these
                // are what FindSplit handles by searching after the previous split.
                innerReader.TryNextResult();
                return DbProxy<T1, T2, T3>.ReadAndMapItems<TReturn>(innerReader.DataReader, map, splitOn, false);
            }
        }

        /// <summary>
        /// 每次读取的结果集4
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2"></typeparam>
        /// <typeparam name="T3"></typeparam>
        /// <typeparam name="T4"></typeparam>
        public class DbProxyGridReader<T1, T2, T3, T4>
        {
            private DbProxyGridReader innerReader;
            internal DbProxyGridReader(DbProxyGridReader reader)
            {
                innerReader = reader;
            }

            /// <summary>读取</summary>
            public IEnumerable<TReturn> Read<TReturn>(Func<T1, T2, T3, T4, TReturn> map, string splitOn = "id,id,id")
            {
                // Three split names for the three types after T1; the shared reader advances at
                // call time.
                innerReader.TryNextResult();
                return DbProxy<T1, T2, T3, T4>.ReadAndMapItems<TReturn>(innerReader.DataReader, map, splitOn, false);
            }
        }

        /// <summary>
        /// 每次读取的结果集5
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2"></typeparam>
        /// <typeparam name="T3"></typeparam>
        /// <typeparam name="T4"></typeparam>
        /// <typeparam name="T5"></typeparam>
        public class DbProxyGridReader<T1, T2, T3, T4, T5>
        {
            private DbProxyGridReader innerReader;
            internal DbProxyGridReader(DbProxyGridReader reader)
            {
                innerReader = reader;
            }

            /// <summary>读取</summary>
            public IEnumerable<TReturn> Read<TReturn>(Func<T1, T2, T3, T4, T5, TReturn> map, string splitOn = "id,id,id,id")
            {
                // Four split names for the four types after T1, with the same eager advance as the
                // other typed readers.
                innerReader.TryNextResult();
                return DbProxy<T1, T2, T3, T4, T5>.ReadAndMapItems<TReturn>(innerReader.DataReader, map, splitOn, false);
            }
        }

        /// <summary>
        /// 每次读取的结果集6
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2"></typeparam>
        /// <typeparam name="T3"></typeparam>
        /// <typeparam name="T4"></typeparam>
        /// <typeparam name="T5"></typeparam>
        /// <typeparam name="T6"></typeparam>
        public class DbProxyGridReader<T1, T2, T3, T4, T5, T6>
        {
            private DbProxyGridReader innerReader;
            internal DbProxyGridReader(DbProxyGridReader reader)
            {
                innerReader = reader;
            }

            /// <summary>读取</summary>
            public IEnumerable<TReturn> Read<TReturn>(Func<T1, T2, T3, T4, T5, T6, TReturn> map, string splitOn = "id,id,id,id,id")
            {
                // Five split names for the five types after T1.
                innerReader.TryNextResult();
                return DbProxy<T1, T2, T3, T4, T5, T6>.ReadAndMapItems<TReturn>(innerReader.DataReader, map, splitOn, false);
            }
        }

        /// <summary>
        /// 每次读取的结果集7
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2"></typeparam>
        /// <typeparam name="T3"></typeparam>
        /// <typeparam name="T4"></typeparam>
        /// <typeparam name="T5"></typeparam>
        /// <typeparam name="T6"></typeparam>
        /// <typeparam name="T7"></typeparam>
        public class DbProxyGridReader<T1, T2, T3, T4, T5, T6, T7>
        {
            private DbProxyGridReader innerReader;
            internal DbProxyGridReader(DbProxyGridReader reader)
            {
                innerReader = reader;
            }

            /// <summary>读取</summary>
            public IEnumerable<TReturn> Read<TReturn>(Func<T1, T2, T3, T4, T5, T6, T7, TReturn> map, string splitOn = "id,id,id,id,id,id")
            {
                // Six split names for the six types after T1; this is the widest mapping offered
                // by As.
                innerReader.TryNextResult();
                return DbProxy<T1, T2, T3, T4, T5, T6, T7>.ReadAndMapItems<TReturn>(innerReader.DataReader, map, splitOn, false);
            }
        }
        #endregion

        #region 加强查询

        /// <summary>
        /// 获取第一行的第一个对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public T First<T>(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            // The using disposes the reader once the first row has been mapped, so any remaining
            // rows and result sets are discarded.
            using (var dr = GetDataReader(sql, param, trans))
            {
                return ReadFirst<T>(dr);
            }
            #endregion
        }

        /// <summary>
        /// 获取第一行的第一个对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public async Task<T> FirstAsync<T>(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            // Only the fetch is awaited; reading the first row and disposing the reader happen
            // synchronously on the continuation.
            using (var dr = await GetDataReaderAsync(sql, param, trans))
            {
                return ReadFirst<T>(dr);
            }
            #endregion
        }

        /// <summary>
        /// 获取第一行的第一个对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public T FirstOrDefault<T>(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            // Same as First, except that an empty result gives default(T) instead of an exception.
            using (var dr = GetDataReader(sql, param, trans))
            {
                return ReadFirstOrDefault<T>(dr);
            }
            #endregion
        }

        /// <summary>
        /// 获取第一行的第一个对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public async Task<T> FirstOrDefaultAsync<T>(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            using (var dr = await GetDataReaderAsync(sql, param, trans))
            {
                return ReadFirstOrDefault<T>(dr);
            }
            #endregion
        }

        /// <summary>
        /// 获取表
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            var dbProxy = GetProxy();
            IParameterContainer parameterContainer = CreateParameterContainer(param);

            // The table is fully loaded from the buffer before returning, and the output
            // parameters are decoded right after it.
            var obj = dbProxy.QueryDataTable(sql, parameterContainer.Serialize(), (trans as DbTransProxy)?.Increase());

            return DeserializeTable(obj, parameterContainer);
            #endregion
        }

        /// <summary>
        /// 获取表
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public async Task<DataTable> GetDataTableAsync(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            var dbProxy = GetProxy();
            IParameterContainer parameterContainer = CreateParameterContainer(param);

            var obj = await dbProxy.QueryDataTableAsync(sql, parameterContainer.Serialize(), (trans as DbTransProxy)?.Increase());

            return DeserializeTable(obj, parameterContainer);
            #endregion
        }

        /// <summary>
        /// 获取数据集
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public DataSet GetDataSet(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            var dbProxy = GetProxy();
            IParameterContainer parameterContainer = CreateParameterContainer(param);

            // Uses the count-prefixed layout decoded by DeserializeDataSet, so each result set
            // becomes one table in order.
            var obj = dbProxy.QueryDataSet(sql, parameterContainer.Serialize(), (trans as DbTransProxy)?.Increase());

            return DeserializeDataSet(obj, parameterContainer);
            #endregion
        }

        /// <summary>
        /// 获取数据集
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public async Task<DataSet> GetDataSetAsync(string sql, object param = null, IDbTransProxy trans = null)
        {
            #region CODE
            var dbProxy = GetProxy();
            IParameterContainer parameterContainer = CreateParameterContainer(param);

            var obj = await dbProxy.QueryDataSetAsync(sql, parameterContainer.Serialize(), (trans as DbTransProxy)?.Increase());

            return DeserializeDataSet(obj, parameterContainer);
            #endregion
        }

        #endregion

        #region 系统

        /// <summary>
        /// 获取特定配置
        /// </summary>
        public Dictionary<string, string> GetSysOptions(string[] keys)
        {
            // These calls skip parameter containers and buffers entirely; the client's results are
            // returned as they are.
            return GetProxy().GetSysOptions(keys);
        }

        /// <summary>
        /// 获取特定配置
        /// </summary>
        public Task<Dictionary<string, string>> GetSysOptionsAsync(string[] keys)
        {
            return GetProxy().GetSysOptionsAsync(keys);
        }

        /// <summary>
        /// 获取标签打印内容
        /// </summary>
        public Task<string> GetPriceTag(string branchNo, string barcode, string tag_name, Dictionary<string, object> data)
        {
            // Forwards the arguments as given and returns the client's own task without awaiting
            // it.
            return GetProxy().GetPriceTag(branchNo, barcode, tag_name, data);
        }

        #endregion

        #region 专用

        /// <summary>
        /// 请求处理
        /// </summary>
        /// <param name="method"></param>
        /// <param name="postdata"></param>
        /// <returns></returns>
        public Task<string> RequestNewHandler(string method, string postdata)
        {
            // method and postdata are passed on as they are and not examined here.
            return GetProxy().RequestNewHandler(method, postdata);
        }

        /// <summary>
        /// 三方通讯
        /// </summary>
        public Task<ZjjHandlerResult> RequestZbZjjHandler(string sql)
        {
            // The SQL string goes straight to the client without a parameter container, so it is
            // sent exactly as given.
            return GetProxy().RequestZbZjjHandler(sql);
        }

        /// <summary>
        /// 打印小票
        /// </summary>
        public Task<string> PrintTicketNew(string branchNo, string flowNo)
        {
            // Forwards both identifiers unchanged and returns the client's task.
            return GetProxy().PrintTicketNew(branchNo, flowNo);
        }

        #endregion

        #region 特殊应用

        /// <summary>
        /// ZK查询
        /// </summary>
        public Task<AjaxResp<List<DsctbarList>>> GetZKMList(SelectZKMRequest request)
        {
            // The request object is handed on unchanged, and the result comes back in the client's
            // response wrapper.
            return GetProxy().GetZKMList(request);
        }

        /// <summary>
        /// 打印ZK
        /// </summary>
        public Task<AjaxResp<DsctbarResult>> PrintZKM(PrintZKMRequest request)
        {
            // Forwarded the same way as GetZKMList, with no decoding done here.
            return GetProxy().PrintZKM(request);
        }

        #endregion
    }
}
