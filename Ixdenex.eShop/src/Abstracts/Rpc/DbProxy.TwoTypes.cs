/*
 * Maps each row of a query onto two typed objects and merges them through a caller's map function.
 * Query and QueryAsync get a data reader from DbProxy and pass it to ReadAndMapItems, which splits
 * the columns at a named column and yields results lazily.
 */
using Dapper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Ixdenex.eShop.Abstracts.Rpc
{
    public static class DbProxy<T1, T2>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<TReturn> ReadAndMapItems<TReturn>(
            IDataReader dr, Func<T1, T2, TReturn> map, string splitOn, bool disposeReader = true)
        {
            Func<IDataReader, T1> dr1 = null;
            Func<IDataReader, T2> dr2 = null;

            // A null using target is allowed, so with disposeReader false the reader stays open
            // for the caller.
            using (disposeReader ? dr : null)
            {
                var index = DbProxy.FindSplit(dr, splitOn, 1);
                // Column index is where T2's columns start: five columns split at 2 give T1
                // columns 0–1 and T2 columns 2–4.
                dr1 = Dapper.SqlMapper.GetRowParser<T1>(dr, default(Type), 0, index);
                dr2 = Dapper.SqlMapper.GetRowParser<T2>(dr, default(Type), index, dr.FieldCount - index);

                while (dr.Read())
                {
                    var typed1 = dr1(dr);
                    var typed2 = dr2(dr);
                    yield return map(typed1, typed2);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TReturn> Query<TReturn>(
            string sql, Func<T1, T2, TReturn> map, object param = default(object), string splitOn = "id",
            IDbTransProxy trans = default(IDbTransProxy))
        {
            return ReadAndMapItems(DbProxy.GetDataReader(sql, param, trans), map, splitOn, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<IEnumerable<TReturn>> QueryAsync<TReturn>(
            string sql, Func<T1, T2, TReturn> map, object param = default(object), string splitOn = "id",
            IDbTransProxy trans = default(IDbTransProxy))
        {
            // Only the reader is awaited; rows are read and the reader disposed later, as the
            // caller enumerates.
            return ReadAndMapItems(await DbProxy.GetDataReaderAsync(sql, param, trans), map, splitOn, true);
        }
    }
}
