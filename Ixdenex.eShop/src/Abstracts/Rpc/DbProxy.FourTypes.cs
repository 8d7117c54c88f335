/*
 * Maps each row of a query result into four objects that sit side by side in its columns, then
 * passes them to a caller's map function. Query and QueryAsync get a data reader from DbProxy and
 * hand it to ReadAndMapItems. ReadAndMapItems cuts the columns at the named split columns and
 * builds one row parser per part before any row is read. Rows are yielded lazily, so reading and
 * disposal happen as the caller enumerates.
 */
using Dapper;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Ixdenex.eShop.Abstracts.Rpc
{
    public static class DbProxy<T1,T2,T3,T4>
    {
        internal static IEnumerable<TReturn> ReadAndMapItems<TReturn>(IDataReader dr,
            Func<T1, T2, T3, T4, TReturn> map, string splitOn, bool disposeReader = true)
        {
            IDataReader reader = dr;

            var splits = splitOn.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Three split names are needed to cut four parts; any names after the third are
            // ignored.
            if (splits.Length < 3)
            {
                throw new NotSupportedException();
            }

            int currentPos = 0;

            // Each search starts one past the previous boundary, so repeated names such as
            // "id,id,id" match successive columns: with id at 0, 3, 7 and 10 the parts are 0–2,
            // 3–6, 7–9 and 10 to the end.
            var splitIdx = DbProxy.FindSplit(reader, splits[0].Trim(), currentPos + 1);
            Func<IDataReader, T1> tfirst = SqlMapper.GetRowParser<T1>(dr, null, currentPos, splitIdx - currentPos, false);
            currentPos = splitIdx;

            splitIdx = DbProxy.FindSplit(reader, splits[1].Trim(), currentPos + 1);
            Func<IDataReader, T2> tsecond = SqlMapper.GetRowParser<T2>(dr, null, currentPos, splitIdx - currentPos, false);
            currentPos = splitIdx;

            splitIdx = DbProxy.FindSplit(reader, splits[2].Trim(), currentPos + 1);
            Func<IDataReader, T3> tthird = SqlMapper.GetRowParser<T3>(dr, null, currentPos, splitIdx - currentPos, false);
            currentPos = splitIdx;

            // The fourth part takes every remaining column.
            Func<IDataReader, T4> tfourth = SqlMapper.GetRowParser<T4>(dr, null, currentPos, reader.FieldCount - currentPos, false);

            try
            {
                while (dr.Read())
                {
                    var t1 = tfirst(dr);

                    T2 t2 = tsecond(dr);

                    T3 t3 = tthird(dr);

                    T4 t4 = tfourth(dr);

                    yield return map(t1,t2,t3,t4);
                }
            }
            finally
            {
                // Runs when enumeration finishes or the enumerator is disposed early.
                if (disposeReader)
                {
                    dr.Dispose();
                }
            }
        }

        public static IEnumerable<TReturn> Query<TReturn>(string sql, Func<T1, T2, T3, T4, TReturn> map,
               object param = null, string splitOn="id,id,id", IDbTransProxy trans=null)
        {
            var dr = DbProxy.GetDataReader(sql, param, trans);
            return ReadAndMapItems(dr, map, splitOn);
        }

        public static async Task<IEnumerable<TReturn>> QueryAsync<TReturn>(string sql, Func<T1, T2, T3, T4, TReturn> map,
               object param = null, string splitOn = "id,id,id", IDbTransProxy trans = null)
        {
            var dr = await DbProxy.GetDataReaderAsync(sql, param, trans);
            // Only fetching the reader is awaited; rows are read synchronously when the returned
            // sequence is enumerated.
            return ReadAndMapItems(dr, map, splitOn);
        }
    }
}
