/*
 * Maps each row of a result set spanning six column groups to one caller-built object, in the
 * manner of Dapper's multi-mapping. Query and QueryAsync get a data reader from DbProxy and hand
 * it to ReadAndMapItems. ReadAndMapItems cuts the columns into six contiguous ranges at the named
 * split columns and builds one Dapper row parser per range. Rows are read lazily, so the reader is
 * consumed only as the caller enumerates the result.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dapper;

namespace Ixdenex.eShop.Abstracts.Rpc
{
    public static class DbProxy<T1, T2, T3, T4, T5, T6>
    {
        internal static IEnumerable<TReturn> ReadAndMapItems<TReturn>(IDataReader dr, Func<T1, T2, T3, T4, T5, T6, TReturn> map, string splitOn, bool disposeReader = true)
        {
            var p = splitOn.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // Fewer than five split names throws; any names after the fifth are ignored.
            if (p.Length < 5)
                throw new NotSupportedException("[RPC 错误]: 返回结果必须包含6个表，且分割点为：" + string.Join(",", p));

            // Each search is given a start one column past the previous boundary, so a repeated
            // name such as id can resolve to a later column.
            int s1 = DbProxy.FindSplit(dr, p[0].Trim(), 1);
            var p1 = Dapper.SqlMapper.GetRowParser<T1>(dr, null, 0, s1);
            int e1s2 = DbProxy.FindSplit(dr, p[1].Trim(), s1 + 1);

            // Each range runs from the previous boundary up to the next one; with boundaries at
            // columns 3 and 7, T2 covers columns 3 to 6, a length of 7 - 3 = 4.
            var p2 = Dapper.SqlMapper.GetRowParser<T2>(dr, null, s1, e1s2 - s1);
            int e2s3 = DbProxy.FindSplit(dr, p[2].Trim(), e1s2 + 1);

            var p3 = Dapper.SqlMapper.GetRowParser<T3>(dr, null, e1s2, e2s3 - e1s2);
            int e3s4 = DbProxy.FindSplit(dr, p[3].Trim(), e2s3 + 1);

            var p4 = Dapper.SqlMapper.GetRowParser<T4>(dr, null, e2s3, e3s4 - e2s3);
            int e4s5 = DbProxy.FindSplit(dr, p[4].Trim(), e3s4 + 1);

            var p5 = Dapper.SqlMapper.GetRowParser<T5>(dr, null, e3s4, e4s5 - e3s4);
            // T6 takes every column from the last boundary to the end of the row.
            var p6 = Dapper.SqlMapper.GetRowParser<T6>(dr, null, e4s5, dr.FieldCount - e4s5);

            if (disposeReader)
            {
                using (dr)
                {
                    while (dr.Read())
                    {
                        var a1 = p1(dr);
                        var b1 = p2(dr);
                        var c1 = p3(dr);
                        var d1 = p4(dr);
                        var e1 = p5(dr);
                        var e2 = p6(dr);

                        yield return map(a1, b1, c1, d1, e1, e2);
                    }
                }
            }
            else
            {
                // With disposeReader false, the caller keeps ownership of the reader and must
                // dispose it.
                while (dr.Read())
                {
                    var a1 = p1(dr);
                    var b1 = p2(dr);
                    var c1 = p3(dr);
                    var d1 = p4(dr);
                    var e1 = p5(dr);
                    var e2 = p6(dr);

                    yield return map(a1, b1, c1, d1, e1, e2);
                }
            }
        }

        public static IEnumerable<TReturn> Query<TReturn>(
            string sql,
             Func<T1, T2, T3, T4, T5, T6, TReturn> map,
            object param = null,
            string splitOn = "id,id,id,id,id",
            IDbTransProxy trans = null)
        {
            var cmd = DbProxy.GetDataReader(sql, param, trans);

            // Nothing is read here; rows are parsed only when the returned sequence is enumerated.
            return ReadAndMapItems<TReturn>(cmd, map, splitOn);
        }

        public static async Task<IEnumerable<TReturn>> QueryAsync<TReturn>(
            string sql,
            Func<T1, T2, T3, T4, T5, T6, TReturn> map,
             object param = null,
             string splitOn = "id,id,id,id,id",
            IDbTransProxy trans = null)
        {
            // Only fetching the reader is awaited; rows are still read synchronously during
            // enumeration.
            var cmd = await DbProxy.GetDataReaderAsync(sql, param, trans);

            return ReadAndMapItems<TReturn>(cmd, map, splitOn);
        }
    }
}
