/*
 * Maps each row of a data reader onto one, two or three typed objects with Dapper row parsers,
 * then passes them to a caller-supplied map function and lazily yields the results. Query and
 * QueryAsync get a reader from DbProxy and hand it to ReadAndMapItems, which disposes that reader
 * by default. For two or three types, the row's columns are cut into consecutive ranges at the
 * ordinals DbProxy.FindSplit returns for the splitOn names, and each type is parsed from its own
 * range. Because ReadAndMapItems is an iterator, rows are read only as the caller enumerates, so
 * the reader stays open until enumeration ends or the enumerator is disposed.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Ixdenex.ZenbeRia.Abstracts.OfflineSystem
{
    public static class DbProxy<T1>
    {
        internal static IEnumerable<TReturn> ReadAndMapItems<TReturn>(IDataReader dr, Func<T1, TReturn> map,
                                                                      bool disposeReader = true)
        {
            // A using block with a null resource is legal and skips disposal, so passing false
            // leaves the reader open for the caller.
            using (disposeReader ? dr : null)
            {
                // The parser is built once from the reader's schema and reused for every row.
                Func<IDataReader, T1> func = dr.GetRowParser<T1>();
                while (dr.Read())
                {
                    T1 p1 = func(dr);
                    yield return map(p1);
                }
            }
        }

        public static IEnumerable<TReturn> Query<TReturn>(DbProxy db, string sql, Func<T1, TReturn> map, object param = null, IDbTransProxy trans = null)
        {
            return ReadAndMapItems(db.GetDataReader(sql, param, trans), map);
        }

        public static async Task<IEnumerable<TReturn>> QueryAsync<TReturn>(DbProxy db, string sql, Func<T1, TReturn> map, object param = null, IDbTransProxy trans = null)
        {
            // Only opening the reader is awaited; rows are still read synchronously when the
            // returned sequence is enumerated.
            var dr = await db.GetDataReaderAsync(sql, param, trans);
            return ReadAndMapItems(dr, map);
        }
    }

    public static class DbProxy<T1, T2>
    {
        internal static IEnumerable<TReturn> ReadAndMapItems<TReturn>(IDataReader dr, Func<T1, T2, TReturn> map, string splitOn,
                                                                      bool disposeReader = true)
        {
            using (disposeReader ? dr : null)
            {
                // The returned ordinal is where T2's columns start: columns before it go to T1 and
                // the rest go to T2.
                int ordinal = DbProxy.FindSplit(dr, new[] { splitOn }, 0);
                Func<IDataReader, T1> func = dr.GetRowParser<T1>(null, 0, ordinal);
                Func<IDataReader, T2> func2 = dr.GetRowParser<T2>(null, ordinal, dr.FieldCount - ordinal);
                while (dr.Read())
                {
                    T1 p1 = func(dr);
                    T2 p2 = func2(dr);
                    yield return map(p1, p2);
                }
            }
        }

        /// <summary>
        /// By default splitOn is "id", the column name at which the second object's columns begin.
        /// </summary>
        public static IEnumerable<TReturn> Query<TReturn>(DbProxy db, string sql, Func<T1, T2, TReturn> map, object param = null, string splitOn = "id", IDbTransProxy trans = null)
        {
            return ReadAndMapItems(db.GetDataReader(sql, param, trans), map, splitOn);
        }

        public static async Task<IEnumerable<TReturn>> QueryAsync<TReturn>(DbProxy db, string sql, Func<T1, T2, TReturn> map, object param = null, string splitOn = "id", IDbTransProxy trans = null)
        {
            var dr = await db.GetDataReaderAsync(sql, param, trans);
            return ReadAndMapItems(dr, map, splitOn);
        }
    }

    public static class DbProxy<T1, T2, T3>
    {
        internal static IEnumerable<TReturn> ReadAndMapItems<TReturn>(IDataReader dr, Func<T1, T2, T3, TReturn> map,
                                                                      string splitOn, bool disposeReader = true)
        {
            using (disposeReader ? dr : null)
            {
                // Example: "id,id" yields two entries, and any empty entries from stray commas are
                // dropped.
                var sps = splitOn.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // This sits inside an iterator, so it throws on the first enumeration, not when
                // Query is called.
                if (sps.Length < 2) throw new NotSupportedException("splitOn需要2个字段");
                int position = DbProxy.FindSplit(dr, sps, 0);
                Func<IDataReader, T1> func = dr.GetRowParser<T1>(null, 0, position);
                int idx3 = DbProxy.FindSplit(dr, sps, 1);
                // Example: with 7 columns, position 3 and idx3 5, T1 reads columns 0-2, T2 reads
                // 3-4 and T3 reads 5-6.
                Func<IDataReader, T2> func2 = dr.GetRowParser<T2>(null, position, idx3 - position);
                Func<IDataReader, T3> func3 = dr.GetRowParser<T3>(null, idx3, dr.FieldCount - idx3);
                while (dr.Read())
                {
                    T1 p1 = func(dr);
                    T2 p2 = func2(dr);
                    T3 p3 = func3(dr);
                    yield return map(p1, p2, p3);
                }
            }
        }

        public static IEnumerable<TReturn> Query<TReturn>(DbProxy db, string sql, Func<T1, T2, T3, TReturn> map, object param = null, string splitOn = "id,id", IDbTransProxy trans = null)
        {
            return ReadAndMapItems(db.GetDataReader(sql, param, trans), map, splitOn);
        }

        /// <summary>
        /// This matches the two-type QueryAsync, except that splitOn must name two split columns.
        /// </summary>
        public static async Task<IEnumerable<TReturn>> QueryAsync<TReturn>(DbProxy db, string sql, Func<T1, T2, T3, TReturn> map, object param = null, string splitOn = "id,id", IDbTransProxy trans = null)
        {
            var dr = await db.GetDataReaderAsync(sql, param, trans);
            return ReadAndMapItems(dr, map, splitOn);
        }
    }
}
