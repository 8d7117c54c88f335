/*
 * Reads and writes a tenant's per-shop item records with Dapper over connections from DbUtil, and
 * each public method runs its work on a task started with Task.Factory.StartNew. The listing
 * method pages through catalogue items that are not yet in the given shops. The batch method turns
 * a chosen set of those items into shop item and shop sub-item rows for every permitted shop. The
 * edit method updates one shop item and updates or inserts its sub-items, and the enable method
 * switches shop item rows on or off by key. Exceptions thrown inside each try block are logged and
 * returned as error responses rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.Components;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        /// <summary>
        /// Returns one page of the tenant's esc_item rows that have no esc_shop_item row in any of
        /// the requested shops, together with the total count of such rows, so a caller can offer
        /// them for batch placement.
        /// </summary>
        public Task<ShopCorePageResponse<BatchShopItemCreateRequest>> GetBatchCreateShopItemList(BackEndSession session, ShopItemConditionParameter parameter)
        {
            return Task.Factory.StartNew<ShopCorePageResponse<BatchShopItemCreateRequest>>(() =>
            {
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // The tenant option decides which class scheme is used below.
                        // FirstOrDefault yields false when the option row is missing, so the
                        // esc_item_class path is the default.
                        var openMainsoft = conn.Query<bool>("select OptVal from esc_option where TenantId=@TenantId and " +
                                                                 "OptKey='sys_basics_use_mainsoft_itemclass'", new
                                                                 {
                                                                     TenantId = session.ValidTenantKey
                                                                 }).FirstOrDefault();

                        var parameters = new DynamicParameters();
                        // The condition opens a "not exists" subquery whose closing parenthesis is
                        // appended only with the shop filter, so the shop clause must be added
                        // right after this line and before any optional filter.
                        string condition = " where a.TenantId=@TenantId and not exists "
                                               + "(select 1 from esc_shop_item m where a.ItemNo = m.ItemNo and m.TenantId=@TenantId ";

                        parameters.Add("TenantId", session.ValidTenantKey);
                        // With no shops given, a one-element array holding an empty string still
                        // gives Dapper a list to expand for "in @ShopNo", so the SQL stays valid.
                        parameters.Add("ShopNo", parameter.ShopNos ?? new[] { "" });
                        condition += " and m.ShopNo in @ShopNo ) ";
                        // Item number and name filters are substring matches: OnlineItemNo "A1"
                        // becomes the pattern "%A1%".
                        if (!string.IsNullOrEmpty(parameter.OnlineItemNo))
                        {
                            condition += " and a.ItemNo like @item_no";
                            parameters.Add("item_no", "%" + parameter.OnlineItemNo + "%");
                        }
                        if (!string.IsNullOrEmpty(parameter.ItemName))
                        {
                            condition += " and a.ItemName like @item_name";
                            parameters.Add("item_name", "%" + parameter.ItemName + "%");
                        }
                        if (!string.IsNullOrEmpty(parameter.ClassNo))
                        {
                            // The class filter must match the join chosen in the page query, so
                            // both read the same openMainsoft flag.
                            if (openMainsoft)
                            {
                                condition += " and a.OfflineClassNo = @class_no ";
                            }
                            else
                            {
                                condition += " and a.ClassNo = @class_no ";
                            }
                            
                            parameters.Add("class_no", parameter.ClassNo);
                        }

                        // The count and page queries share the same condition text and parameter
                        // set, so the total and the rows always describe the same filtered set.
                        string sqlCount = "select count(1) from esc_item a  " + condition + " ";

                        // Rows are numbered by CreateTime and filtered by that number for paging.
                        // Price is returned only when PricePolicy is 0 and is null otherwise.
                        string sql = @"select * from (select row_number() over(order by a.CreateTime) as rowno,
                                          a.ItemNo,a.ItemName,a.ItemType,
                                          case when a.PricePolicy = 0 then a.Price else null end as Price,
                                          a.PricePolicy,c.ClassName as ClassName,unit.UnitName as UnitName
                                          from esc_item a 
                                          left join esc_item_unit unit on a.unitno=unit.unitno and a.TenantId = unit.TenantId " +
(openMainsoft ?
                                        "left join esc_item_offline_class c on a.OfflineClassNo = c.ClassNo and a.TenantId = c.TenantId"
                                        :
                                        "left join esc_item_class c on a.ClassNo = c.ClassNo and a.TenantId = c.TenantId")
+ " " + condition + ") as q where rowno between @rowstart and @rowrend;";

                        // Page bounds are inclusive and 1-based: PageNum 3 with PageSize 20 gives
                        // rowstart 41 and rowrend 60.
                        parameters.Add("rowstart", (parameter.PageSize * (parameter.PageNum - 1) + 1));
                        parameters.Add("rowrend", parameter.PageNum * parameter.PageSize);
                        // Both statements go in one batch, and the results must be read in
                        // statement order: the count first, then the page rows.
                        var grid = conn.QueryMultiple(sqlCount + sql, parameters);
                        int totalItems = grid.ReadFirst<int>();

                        return new ShopCorePageResponse<BatchShopItemCreateRequest>(grid.Read<BatchShopItemCreateRequest>(), totalItems);
                    }
                }
                catch (Exception ex)
                {
                    // On failure, the response carries a null item list instead of the exception.
                    Logger.Error("GallaTraBackEndClientService", "GetBatchCreateShopItemList", "", ex);
                    return new ShopCorePageResponse<BatchShopItemCreateRequest>(null, 1);
                }
            });
        }

        /// <summary>
        /// 批量上架门店商品
        /// </summary>
        public Task<ShopCoreResponse> BatchShopItemCreate(BackEndSession session, BatchShopItemCreateEntity batchItemCreateEntity)
        {
            // The permission check runs first: a session with no offline shops, or only the
            // placeholder "undefined", gets an error before the database is touched.
            return Task.Factory.StartNew<ShopCoreResponse>(() =>
            {
                if (session.OfflineShopNos == null || session.OfflineShopNos.Length == 0 ||
                  (session.OfflineShopNos.Length == 1 && session.OfflineShopNos[0] == "undefined"))
                {
                    return ShopCoreResponseFactory.Error("你的账户没门店权限，不能给门店上架商品");
                }

                string[] itemNoArr = batchItemCreateEntity.batchItemList.Select(a => a.ItemNo).ToArray();
                // ItemNo values must be unique in batchItemList. ToDictionary throws on a
                // duplicate, and because this runs before the try block, the task then faults
                // instead of returning an error response.
                Dictionary<string, BatchShopItemCreateRequest> itemDetailRequestDic = batchItemCreateEntity.batchItemList.ToDictionary(a => a.ItemNo, b => b);
                IDbTransaction tran = null;
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Both inserts share this transaction, so shop items and sub-items are
                        // committed together or not at all.
                        tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                        var shopItems = new List<ShopItem>();
                        var shopSubItems = new List<ShopSubItem>();
                        // 零售新批量上架商品
                        foreach (string shopNo in batchItemCreateEntity.shopNos)
                        {
                            // The "undefined" placeholder can also appear among the requested
                            // shops and is skipped there.
                            if ("undefined" == shopNo)
                            {
                                continue;
                            }

                            // One ShopItem is built for each shop and item pair: two shops and
                            // three items give six rows, all enabled and priced from the request.
                            foreach (string itemNo in itemNoArr)
                            {
                                ShopItem tiger = new ShopItem()
                                {
                                    Id = GuidService.GetGuid32(),
                                    ItemNo = itemNo,
                                    Price = itemDetailRequestDic[itemNo].Price,
                                    ShopNo = shopNo,
                                    Enabled = true,
                                    TenantId = session.ValidTenantKey,
                                    ModifierId = session.Id,
                                    ModifyTime = DateTime.Now
                                };
                                shopItems.Add(tiger);
                            }

                            // 零售新批量上架商品的子商品
                            foreach (SubItem ss in conn.Query<SubItem>("select * from esc_subitem a where ItemNo in @itemNos and TenantId=@TenantId and not exists "
                                + "(select 1 from esc_shop_subitem m where m.ShopNo =@shopNo and a.ItemNo = m.ItemNo and a.SubItemNo = m.SubItemNo and m.TenantId=@TenantId)", new { itemNos = itemNoArr, TenantId = session.ValidTenantKey, shopNo = shopNo }, tran).ToArray())
                            {
                                // Only sub-items that the shop does not already have are returned
                                // by the query above. Combination items keep each sub-item's own
                                // stored price, while other types copy the parent item's requested
                                // price.
                                ShopSubItem subitem = new ShopSubItem()
                                {
                                    Id = GuidService.GetGuid32(),
                                    ItemNo = ss.ItemNo,
                                    Price = itemDetailRequestDic[ss.ItemNo].ItemType == ItemType.Combination ? ss.Price : itemDetailRequestDic[ss.ItemNo].Price,
                                    SubItemNo = ss.SubItemNo,
                                    ShopNo = shopNo,
                                    Enabled = true,
                                    TenantId = session.ValidTenantKey,
                                    ModifierId = session.Id,
                                    ModifyTime = DateTime.Now
                                };
                                shopSubItems.Add(subitem);
                            }

                        }
                        // 批量插入Esc门店商品
                        conn.Execute(GenerateSql(GenerateSqlType.InsertShopItem), shopItems, tran);

                        // 批量插入Esc门店商品子商品
                        conn.Execute(GenerateSql(GenerateSqlType.InsertShopSubItem), shopSubItems, tran);

                        // Dapper runs each insert once per list element before this commit. An
                        // empty list simply inserts nothing.
                        tran.Commit();

                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "BatchShopItemCreate", "", ex);
                    // The error message returned to the caller is the full exception text.
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        public Task<ShopCoreResponse> EditShopItem(ShopItemRequest itemRequest)
        {
            return Task.Factory.StartNew<ShopCoreResponse> (() => {
                // The shop item row and all of its sub-item rows are changed inside one
                // transaction.
                IDbTransaction tran = null;
                try
                {
                    using(var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                        string sqlUpdateProduct = @"update esc_shop_item set Price=@Price,Enabled=@Enabled,ModifierId=@ModifierId,
                            ModifyTime=getdate() where TenantId = @TenantId and ShopNo=@ShopNo and ItemNo=@ItemNo";

                        conn.Execute(sqlUpdateProduct, new {Id = GuidService.GetGuid32(), itemRequest.TenantId,
                            itemRequest.ShopNo,itemRequest.ItemNo,itemRequest.Price,itemRequest.Enabled,
                            itemRequest.ModifierId}, tran);

                        string sqlUpdateshopSubItem = @"update esc_shop_subitem set Price=@Price,Enabled=@Enabled,ModifierId=@ModifierId,
                            ModifyTime=getdate() where TenantId = @TenantId and ShopNo=@ShopNo and ItemNo=@ItemNo and SubItemNo=@SubItemNo";


                        // This finds which of the requested sub-items already exist for this shop
                        // and item. It decides below between update and insert, so a sub-item new
                        // to the shop is added instead of being silently skipped.
                        string[] shopSubItemNos = conn.Query<string>("select SubItemNo from esc_shop_subitem where TenantId = @TenantId "
                                                            + "and ShopNo = @ShopNo and ItemNo = @ItemNo and SubItemNo in @SubItemNo", new {
                                                                itemRequest.TenantId, itemRequest.ShopNo, itemRequest.ItemNo,
                                                                SubItemNo = itemRequest.SubItemList.Select(a => a.SubItemNo).ToArray()
                                                            }, tran).ToArray();
                        // A null SubItemList throws here inside the try block, so the whole edit
                        // is logged and reported as an error without committing.
                        itemRequest.SubItemList.ForEach(subItem =>
                        {
                            // For Single items, every sub-item is overwritten with the parent's
                            // Enabled flag and, when given, the parent's price, so the request's
                            // sub-item values are ignored in that case.
                            if (itemRequest.ItemType == ItemType.Single)
                            {
                                if (itemRequest.Price.HasValue)
                                {
                                    subItem.Price = itemRequest.Price.Value;
                                }
                                subItem.Enabled = itemRequest.Enabled;
                            }
                            if (shopSubItemNos.Contains(subItem.SubItemNo))
                            {
                                conn.Execute(sqlUpdateshopSubItem, new { itemRequest.TenantId, itemRequest.ShopNo, itemRequest.ItemNo,
                                     subItem.SubItemNo, subItem.Price, subItem.Enabled, itemRequest.ModifierId}, tran);
                            }
                            else
                            {
                                // The insert reuses the shop sub-item statement from GenerateSql,
                                // with a new 32-character Guid as Id.
                                conn.Execute(GenerateSql(GenerateSqlType.InsertShopSubItem), new {
                                    Id = GuidService.GetGuid32(),
                                    itemRequest.TenantId, itemRequest.ShopNo, itemRequest.ItemNo,
                                    subItem.SubItemNo, subItem.Price, subItem.Enabled, itemRequest.ModifierId
                                }, tran);
                            }
                        });

                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch(Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "EditShopItem", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }


        public Task<ShopCoreResponse> EnabledShopItem(BackEndSession session, string operatorId, EnabledRequest request)
        {
            return Task.Factory.StartNew<ShopCoreResponse>(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Rows are matched by Id within the tenant. Request keys that belong to
                        // another tenant, or that do not exist, are left unchanged without an
                        // error, and no transaction is used.
                        string sql = @"update esc_shop_item set Enabled = @Enabled,ModifierId = @ModifierId, ModifyTime = getdate() where TenantId = @TenantId and Id in @id";
                        conn.Execute(sql, new
                        {
                            TenantId = session.ValidTenantKey,
                            Enabled = request.Enable,
                            Id = request.Keys,
                            ModifierId = operatorId
                        });
                        // Success is returned whatever the number of rows affected, including
                        // zero.
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "EnabledShopItem", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
    }
}
