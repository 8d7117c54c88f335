/*
 * Reads, deletes and updates rows of the TY_UNITTCLASS and TY_UNITTINFO tables through the shared
 * database helper reached via GlobalHelper._Global. The two getters open a connection, run a full
 * or UPDATEDATE-filtered select, map each row into a model, then return the list as UTF-8 JSON
 * bytes, compressed on request. The delete and update methods each use a single key column, and
 * the updates build their SET clause from caller-named properties read by reflection. Every method
 * reports its outcome in a W82RetMsg (State plus Msg) and catches exceptions instead of throwing
 * them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL
{
	internal partial class ElementaryHelper
	{
		/// <summary>
		/// Rows are read while the connection is open, but JSON serialization and compression
		/// happen only after the finally block has disposed it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static W82RetMsg TYGetALLClassInfo(out byte[] data, bool isCompress, object endDate)
		{
			W82RetMsg result = default(W82RetMsg);
			List<W82TYClassInfo> list = new List<W82TYClassInfo>();
			try
			{
				IDbConnection safeDbConnection = GlobalHelper._Global.GetDBHelper().GetConnection();
				try
				{
					// RefreshConnection runs on the fresh connection before any query is issued.
					ElementaryHelper.RefreshConnection(safeDbConnection);
					string sql = "SELECT * FROM TY_UNITTCLASS";
					SqlParameter sqlParameter = null;
					if (!endDate.IsNullOrEmpty())
					{
						// Given endDate, only rows whose UPDATEDATE is at or after it are returned;
						// with no endDate every row is returned.
						sql = "SELECT * FROM TY_UNITTCLASS WHERE UPDATEDATE>=@UPDATEDATE";
						sqlParameter = new SqlParameter("@UPDATEDATE", endDate);
					}
					IDataReader dataReader;
					// The unfiltered query passes null instead of a parameter array.
					if (sqlParameter == null)
					{
						dataReader = GlobalHelper._Global.GetDBHelper().ExecuteReader(safeDbConnection, sql, null);
					}
					else
					{
						dataReader = GlobalHelper._Global.GetDBHelper().ExecuteReader(safeDbConnection, sql, new IDbDataParameter[]
						{
							sqlParameter
						});
					}
					// The reader is disposed at the end of this block, before the finally block
					// disposes the connection beneath it.
					using (dataReader)
					{
						while (dataReader.Read())
						{
							W82TYClassInfo w82TYClassInfo;
							w82TYClassInfo = default(W82TYClassInfo);
							// CreateDataProcessor maps the current row into a model, so the list
							// keeps the reader's row order.
							w82TYClassInfo = (W82TYClassInfo)dataReader.CreateDataProcessor<W82TYClassInfo>();
							list.Add(w82TYClassInfo);
						}
					}
				}
				finally
				{
					if (safeDbConnection != null)
					{
						safeDbConnection.Dispose();
					}
				}
				if (isCompress)
				{
					data = Ixdenex.Global.JsonTools.Compression(Encoding.UTF8.GetBytes(list.ToJson()), CompressionMode.Compress);
				}
				else
				{
					data = Encoding.UTF8.GetBytes(list.ToJson());
				}
				result.State = true;
				return result;
			}
			catch (Exception)
			{
				data = null;
				result.Msg = "获取班次信息失败。";
				result.State = false;
				return result;
			}
		}

		/// <summary>
		/// A missing key is rejected before the database is touched. Affected rows are not counted,
		/// so deleting a CLASSNO that does not exist still reports success.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static W82RetMsg TYDeleteClassInfo(object classNo)
		{
			W82RetMsg result = default(W82RetMsg);
			if (classNo.IsNullOrEmpty())
			{
				result.Msg = "没有提供ClassNo,删除班次失败。";
				result.State = false;
				return result;
			}
			try
			{
				GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("DELETE FROM TY_UNITTCLASS WHERE CLASSNO=@CLASSNO", new SqlParameter[]
				{
					new SqlParameter("@CLASSNO", classNo)
				});
				result.State = true;
				result.Msg = "成功。";
				return result;
			}
			catch (Exception ex)
			{
				// The full exception goes only to the log; the caller receives a fixed message.
				Tiger.Utility.LogHelper.WriteLog("数据层：", "删除班次失败," + ex.ToString());
				result.Msg = "删除班次失败，请重试。";
				result.State = false;
				return result;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static W82RetMsg TYUpdateClassInfo(object classNo, object editColumns, W82TYClassInfo newClassInfo)
		{
			W82RetMsg result = default(W82RetMsg);
			string sql = "UPDATE TY_UNITTCLASS SET CLASSNO=@CLASSNO";
			// editColumns is counted as a string sequence here and then cast to string[] below, so
			// callers must pass a string array.
			if (classNo.IsNullOrEmpty() || editColumns == null || ((IEnumerable<string>)editColumns).Count() == 0)
			{
				result.State = false;
				result.Msg = "未提供编辑列。";
				return result;
			}
			Type type = newClassInfo.GetType();
			List<SqlParameter> list = new List<SqlParameter>();
			string[] columns = (string[])editColumns;
			for (int i = 0; i < columns.Length; i++)
			{
				string column = columns[i];
				// Type.GetProperty is case-sensitive and receives the untrimmed name, while the
				// SQL text and parameter name use the trimmed one.
				PropertyInfo property = type.GetProperty(column);
				object value = property.GetValue(newClassInfo, null);
				sql = string.Concat(new string[]
				{
					sql,
					",",
					column.Trim(),
					"=@",
					column.Trim()
				});
				if (property.PropertyType == typeof(bool))
				{
					// A bool is sent as the text "0" or "1", decided by IsFalseValue on its
					// ToString form (for example "False").
					list.Add(new SqlParameter("@" + column.Trim(), IsFalseValue(value.ToString()) ? "0" : "1"));
				}
				else
				{
					// A null property value is stored as an empty string; any other value is
					// stored as its trimmed ToString text.
					list.Add(new SqlParameter("@" + column.Trim(), (value == null) ? "" : value.ToString().Trim()));
				}
			}
			sql += " WHERE CLASSNO=@CLASSNO";
			list.Add(new SqlParameter("@CLASSNO", classNo));
			try
			{
				GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql, list.ToArray());
				result.State = true;
				result.Msg = "成功。";
			}
			catch (Exception ex)
			{
				result.State = false;
				// Unlike the delete path, the full exception text is placed in Msg for the caller,
				// and nothing is logged.
				result.Msg = "失败。" + ex.ToString();
			}
			return result;
		}

		/// <summary>
		/// Same flow as TYGetALLClassInfo, applied to TY_UNITTINFO and mapped into W82TYUnitInfo.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static W82RetMsg TYGetALLUnitInfo(out byte[] data, bool isCompress, object endDate)
		{
			W82RetMsg result = default(W82RetMsg);
			List<W82TYUnitInfo> list = new List<W82TYUnitInfo>();
			try
			{
				IDbConnection safeDbConnection = GlobalHelper._Global.GetDBHelper().GetConnection();
				try
				{
					ElementaryHelper.RefreshConnection(safeDbConnection);
					string sql = "SELECT * FROM TY_UNITTINFO";
					SqlParameter sqlParameter = null;
					if (!endDate.IsNullOrEmpty())
					{
						// Returns only rows whose UPDATEDATE is at or after endDate.
						sql = "SELECT * FROM TY_UNITTINFO WHERE UPDATEDATE>=@UPDATEDATE";
						sqlParameter = new SqlParameter("@UPDATEDATE", endDate);
					}
					IDataReader dataReader;
					if (sqlParameter == null)
					{
						dataReader = GlobalHelper._Global.GetDBHelper().ExecuteReader(safeDbConnection, sql, null);
					}
					else
					{
						dataReader = GlobalHelper._Global.GetDBHelper().ExecuteReader(safeDbConnection, sql, new IDbDataParameter[]
						{
							sqlParameter
						});
					}
					using (dataReader)
					{
						while (dataReader.Read())
						{
							W82TYUnitInfo w82TYUnitInfo = default(W82TYUnitInfo);
							w82TYUnitInfo = (W82TYUnitInfo)dataReader.CreateDataProcessor<W82TYUnitInfo>();
							list.Add(w82TYUnitInfo);
						}
					}
				}
				finally
				{
					if (safeDbConnection != null)
					{
						safeDbConnection.Dispose();
					}
				}
				if (isCompress)
				{
					data = Ixdenex.Global.JsonTools.Compression(Encoding.UTF8.GetBytes(list.ToJson()), CompressionMode.Compress);
				}
				else
				{
					data = Encoding.UTF8.GetBytes(list.ToJson());
				}
				result.State = true;
				return result;
			}
			catch (Exception)
			{
				data = null;
				result.Msg = "获取机组信息失败。";
				result.State = false;
				return result;
			}
		}

		/// <summary>
		/// Keyed on UNITNO. An empty key is refused, and success is reported whether or not a row
		/// matched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static W82RetMsg TYDeleteUnitInfo(object unitNo)
		{
			W82RetMsg result = default(W82RetMsg);
			if (unitNo.IsNullOrEmpty())
			{
				result.Msg = "没有提供UnitNo,删除机组失败。";
				result.State = false;
				return result;
			}
			try
			{
				GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("DELETE FROM TY_UNITTINFO WHERE UNITNO=@UNITNO", new SqlParameter[]
				{
					new SqlParameter("@UNITNO", unitNo)
				});
				result.State = true;
				result.Msg = "成功。";
				return result;
			}
			catch (Exception ex)
			{
				Tiger.Utility.LogHelper.WriteLog("数据层：", "删除机组失败," + ex.ToString());
				result.Msg = "删除机组失败，请重试。";
				result.State = false;
				return result;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static W82RetMsg TYUpdateUnitInfo(object unitNo, object editColumns, W82TYUnitInfo newUnitInfo)
		{
			W82RetMsg result = default(W82RetMsg);
			string sql = "UPDATE TY_UNITTINFO SET UNITNO=@UNITNO";
			if (unitNo.IsNullOrEmpty() || editColumns == null || ((IEnumerable<string>)editColumns).Count() == 0)
			{
				result.State = false;
				result.Msg = "未提供编辑列。";
				return result;
			}
			Type type = newUnitInfo.GetType();
			List<SqlParameter> list = new List<SqlParameter>();
			string[] columns = (string[])editColumns;
			for (int i = 0; i < columns.Length; i++)
			{
				string column = columns[i];
				PropertyInfo property = type.GetProperty(column);
				object value = property.GetValue(newUnitInfo, null);
				sql = string.Concat(new string[]
				{
					sql,
					",",
					column.Trim(),
					"=@",
					column.Trim()
				});
				// Bool properties become "0" or "1"; all other values become trimmed text, with
				// null turned into an empty string.
				if (property.PropertyType == typeof(bool))
				{
					list.Add(new SqlParameter("@" + column.Trim(), IsFalseValue(value.ToString()) ? "0" : "1"));
				}
				else
				{
					list.Add(new SqlParameter("@" + column.Trim(), (value == null) ? "" : value.ToString().Trim()));
				}
			}
			sql += " WHERE UNITNO=@UNITNO";
			list.Add(new SqlParameter("@UNITNO", unitNo));
			try
			{
				GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(sql, list.ToArray());
				result.State = true;
				result.Msg = "成功。";
			}
			catch (Exception ex)
			{
				result.State = false;
				// The exception text is returned in Msg rather than logged.
				result.Msg = "失败。" + ex.ToString();
			}
			return result;
		}
	}
}
