/*
 * Runs SQL through DbProxy and turns each result row into a caller-chosen value: Dapper parses the
 * row into T1, then the supplied map converts it. Both query methods hand their reader to a lazy
 * iterator, so rows are read only as the result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Dapper;

namespace Ixdenex.eShop.Abstracts.Rpc
{
    public static class DbProxy<T1>
    {
        internal static IEnumerable<TReturn> ReadAndMapItems<TReturn>(IDataReader dr, Func<T1, TReturn> map, bool disposeReader = true)
        {
            var parser = dr.GetRowParser<T1>();

            // Disposal happens when enumeration finishes or the enumerator is disposed.
            if (disposeReader)
            {
                using (dr)
                {
                    while (dr.Read())
                    {
                        yield return map(parser.Invoke(dr));
                    }
                }
            }
            else
            {
                while (dr.Read())
                {
                    yield return map(parser.Invoke(dr));
                }
            }
        }

        public static IEnumerable<TReturn> Query<TReturn>(string sql, Func<T1, TReturn> map, object param = null, IDbTransProxy trans = null)
        {
            var dr = DbProxy.GetDataReader(sql, param, trans);
            return ReadAndMapItems(dr, map);
        }

        public static async Task<IEnumerable<TReturn>> QueryAsync<TReturn>(string sql, Func<T1, TReturn> map, object param = null, IDbTransProxy trans = null)
        {
            var dr = await DbProxy.GetDataReaderAsync(sql, param, trans);
            // Only obtaining the reader is awaited; rows are still read synchronously during
            // enumeration.
            return ReadAndMapItems(dr, map);
        }
    }
}
