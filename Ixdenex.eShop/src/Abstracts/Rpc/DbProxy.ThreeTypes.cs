/*
 * Maps each row of a three-part SQL result onto three object types and combines them through a
 * caller-supplied function. Query and QueryAsync get a reader from DbProxy and pass it to
 * ReadAndMapItems, which finds the split columns, builds one Dapper row parser per segment and
 * yields mapped results lazily.
 */
namespace Ixdenex.eShop.Abstracts.Rpc
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Threading.Tasks;
    using Dapper;
    using Newtonsoft.Json;
    using GalriDex;

    /// <summary>
    /// DbProxy
    /// </summary>
    public static class DbProxy<T1, T2, T3>
    {
        /// <summary>
        /// Because this is an iterator method, nothing runs until the result is enumerated,
        /// including the split lookup and the exception below.
        /// </summary>
        internal static IEnumerable<TReturn> ReadAndMapItems<TReturn>(IDataReader dr, Func<T1, T2, T3, TReturn> map, string splitOn, bool disposeReader = true)
        {
            Func<IDataReader, T1> readFirst;
            Func<IDataReader, T2> readSecond;
            Func<IDataReader, T3> readThird;

            // Empty entries are dropped, so "id,,id" still gives two names. Any names beyond the
            // second are ignored.
            string[] items = splitOn.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (items.Length < 2)
                throw new NotSupportedException("Multi-mapping requires two split columns.");
            int secondIndex = DbProxy.FindSplit(dr, items[0].Trim(), 1);
            readFirst = SqlMapper.GetRowParser<T1>(dr, null, 0, secondIndex, false);
            // This search starts just past the second segment's first column, so a repeated name
            // such as "id,id" can resolve to a later column.
            int thirdIndex = DbProxy.FindSplit(dr, items[1].Trim(), secondIndex + 1);
            readSecond = SqlMapper.GetRowParser<T2>(dr, null, secondIndex, thirdIndex - secondIndex, false);
            // T3 takes every remaining column through the last field.
            readThird = SqlMapper.GetRowParser<T3>(dr, null, thirdIndex, dr.FieldCount - thirdIndex, false);

            if (disposeReader)
            {
                // The reader is disposed when enumeration finishes or when the enumerator is
                // disposed early.
                using (dr)
                {
                    while (dr.Read())
                    {
                        var first = readFirst(dr);
                        var second = readSecond(dr);
                        yield return map(first, second, readThird(dr));
                    }
                }
            }
            else
            {
                // On this path the caller keeps ownership of the reader and must close it.
                while (dr.Read())
                {
                    var first = readFirst(dr);
                    var second = readSecond(dr);
                    yield return map(first, second, readThird(dr));
                }
            }
        }

        public static IEnumerable<TReturn> Query<TReturn>(string sql, Func<T1, T2, T3, TReturn> map, object param = null, string splitOn = "id,id", IDbTransProxy trans = null)
        {
            return ReadAndMapItems(DbProxy.GetDataReader(sql, param, trans), map, splitOn);
        }
        public static async Task<IEnumerable<TReturn>> QueryAsync<TReturn>(string sql, Func<T1, T2, T3, TReturn> map, object param = null, string splitOn = "id,id", IDbTransProxy trans = null)
        {
            IDataReader rd = await DbProxy.GetDataReaderAsync(sql, param, trans);
            // Rows are read synchronously, only when the returned sequence is enumerated after the
            // await.
            return ReadAndMapItems(rd, map, splitOn);
        }

    }

}
