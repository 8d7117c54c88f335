/*
 * Implements item deletion, loading, enabling and offline-item lookup for the back-end client,
 * with every query scoped to the session's tenant key except those against the offline item table.
 * Each public method runs its work on a task from Task.Factory.StartNew and opens its own
 * connection through DbUtil. Each catches any exception, logs it, and returns an error or fallback
 * response instead of throwing. DeleteItem first refuses items that orders reference. It then
 * reads the keys of every dependent row, deletes those rows, and records the keys through
 * DeletedKeysService in one transaction. GetItem assembles an item with its sub-items, attribute
 * selections, resources and mapped offline items from several separate queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Ixdenex.Abstracts.Logging;

using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.Components;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
	public partial class GallaTraBackEndClientService : IEShopBackEndClientService
	{
		/// <summary>
		/// Deletes the given item numbers together with their sub-items, sub-item maps, sub-item
		/// attributes, resources and shop rows. On success it returns the resource file paths that
		/// were read before the delete.
		/// </summary>
		public Task<ShopCoreResponse<List<string>>> DeleteItem(BackEndSession session, params string[] itemNo)
		{
			return Task.Factory.StartNew(() =>
			{
				IDbTransaction transaction = null;
				try
				{
					// The eight selects capture the keys of rows that the deletes below will
					// remove, because those keys are gone once the deletes commit.
					const string cSql1 = @"select Path from esc_item_resource where ItemNo in @itemNo and TenantId = @TenantId";
					const string cSql2 = @"select a.Id from esc_subitem_map a 
                                            inner join esc_subitem b on a.SubItemNo = b.SubItemNo and a.TenantId = b.TenantId
                                            where b.ItemNo in @itemNo and a.TenantId = @TenantId";
					const string cSql3 = @"select a.Id from esc_subitem_attr a 
                                            inner join esc_subitem b on a.SubItemNo = b.SubItemNo and a.TenantId = b.TenantId
                                            where b.ItemNo in @itemNo and a.TenantId = @TenantId";
					const string cSql4 = @"select SubItemNo from esc_subitem where ItemNo in @itemNo and TenantId = @TenantId";
					const string cSql5 = @"select Id from esc_item_resource where ItemNo in @itemNo and TenantId = @TenantId";
					const string cSql6 = @"select ItemNo from esc_item where ItemNo in @itemNo and TenantId = @TenantId";
					const string cSql7 = @"select Id from esc_shop_item where ItemNo in @itemNo and TenantId = @TenantId";
					const string cSql8 = @"select Id from esc_shop_subitem where ItemNo in @itemNo and TenantId = @TenantId";

					using (var conn = DbUtil.CreateConnectionAndOpen())
					{
						// If any order detail references any of the items, nothing is deleted, and
						// the error lists each distinct referencing item as "[ItemNo]Name" joined
						// by commas.
						var orderDetailArr = conn.Query<string>(@"select distinct '['+ItemNo+']'+Name from esc_order_detail where TenantId = @TenantId and ItemNo in @ItemNo", new { ItemNo = itemNo, TenantId = session.ValidTenantKey });
						if (orderDetailArr != null && orderDetailArr.Count() > 0)
						{
							return ShopCoreResponseFactory.Error(new List<string>(), $"删除失败，商品：{string.Join(",", orderDetailArr)}，已有订单引用");
						}
						// The eight selects run as one batch, and the Read calls below must stay
						// in the same order as cSql1 to cSql8 so that each list receives the right
						// result set.
						var multi = conn.QueryMultiple(cSql1 + ";" + cSql2 + ";" + cSql3 + "; " + cSql4 + ";" + cSql5 + ";" + cSql6 + ";" + cSql7 + ";" + cSql8 + @";
                                                        ", new { itemNo = itemNo, TenantId = session.ValidTenantKey });
						//file path; subitemmap Id;subitemattr Id;subitem SubItemNo; item resource Id; item itemNo; shop item Id; shopsubitemId
						var filePathList = multi.Read<string>().ToList();
						var subItemMapIdList = multi.Read<string>().ToList();
						var subItemAttrIdList = multi.Read<string>().ToList();
						var subItemNoList = multi.Read<string>().ToList();
						var itemResIdList = multi.Read<string>().ToList();
						var itemNoList = multi.Read<string>().ToList();
						var shopItemIdList = multi.Read<string>().ToList();
						var shopSubItemIdList = multi.Read<string>().ToList();
						// The grid reader is disposed before the transaction starts, so no open
						// reader is left on the connection while the deletes run.
						multi.Dispose();
						transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
						// The map and attribute deletes join through esc_subitem to find their
						// rows, so they must run before esc_subitem is deleted, or the join would
						// match nothing and those rows would remain.
						conn.Execute(@"delete a from esc_subitem_map a 
                                            inner join esc_subitem b on a.SubItemNo = b.SubItemNo and a.TenantId = b.TenantId 
                                            where a.TenantId = @TenantId and b.ItemNo in @itemNo;
                                         delete a from esc_subitem_attr a 
                                            inner join esc_subitem b on a.SubItemNo = b.SubItemNo and a.TenantId = b.TenantId 
                                            where a.TenantId = @TenantId and b.ItemNo in @itemNo;
                                        delete from esc_subitem where TenantId = @TenantId and itemNo in @itemNo;
                                        delete from esc_item_resource where TenantId = @TenantId and itemNo in @itemNo;
                                        delete from esc_item where TenantId = @TenantId and itemNo in @itemNo;
                                        delete from esc_shop_item where TenantId = @TenantId and itemNo in @itemNo;
                                        delete from esc_shop_subitem where TenantId = @TenantId and itemNo in @itemNo;
                                        ", new { itemNo = itemNo, TenantId = session.ValidTenantKey }, transaction);

						//deletedkeys            
						DeletedKeysService.AddDeletedKeyRange(SyncObjectType.SubItemMap, session.ValidTenantKey, subItemMapIdList, conn, transaction);
						// The deleted keys are written on the same connection and transaction as
						// the deletes, so both are committed together, and an exception before
						// Commit leaves neither committed.
						DeletedKeysService.AddDeletedKeyRange(SyncObjectType.SubItemAttr, session.ValidTenantKey, subItemAttrIdList, conn, transaction);
						DeletedKeysService.AddDeletedKeyRange(SyncObjectType.SubItem, session.ValidTenantKey, subItemNoList, conn, transaction);
						DeletedKeysService.AddDeletedKeyRange(SyncObjectType.ItemResource, session.ValidTenantKey, itemResIdList, conn, transaction);
						DeletedKeysService.AddDeletedKeyRange(SyncObjectType.Item, session.ValidTenantKey, itemNoList, conn, transaction);
						DeletedKeysService.AddDeletedKeyRange(SyncObjectType.ShopItem, session.ValidTenantKey, shopItemIdList, conn, transaction);
						DeletedKeysService.AddDeletedKeyRange(SyncObjectType.ShopSubItem, session.ValidTenantKey, shopSubItemIdList, conn, transaction);
						transaction.Commit();
						return ShopCoreResponseFactory.Success(filePathList, "操作成功");
					}
				}
				catch (Exception e)
				{
					Logger.Error(nameof(GallaTraBackEndClientService), nameof(DeleteItem), "", e);
					return ShopCoreResponseFactory.Error(new List<string>(), e.ToString());
				}
			});
		}

		/// <summary>
		/// Loads one item by number. If no row matches, it returns Success with a null item and
		/// skips every other query.
		/// </summary>
		public Task<ShopCoreResponse<ItemRequest>> GetItem(BackEndSession session, string itemNo)
		{
			return Task.Factory.StartNew(() =>
			{
				var validTenantKey = session.ValidTenantKey;
				try
				{
					using (var conn = DbUtil.CreateConnectionAndOpen())
					{
						const string cSql1 = @"select * from esc_item where TenantId = @tenantId and itemNo = @itemNo";
						var item = conn.Query<ItemRequest>(cSql1, new { tenantId = validTenantKey, itemNo = itemNo }).FirstOrDefault();
						if (item != null)
						{
							// The sub-item numbers collected here drive the map and attribute
							// queries, which both filter with "in @SubItemNo".
							var subItems = conn.Query<SubItemRequest>(@"select * from esc_subitem where TenantId = @tenantId and itemNo=@itemNo", new { tenantId = validTenantKey, itemNo = itemNo }).ToList();
							var subItemNoAry = subItems.Select(a => a.SubItemNo).ToArray();
							var subItemMaps = conn.Query<SubItemMap>(@"select * from esc_subitem_map where  TenantId = @tenantId and SubItemNo in @SubItemNo", new { tenantId = validTenantKey, SubItemNo = subItemNoAry }).ToArray();
							// Attributes are joined to esc_item_attr_detail so that each sub-item
							// is described by attribute-detail Ids rather than by its
							// AttrId/DetailId pair.
							var subItemAttrs = conn.Query<SubItemAttrRequest>(@"select a.SubItemNo, b.Id as AttrDetId from esc_subitem_attr a inner join esc_item_attr_detail b on a.TenantId = b.TenantId and a.AttrId = b.AttrId and a.AttrDetailId = b.DetailId where a.TenantId = @tenantId and a.SubItemNo in @SubItemNo", new { tenantId = validTenantKey, SubItemNo = subItemNoAry }).ToArray();
							//把关联的离线商品编码也查出来
							var offlineItems = conn.Query<OfflineItem>(@"select item_no as OfflineItemNo, item_name as OfflineItemName, class_no as ClassNo,unit_no as UnitId ,sale_price as RetailPrice,base_price as WholePrice,vip_price as MemberPrice from item where item_no in @OfflineItemNo", new { OfflineItemNo = subItemMaps.Select(a => a.OfflineItemNo).Distinct().ToArray() }).ToArray();
							// Resources are ordered by their sort column, and that order is kept
							// in ItemResourceList.
							item.ItemResourceList = conn.Query<ItemResourceRequest>(@"select * from esc_item_resource where TenantId = @tenantId and itemNo=@itemNo order by sort", new { tenantId = validTenantKey, itemNo = itemNo }).ToList();
							Dictionary<string, string> dicSubItemChkIdList = new Dictionary<string, string>();
							if (!string.IsNullOrEmpty(item.AttrGroupId))
							{
								// QueryFirst throws when the group row is missing, and the outer
								// catch turns that into an error response.
								item.AttrGroupName = conn.QueryFirst<string>("select AttrGroupName from esc_item_attr_group where TenantId = @tenantId and AttrGroupId=@AttrGroupId", new { tenantId = validTenantKey, AttrGroupId = item.AttrGroupId });
							}

							if (subItemAttrs != null)
							{
								List<string> chkIdList = new List<string>();
								// Each sub-item's check Id is its attribute-detail Ids joined with
								// "|". For example, a sub-item with details 5 and 9 gets "5|9",
								// and a sub-item with no attributes gets an empty string.
								foreach (var subItemNo in subItemNoAry)
								{
									var subAttrs = string.Join("|", (from q in subItemAttrs
																	 where q.SubItemNo == subItemNo
																	 select q.AttrDetId).ToArray()
																);
									chkIdList.Add(subAttrs);
									dicSubItemChkIdList.Add(subItemNo, subAttrs);
								}
								// SubItemChkIds keeps the order of subItemNoAry, while
								// AttrDetailIds holds each detail Id once across all sub-items.
								item.SubItemChkIds = chkIdList.ToArray();

								item.AttrDetailIds = subItemAttrs.Select(a => a.AttrDetId).Distinct().ToArray();
							}
							item.SubItemList = subItems;
							foreach (var subItem in item.SubItemList)
							{
								// The sub-item's Id is replaced by its "|"-joined check Id from
								// the dictionary built above.
								subItem.Id = dicSubItemChkIdList[subItem.SubItemNo];
								// Each sub-item's offline list pairs its map rows with offline
								// item data. The Id and quantity come from the map row, and the
								// name and retail price come from the item table.
								subItem.OfflineItemList =
									(from q in subItemMaps
									 join w in offlineItems on q.OfflineItemNo equals w.OfflineItemNo.Trim()
									 where q.SubItemNo == subItem.SubItemNo
									 select
									 new OfflineItemRequest
									 {
										 Id = q.Id,
										 ItemNo = w.OfflineItemNo,
										 ItemName = w.OfflineItemName,
										 MapQty = q.MapQty,
										 Price = w.RetailPrice,
										 UnitPrice = q.UnitPrice
									 }).ToList();
							}
						}
						return ShopCoreResponseFactory.Success(item, "操作成功");
					}
				}
				catch (Exception e)
				{
					Logger.Error(nameof(GallaTraBackEndClientService), nameof(GetItem), "", e);
					return ShopCoreResponseFactory.Error<ItemRequest>(e.ToString());
				}
			});
		}

		/// <summary>
		/// Sets Enabled on all the listed item numbers with one update and stamps the modifier and
		/// the database server time. It returns Success even when no row matches.
		/// </summary>
		public Task<ShopCoreResponse> EnabledItem(BackEndSession session, string operatorId, EnabledRequest request)
		{
			return Task.Factory.StartNew(() =>
			{
				try
				{
					using (var conn = DbUtil.CreateConnectionAndOpen())
					{
						const string cSql = @"update esc_item set Enabled = @Enabled,ModifierId = @ModifierId, ModifyTime = getdate() where TenantId = @tenantId and itemNo in @itemNo";
						conn.Execute(cSql, new { tenantId = session.ValidTenantKey, Enabled = request.Enable, itemNo = request.Keys, ModifierId = operatorId });
						return ShopCoreResponseFactory.Success();
					}
				}
				catch (Exception e)
				{
					Logger.Error(nameof(GallaTraBackEndClientService), nameof(EnabledItem), "", e);
					return ShopCoreResponseFactory.Error(e.ToString());
				}
			});
		}
		/// <summary>
		/// Returns one page of offline items from the item table together with the total match
		/// count, filtered by optional number, name and class.
		/// </summary>
		public Task<ShopCorePageResponse<OfflineItem>> GetOfflineItems(BackEndSession session, OfflineItemConditionParameter parameter)
		{
			return Task.Factory.StartNew(() =>
			{
				try
				{
					using (var conn = DbUtil.CreateConnectionAndOpen())
					{
						DynamicParameters param = new DynamicParameters();
						// "1=1" lets each optional filter be appended with " and ...". Every value
						// is passed as a parameter rather than concatenated into the SQL.
						string cSqlWhere = " where 1=1";
						if (!string.IsNullOrEmpty(parameter.OfflineItemNo))
						{
							// Item number and name use contains matching ("%value%"), while class
							// uses equality.
							cSqlWhere += " and item_no like @item_no";
							param.Add("item_no", "%" + parameter.OfflineItemNo + "%");
						}
						if (!string.IsNullOrEmpty(parameter.ItemName))
						{
							cSqlWhere += " and item_name like @item_name";
							param.Add("item_name", "%" + parameter.ItemName + "%");
						}

						if (!string.IsNullOrEmpty(parameter.ClassNo))
						{
							cSqlWhere += " and class_no = @class_no";
							param.Add("class_no", parameter.ClassNo);
						}

						// The count query and the page query share the same where clause and
						// parameters, so the total always describes the same filter as the page.
						string cSql = @"select count(1) from item " + cSqlWhere;
						string cSql2 = @" select * from 
                                        (select row_number() over(order by item_no) as RowNo,
                                        item_no as  OfflineItemNo, item_name as OfflineItemName, class_no as ClassNo,
                                        unit_no as UnitId ,
                                        sale_price as RetailPrice,
                                        base_price as WholePrice,
                                        vip_price as MemberPrice from item " + cSqlWhere + ") as u where RowNo between @rowstart and @rowrend;";

						// The row numbers are 1-based and ordered by item_no, and "between"
						// includes both ends of the range returned by GetRowRange.
						var rowRange = parameter.GetRowRange();
						param.Add("rowstart", rowRange.RowStart);

						param.Add("rowrend", rowRange.RowEnd);
						var multi = conn.QueryMultiple(cSql + cSql2, param);
						// The count is read before the rows because it is the first result set of
						// the batch.
						var totalCount = multi.ReadFirst<int>();
						return new ShopCorePageResponse<OfflineItem>(multi.Read<OfflineItem>().ToList(), totalCount);
					}
				}
				catch (Exception e)
				{
					Logger.Error(nameof(GallaTraBackEndClientService), nameof(GetOfflineItems), "", e);
					// On failure this returns null rows with a total of 1 rather than an error
					// response.
					return new ShopCorePageResponse<OfflineItem>(null, 1);
				}
			});
		}

		/// <summary>
		/// Lists offline items for batch creation of online items, leaving out any offline item
		/// that is already mapped to a sub-item of an ItemType 0 item for this tenant.
		/// </summary>
		public Task<ShopCorePageResponse<BatchItemCreateRequest>> GetBatchCreateOfflineItemList(BackEndSession session, OfflineItemConditionParameter parameter)
		{
			return Task.Factory.StartNew(() =>
			{
				try
				{
					using (var conn = DbUtil.CreateConnectionAndOpen())
					{
						DynamicParameters param = new DynamicParameters();
						// The not-exists subquery links the outer item row through a.item_no, so
						// the count query and the page query must both alias the item table as
						// "a".
						string cSqlWhere = " where not exists (select 1 from esc_subitem_map m inner join esc_subitem b on m.TenantId = b.TenantId and m.SubItemNo = b.SubItemNo " +
										   "inner join esc_item i on i.TenantId = b.TenantId and i.ItemNo = b.ItemNo where m.TenantId = @ValidTenantKey and i.ItemType = 0 and a.item_no = m.OfflineItemNo)";
						param.Add("ValidTenantKey", session.ValidTenantKey);
						if (!string.IsNullOrEmpty(parameter.Barcode))
						{
							// Barcode uses prefix matching ("value%") on item_subno, unlike the
							// contains matching used for number and name.
							cSqlWhere += " and item_subno like @item_subno";
							param.Add("item_subno", parameter.Barcode + "%");
						}
						if (!string.IsNullOrEmpty(parameter.OfflineItemNo))
						{
							cSqlWhere += " and item_no like @item_no";
							param.Add("item_no", "%" + parameter.OfflineItemNo + "%");
						}
						if (!string.IsNullOrEmpty(parameter.ItemName))
						{
							cSqlWhere += " and item_name like @item_name";
							param.Add("item_name", "%" + parameter.ItemName + "%");
						}

						if (!string.IsNullOrEmpty(parameter.ClassNo))
						{
							// class_no is qualified with "a." because ba_cls_info, which the page
							// query joins, also has a class_no column.
							cSqlWhere += " and a.class_no = @class_no";
							param.Add("class_no", parameter.ClassNo);
						}

						string cSql = @"select count(1) from item a " + cSqlWhere;
						// Item number and name are each selected twice so that the offline and
						// online fields start out equal. rtrim removes trailing spaces from the
						// number, class and unit.
						string cSql2 = @" select * from 
                                        (select row_number() over(order by item_no) as RowNo,rtrim(item_no) as OfflineItemNo,rtrim(item_no) as OnlineItemNo,
                                        item_name as OnlineItemName, item_name as OfflineItemName,rtrim(a.class_no) as ClassNo,rtrim(unit_no) as UnitId ,sale_price as RetailPrice,
                                        base_price as WholePrice,vip_price as MemberPrice,c.class_name as ClassName,a.item_subno as Barcode,sale_price as Price from item a left join ba_cls_info c on a.class_no = c.class_no " + cSqlWhere + ") as u where RowNo between @rowstart and @rowrend  ;";
						// The row range is computed here from the page fields. For example,
						// PageSize 20 and PageNum 3 give rows 41 to 60.
						param.Add("rowstart", parameter.PageSize * (parameter.PageNum - 1) + 1);

						param.Add("rowrend", parameter.PageNum * parameter.PageSize);
						var multi = conn.QueryMultiple(cSql + cSql2, param);
						var totalCount = multi.ReadFirst<int>();
						// The total count comes from the first result set, and the page rows come
						// from the second.
						return new ShopCorePageResponse<BatchItemCreateRequest>(multi.Read<BatchItemCreateRequest>(), totalCount);
					}
				}
				catch (Exception e)
				{
					Logger.Error(nameof(GallaTraBackEndClientService), nameof(GetBatchCreateOfflineItemList), "", e);
					return new ShopCorePageResponse<BatchItemCreateRequest>(null, 1);
				}
			});
		}
	}
}
