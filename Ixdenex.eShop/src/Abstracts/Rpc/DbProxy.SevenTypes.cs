using Dapper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Ixdenex.eShop.Abstracts.Rpc
{
    /// <summary>
    /// Represents a seven type reader.
    /// </summary>
    /// <typeparam name="T1">The first type parameter.</typeparam>
    /// <typeparam name="T2">The second type parameter.</typeparam>
    /// <typeparam name="T3">The third type parameter.</typeparam>
    /// <typeparam name="T4">The four type parameter.</typeparam>
    /// <typeparam name="T5">The five type parameter.</typeparam>
    /// <typeparam name="T6">The six type parameter.</typeparam>
    /// <typeparam name="T7">The seven type parameter.</typeparam>
    public static class DbProxy<T1, T2, T3, T4, T5, T6, T7>
    {
        /// <summary>
        /// Rows are split into seven column ranges at the ordinals named in splitOn and read
        /// lazily. Because this is an iterator, nothing below runs, not even the splitOn check,
        /// until the caller first enumerates.
        /// </summary>
        internal static IEnumerable<TReturn> ReadAndMapItems<TReturn>(IDataReader dr, System.Func<T1, T2, T3, T4, T5, T6, T7, TReturn> map, string splitOn, bool disposeReader = true)
        {
            var identityStr = splitOn;
            // Any entries after the sixth are ignored.
            var identities = identityStr.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Six split names are needed to mark the seven column ranges. Fewer throw on first
            // enumeration, not at call time.
            if (identities.Length < 6)
                throw new NotSupportedException();

            // Each range starts at one split ordinal and runs up to the next. With FieldCount 10
            // and split ordinals 2,3,5,6,8,9, T1 reads columns 0–1, T2 column 2, T3 columns 3–4,
            // and T7 column 9.
            var nap2Idx = DbProxy.FindSplit(dr, identities[0].Trim(), 1);
            var nap1Func = dr.GetRowParser<T1>(null, 0, nap2Idx);

            var nap3Idx = DbProxy.FindSplit(dr, identities[1].Trim(), nap2Idx + 1);
            var nap2Func = dr.GetRowParser<T2>(null, nap2Idx, nap3Idx - nap2Idx);

            var nap4Idx = DbProxy.FindSplit(dr, identities[2].Trim(), nap3Idx + 1);
            var nap3Func = dr.GetRowParser<T3>(null, nap3Idx, nap4Idx - nap3Idx);

            var nap5Idx = DbProxy.FindSplit(dr, identities[3].Trim(), nap4Idx + 1);
            var nap4Func = dr.GetRowParser<T4>(null, nap4Idx, nap5Idx - nap4Idx);

            var nap6Idx = DbProxy.FindSplit(dr, identities[4].Trim(), nap5Idx + 1);
            var nap5Func = dr.GetRowParser<T5>(null, nap5Idx, nap6Idx - nap5Idx);

            var nap7Idx = DbProxy.FindSplit(dr, identities[5].Trim(), nap6Idx + 1);
            var nap6Func = dr.GetRowParser<T6>(null, nap6Idx, nap7Idx - nap6Idx);

            // The last range runs to the final column, so T7 takes everything after the sixth
            // split column.
            var nap7Func = dr.GetRowParser<T7>(null, nap7Idx, dr.FieldCount - nap7Idx);

            // The parsers are built before the try, so a failed ordinal lookup skips the finally below
            // and leaves the reader open.
            try
            {
                while (dr.Read())
                {
                    var first = nap1Func(dr);
                    var second = nap2Func(dr);
                    var third = nap3Func(dr);
                    var fourth = nap4Func(dr);
                    var fifth = nap5Func(dr);
                    var sixth = nap6Func(dr);
                    var seventh = nap7Func(dr);

                    var full = map(first, second, third, fourth, fifth, sixth, seventh);

                    yield return full;
                }
            }
            finally
            {
                // This runs when enumeration finishes or the enumerator is disposed early.
                if (disposeReader)
                    dr.Dispose();
            }
        }

        #region ADO-sync

        /// <summary>
        /// Executes a query.
        /// </summary>
        /// <typeparam name="TReturn">The type of results to return.</typeparam>
        /// <param name="sql">The SQL to execute for this query.</param>
        /// <param name="map">The map to apply operations.</param>
        /// <param name="param">The parameters to use for this query.</param>
        /// <param name="splitOn">The fields we should split on to read the following objects (optional) &lt;default&gt;: "id,id,id,id,id,id".</param>
        /// <param name="trans">The transaction object to use for the query. &lt;default&gt;: null (optional)</param>
        /// <returns></returns>
        public static IEnumerable<TReturn> Query<TReturn>(string sql, System.Func<T1, T2, T3, T4, T5, T6, T7, TReturn> map, object param = null, string splitOn = "id,id,id,id,id,id", IDbTransProxy trans = null)
        {
            // The reader is opened here, at call time, but is only read and closed as the result
            // is enumerated.
            var dr = DbProxy.GetDataReader(sql, param, trans);
            return ReadAndMapItems(dr, map, splitOn, true);
        }

        #endregion

        #region ASYNC

        /// <summary>
        /// Executes a query asynchronously using Task.
        /// </summary>
        /// <typeparam name="TReturn">The type of results to return.</typeparam>
        /// <param name="sql">The SQL to execute for this query.</param>
        /// <param name="map">The map to apply operations.</param>
        /// <param name="param">The parameters to use for this query.</param>
        /// <param name="splitOn">The fields we should split on to read the following objects (optional) &lt;default&gt;: "id,id,id,id,id,id".</param>
        /// <param name="trans">The transaction object to use for the query. &lt;default&gt;: null (optional)</param>
        /// <returns></returns>
        public static async Task<IEnumerable<TReturn>> QueryAsync<TReturn>(string sql, System.Func<T1, T2, T3, T4, T5, T6, T7, TReturn> map, object param = null, string splitOn = "id,id,id,id,id,id", IDbTransProxy trans = null)
        {
            var dr = await DbProxy.GetDataReaderAsync(sql, param, trans);
            // Only opening the reader is awaited. The returned sequence still reads rows
            // synchronously from the open reader as it is enumerated.
            return ReadAndMapItems(dr, map, splitOn, true);
        }

        #endregion
    }
}
