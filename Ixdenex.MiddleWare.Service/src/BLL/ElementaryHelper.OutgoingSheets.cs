/*
 * Reads sale sheets in a date range as master rows plus their detail rows, groups each master's
 * details under it by sheet number, and serializes the resulting list. Both query methods build a
 * master select and a detail select, add the same sheet_date range clause when both bounds are
 * given, run both queries on one open connection, then match details to each master in memory with
 * DataTable.Select. The first returns UTF-8 bytes of either compressed text or JSON; the second
 * returns the JSON string. Both use EscapeSqlValue for the date literals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

using System.Web;
using System.ServiceModel;
using System.ServiceModel.Web;
using Ixdenex.Global;
using Tiger.NewHandler;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL
{
	/// <summary>
	/// 出货
	/// </summary>
	internal partial class ElementaryHelper
	{
		/// <summary>
		/// 查询-订货出货数据0904
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static W82RetMsg GetBaseSaleSheetByOne(out byte[] data, bool isCompress, object startDate, object endDate)
		{
			W82RetMsg retM = new W82RetMsg();
			List<W82CoSaleSheet> list = new List<W82CoSaleSheet>();
			
			try
			{
				List<SqlParameter> _params = new List<SqlParameter>();
				var strSqlSelect = CreateSqlHelper.GetAttributeSql(new W82CoSaleSheetMaster(), SqlType.Select, ref _params);
			
			
				// An empty generated select ends the call at once with State false and data null,
				// before any connection is opened.
				if (string.IsNullOrEmpty(strSqlSelect))
				{
					data = null;
					retM.State = false;
					retM.Msg = "发现无Attribute信息";
					return retM;
				}
				string strWhere = "";
				// Passing DBNull.Value for either bound leaves strWhere empty, so all rows are
				// read. A null reference is not DBNull.Value, so it takes the filtered branch with
				// an empty literal.
				if (startDate != DBNull.Value && endDate != DBNull.Value) // 得到一段时间的数据
				{
					strWhere = " (sheet_date >='" + EscapeSqlValue(startDate) + "' and sheet_date<='" + EscapeSqlValue(endDate) + "')";
				}
				// strWhere starts with a space, so the result reads "... where (sheet_date >='x'
				// and sheet_date<='y')".
				strSqlSelect = strSqlSelect + (strWhere.Length > 0 ? " where" + strWhere : "");

				var strSqlSelect2 = CreateSqlHelper.GetAttributeSql(new W82CoSaleSheetDetail(), SqlType.Select, ref _params);

				// Details are joined to co_sale_sheet_master so the same sheet_date clause can
				// filter them by their master's date. This relies on the generated detail select
				// naming its table a. Ordering by sheet number then inv_seq keeps each sheet's
				// lines in sequence.
				strSqlSelect2 = strSqlSelect2 + " inner join co_sale_sheet_master on a.sheet_no=co_sale_sheet_master.sheet_no" + (strWhere.Length > 0 ? " where" + strWhere : "") + " order by a.sheet_no,a.inv_seq"; 
				
				using (IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection())
				{
			
					connection.Open();
					// Both queries run on the single connection opened above, which the using
					// block disposes.
					DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(connection, strSqlSelect, null);
					DataSet ds2 = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(connection, strSqlSelect2, null);
					
					
					if ((ds != null && ds.Tables.Count > 0) || (ds.Tables[0].Rows.Count > 0))
					{
						if ((ds2 != null && ds2.Tables.Count > 0) || (ds2.Tables[0].Rows.Count > 0))
						{
							#region List<W82CoSaleSheet>
							W82CoSaleSheet scrsh = new W82CoSaleSheet();
			
							// One W82CoSaleSheet is filled per master row, added to the list, then
							// replaced by a fresh instance so list entries never share an object.
							foreach (DataRow dr in ds.Tables[0].Rows)
							{
								W82CoSaleSheetMaster scrsm = new W82CoSaleSheetMaster();
								scrsm = (W82CoSaleSheetMaster)CreateSqlHelper.SetVal(scrsm, dr);
								// A master without a sheet number is skipped and its message kept
								// in Msg. State is set back to true before returning, so the call
								// still reports success, carrying the last such message.
								if (string.IsNullOrEmpty(scrsm.sheet_no))
								{
									retM.State = false;
									retM.Msg = "订单OrderSheets编号不能为空";
									continue;
								}
								scrsh.Master = scrsm;
								if (scrsh.Master != null)
								{
									List<W82CoSaleSheetDetail> details = new List<W82CoSaleSheetDetail>();

									// Quotes in the sheet number are doubled for the DataTable
									// filter expression, so A'B is matched as 'A''B'.
									DataRow[] dls = ds2.Tables[0].Select("sheet_no = '" + scrsm.sheet_no.Replace("'", "''") + "'");

									for (int i = 0; i < dls.Length; i++)
									{
										W82CoSaleSheetDetail scrsd = new W82CoSaleSheetDetail();
										DataRow drz = dls[i];
										scrsd = (W82CoSaleSheetDetail)CreateSqlHelper.SetVal(scrsd, drz);
										// A detail row without a sheet number is left out of this
										// sheet's array in the same way as a master.
										if (string.IsNullOrEmpty(scrsd.sheet_no))
										{
											retM.State = false;
											retM.Msg = "订单OrderSheet_Detail编号不能为空";
											continue;
										}
										
										details.Add(scrsd);
									}
									scrsh.Details = details.ToArray();
								}
								list.Add(scrsh);
								scrsh = new W82CoSaleSheet();
							}
							#endregion
						}
					}
					if (isCompress)
					{
						// With compression, the list's compressed text is UTF-8 encoded; otherwise
						// its JSON text is encoded directly. An empty list still produces data.
						data = Encoding.UTF8.GetBytes(list.CompressToString(CompressionMode.Compress));
					}
					else
					{
						data = Encoding.UTF8.GetBytes(list.ToJson());
					}
					retM.State = true;
					return retM;
				}
				
			}
			
			catch (System.Exception ex)
			{
				// An exception from the queries or the mapping is logged and turned into State
				// false with data null, so no partial list is returned.
				Ixdenex.MiddleWare.Business.LogService.Logger.WriteErrorLog("Loger", "传入过来的值：" + ex.ToString());
				data = null;
				retM.Msg="对象为空或表示层出现了异常";
				retM.State = false;
				return retM;
			}
		}

		/// <summary>
		/// 查询-订货出货数据
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static W82RetMsg GetBaseSaleSheetByTwo(out string data, object startDate, object endDate)
		{
			W82RetMsg retM = new W82RetMsg();
			List<W82CoSaleSheet> list = new List<W82CoSaleSheet>();
			
			try
			{
				List<SqlParameter> _params = new List<SqlParameter>();
				var strSqlSelect = CreateSqlHelper.GetAttributeSql(new W82CoSaleSheetMaster(), SqlType.Select, ref _params);
			
			
				if (string.IsNullOrEmpty(strSqlSelect))
				{
					data = null;
					retM.State = false;
					retM.Msg = "发现无Attribute信息";
					return retM;
				}
				string strWhere = "";
				if (startDate != DBNull.Value && endDate != DBNull.Value) // 得到一段时间的数据
				{
					strWhere = " (sheet_date >='" + EscapeSqlValue(startDate) + "' and sheet_date<='" + EscapeSqlValue(endDate) + "')";
				}
				strSqlSelect = strSqlSelect + (strWhere.Length > 0 ? " where" + strWhere : "");

				var strSqlSelect2 = CreateSqlHelper.GetAttributeSql(new W82CoSaleSheetDetail(), SqlType.Select, ref _params);

				// Unlike the first method there is no join: the date clause is applied to the
				// detail select itself, so the detail query must expose its own sheet_date column.
				strSqlSelect2 = strSqlSelect2 + (strWhere.Length > 0 ? " where" + strWhere : "") + " order by sheet_no,inv_seq"; 
				
				using (IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection())
				{
			
					connection.Open();
					DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(connection, strSqlSelect, null);
					DataSet ds2 = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(connection, strSqlSelect2, null);
					
					
					if ((ds != null && ds.Tables.Count > 0) || (ds.Tables[0].Rows.Count > 0))
					{
						if ((ds2 != null && ds2.Tables.Count > 0) || (ds2.Tables[0].Rows.Count > 0))
						{
							#region List<W82CoSaleSheet>
							W82CoSaleSheet scrsh = new W82CoSaleSheet();
			
							foreach (DataRow dr in ds.Tables[0].Rows)
							{
								W82CoSaleSheetMaster scrsm = new W82CoSaleSheetMaster();
								scrsm = (W82CoSaleSheetMaster)CreateSqlHelper.SetVal(scrsm, dr);
								if (string.IsNullOrEmpty(scrsm.sheet_no))
								{
									retM.State = false;
									retM.Msg = "订单OrderSheets编号不能为空";
									continue;
								}
								scrsh.Master = scrsm;
								if (scrsh.Master != null)
								{
									List<W82CoSaleSheetDetail> details = new List<W82CoSaleSheetDetail>();

									DataRow[] dls = ds2.Tables[0].Select("sheet_no = '" + scrsm.sheet_no.Replace("'", "''") + "'");

									for (int i = 0; i < dls.Length; i++)
									{
										W82CoSaleSheetDetail scrsd = new W82CoSaleSheetDetail();
										DataRow drz = dls[i];
										scrsd = (W82CoSaleSheetDetail)CreateSqlHelper.SetVal(scrsd, drz);
										if (string.IsNullOrEmpty(scrsd.sheet_no))
										{
											retM.State = false;
											retM.Msg = "订单OrderSheet_Detail编号不能为空";
											continue;
										}

										details.Add(scrsd);
									}
									scrsh.Details = details.ToArray();
								}
								list.Add(scrsh);
								scrsh = new W82CoSaleSheet();
							}
							#endregion
						}
					}
					// The JSON string is returned as is, with no compression option.
					data = list.ToJson();
					retM.State = true;
					return retM;
				}
				
			}
			
			catch (System.Exception ex)
			{
				Ixdenex.MiddleWare.Business.LogService.Logger.WriteErrorLog("Loger", "传入过来的值：" + ex.ToString());
				data = null;
				retM.Msg="对象为空或表示层出现了异常";
				retM.State = false;
				return retM;
			}
		}

		private static string EscapeSqlValue(object value)
		{
			// Convert.ToString turns the value into text, with null giving an empty string. It
			// then doubles each single quote so the value stays inside its '...' literal, e.g. A'B
			// becomes A''B.
			return Convert.ToString(value).Replace("'", "''");
		}
	}
}
