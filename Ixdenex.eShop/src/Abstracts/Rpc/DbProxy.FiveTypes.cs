/*
 * Turns each row of a five-way joined query into five objects and passes them to a caller-supplied
 * combiner. The split names in splitOn cut the row's columns into five consecutive ranges, with
 * each boundary found by DbProxy.FindSplit. A Dapper row parser is built for each range before any
 * rows are read. Query and QueryAsync open a reader through DbProxy and hand it to
 * ReadAndMapItems, which yields results lazily.
 */
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Data;
using Dapper;

namespace Ixdenex.eShop.Abstracts.Rpc
{
    public static class DbProxy<T1, T2, T3, T4, T5>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IEnumerable<TReturn> ReadAndMapItems<TReturn>(System.Data.IDataReader dr, Func<T1, T2, T3, T4, T5, TReturn> map,
            string splitOn, bool disposeReader = true)
        {
            Func<IDataReader, T1> mapYy = null;
            Func<IDataReader, T2> mapZz = null;
            var mapzZ = default(Func<IDataReader, T3>);
            var mapzzZ = default(Func<IDataReader, T4>);
            var mapzzzz = default(Func<IDataReader, T5>);

            // Empty entries are dropped, so fewer than four non-empty names throw, and names after
            // the fourth are ignored.
            var ressplit = splitOn.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (ressplit.Length >= 4)
            {
                // T1 always starts at column 0, and the search for its boundary starts at column
                // 1; each range length is the next boundary minus the previous one, e.g.
                // boundaries 2 and 5 give T2 columns 2 to 4.
                int xtf = DbProxy.FindSplit(dr, ressplit[0].Trim(), 1);
                mapYy = dr.GetRowParser<T1>(null, 0, xtf);

                #region Level2
                {
                    var kr = DbProxy.FindSplit(dr, ressplit[1].Trim(), xtf + 1);
                    mapZz = dr.GetRowParser<T2>(null, xtf, kr - xtf);

                    #region Level3
                    {
                        var miq = DbProxy.FindSplit(dr, ressplit[2].Trim(), kr + 1);
                        mapzZ = dr.GetRowParser<T3>(null, kr, miq - kr);

                        #region Level4
                        {
                            var zrtp = DbProxy.FindSplit(dr, ressplit[3].Trim(), miq + 1);
                            mapzzZ = dr.GetRowParser<T4>(null, miq, zrtp - miq);

                            // T5 takes every column from the fourth boundary up to FieldCount.
                            var finalC = dr.GetRowParser<T5>(null, zrtp, dr.FieldCount - zrtp);
                            mapzzzz = finalC;
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion
            }
            else
            {
                throw new NotSupportedException("只支持4个嵌套");
            }

            // A null using target is legal, so with disposeReader false the caller keeps ownership
            // of the reader; otherwise it closes when enumeration ends or the enumerator is
            // disposed.
            using (disposeReader ? dr : null)
            {
                while (dr.Read())
                {
                    var kp1 = mapYy(dr);
                    var kp2 = mapZz(dr);
                    var kp3 = mapzZ(dr);
                    var kp4 = mapzzZ(dr);
                    var kp5 = mapzzzz(dr);
                    yield return map(kp1, kp2, kp3, kp4, kp5);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<TReturn> Query<TReturn>(string sql, Func<T1, T2, T3, T4, T5, TReturn> map,
            object param = null, string splitOn = "id,id,id,id", IDbTransProxy trans = null)
        {
            var dr = DbProxy.GetDataReader(sql, param, trans);

            // As an iterator, ReadAndMapItems runs nothing, not even the split check, until
            // enumerated, so its NotSupportedException appears then.
            var re = ReadAndMapItems(dr, map, splitOn);

            return re;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async static Task<IEnumerable<TReturn>> QueryAsync<TReturn>(string sql, Func<T1, T2, T3, T4, T5, TReturn> map,
            object param = null, string splitOn = "id,id,id,id", IDbTransProxy trans = null)
        {
            // Only opening the reader is awaited; rows are read synchronously when the result is
            // enumerated.
            var dr = await DbProxy.GetDataReaderAsync(sql, param, trans);

            var re = ReadAndMapItems(dr, map, splitOn);

            return re;
        }
    }
}
