/*
 * Reads and maintains shop records, and builds one item with its per-shop prices, for a back-end
 * client service. Every public method runs its body in a Task.Factory.StartNew task and opens its
 * own connection through DbUtil. Each runs Dapper queries filtered by the session's or the shop's
 * tenant, then catches any exception, logs it and returns a response instead of throwing.
 * GetShopItem assembles its result from many tables: the base item, an optional per-shop override,
 * sub-items left-joined to per-shop sub-item rows, offline-item mappings, attribute detail ids,
 * the attribute group name and resources. The shop methods cover a filtered, paged query (count
 * and page in one round trip), add and edit with duplicate checks, deletion that also records
 * deleted keys for sync, fetching one shop, and enabling or disabling a list of shops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.Abstracts.Logging;
using System.Data;
using Ixdenex.eShopCore.CommModels.Domain.Condition;
using Ixdenex.eShopCore.Components;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.Middleware.Plugins.Components.Services
{

    /// <summary>
    /// 前置客户端服务操作
    /// </summary>
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {

        #region Item

        /// <summary>
        /// 返回指定内容的商品信息
        /// </summary>
        /// <param name="session"></param>
        /// <param name="shopNo"></param>
        /// <param name="itemNo"></param>
        /// <param name="rootPath"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse<ShopItemRequest>> GetShopItem(BackEndSession session, string shopNo, string itemNo, string rootPath)
        {
            // Exceptions thrown inside the body are caught below and reported through the
            // response, so callers read failures from the result rather than from a faulted task.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        string sqlItem = $@"select * from esc_item where TenantId = @TenantId and itemNo = @itemNo";

                        // When no item row matches, item is null, all of the enrichment below is
                        // skipped, and Success is still returned with null data.
                        var item = conn.Query<ShopItemRequest>(sqlItem, new { itemNo, TenantId = session.ValidTenantKey }).FirstOrDefault();
                        if (item != null)
                        {
                            // This store row is read by tenant, item number and the requested
                            // shop. When there is none, Price and Enabled keep the
                            // values read from esc_item.
                            var shopItem = conn.Query<ShopItem>($@"select Price,Enabled from esc_shop_item where TenantId = @TenantId and itemNo = @itemNo and ShopNo = @shopNo", new { itemNo, shopNo, TenantId = session.ValidTenantKey }).FirstOrDefault();
                            if (shopItem != null)
                            {
                                item.Enabled = shopItem.Enabled;
                                item.Price = shopItem.Price;
                            }
                            // ShopNo comes from the argument, so the response names the requested
                            // shop even when no esc_shop_item row exists for it.
                            item.ShopNo = shopNo;

                            #region 获取关联规格

                            // With the left join, a sub-item that has no per-shop row keeps its
                            // base Price, ModifierId and ModifyTime but reads Enabled as 0. For
                            // example, a sub-item priced 10 with no esc_shop_subitem row for this
                            // shop comes back with Price 10 and Enabled 0.
                            string sqlSubItem = $@"select a.TenantId,a.SubItemNo,a.ItemNo,a.Spec,a.StockQty,a.LowerQtyLimit,a.UpperQtyLimit,a.SoldQty,a.CreatorId,a.CreateTime,
                                                    case when b.Price is null then a.Price else b.Price end as Price,
                                                    case when b.Enabled is null then 0 else b.Enabled end as Enabled,
                                                    case when b.ModifierId is null then a.ModifierId else b.ModifierId end as ModifierId,
                                                    case when b.ModifyTime is null then a.ModifyTime else b.ModifyTime end as ModifyTime
                                                    from esc_subitem a
                                                    left join esc_shop_subitem b on a.TenantId = b.TenantId and a.ItemNo = b.ItemNo and a.SubItemNo = b.SubItemNo and b.ShopNo = @shopNo
                                                    where a.TenantId = @TenantId and a.itemNo=@itemNo ";
                            var subItems = conn.Query<SubItemRequest>(sqlSubItem, new { TenantId = session.ValidTenantKey, itemNo, shopNo }).ToList();

                            // The order of these numbers follows the sub-item query. They feed the
                            // "in" lists below and fix the position of each entry in
                            // SubItemChkIds.
                            var SubItemNos = subItems.Select(a => a.SubItemNo).ToArray();


                            // Dapper expands the array into one parameter per element for the "in"
                            // clause, so an item with no sub-items gets no map rows.
                            string sqlSubItemMap = "select * from esc_subitem_map where TenantId = @TenantId and SubItemNo in @SubItemNo";
                            var subItemMaps = conn.Query<SubItemMap>(sqlSubItemMap, new { TenantId = session.ValidTenantKey, SubItemNo = SubItemNos }).ToArray();

                            // Each row pairs a sub-item with the Id of the matching
                            // esc_item_attr_detail row, found by attribute id and detail id within
                            // the tenant.
                            string sqlAttr = $@"select a.SubItemNo, b.Id as AttrDetId from esc_subitem_attr a inner join esc_item_attr_detail b on a.TenantId = b.TenantId and a.AttrId = b.AttrId and a.AttrDetailId = b.DetailId where a.TenantId = @TenantId and a.SubItemNo in @SubItemNo";
                            var subItemAttrs = conn.Query<SubItemAttrRequest>(sqlAttr, new { TenantId = session.ValidTenantKey, SubItemNo = SubItemNos }).ToArray();



                            // The offline item table is filtered by item number only. The keys are
                            // the distinct OfflineItemNo values taken from the sub-item maps.
                            string sqlOfflineItem = $@"select item_no as OfflineItemNo, item_name as OfflineItemName, class_no as ClassNo,unit_no as UnitId ,sale_price as RetailPrice,base_price as WholePrice,vip_price as MemberPrice from item where item_no in @OfflineItemNo";

                            #region 线下商品

                            var offlineItems = conn.Query<OfflineItem>(sqlOfflineItem, new { OfflineItemNo = subItemMaps.Select(a => a.OfflineItemNo).Distinct().ToArray() }).ToArray();

                            #endregion

                            // Filled inside the attribute block below, with one entry per
                            // SubItemNo. Add throws if a SubItemNo appears twice, and that
                            // exception ends in the catch as an error response.
                            Dictionary<string, string> SubItemAndAttrDetIdLinks = new Dictionary<string, string>();

                            #region 属性组名称

                            // The name is looked up only when a group id is set. QueryFirst throws
                            // when no group row matches, which turns the whole call into an error
                            // response.
                            if (!string.IsNullOrEmpty(item.AttrGroupId))
                            {
                                item.AttrGroupName = conn.QueryFirst<string>($@"select AttrGroupName from esc_item_attr_group where TenantId = @TenantId and AttrGroupId=@AttrGroupId", new { TenantId = session.ValidTenantKey, item.AttrGroupId });
                            }

                            #endregion

                            #region 单品价格和单品启用状态

                            //单品没有规格、有规格但未启用。这两种情况，当前商品的价格和启用状态则为当前单品的价格和启用状态
                            if ((item.ItemType == ItemType.Single) && subItems.Count > 0)
                            {
                                // For a Single-type item that has at least one sub-item, the first
                                // sub-item's resolved price and enabled flag replace the values
                                // set above. Example: the shop row gives Price 12, but the first
                                // sub-item resolves to Price 10 and Enabled 0, so the item ends
                                // with Price 10 and Enabled 0.
                                item.Price = subItems.FirstOrDefault().Price;
                                item.Enabled = subItems.FirstOrDefault().Enabled;
                            }

                            #endregion

                            #region 处理SubItemChkIds

                            // ToArray never yields null, so this block runs every time, including
                            // when there are no attribute rows.
                            if (subItemAttrs != null)
                            {
                                List<string> subItemChkIds = new List<string>();

                                foreach (var subItemNo in SubItemNos)
                                {

                                    // Joins one sub-item's detail ids with "|" in query order, so
                                    // ids 5 and 9 give "5|9". A sub-item with no attributes gets
                                    // an empty string.
                                    var linkStr = string.Join("|", subItemAttrs.Where(a => a.SubItemNo == subItemNo).Select(a => a.AttrDetId).ToArray());
                                    subItemChkIds.Add(linkStr);
                                    SubItemAndAttrDetIdLinks.Add(subItemNo, linkStr);
                                }

                                // SubItemChkIds matches SubItemNos by position. AttrDetailIds
                                // holds each detail id once across all sub-items.
                                item.SubItemChkIds = subItemChkIds.ToArray();
                                item.AttrDetailIds = subItemAttrs.Select(a => a.AttrDetId).Distinct().ToArray();

                            }

                            #endregion

                            item.SubItemList = subItems;


                            foreach (var subItem in item.SubItemList)
                            {
                                // Every SubItemNo was added to the dictionary above, so the
                                // indexer finds a key here. The sub-item's Id becomes its
                                // "|"-joined detail-id string.
                                subItem.Id = SubItemAndAttrDetIdLinks[subItem.SubItemNo];
                                // The maps for this sub-item are inner-joined to the offline
                                // items, matching against the trimmed offline item number, so a
                                // map whose offline item was not found is dropped. Id, MapQty and
                                // UnitPrice come from the map; ItemNo, ItemName and Price (the
                                // retail price) come from the offline item.
                                subItem.OfflineItemList = subItemMaps.Where(a => a.SubItemNo == subItem.SubItemNo).Join(offlineItems, a => a.OfflineItemNo, b => b.OfflineItemNo.Trim(), (a, b) => new { a, b })
                               .Select(a => new OfflineItemRequest { Id = a.a.Id, ItemNo = a.b.OfflineItemNo, ItemName = a.b.OfflineItemName, MapQty = a.a.MapQty, Price = a.b.RetailPrice, UnitPrice = a.a.UnitPrice }).ToList();

                            }

                            // Resources are read by tenant and item number only, with no shop
                            // filter.
                            item.ItemResourceList = conn.Query<ItemResourceRequest>($@"select * from esc_item_resource where TenantId = @TenantId and itemNo=@itemNo", new { TenantId = session.ValidTenantKey, itemNo }).ToList();



                            #endregion


                        }

                        // Reached both when the item was found and enriched and when it was not
                        // found, in which case the data is null.
                        return ShopCoreResponseFactory.Success<ShopItemRequest>(item);
                    }
                }
                catch (Exception ex)
                {
                    // The full exception text, including the stack trace, goes back in the error
                    // response as well as into the log.
                    Logger.Error("GallaTraBackEndClientService", $"GetShopItem", "", ex);
                    return ShopCoreResponseFactory.Error<ShopItemRequest>(ex.ToString());
                }
            });
        }

        #endregion


        #region 机构管理

        /// <summary>
        /// 返回指定内容的机构信息
        /// </summary>
        /// <param name="session"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public Task<ShopCorePageResponse<ShopResponse>> QueryShopPage(BackEndSession session, ShopConditionParameter parameter)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Each optional filter appends both its SQL fragment and its parameter,
                        // which keeps the SQL and the parameter set in step.
                        var dyParams = new DynamicParameters();
                        dyParams.Add("TenantId", session.ValidTenantKey);

                        StringBuilder sbWhere = new StringBuilder();

                        if (!string.IsNullOrEmpty(parameter.ShopName))
                        {
                            sbWhere.Append(" and ShopName like @ShopName");
                            // Wrapping the name in % gives a contains match, so "North" also
                            // matches "North Branch".
                            dyParams.Add("ShopName", "%" + parameter.ShopName + "%");
                        }
                        if (!string.IsNullOrEmpty(parameter.ShopNo))
                        {
                            sbWhere.Append(" and ShopNo = @ShopNo");
                            dyParams.Add("ShopNo", parameter.ShopNo ?? "");
                        }
                        // A null Enabled means no filter on the enabled state.
                        if (parameter.Enabled != null)
                        {
                            sbWhere.Append(" and shop.Enabled=@Enabled");
                            dyParams.Add("Enabled", parameter.Enabled.Value);
                        }

                        var sqlwhere = sbWhere.ToString();

                        // The count uses the same where fragment as the page query, so the total
                        // reflects the filtered set rather than all of the tenant's shops.
                        var countSql = $@"select count(1) from esc_shop shop where tenantId=@TenantId " + sqlwhere + ";";

                        // Rows are numbered by creation time, and the "between" bounds are
                        // inclusive. If GetRowRange yields 11 and 20, rows 11 through 20 are
                        // returned. The operator left joins keep shops whose creator or modifier
                        // id has no operator row, with null names.
                        var dataSql = $@"select * from (
		        select row_number() over(order by shop.createtime) as rowno,shop.*,ad.OperName as CreatorName,up.OperName as ModifierName from esc_shop shop
				left join esc_sys_operator ad on shop.CreatorId=ad.Id 
				left join esc_sys_operator up on shop.ModifierId = up.Id where shop.tenantId=@TenantId " + sqlwhere + @") as q where rowno between @rowstart and @rowrend;";

                        var rowRange = ConditionParameterService.GetRowRange(parameter);
                        dyParams.Add("rowstart", rowRange.RowStart);
                        dyParams.Add("rowrend", rowRange.RowEnd);

                        // Both statements go in one batch. The reads must follow statement order:
                        // first the count, then the page.
                        using (var gReader = conn.QueryMultiple(countSql + dataSql, dyParams))
                        {
                            var count = gReader.ReadFirst<int>();
                            return new ShopCorePageResponse<ShopResponse>(gReader.Read<ShopResponse>(true), count);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", $"QueryShopPage", "", ex);
                    // No message reaches the caller here. The response carries null data with a
                    // count of 1, and only the log holds the exception.
                    return new ShopCorePageResponse<ShopResponse>(null, 1);
                }
            });
        }


        /// <summary>
        /// 新增机构
        /// </summary>
        /// <param name="shop"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse> AddShop(Shop shop)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // The number check looks across every tenant, so a number already used by
                        // another tenant also blocks the insert; the name check is limited to the
                        // shop's tenant.
                        if (conn.QueryFirst<int>($@"select count(1) from esc_shop where ShopNo = @ShopNo", new { shop.ShopNo }) > 0)
                        {
                            return ShopCoreResponseFactory.Error($@"新增机构失败，机构编号" + shop.ShopNo + "已存在");
                        }
                        if (conn.QueryFirst<int>($@"select count(1) from esc_shop where TenantId=@TenantId and ShopName = @ShopName", new { shop.ShopName, shop.TenantId }) > 0)
                        {
                            return ShopCoreResponseFactory.Error($@"新增机构失败，机构名称" + shop.ShopName + "已存在");
                        }

                        // Dapper binds each @ name to the same-named property of shop, so
                        // TenantId, CreatorId and the timestamps must already be set by the
                        // caller.
                        string sql = $@"insert into esc_shop(
                            TenantId,ShopNo,ShopName,Telephone,Province,City,District,Region,Address,Coordinate,HomeDeliveryFlag,SelfPickupFlag,ExpressDeliveryFlag,Enabled,CreatorId,CreateTime,ModifierId,ModifyTime)
                            values(
                            @TenantId,@ShopNo,@ShopName,@Telephone,@Province,@City,@District,@Region,@Address,@Coordinate,@HomeDeliveryFlag,@SelfPickupFlag,@ExpressDeliveryFlag,@Enabled,@CreatorId,@CreateTime,@ModifierId,@ModifyTime)";
                        // Reached only after both duplicate checks found no existing row.
                        conn.Execute(sql, shop);
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", $"AddShop", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 修改机构
        /// </summary>
        /// <param name="shop"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse> EditShop(Shop shop)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Excluding the shop's own number lets an edit keep its current name,
                        // while still rejecting a name used by another shop of the same tenant.
                        if (conn.QueryFirst<int>($@"select count(1) from esc_shop where TenantId=@TenantId and ShopName = @ShopName and shopNo != @shopNo", new { shop.ShopName, shop.ShopNo, shop.TenantId }) > 0)
                        {
                            return ShopCoreResponseFactory.Error($@"修改机构：'" + shop.ShopName + "'失败，机构名称已存在");
                        }

                        // ShopNo, CreatorId and CreateTime are not in the set list, so an edit
                        // leaves them as they were. The row is located by tenant and shop number.
                        string sql = $@"update esc_shop set
                             ShopName = @ShopName,Telephone=@Telephone, Province = @Province, City = @City, District = @District, Region = @Region, Address = @Address, Coordinate = @Coordinate, HomeDeliveryFlag = @HomeDeliveryFlag, SelfPickupFlag = @SelfPickupFlag, ExpressDeliveryFlag = @ExpressDeliveryFlag, Enabled = @Enabled, ModifierId = @ModifierId, ModifyTime = @ModifyTime
                             where TenantId=@TenantId and shopNo=@shopNo";
                        // The affected-row count is ignored, so an edit that matches no row still
                        // returns Success.
                        conn.Execute(sql, shop);
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", $"EditShop", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }


        /// <summary>
        /// 删除机构
        /// </summary>
        /// <param name="session"></param>
        /// <param name="shopNo"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse> DeleteShop(BackEndSession session, params string[] shopNo)
        {
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction ts = null;
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // The delete and the deleted-key record share this transaction. If either
                        // one throws, control jumps to the catch and Commit is not reached.
                        ts = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                        // Dapper expands the params array for the "in" clause. Numbers that belong
                        // to no shop of this tenant are simply not deleted.
                        string sql = $@"delete from esc_shop where TenantId=@TenantId and shopNo in @shopNo";

                        conn.Execute(sql, new { shopNo, TenantId = session.ValidTenantKey }, ts);

                        #region 同步已删除的机构信息

                        // The full input list is recorded as deleted keys, including numbers that
                        // matched no row. It uses the same connection and transaction as the
                        // delete.
                        DeletedKeysService.AddDeletedKeyRange(SyncObjectType.Shop, session.ValidTenantKey, shopNo.ToList(), conn, ts);

                        #endregion

                        ts.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", $"DeleteShop", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 返回机构的信息
        /// </summary>
        /// <param name="session"></param>
        /// <param name="shopNo"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse<ShopCreateRequest>> GetShop(BackEndSession session, string shopNo)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        string sql = $@"select * from esc_shop where TenantId=@TenantId and shopNo = @shopNo";
                        // When no shop matches, FirstOrDefault gives null and the response is
                        // still a Success with null data.
                        return ShopCoreResponseFactory.Success(conn.Query<ShopCreateRequest>(sql, new { shopNo, TenantId = session.ValidTenantKey }).FirstOrDefault());
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", $"GetShop", "", ex);
                    return ShopCoreResponseFactory.Error<ShopCreateRequest>(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 启用/禁用机构
        /// </summary>
        /// <param name="session"></param>
        /// <param name="operatorId"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse> EnabledShop(BackEndSession session, string operatorId, EnabledRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // ModifyTime is taken from the database server's clock through getdate(),
                        // not from the client. Keys that match no shop of this tenant are left
                        // alone.
                        string sql = $@"update esc_shop set Enabled = @Enabled,ModifierId = @ModifierId, ModifyTime = getdate() where  TenantId=@TenantId and shopNo in @shopNo";
                        // request.Keys supplies the shop numbers and operatorId is written as the
                        // modifier. As with the edit, the affected-row count is not checked.
                        conn.Execute(sql, new { Enabled = request.Enable, TenantId = session.ValidTenantKey, shopNo = request.Keys, ModifierId = operatorId });
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", $"EnabledShop", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        #endregion
    }
}
