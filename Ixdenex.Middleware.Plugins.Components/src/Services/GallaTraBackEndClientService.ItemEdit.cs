/*
 * Edits an existing shop item and everything hanging off it inside one database transaction, run
 * as a background task. It updates the item row, then reconciles sub-items, each sub-item's
 * offline item mappings and, for combination items, each sub-item's attribute rows against the
 * request. Finally it reconciles the item's resources. Removed rows are also passed to
 * DeletedKeysService under the same transaction. The caller receives the storage paths of
 * resources deleted in this edit, or an error response carrying the exception text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using System.Data;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using System.Data.Common;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.Components;
using Ixdenex.eShopCore.SyncModels;
using Domain = Ixdenex.eShopCore.CommModels.Domain;
using Enums = Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        public Task<ShopCoreResponse<List<string>>> EditItem(Domain.ItemRequest itemRequest)
        {
            // StartNew runs the synchronous database work on a pool thread, and the lambda's
            // return value becomes the task's result.
            return Task.Factory.StartNew(() => {
                IDbTransaction tran = null;

                try
                {
                    // This is the same object as itemRequest, not a copy, so the two names are
                    // used interchangeably below.
                    Domain.ItemRequest item = itemRequest;

                    using (DbConnection channel = DbUtil.CreateConnectionAndOpen())
                    {
                        // Every statement below passes this transaction. Nothing is committed
                        // until the Commit near the end, and an exception before that skips the
                        // Commit.
                        tran = channel.BeginTransaction(IsolationLevel.ReadCommitted);

                        /* 更新商品数据 */
                        string sql1 = @"update esc_item set
                             ItemName = @ItemName, ItemType = @ItemType, ClassNo = @ClassNo,OfflineClassNo=@OfflineClassNo, Enabled = @Enabled, AttrGroupId = @AttrGroupId, UnitNo = @UnitNo, PricePolicy = @PricePolicy, Price = @Price, FreightPolicy = @FreightPolicy, CityFreight = @CityFreight, ProvinceFreight = @ProvinceFreight, 
                             TranProvinceFreight = @TranProvinceFreight, Description = @Description, LowerQtyLimit = @LowerQtyLimit, UpperQtyLimit = @UpperQtyLimit, SoldQty = @SoldQty, FreeRefundIn7daysFlag = @FreeRefundIn7daysFlag, WholesaleFlag = @WholesaleFlag, RetailFlag = @RetailFlag, UnsaleableFlag = @UnsaleableFlag,
                             Weight = @Weight,Sort = @Sort, ModifierId = @ModifierId, ModifyTime = @ModifyTime where TenantId=@TenantId and itemNo=@itemNo";

                        // Dapper binds each @name from the matching property of the request
                        // object. Only the row matching both TenantId and itemNo is updated.
                        channel.Execute(sql1, item, tran);


                        /* 已存在的商品规格属性 */
                        string sql1_1 = @"select * from esc_item_attr_detail where TenantId = @TenantId and Id in @Id";
                        // Dapper expands "in @Id" over the AttrDetailIds collection. These rows
                        // are used later to turn each combination sub-item's Id parts into
                        // AttrId/DetailId pairs.
                        var item_attr_details = channel.Query<ItemAttrDetail>(sql1_1, new { Id = itemRequest.AttrDetailIds, itemRequest.TenantId }, tran);


                        /* 已存在的子商品编号 */
                        string sql1_2 = @"select SubItemNo from esc_subitem where TenantId = @TenantId and ItemNo = @ItemNo";
                        // The existing sub-item numbers are taken before any insert. This snapshot
                        // decides, for each requested sub-item, whether it is inserted or updated.
                        var dbSubItemSubItemNos = channel.Query<SubItem>(sql1_2, new { item.ItemNo, itemRequest.TenantId }, tran)
                            .Select(t => t.SubItemNo).ToArray();


                        /* 需要删除的子商品集合 */
                        List<string> delSubItemSubItemNos = dbSubItemSubItemNos.Where(p => !itemRequest.SubItemList.Select(t => t.SubItemNo).Contains(p)).ToList();

                        // Stored sub-items missing from the request are removed. For example, if
                        // the database has A, B and C and the request sends B, C and D, then A is
                        // deleted, B and C are updated and D is inserted.
                        if (delSubItemSubItemNos.Count > 0)
                        {
                            /* 删除子商品集合 */
                            string delSubItemSql = $"delete from esc_subitem where TenantId = @TenantId and SubItemNo in @SubItemNo";
                            channel.Execute(delSubItemSql, new { SubItemNo = delSubItemSubItemNos, itemRequest.TenantId }, tran);
                            // The removed numbers are recorded as deleted keys of type SubItem
                            // through the same connection and transaction, so they commit or fail
                            // with the delete.
                            DeletedKeysService.AddDeletedKeyRange(SyncObjectType.SubItem, itemRequest.TenantId, delSubItemSubItemNos, channel, tran);
                        }
                        /* 保存子商品信息 */
                        itemRequest.SubItemList.ForEach(subItem =>
                        {
                            // The request's tenant is stamped on every sub-item before either
                            // branch, so the inserts, updates and later queries all use it.
                            subItem.TenantId = itemRequest.TenantId;

                            if (!dbSubItemSubItemNos.Contains(subItem.SubItemNo))
                            {
                                subItem.ItemNo = itemRequest.ItemNo;
                                // On insert, both creator and modifier come from the request's
                                // CreatorId, and both timestamps come from the local clock.
                                subItem.CreatorId = subItem.ModifierId = itemRequest.CreatorId;
                                subItem.CreateTime = subItem.ModifyTime = DateTime.Now;

                                channel.Execute(GenerateSql(GenerateSqlType.InsertSubItem), subItem, tran);
                            }
                            else
                            {
                                // The update path also uses the request's CreatorId as the
                                // modifier.
                                subItem.ModifierId = itemRequest.CreatorId;
                                subItem.ModifyTime = DateTime.Now;

                                // For a Single item, the existing sub-item takes its quantity
                                // limits, price and weight from the parent item, and a null parent
                                // price becomes 0. This happens only on the update branch.
                                if (item.ItemType == Enums.ItemType.Single)
                                {
                                    subItem.LowerQtyLimit = item.LowerQtyLimit;
                                    subItem.UpperQtyLimit = item.UpperQtyLimit;
                                    subItem.Price = item.Price == null ? 0 : item.Price.Value;
                                    subItem.Weight = item.Weight;
                                }

                                // ModifyTime is set by the database's getdate() here, not from the
                                // value assigned to the object above.
                                string subItemUpdateSql = @"update esc_subitem set Weight = @Weight,Spec = @Spec,Price = @Price,StockQty = @StockQty,LowerQtyLimit = @LowerQtyLimit,UpperQtyLimit = @UpperQtyLimit,SoldQty = @SoldQty,Enabled = @Enabled,ModifierId = @ModifierId,ModifyTime = getdate() where TenantId = @TenantId and SubItemNo=@SubItemNo";

                                channel.Execute(subItemUpdateSql, subItem, tran);
                            }


                            /* 子商品地点商品映射 */
                            /* 保存地点商品映射，删除 */


                            var cc = subItem.OfflineItemList?.Select(a => a.ItemNo) ?? Enumerable.Empty<string>();

                            // cc holds the offline item numbers in the request, or nothing when
                            // the list is null. Map rows whose OfflineItemNo is not in cc are
                            // selected first so their Ids can be recorded before the matching
                            // delete removes them.
                            string dd = @"select Id from esc_subitem_map  
                                            where TenantId = @TenantId and SubItemNo = @SubItemNo and OfflineItemNo not in @offlineItemNos";

                            var delete = channel.Query<string>(dd, new { subItem.SubItemNo, offlineItemNos = cc, itemRequest.TenantId }, tran).ToList();

                            // A deleted key is recorded only when at least one mapping will be
                            // removed.
                            if (delete != null && delete.Count > 0)
                            {
                                DeletedKeysService.AddDeletedKeyRange(SyncObjectType.SubItemMap, itemRequest.TenantId, delete, channel, tran);
                            }

                            string df = @"delete from esc_subitem_map 
                                            where TenantId = @TenantId and SubItemNo = @SubItemNo and OfflineItemNo not in @offlineItemNos";

                            // This uses the same filter as the select above, so it removes exactly
                            // the rows whose Ids were just recorded.
                            channel.Execute(df, new { subItem.SubItemNo, offlineItemNos = cc, itemRequest.TenantId }, tran);

                            /* 保存地点商品映射，添加、更新 */
                            var oldMaps = channel.Query<SubItemMap>("select * from esc_subitem_map where TenantId = @TenantId and SubItemNo = @SubItemNo and OfflineItemNo in @offlineItemNos", new { subItem.SubItemNo, offlineItemNos = cc, itemRequest.TenantId }, tran).ToList();


                            // Adding and updating mappings runs only when the request lists
                            // offline items. The mappings that are still stored were loaded just
                            // above as oldMaps.
                            if (subItem.OfflineItemList != null && subItem.OfflineItemList.Count > 0)
                            {

                                /* 地点商品条码 */
                                Dictionary<string, string> itemNoBarcodes = null;


                                // Barcodes are looked up in the item table only when at least one
                                // entry has a non-empty ItemNo. Both columns are right-trimmed,
                                // and ToDictionary needs each trimmed item_no to appear only once.
                                if (subItem.OfflineItemList.Where(a => !string.IsNullOrEmpty(a.ItemNo)).Select(a => a.ItemNo).Count() > 0)
                                {
                                    itemNoBarcodes = channel
                                   .Query<KeyValuePair<string, string>>(@" select rtrim(item_no) as 'Key',rtrim(item_subno) as 'Value' from item where item_no in @itemNos", new { itemNos = subItem.OfflineItemList.Where(a => !string.IsNullOrEmpty(a.ItemNo)).Select(a => a.ItemNo).ToArray() }, tran)
                                   .ToDictionary(a => a.Key, b => b.Value);
                                }


                                foreach (var t in subItem.OfflineItemList)
                                {
                                    // Entries with an empty ItemNo are skipped entirely, so they
                                    // neither add nor update a mapping.
                                    if (!string.IsNullOrEmpty(t.ItemNo))
                                    {
                                        // An entry sent without an Id takes on the Id of a stored
                                        // mapping with the same trimmed number. For example, "A01
                                        // " with no Id and a stored row "A01" becomes an update of
                                        // that row instead of a second insert.
                                        if (string.IsNullOrEmpty(t.Id) && oldMaps != null)
                                        {
                                            SubItemMap sm = oldMaps.FirstOrDefault(s => s.OfflineItemNo == t.ItemNo.Trim());

                                            if (sm != null)
                                            {
                                                t.Id = sm.Id;
                                            }
                                        }

                                        // OfflineItemNo keeps only TrimEnd, matching the rtrim
                                        // keys of itemNoBarcodes. A null ItemName becomes an empty
                                        // string.
                                        SubItemMap subItemMap = new SubItemMap
                                        {
                                            Id = t.Id,
                                            TenantId = itemRequest.TenantId,
                                            OfflineItemNo = t.ItemNo.TrimEnd(),
                                            ItemName = t.ItemName ?? "",
                                            SubItemNo = subItem.SubItemNo,
                                            MapQty = t.MapQty,
                                            UnitPrice = t.UnitPrice,

                                            CreatorId = itemRequest.CreatorId,
                                            ModifierId = itemRequest.CreatorId,
                                            CreateTime = DateTime.Now,
                                            ModifyTime = DateTime.Now

                                        };

                                        // A barcode is assigned only when the item table had that
                                        // number. Otherwise Barcode keeps the default value from
                                        // the initializer.
                                        if (itemNoBarcodes != null && itemNoBarcodes.ContainsKey(subItemMap.OfflineItemNo))
                                        {
                                            subItemMap.Barcode= itemNoBarcodes[subItemMap.OfflineItemNo];
                                        }

                                        string subitemMapSql = "";

                                        // With no Id at this point, the mapping is new: it gets a
                                        // 32-character GUID and the generated insert statement.
                                        // Otherwise the existing row is updated by Id.
                                        if (string.IsNullOrEmpty(subItemMap.Id))
                                        {
                                            subItemMap.Id = GuidService.GetGuid32();
                                            subitemMapSql = GenerateSql(GenerateSqlType.InsertSubItemMap);
                                        }
                                        else
                                        {
                                            subitemMapSql =
                                                @"update esc_subitem_map set OfflineItemNo = @OfflineItemNo ,Barcode =@Barcode, MapQty = @MapQty,UnitPrice = @UnitPrice,ModifierId = @ModifierId,ModifyTime = getdate() where TenantId = @TenantId and Id = @Id ";
                                        }

                                        channel.Execute(subitemMapSql, subItemMap, tran);
                                    }
                                }

                            }


                            /* 商品类型为规格商品, 操作子商品属性 */
                            if (item.ItemType == Enums.ItemType.Combination)
                            {
                                /* 子商品标识 = 属性规格所选择属性ID，以竖线拼接的字符串 */
                                var subItemAttrValIds = subItem.Id.Split('|');
                                // Only Id parts that match a detail loaded at the start are kept.
                                // For example, Id "d1|d2" with d1 = (a1, x1) and d2 = (a2, x2)
                                // gives attrIds [a1, a2] and detailIds [x1, x2].
                                var insertAttrs = item_attr_details.Where(a => subItemAttrValIds.Any(bmm => bmm == a.Id)).ToList();

                                // The two arrays are separate sets, not pairs. The SQL below
                                // compares each column against its own set.
                                string[] attrIds = insertAttrs.Select(a => a.AttrId).ToArray();
                                string[] detailIds = insertAttrs.Select(a => a.DetailId).ToArray();

                                /* 1、删除子商品属性，除掉当前属性 */
                                string attrDelSql = @"select Id from esc_subitem_attr 
                                            where TenantId = @TenantId and SubItemNo = @SubItemNo and (AttrId not in @AttrId or AttrDetailId not in @AttrDetailId)";

                                // A row is selected when its AttrId or its AttrDetailId is outside
                                // the current sets. Only a row that shares both is kept.
                                var delSubAttr = channel.Query<string>(attrDelSql, new { TenantId = itemRequest.TenantId, SubItemNo = subItem.SubItemNo, AttrId = attrIds, AttrDetailId = detailIds }, tran).ToList();

                                // Ids of the attribute rows about to be deleted are recorded as
                                // SubItemAttr deleted keys first, while they can still be
                                // selected.
                                if (delSubAttr != null && delSubAttr.Count > 0)
                                {
                                    DeletedKeysService.AddDeletedKeyRange(SyncObjectType.SubItemAttr, itemRequest.TenantId, delSubAttr, channel, tran);
                                }

                                attrDelSql = @"delete from esc_subitem_attr where TenantId = @TenantId and SubItemNo = @SubItemNo and (AttrId not in @AttrId or AttrDetailId not in @AttrDetailId)";

                                // This uses the same filter as the select above. With empty sets,
                                // for instance when no Id part matched a loaded detail, no AttrId
                                // can be in them.
                                channel.Execute(attrDelSql, new { TenantId = itemRequest.TenantId, SubItemNo = subItem.SubItemNo, AttrId = attrIds, AttrDetailId = detailIds }, tran);

                                /* 2、保存子商品属性 */

                                //获取所有子商品属性
                                var subItemAttrs = channel.Query<SubItemAttr>("select * from esc_subitem_attr where TenantId = @TenantId and SubItemNo = @SubItemNo and AttrId in @AttrId and AttrDetailId in @AttrDetailId", new { TenantId = itemRequest.TenantId, SubItemNo = subItem.SubItemNo, AttrId = attrIds, AttrDetailId = detailIds }, tran).ToList();

                                // Each remaining part is matched on the exact (AttrId, DetailId)
                                // pair. A row such as (a1, x2) survives the delete and is loaded,
                                // but it matches no pair, so (a1, x1) is still inserted beside it.
                                foreach (var attrValId in subItemAttrValIds)
                                {
                                    // Parts with no loaded detail row are ignored, the same as in
                                    // the filter at the start.
                                    var item_attr_detail = item_attr_details.FirstOrDefault(a => a.Id == attrValId);

                                    if (item_attr_detail != null)
                                    {
                                        var subItemAttrItem = subItemAttrs.FirstOrDefault(a => a.AttrId == item_attr_detail.AttrId && a.AttrDetailId == item_attr_detail.DetailId);

                                        // An existing pair only has its ModifyTime refreshed. A
                                        // missing pair is inserted with a new GUID.
                                        if (subItemAttrItem != null)
                                        {
                                            /* 更新 */
                                            channel.Execute("update esc_subitem_attr set ModifyTime=getdate() where TenantId = @TenantId and Id = @Id", new { TenantId = itemRequest.TenantId, Id = subItemAttrItem.Id }, tran);
                                        }
                                        else
                                        {
                                            /* 添加 */
                                            SubItemAttr subItemAttr = new SubItemAttr
                                            {
                                                Id = GuidService.GetGuid32(),
                                                TenantId = itemRequest.TenantId,
                                                SubItemNo = subItem.SubItemNo,
                                                AttrId = item_attr_detail.AttrId,
                                                AttrDetailId = item_attr_detail.DetailId,
                                                ModifyTime = DateTime.Now
                                            };
                                            // The insert statement comes from GenerateSql, bound
                                            // to the new SubItemAttr's properties.
                                            channel.Execute(GenerateSql(GenerateSqlType.InsertSubItemAttr), subItemAttr, tran);
                                        }
                                    }
                                }
                            }
                        });


                        /* 获取所有已经存在的商品资源 */
                        var itemResourceIds = channel.Query<ItemResource>("select Id,Path from esc_item_resource where TenantId = @TenantId and ItemNo = @ItemNo", new { item.ItemNo, itemRequest.TenantId }, tran)
                            .Select(t => new { t.Id, t.Path }).ToArray();

                        /* 获取所有已经存在的商品资源Id */
                        var dbItemResourceIds = itemResourceIds.Select(a => a.Id).ToArray();


                        /* 需要删除的数据Id */
                        List<String> deleteItemResourceIds = dbItemResourceIds.Where(p => !itemRequest.ItemResourceList.Select(t => t.Id).Contains(p)).ToList();


                        // Stays empty when nothing is removed. This list is the payload of the
                        // success response.
                        List<string> deleteItemResourcePaths = new List<string>();
                        if (deleteItemResourceIds.Count > 0)
                        {
                            // The Path values are taken from the rows read before the delete,
                            // because they can't be read once the rows are gone.
                            deleteItemResourcePaths = itemResourceIds.Where(a => deleteItemResourceIds.Contains(a.Id)).Select(a => a.Path).ToList();
                            /* 删除商品资源集合 */
                            string itemResourceDelSql = $"delete from esc_item_resource where TenantId = @TenantId and Id in @Id";
                            // Any stored resource whose Id is not in the request's
                            // ItemResourceList is deleted.
                            channel.Execute(itemResourceDelSql, new { Id = deleteItemResourceIds, itemRequest.TenantId }, tran);

                            // The deleted resource Ids are recorded as ItemResource deleted keys
                            // in the same transaction.
                            DeletedKeysService.AddDeletedKeyRange(SyncObjectType.ItemResource, itemRequest.TenantId, deleteItemResourceIds, channel, tran);
                        }

                        /* 保存商品资源集合 */
                        foreach (ItemResourceRequest _itemResource in itemRequest.ItemResourceList)
                        {
                            // Every resource gets the request's ModifierId, unlike sub-items and
                            // mappings, which use CreatorId.
                            _itemResource.ModifierId = itemRequest.ModifierId;
                            _itemResource.ModifyTime = DateTime.Now;

                            // A resource without an Id is new. It gets a GUID, and both ItemNo and
                            // SubItemNo are set to the item's number.
                            if (string.IsNullOrEmpty(_itemResource.Id))
                            {
                                _itemResource.Id = GuidService.GetGuid32();
                                _itemResource.ItemNo = item.ItemNo;
                                _itemResource.SubItemNo = item.ItemNo;
                                _itemResource.TenantId = itemRequest.TenantId;
                                _itemResource.CreatorId = itemRequest.CreatorId;
                                _itemResource.CreateTime = DateTime.Now;

                                channel.Execute(GenerateSql(GenerateSqlType.InsertItemResource), _itemResource, tran);
                            }
                            else
                            {
                                // For existing resources, only Sort and the modifier fields
                                // change.
                                channel.Execute("update esc_item_resource set Sort=@Sort,ModifierId = @ModifierId,ModifyTime = getdate() where TenantId = @TenantId and Id = @Id", _itemResource, tran);
                            }
                        }

                        // All updates, deletes, inserts and deleted-key records become visible
                        // together here.
                        tran.Commit();

                        // The success payload is the list of paths of resources removed in this
                        // edit.
                        return ShopCoreResponseFactory.Success(deleteItemResourcePaths, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and then turned into an error response holding an
                    // empty list and the full exception text. It is not rethrown, so the task
                    // still completes normally.
                    Logger.Error(typeof(GallaTraBackEndClientService).Name, "EditItem", "", ex);
                    return ShopCoreResponseFactory.Error(new List<string>(), ex.ToString());
                }
            });
        }
    }
}
