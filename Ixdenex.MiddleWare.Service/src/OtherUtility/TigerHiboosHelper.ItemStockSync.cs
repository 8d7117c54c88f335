/*
 * Pulls item master data and stock quantities from the local SQL Server database and pushes them
 * upstream in throttled batches of 50. QueryAndUploadItems builds one item query with optional
 * time and class-exclusion filters, maps long category codes to a shorter level through
 * cache.Classes, uploads every batch, then saves a new sync time. InventoryUpdate calls
 * DoStockUpload, then PrepareStockData (which recomputes the calculation range through a stored
 * procedure), then DoStockUpload again. The methods share the cache object (Config, Classes,
 * WeightMaps) and the prefixed system options they write.
 */
using Dapper;
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Tiger.Utility.DbAccess;
using Ixdenex.MiddleWare.Business.LogService;
using System.Runtime.CompilerServices;

namespace Ixdenex.MiddleWare.Service.OtherUtility {
	public static partial class TigerHiboosHelper {
		/// <summary>
		/// Returns false at the first failing query, unmapped category or upload. Nothing is
		/// uploaded until every row's category has been mapped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool QueryAndUploadItems(object cn, DateTime? lastUpdateTime) {
			var param = new DynamicParameters();
			var timeClause = "";
			// With a null lastUpdateTime, no time filter is added, so every item passing the
			// category and class filters is selected.
			if (lastUpdateTime != null) {
				timeClause = "     and  A.LastUpdateDate >= @LastUpdateDate\r\n";
				param.Add("LastUpdateDate", lastUpdateTime, DbType.DateTime, ParameterDirection.Input, null);
			}
			// An exclusion filter opens with "and" either way, since the main select already has
			// a where clause.
			if (cache.Config.ExcludeClasses.Length > 0) {
				// A non-empty timeClause already ends in a line break, so the exclusion is
				// appended on a new line rather than replacing the time filter.
				if (timeClause.Length == 0) {
					timeClause = "     and ";
				}
				else {
					timeClause += "    and ";
				}
				timeClause += "(B.ClassNo is null or B.ClassNo not in (";
				// The text returned by BuildExcludeFilter goes inside the "not in" list. param is
				// passed along with it. Items whose category row has a null ClassNo are kept.
				timeClause += BuildExcludeFilter(param);
				timeClause += "\r\n))";
			}
            #region check if there are hiboos categories with wrong CategorySource/CategoryErp info
            // The saved sync time comes from the category table, not from t_Item. It is the larger
            // of the two maxima over category rows missing CategorySource or CategoryErp. For
            // example, if the first query gives null and the second gives T, the result is T.
            DateTime? newLastUpdateTime;
            var getWrongCategorySql = @"
select max(CategoryErpUpdate) [Time] from t_Hiboos_Category where CategorySource is null or CategoryErp is null
;
select max(CategorySourceUpdate) [Time] from t_Hiboos_Category where CategorySource is null or CategoryErp is null
";
			try {
				using (var reader = SqlMapper.QueryMultiple((IDbConnection)cn, getWrongCategorySql)) {
					newLastUpdateTime = reader.Read<DateTime?>().FirstOrDefault();
					var t2 = reader.Read<DateTime?>().FirstOrDefault();
					if (t2 != null && (newLastUpdateTime == null || t2.Value > newLastUpdateTime.Value)) {
						newLastUpdateTime = t2.Value;
					}
				}
			}
			catch (Exception ex) {
				WriteErrorLog("查询有CategorySource/CategoryErp异常的分类信息异常。", ex);
				return false;
			}
            #endregion
            #region fetch items to be uploaded
            // When nonstandard items are not uploaded, the TS set only holds codes from categories
            // that have a CategoryErp. Otherwise it holds every category's non-null source-or-ERP
            // code.
            string limitClause = cache.Config.UploadNonstandardItems ? "" : "where  CategoryErp is not null";
			var commandText = string.Format(
@"
;with TS as
(
select * from (
select  isnull(A.CategorySource, A.CategoryErp) venderCategoryCodeLevel3, isnull(A.CategorySourceName, A.CategoryErpName) venderCategoryNameLevel3
from   t_Hiboos_Category A 
{0}
) T where venderCategoryCodeLevel3 is not null
)
select  A.ItemNo outSkuId,
        A.ItemName itemName,
        B.Descript venderCategoryNameLevel3,
        convert(char(4),'0000') venderCategoryCodeLevel2,
        'all' shop,
        '10' barcode,
        convert(nvarchar(256), null) classification,
        A.Brand brand,
        ltrim(rtrim(A.Model)) model,
        B.ClassTier,
        A.Prop1 unitName,
        A.Weight weight,
        A.NetWeight netLoad,
        A.ProducingArea rawplace,
        A.SdTaxRate taxType,
        A.RetailFlag skuNature,
        A.Status2 storageMode,
        convert(decimal(19,4),null) birDiscounRate,
        convert(decimal(19,4),null) birPurchaseRate,
        convert(decimal(19,4),null) nwsDiscounRate,
        convert(decimal(19,4),null) nwsPurchaseRate,
        convert(decimal(19,4),null) airDiscounRate,
        convert(decimal(19,4),null) airPurchaseRate,
        convert(decimal(19,4),null) cwsDiscounRate,
        convert(decimal(19,4),null) cwsPurchaseRate,
        convert(decimal(19,4),null) sguDiscounRate,
        convert(decimal(19,4),null) sguPurchaseRate,
        convert(decimal(20,4),null) shinningRightsLength,
        convert(char(4), null) unitId,
        convert(char(4), null) unitCode,
convert(nvarchar(256), null) creatorName,
convert(varchar(20), null) warehouseCode,
convert(varchar(256), null) classNo,
convert(nvarchar(256), null) className,
B.CategoryErp,
isnull(A.CategorySource, A.CategoryErp) venderCategoryCodeLevel3,
isnull(A.CategorySourceName, A.CategoryErpName) venderCategoryNameLevel3
  from t_Item A
  join t_Hiboos_Category B
    on A.ClassNo = B.ClassNo
 where isnull(B.CategorySource, B.CategoryErp) in (select venderCategoryCodeLevel3 from TS)
",
limitClause);

			// commandText ends inside the final select's where clause, so the filters are attached
			// to the end of that where clause.
			var replacement = "";
			if (timeClause.Length > 0) {
				replacement = timeClause;
			}
			commandText += replacement;

			ItemUploadRequest[] requests;
			try {
				requests = SqlMapper.Query<ItemUploadRequest>((IDbConnection)cn, commandText, param).ToArray();
			}
			catch (Exception ex) {
				WriteErrorLog("查询商品分类信息异常。", ex);
				return false;
			}

			foreach (var r in requests)
			{
				// Codes longer than ClassTiers*2 are cut to that length and renamed from the
				// cache. For example, with ClassTiers 3, "01020304" becomes "010203". Codes of
				// that length or shorter are kept as they are.
				if (r.venderCategoryCodeLevel3 != null && r.venderCategoryCodeLevel3.Length > cache.Config.ClassTiers * 2)
				{
					var code = r.venderCategoryCodeLevel3.Substring(0, cache.Config.ClassTiers * 2);
					string name;
					if (!cache.Classes.TryGetValue(code, out name))
					{
						// A cache miss triggers one reload of the class map. A code still missing
						// afterwards fails the whole run.
						cache.Classes = RefreshClasses(cn);	//刷新本地缓存
						if (!cache.Classes.TryGetValue(code, out name))	//还是找不到
						{
							Logger.WriteTOBPLog("ItemIncrementalUpdate", "skip_item_due_to_miss_class", string.Format("商品编码‘{0}’所属分类‘{1}’未关联到商品分类‘{2}’。", r.outSkuId, r.venderCategoryCodeLevel3, code));
							return false;
						}
					}
					r.venderCategoryCodeLevel3 = code;
					r.venderCategoryNameLevel3 = name;
				}
			}
			#endregion

			// i counts uploaded items and j counts batches. time marks when the previous batch
			// started, and SleepForUploadItems receives the milliseconds elapsed since then.
			var i = 0;
			var j = 0;
			var time = DateTime.Now;
			while (i < requests.Length) {
				var list = requests.Skip(i).Take(50).ToArray();
				try {
					if (j++ == 0) {
						time = DateTime.Now;
					}
					else {
						SleepForUploadItems((int)DateTime.Now.Subtract(time).TotalMilliseconds);
						time = DateTime.Now;
					}
					var rst = UploadItems(list);
					if (rst.success) {
						// i only advances on success. A later failure returns false after earlier
						// batches were already sent, and the sync time below is not saved.
						i += list.Length;
						Logger.WriteTOBPLog("ItemIncrementalUpdate", "success", string.Format("成功上传{0}个商品资料。", list.Length));
					}
					else {
						csr("Hiboos返回异常", rst.msg + "\r\n" + rst.rawdata);
						return false;
					}
				}
				catch (Exception ex) {
					Logger.WriteTOBPLog("ItemIncrementalUpdate", "上传商品信息时出现异常", ex.ToString());
					return false;
				}
			}
			#region update last update time
			// The time is stored as a Ticks string. When no category lacks source or ERP info,
			// newLastUpdateTime is null and the stored time is left unchanged.
			if (newLastUpdateTime != null) {
				GlobalHelper._Global.SetSysOptionValue(AppendPrefix("Items_Last_Update"), newLastUpdateTime.Value.Ticks.ToString());
                cache.Config.PrevSyncTime_Items = newLastUpdateTime.Value;
			}
			#endregion
			return true;
		}

		/// <summary>
		/// The connection is opened here and disposed once QueryAndUploadItems returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool ItemIncrementalUpdate(DateTime? lastUpdateTime) {
			using (var cn = (SqlConnection)((DbExecutor)GlobalHelper._Global.GetDBHelper()).GetConnection()) {
				return QueryAndUploadItems(cn, lastUpdateTime);
			}
		}

		/// <summary>
		/// Unless this is a full sync, stock data already pending is uploaded first. Then the range
		/// is recomputed and uploaded again. A result of 0 (nothing to send) counts as success;
		/// only -1 fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool InventoryUpdate(object branchNo, bool forceFullSync) {
			if (!forceFullSync && DoStockUpload(branchNo) == -1) {
				return false;
			}
			if (!PrepareStockData(branchNo, forceFullSync)) {
				return false;
			}
			return DoStockUpload(branchNo) != -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool PrepareStockData(object branchNo, bool forceFullSync) {
			var cn = (SqlConnection)((DbExecutor)GlobalHelper._Global.GetDBHelper()).GetConnection();	//本地连接
			try {
				#region
				// Deleting every calculation range makes the range query below find no segment.
				if (forceFullSync) {
					// 强制进行完整的同步，应先清理计算点
					try {
						cn.Execute("delete from t_Hiboos_CalcRange", null);
					}
					catch (Exception ex) {
						WriteErrorLog("清理计算点异常。", ex);
						return false;
					}
				}

				// Reads the end flow numbers of the segment with the highest SegmentNo.
				var cmdText = @"
select max(ToInoutflowNo) InoutflowNo, max(ToSaleflowNo) SaleflowNo from (
select top 1 ToInoutflowNo, ToSaleflowNo from t_Hiboos_CalcRange
order by SegmentNo desc
) T";
				StockSyncPoint sp;
				try {
					sp = SqlMapper.Query<StockSyncPoint>(cn, cmdText, null).First();
				}
				catch (Exception ex) {
					WriteErrorLog("查询时间点异常。", ex);
					return false;
				}

				// The calculation is skipped when the latest segment ends exactly at the flow
				// numbers stored by the last successful preparation.
				if (!forceFullSync && sp.InoutflowNo == cache.Config.InoutFlowNoLast && sp.SaleflowNo == cache.Config.SaleFlowNoLast) {
					return true;	//跳过计算
				}
				var param = new DynamicParameters();
				param.Add("BranchNo", branchNo, DbType.AnsiString, ParameterDirection.Input, null);
				// A full sync passes 0 for both flow numbers instead of the cached last values.
				param.Add("InoutflowNoLast", forceFullSync ? 0 : cache.Config.InoutFlowNoLast, DbType.Int32, ParameterDirection.Input, null);
				param.Add("SaleflowNoLast", forceFullSync ? 0 : cache.Config.SaleFlowNoLast, DbType.Int32, ParameterDirection.Input, null);

				cmdText = "up_Hiboos_UpdateCalcRange";
				try {
					// The procedure gets a 240-second command timeout.
					cn.Execute(cmdText, param, null, 240, CommandType.StoredProcedure);
				}
				catch (Exception ex) {
					WriteErrorLog("计算增量范围异常。", ex);
					return false;
				}

				// The stored values are the segment ends read before the procedure ran, not
				// anything the procedure produced.
				GlobalHelper._Global.SetSysOptionValue(AppendPrefix("Stock_Last_Update_Inout"), sp.InoutflowNo.ToString());
				GlobalHelper._Global.SetSysOptionValue(AppendPrefix("Stock_Last_Update_Sale"), sp.SaleflowNo.ToString());
				cache.Config.InoutFlowNoLast = sp.InoutflowNo;
				cache.Config.SaleFlowNoLast = sp.SaleflowNo;
				#endregion
				return true;
			}
			finally {
				// The finally block disposes the connection on every return path, including the
				// early returns above.
				if (cn != null) cn.Dispose();
			}
		}

		/// <summary>
		/// Returns -1 on failure, 0 when the procedure yields no rows, or otherwise the number of
		/// distinct items uploaded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int DoStockUpload(object branchNo) {
			int s, d;
            var cn = (SqlConnection)((DbExecutor)GlobalHelper._Global.GetDBHelper()).GetConnection();	//本地连接
			try {
				#region 读取库存数据
				#region 获取库存数据
				var cmdText = "up_Hiboos_GetStockData";
				var param = new DynamicParameters();
				param.Add("BranchNo", branchNo, DbType.AnsiString, ParameterDirection.Input, null);

				var inventories = new Dictionary<string, decimal>();
				try {
					// Rows are mapped onto Key and Value by column name. A duplicate key makes
					// ToDictionary throw, which is caught and reported as -1.
					inventories = SqlMapper.Query<KeyValuePair<string, decimal>>(cn, cmdText, param, commandType: CommandType.StoredProcedure).ToDictionary(t => t.Key, t => t.Value);
				}
				catch (Exception ex) {
					WriteErrorLog("查询商品库存出现异常。", ex);
					return -1;
				}
				#endregion
				if (inventories.Count == 0) return 0;	//没有新增的库存信息

				#region 逐个查询每个商品的重量，以便计算总重量
				var list = new List<InventoryRequestItemWrapper>();
				foreach (var kv in inventories) {
					// The uploaded qty is the stock multiplied by the item's weight factor,
					// truncated to int; for example, 2.5 × 4 gives 10. Without a factor, even
					// after a reload, the stock itself is truncated, so 2.9 becomes 2.
					if (cache.WeightMaps.TryGetValue(kv.Key, out d)) {
						s = (int)(kv.Value * d);
					}
					else {
						cache.WeightMaps = RefreshWeightMaps(cn);
						if (cache.WeightMaps.TryGetValue(kv.Key, out d)) {
							s = (int)(kv.Value * d);
						}
						else {
							s = (int)kv.Value;
						}
					}
					list.Add(
						new InventoryRequestItemWrapper() {
							item = new InventoryRequestItem() { qty = s, outSkuId = kv.Key, skuId = kv.Key },
							value = kv.Value
						}
					);
				}
				#endregion
				#endregion

				#region upload to hiboos
				var i = 0;
				var req = new InventoryUploadRequest(branchNo);
				var time = DateTime.Now;
				// Each pass sends the first 50 entries and then drops them. The same request
				// object is reused with its data replaced.
				for (; list.Count > 0; list = list.Skip(50).ToList()) {
					var items = list.Take(50).ToArray();
					req.data = items.Select(t => t.item).ToArray();
					if (i++ == 0) {
						time = DateTime.Now;
					}
					else {
						SleepForUploadItems((int)DateTime.Now.Subtract(time).TotalMilliseconds);
						time = DateTime.Now;
					}
					var rst = UploadInventory(req);
					if (rst.success) {
						Logger.WriteTOBPLog("ItemIncrementalUpdate", "success", string.Format("成功上传{0}个商品库存信息。", req.data.Length));
					}
					else {
						// A response marked unsuccessful is still accepted when it returns entries
						// and every one has 实际结果 equal to "1".
						if (rst.data.Length > 0 && rst.data.All(t => t.实际结果 == "1")) {
							Logger.WriteTOBPLog("ItemIncrementalUpdate", "success", string.Format("成功上传{0}个商品库存信息。", req.data.Length));
						}
						else {
							csr("InventoryStockDataUpload_UploadStockData", rst.msg + "\r\n" + rst.rawdata);
							return -1;
						}
					}

					#region 库存快照
					// After each accepted batch, the snapshot rows for this branch and these items
					// are deleted and reinserted with the raw stock value, not the weighted qty.
					// For example, two items produce "in (@outSkuId0, @outSkuId1)" and an insert
					// of two selects joined by union all.
					param = new DynamicParameters();
					param.Add("BranchNo", branchNo, DbType.AnsiString, ParameterDirection.Input, null);
					var sb = new StringBuilder("delete from t_Hiboos_Stock_Data where BranchNo = @BranchNo and outSkuId in (\r\n");
					var ins = new StringBuilder();
					#region 添加存量信息
					var j = 0;
					foreach (var kv in items) {
						var outSkuId = "outSkuId" + j;
						var qty = "qty" + j;
						param.Add(outSkuId, kv.item.outSkuId, DbType.String, ParameterDirection.Input, null);
						param.Add(qty, kv.value, DbType.Decimal, ParameterDirection.Input, null);

						if (j == 0) {
							sb.AppendFormat("@{0}\r\n", outSkuId);
							ins.AppendFormat("insert into t_Hiboos_Stock_Data(BranchNo, outSkuId, qty)\r\nselect @BranchNo, @{0}, @{1}\r\n", outSkuId, qty);
						}
						else {
							sb.AppendFormat(", @{0}\r\n", outSkuId);
							ins.Append("union all\r\n");
							ins.AppendFormat("select @BranchNo, @{0}, @{1}\r\n", outSkuId, qty);
						}
						j++;
					}
					sb.Append(")\r\n");
					sb.Append(ins.ToString());
					#endregion
					#endregion
					try {
						// A snapshot failure returns -1 even though this batch and earlier ones
						// were already uploaded.
						cn.Execute(sb.ToString(), param);
					}
					catch (Exception ex) {
						WriteErrorLog("保存库存快照异常。", ex);
						return -1;
					}
				}
				#endregion

				return inventories.Count;
			}
			finally {
				if (cn != null) cn.Dispose();
			}
		}
    }
}
