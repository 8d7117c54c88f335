/*
 * Maps each data-reader row, split into seven consecutive column groups, to one result through the
 * caller's seven-argument function. Query and QueryAsync open a reader on a DbProxy and pass it to
 * ReadAndMapItems, where the split names mark where groups T2 to T7 begin.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dapper;

namespace Ixdenex.ZenbeRia.Abstracts.OfflineSystem
{
	public static class DbProxy<T1, T2, T3, T4, T5, T6, T7>
	{
		#region SyncMethod

		/// <summary>
		/// As an iterator, none of this body runs until the result is first enumerated, not even
		/// the splitOn check. The finally block then disposes the reader, unless disposeReader is
		/// false, when enumeration ends or the enumerator is disposed.
		/// </summary>
		internal static IEnumerable<TReturn> ReadAndMapItems<TReturn>(IDataReader dr, Func<T1, T2, T3, T4, T5, T6, T7, TReturn> map, string splitOn, bool disposeReader = true)
		{
			var states = splitOn.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

			// Only the first six entries are used, one boundary for each group after T1.
			if (states.Length < 6)
			{
				throw new NotSupportedException("splitOn需要6个字段");
			}

			var t1State = DbProxy.FindSplit(dr, states, 0);
			var parseT1 = SqlMapper.GetRowParser<T1>(dr, null, 0, t1State, false);

			var t2State = DbProxy.FindSplit(dr, states, 1);
			// Each group spans from the previous boundary up to the next one; e.g. boundaries at
			// columns 3 and 7 give T2 the four columns 3 to 6.
			var parseT2 = SqlMapper.GetRowParser<T2>(dr, null, t1State, t2State - t1State, false);

			var t3State = DbProxy.FindSplit(dr, states, 2);
			var parseT3 = SqlMapper.GetRowParser<T3>(dr, null, t2State, t3State - t2State, false);

			var t4State = DbProxy.FindSplit(dr, states, 3);
			var parseT4 = SqlMapper.GetRowParser<T4>(dr, null, t3State, t4State - t3State, false);

			var t5State = DbProxy.FindSplit(dr, states, 4);
			var parseT5 = SqlMapper.GetRowParser<T5>(dr, null, t4State, t5State - t4State, false);

			var t6State = DbProxy.FindSplit(dr, states, 5);
			var parseT6 = SqlMapper.GetRowParser<T6>(dr, null, t5State, t6State - t5State, false);

			// T7 takes every remaining column after the sixth boundary.
			var parseT7 = SqlMapper.GetRowParser<T7>(dr, null, t6State, dr.FieldCount - t6State, false);

			try
			{
				while (dr.Read())
				{
					var t1 = parseT1(dr);
					var t2 = parseT2(dr);
					var t3 = parseT3(dr);
					var t4 = parseT4(dr);
					var t5 = parseT5(dr);
					var t6 = parseT6(dr);
					var t7 = parseT7(dr);

					yield return map(t1, t2, t3, t4, t5, t6, t7);
				}
			}
			finally
			{
				if (disposeReader)
				{
					dr.Dispose();
				}
			}
		}

		public static IEnumerable<TReturn> Query<TReturn>(DbProxy db, string sql, Func<T1, T2, T3, T4, T5, T6, T7, TReturn> map, object param = null, string splitOn = "id,id,id,id,id,id", IDbTransProxy trans = null)
		{
			var dr = db.GetDataReader(sql, param, trans);

			return ReadAndMapItems(dr, map, splitOn);
		}

		#endregion

		#region Async方法

		public static async Task<IEnumerable<TReturn>> QueryAsync<TReturn>(DbProxy db, string sql, Func<T1, T2, T3, T4, T5, T6, T7, TReturn> map, object param = null, string splitOn = "id,id,id,id,id,id", IDbTransProxy trans = null)
		{
			// Only opening the reader is awaited; rows are read synchronously while the returned
			// sequence is enumerated.
			var dr = await db.GetDataReaderAsync(sql, param, trans);

			return ReadAndMapItems(dr, map, splitOn);
		}

		#endregion
	}
}
