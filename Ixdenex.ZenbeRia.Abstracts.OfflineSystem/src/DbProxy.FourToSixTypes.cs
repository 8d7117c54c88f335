/*
 * Maps each row of a data reader into four, five or six objects of different types and combines
 * them through a caller-supplied function. Query and QueryAsync obtain a reader from a DbProxy
 * instance and hand it to ReadAndMapItems. ReadAndMapItems turns the comma-separated splitOn names
 * into column boundaries through DbProxy.FindSplit and builds one Dapper row parser per type over
 * each column range. It then streams rows, so the reader is consumed only while the returned
 * sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dapper;
using System.Threading.Tasks;

namespace Ixdenex.ZenbeRia.Abstracts.OfflineSystem
{

    /// <summary>
    /// Four-type variant; the T1 to T4 column slices lie side by side in that order in each row.
    /// </summary>
    public static class DbProxy<T1, T2, T3, T4>
    {
        /// <summary>
        /// Runs as an iterator, so splitting, validation and parser construction happen only when
        /// enumeration starts, not when this method is called.
        /// </summary>
        internal static IEnumerable<TReturn> ReadAndMapItems<TReturn>(IDataReader dr, Func<T1, T2, T3, T4, TReturn> map, string splitOn, bool disposeReader = true)
        {
            // Empty entries are dropped, so "id,,id" counts as two names and fails the check
            // below.
            var splits = splitOn.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Four types need three boundaries; any names beyond the third are ignored.
            if (splits.Length < 3)
            {
                throw new NotSupportedException("splitOn需要3个字段");
            }

            Func<IDataReader, T1> rp1;
            {
                int s1 = DbProxy.FindSplit(dr, splits, 0);
                // T1 takes columns from 0 up to the first boundary. For a 10-column row with
                // boundaries 3, 5 and 8, T1 reads columns 0 to 2, T2 reads 3 to 4, T3 reads 5 to 7
                // and T4 reads 8 to 9.
                rp1 = dr.GetRowParser<T1>(null, 0, s1, false);
            }
            Func<IDataReader, T2> rp2;
            {
                int s2 = DbProxy.FindSplit(dr, splits, 1);
                // Each block recomputes the boundaries it needs because every block has its own
                // scope; a slice's length is the next boundary minus its start.
                int s1 = DbProxy.FindSplit(dr, splits, 0);
                rp2 = dr.GetRowParser<T2>(null, s1, s2 - s1, false);
            }
            Func<IDataReader, T3> rp3;
            {
                int s3 = DbProxy.FindSplit(dr, splits, 2);
                int s2 = DbProxy.FindSplit(dr, splits, 1);
                rp3 = dr.GetRowParser<T3>(null, s2, s3 - s2, false);
            }
            Func<IDataReader, T4> rp4;
            {
                int s3 = DbProxy.FindSplit(dr, splits, 2);
                // The last type has no closing name, so its slice runs to the end of the row:
                // FieldCount minus its start, 10 − 8 = 2 in the example above.
                rp4 = dr.GetRowParser<T4>(null, s3, dr.FieldCount - s3, false);
            }

            // With disposeReader true, the reader is closed once enumeration finishes or the
            // enumerator is disposed. With false, closing it is left to the caller.
            if (disposeReader) using (dr)
                {
                    while (dr.Read())
                    {
                        // Parsers run in column order on the current row, and map sees each row's
                        // objects before the next Read.
                        T1 result1 = rp1(dr);
                        T2 result2 = rp2(dr);
                        T3 result3 = rp3(dr);
                        T4 result4 = rp4(dr);
                        yield return map(result1, result2, result3, result4);
                    }
                }
            else
            {
                while (dr.Read())
                {
                    T1 result1 = rp1(dr);
                    T2 result2 = rp2(dr);
                    T3 result3 = rp3(dr);
                    T4 result4 = rp4(dr);
                    yield return map(result1, result2, result3, result4);
                }
            }
        }

        /// <summary>
        /// The defaults assume each later type's slice starts at a column named id. The reader is
        /// passed with disposeReader left true, so enumerating the result closes it.
        /// </summary>
        public static IEnumerable<TReturn> Query<TReturn>(DbProxy db, string sql, Func<T1, T2, T3, T4, TReturn> map, object param = null, string splitOn = "id,id,id", IDbTransProxy trans = null)
        {
            // The reader is open from here, but no row is read until the caller enumerates the
            // result.
            var dr = db.GetDataReader(sql, param, trans);
            return ReadAndMapItems<TReturn>(dr, map, splitOn);
        }
        /// <summary>
        /// Only obtaining the reader is awaited; the rows are still read synchronously as the
        /// returned sequence is enumerated.
        /// </summary>
        public static async Task<IEnumerable<TReturn>> QueryAsync<TReturn>(DbProxy db, string sql, Func<T1, T2, T3, T4, TReturn> map, object param = null, string splitOn = "id,id,id", IDbTransProxy trans = null)
        {
            var dr = await db.GetDataReaderAsync(sql, param, trans);
            return ReadAndMapItems<TReturn>(dr, map, splitOn);
        }
    }
    /// <summary>
    /// Five-type variant; the same slicing scheme applies, with four boundaries.
    /// </summary>
    public static class DbProxy<T1, T2, T3, T4, T5>
    {
        internal static IEnumerable<TReturn> ReadAndMapItems<TReturn>(IDataReader dr, Func<T1, T2, T3, T4, T5, TReturn> map, string splitOn, bool disposeReader = true)
        {
            var splits = splitOn.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Five types need four boundaries, and the check only runs once enumeration begins.
            if (splits.Length < 4)
            {
                throw new NotSupportedException("splitOn需要4个字段");
            }

            Func<IDataReader, T1> rp1;
            {
                int s1 = DbProxy.FindSplit(dr, splits, 0);
                rp1 = dr.GetRowParser<T1>(null, 0, s1, false);
            }
            Func<IDataReader, T2> rp2;
            {
                int s2 = DbProxy.FindSplit(dr, splits, 1);
                int s1 = DbProxy.FindSplit(dr, splits, 0);
                rp2 = dr.GetRowParser<T2>(null, s1, s2 - s1, false);
            }
            Func<IDataReader, T3> rp3;
            {
                int s3 = DbProxy.FindSplit(dr, splits, 2);
                int s2 = DbProxy.FindSplit(dr, splits, 1);
                rp3 = dr.GetRowParser<T3>(null, s2, s3 - s2, false);
            }
            Func<IDataReader, T4> rp4;
            {
                int s4 = DbProxy.FindSplit(dr, splits, 3);
                int s3 = DbProxy.FindSplit(dr, splits, 2);
                // T4 now ends at the fourth boundary rather than running to the end of the row,
                // because T5 follows it.
                rp4 = dr.GetRowParser<T4>(null, s3, s4 - s3, false);
            }
            Func<IDataReader, T5> rp5;
            {
                int s4 = DbProxy.FindSplit(dr, splits, 3);
                // T5 takes everything from the fourth boundary up to FieldCount.
                rp5 = dr.GetRowParser<T5>(null, s4, dr.FieldCount - s4, false);
            }

            // The same disposal rule applies as in the four-type variant: the reader is closed
            // only here, at the end of enumeration, when disposeReader is true.
            if (disposeReader) using (dr)
                {
                    while (dr.Read())
                    {
                        T1 result1 = rp1(dr);
                        T2 result2 = rp2(dr);
                        T3 result3 = rp3(dr);
                        T4 result4 = rp4(dr);
                        T5 result5 = rp5(dr);
                        yield return map(result1, result2, result3, result4, result5);
                    }
                }
            else
            {
                while (dr.Read())
                {
                    T1 result1 = rp1(dr);
                    T2 result2 = rp2(dr);
                    T3 result3 = rp3(dr);
                    T4 result4 = rp4(dr);
                    T5 result5 = rp5(dr);
                    yield return map(result1, result2, result3, result4, result5);
                }
            }
        }

        /// <summary>
        /// The default splitOn holds four names to match the four boundaries the check requires.
        /// </summary>
        public static IEnumerable<TReturn> Query<TReturn>(DbProxy db, string sql, Func<T1, T2, T3, T4, T5, TReturn> map, object param = null, string splitOn = "id,id,id,id", IDbTransProxy trans = null)
        {
            var dr = db.GetDataReader(sql, param, trans);
            return ReadAndMapItems<TReturn>(dr, map, splitOn);
        }
        public static async Task<IEnumerable<TReturn>> QueryAsync<TReturn>(DbProxy db, string sql, Func<T1, T2, T3, T4, T5, TReturn> map, object param = null, string splitOn = "id,id,id,id", IDbTransProxy trans = null)
        {
            var dr = await db.GetDataReaderAsync(sql, param, trans);
            return ReadAndMapItems<TReturn>(dr, map, splitOn);
        }
    }
    /// <summary>
    /// Six-type variant with five boundaries; T6 takes the remaining columns.
    /// </summary>
    public static class DbProxy<T1, T2, T3, T4, T5, T6>
    {
        internal static IEnumerable<TReturn> ReadAndMapItems<TReturn>(IDataReader dr, Func<T1, T2, T3, T4, T5, T6, TReturn> map, string splitOn, bool disposeReader = true)
        {
            var splits = splitOn.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Fewer than five non-empty names throws NotSupportedException when enumeration
            // starts.
            if (splits.Length < 5)
            {
                throw new NotSupportedException("splitOn需要5个字段");
            }

            Func<IDataReader, T1> rp1;
            {
                int s1 = DbProxy.FindSplit(dr, splits, 0);
                rp1 = dr.GetRowParser<T1>(null, 0, s1, false);
            }
            Func<IDataReader, T2> rp2;
            {
                int s2 = DbProxy.FindSplit(dr, splits, 1);
                int s1 = DbProxy.FindSplit(dr, splits, 0);
                rp2 = dr.GetRowParser<T2>(null, s1, s2 - s1, false);
            }
            Func<IDataReader, T3> rp3;
            {
                int s3 = DbProxy.FindSplit(dr, splits, 2);
                int s2 = DbProxy.FindSplit(dr, splits, 1);
                rp3 = dr.GetRowParser<T3>(null, s2, s3 - s2, false);
            }
            Func<IDataReader, T4> rp4;
            {
                int s4 = DbProxy.FindSplit(dr, splits, 3);
                int s3 = DbProxy.FindSplit(dr, splits, 2);
                rp4 = dr.GetRowParser<T4>(null, s3, s4 - s3, false);
            }
            Func<IDataReader, T5> rp5;
            {
                int s5 = DbProxy.FindSplit(dr, splits, 4);
                int s4 = DbProxy.FindSplit(dr, splits, 3);
                // For boundaries 2, 4, 6, 8 and 10 in a 12-column row, T5 reads columns 8 to 9,
                // giving a length of 10 − 8 = 2.
                rp5 = dr.GetRowParser<T5>(null, s4, s5 - s4, false);
            }
            Func<IDataReader, T6> rp6;
            {
                int s5 = DbProxy.FindSplit(dr, splits, 4);
                // Continuing that example, T6 starts at column 10 and its length is 12 − 10 = 2.
                rp6 = dr.GetRowParser<T6>(null, s5, dr.FieldCount - s5, false);
            }

            // As in the other variants, when disposeReader is true the reader is disposed on
            // completion or early disposal of the enumerator.
            if (disposeReader) using (dr)
                {
                    while (dr.Read())
                    {
                        T1 result1 = rp1(dr);
                        T2 result2 = rp2(dr);
                        T3 result3 = rp3(dr);
                        T4 result4 = rp4(dr);
                        T5 result5 = rp5(dr);
                        T6 result6 = rp6(dr);
                        yield return map(result1, result2, result3, result4, result5, result6);
                    }
                }
            else
            {
                while (dr.Read())
                {
                    T1 result1 = rp1(dr);
                    T2 result2 = rp2(dr);
                    T3 result3 = rp3(dr);
                    T4 result4 = rp4(dr);
                    T5 result5 = rp5(dr);
                    T6 result6 = rp6(dr);
                    yield return map(result1, result2, result3, result4, result5, result6);
                }
            }
        }

        /// <summary>
        /// The default splitOn holds five names to match the five boundaries the six-type check
        /// requires.
        /// </summary>
        public static IEnumerable<TReturn> Query<TReturn>(DbProxy db, string sql, Func<T1, T2, T3, T4, T5, T6, TReturn> map, object param = null, string splitOn = "id,id,id,id,id", IDbTransProxy trans = null)
        {
            var dr = db.GetDataReader(sql, param, trans);
            return ReadAndMapItems<TReturn>(dr, map, splitOn);
        }
        public static async Task<IEnumerable<TReturn>> QueryAsync<TReturn>(DbProxy db, string sql, Func<T1, T2, T3, T4, T5, T6, TReturn> map, object param = null, string splitOn = "id,id,id,id,id", IDbTransProxy trans = null)
        {
            // After the await, mapping is deferred exactly as in the synchronous Query, and the
            // reader closes when enumeration ends.
            var dr = await db.GetDataReaderAsync(sql, param, trans);
            return ReadAndMapItems<TReturn>(dr, map, splitOn);
        }
    }
}
