/*
 * Creates online catalogue items in bulk from offline item data, reads offline barcodes, images
 * and counts of offline items not yet listed online, lists paged sub-items, stores item image
 * resources, and turns pending deliveries and returns into transfer and sales documents through
 * stored procedures. Each method runs its work through Task.Factory.StartNew, opens its own
 * connection from DbUtil, and turns any exception into a logged error response, so callers get an
 * error result rather than an exception. The write methods run inside one ReadCommitted
 * transaction per call, so a call's rows are committed together or not at all. The methods share
 * no state; SQL text for inserts comes from GenerateSql.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using System.Data;
using System.Text;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.Components;
using Ixdenex.eShopCore.CommModels.Domain;
using Dapper;
using Logging = Ixdenex.Abstracts.Logging;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    /// <summary>
    /// 后台服务接口实现
    /// </summary>
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        /// <summary>
        /// Checks that none of the submitted online item numbers exist for the tenant, then builds
        /// item, sub-item, offline map and per-shop rows in memory and inserts them in one
        /// transaction. Defaults shared by the batch (class, price policy, flags, shop list) come
        /// from batchItemCreateEntity. Values specific to a row come from each entry of
        /// batchItemList.
        /// </summary>
        public Task<ShopCoreResponse> BatchItemCreate(BackEndSession session,BatchItemCreateEntity batchItemCreateEntity)
        {
            return Task.Factory.StartNew(() =>
            {
                var batchItemList = batchItemCreateEntity.batchItemList;
                // These numbers serve both the existence check and the error text. A null
                // batchItemList throws here and is reported through the catch block.
                var onlineItemNos = batchItemList.Select(a => a.OnlineItemNo).ToArray();
                IDbTransaction tran = null;
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                        // The count covers the whole batch, so a single number that is already
                        // present for this tenant rejects every item in the call.
                        var exsit = conn.QueryFirst<int>("select count(1) from esc_item where TenantId = @tenantId and ItemNo in @ItemNo", new { tenantId = session.ValidTenantKey, ItemNo = onlineItemNos }, tran) > 0;
                        if (exsit)
                        {
                            // The message joins all submitted numbers, not only the ones already
                            // present, so it cannot tell the user which ones clashed.
                            return ShopCoreResponseFactory.Error("批量上架失败，商品编号" + string.Join(",", onlineItemNos) + "已存在");
                        }
                        else
                        {
                            var items = new List<Item>();
                            var subItems = new List<SubItem>();
                            var subItemMaps = new List<SubItemMap>();
                            var shopItems = new List<ShopItem>();
                            var shopSubItems = new List<ShopSubItem>();

                            batchItemList.ForEach(i =>
                            {
                                // The online class comes from the batch default ClassNoDef, while
                                // the row's own ClassNo is kept as OfflineClassNo. The item always
                                // starts as a single item with normal freight and zero sold
                                // quantity.
                                var item = new Item
                                {
                                    ItemName = i.OnlineItemName,
                                    ItemNo = i.OnlineItemNo,
                                    ItemType = ItemType.Single,
                                    ClassNo = batchItemCreateEntity.ClassNoDef,
                                    OfflineClassNo = i.ClassNo,
                                    Price = i.Price,
                                    TenantId = session.ValidTenantKey,
                                    PricePolicy = batchItemCreateEntity.PricePolicyDef,
                                    FreeRefundIn7daysFlag = batchItemCreateEntity.FreeRefundIn7daysFlag,
                                    RetailFlag = batchItemCreateEntity.RetailFlag,
                                    WholesaleFlag = batchItemCreateEntity.WholesaleFlag,
                                    UnsaleableFlag = batchItemCreateEntity.UnsaleableFlag,
                                    Enabled = batchItemCreateEntity.Enabled,
                                    FreightPolicy = FreightPolicy.Normal,
                                    SoldQty = decimal.Zero,
                                    UnitNo = i.UnitId,
                                    CreatorId = session.Id,
                                    ModifierId = session.Id,
                                    CreateTime = DateTime.Now,
                                    ModifyTime = DateTime.Now
                                };
                                items.Add(item);
                                // Each item gets exactly one sub-item whose SubItemNo equals its
                                // ItemNo, and the shop sub-item rows below rely on that equality.
                                var subItem = new SubItem
                                {
                                    ItemNo = item.ItemNo,
                                    SubItemNo = item.ItemNo,
                                    ModifierId = item.ModifierId,
                                    Enabled = true,
                                    CreatorId = item.CreatorId,
                                    TenantId = item.TenantId
                                };
                                // A null item price leaves the sub-item price at whatever the
                                // SubItem type defaults to, instead of copying null.
                                if (item.Price.HasValue)
                                {
                                    subItem.Price = item.Price.Value;
                                }
                                subItem.CreateTime = subItem.ModifyTime = DateTime.Now;

                                subItems.Add(subItem);
                                // The map ties the offline item number and barcode to the new
                                // sub-item at a ratio of one offline unit per sub-item and a zero
                                // unit price.
                                var subItemMap = new SubItemMap
                                {
                                    Id = GuidService.GetGuid32(),
                                    TenantId = item.TenantId,
                                    OfflineItemNo = i.OfflineItemNo,
                                    Barcode = i.Barcode,
                                    ItemName = i.OfflineItemName,
                                    SubItemNo = subItem.SubItemNo,
                                    MapQty = decimal.One,
                                    UnitPrice = decimal.Zero,
                                    CreatorId = item.CreatorId,
                                    ModifierId = item.CreatorId,
                                    CreateTime = DateTime.Now,
                                    ModifyTime = DateTime.Now
                                };
                                subItemMaps.Add(subItemMap);
                                // Shop rows are added per item per shop. For example, 3 batch
                                // entries and 2 shop numbers give 3 items, 3 sub-items and 3 maps,
                                // but 6 shop items and 6 shop sub-items. A null or empty ShopNos
                                // gives no shop rows at all.
                                if (batchItemCreateEntity.ShopNos != null && batchItemCreateEntity.ShopNos.Count() > 0)
                                {
                                    foreach (var shopNo in batchItemCreateEntity.ShopNos)
                                    {
                                        var shopItem = new ShopItem
                                        {
                                            Id = GuidService.GetGuid32(),
                                            ItemNo = item.ItemNo,
                                            Price = item.Price,
                                            ShopNo = shopNo,
                                            Enabled = true,
                                            TenantId = session.ValidTenantKey,
                                            ModifierId = session.Id,
                                            ModifyTime = DateTime.Now
                                        };
                                        shopItems.Add(shopItem);
                                        var shopSubItem = new ShopSubItem
                                        {
                                            Id = GuidService.GetGuid32(),
                                            ItemNo = item.ItemNo,
                                            Price = item.Price,
                                            SubItemNo = item.ItemNo,
                                            ShopNo = shopNo,
                                            Enabled = true,
                                            TenantId = session.ValidTenantKey,
                                            ModifierId = session.Id,
                                            ModifyTime = DateTime.Now
                                        };
                                        shopSubItems.Add(shopSubItem);
                                    }
                                }
                            });
                            // Dapper runs each insert once for every element of the list it is
                            // given, so an empty list (for example, no shops) runs nothing. All
                            // five inserts share tran, and nothing is persisted until Commit.
                            conn.Execute(GenerateSql(GenerateSqlType.InsertItem), items, tran);
                            conn.Execute(GenerateSql(GenerateSqlType.InsertSubItem), subItems, tran);
                            conn.Execute(GenerateSql(GenerateSqlType.InsertSubItemMap), subItemMaps, tran);
                            conn.Execute(GenerateSql(GenerateSqlType.InsertShopItem), shopItems, tran);
                            conn.Execute(GenerateSql(GenerateSqlType.InsertShopSubItem), shopSubItems, tran);
                            // Commit is reached only after all five inserts succeed. An exception
                            // from any of them jumps to the catch before this line.
                            tran.Commit();
                            return ShopCoreResponseFactory.Success();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The full exception text, stack trace included, goes back to the caller in
                    // the error response.
                    Logging.Logger.Error("GallaTraBackEndClientService", "BatchItemCreate", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Maps each offline item number to its item_subno from the offline item table, trimming
        /// trailing spaces from both. Numbers with no row are simply absent from the dictionary.
        /// </summary>
        public Task<ShopCoreResponse<Dictionary<string, string>>> GetOfflineItemBarcodes(BackEndSession session, params string[] itemNo)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var sql = @" select rtrim(item_no) as 'Key',rtrim(item_subno) as 'Value' from item where item_no in @itemNos";
                        // ToDictionary throws if the query returns the same trimmed item_no twice,
                        // and the catch then reports an error with null data.
                        var result = conn.Query<KeyValuePair<string, string>>(sql, new { itemNos = itemNo }).ToDictionary(a => a.Key, b => b.Value);
                        return ShopCoreResponseFactory.Success(result, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logging.Logger.Error("GallaTraBackEndClientService", "GetOfflineItemBarcodes", "", ex);
                    return ShopCoreResponseFactory.Error<Dictionary<string, string>>(null, ex.ToString());
                }
            });
        }

        /// <summary>
        /// For the tenant, finds deliveries with Status 1 that have no sales sheet of sale_way 'A'
        /// pointing back to them through other1, and runs the sales procedure for each. When
        /// required, it first runs the transfer procedure. Because converted deliveries gain such a
        /// sheet, a second run should not pick them up again, provided the procedure writes it.
        /// </summary>
        public Task<ShopCoreResponse> DevileryToPos(string tenantId)
        {
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction tran = null;
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                        // The three result sets are read back in this exact order: the
                        // manage-by-branch flag, the online shop branch number, then delivery/shop
                        // pairs.
                        var gridRader = conn.QueryMultiple(@"select OptVal from esc_option where TenantId = @TenantId and OptKey='sys_basics_sale_manage_by_branch';
                                                            select OptVal from esc_option where TenantId = @TenantId and OptKey='sys_basics_eshop_branch_no';
                                                            select DeliveryNo as 'Key',ShopNo as 'Value' from esc_order_delivery a 
                                                            where TenantId=@TenantId and [Status] = 1 and not exists (select 1 from  co_big_buy_sheet_master where sale_way ='A' and other1= a.DeliveryNo)
                                                            ", new { TenantId = tenantId }, tran);
                        // ReadFirst throws when the option row is missing. The whole call then
                        // rolls back and returns an error.
                        var sale_manage_by_branch = gridRader.ReadFirst<bool>();
                        var eshop_branch_no = gridRader.ReadFirst<string>();
                        var onlineShopDeliveryNos = gridRader.Read<KeyValuePair<string, string>>().ToArray();
                        foreach (var onlineShopDeliveryNo in onlineShopDeliveryNos)
                        {
                            var shopNo = onlineShopDeliveryNo.Value;
                            var deliveryNo = onlineShopDeliveryNo.Key;
                            // Example: the online branch is E and a delivery's shop is S1. With
                            // manage-by-branch false, a transfer runs with E and the sale is
                            // booked to E. With manage-by-branch true, no transfer runs and the
                            // sale goes to S1. If the shop is already E, only the sale runs.
                            if (eshop_branch_no!=shopNo&&!sale_manage_by_branch)
                            {
                                shopNo = eshop_branch_no;
                                #region 调度单生成调拨单
                                conn.Execute("exec pr_esc_devilery_to_transfer @tenantId,@deliveryNo,@shopNo", new { tenantId = tenantId, deliveryNo = deliveryNo, shopNo = shopNo }, tran);
                                #endregion
                            }
                            #region 调度单生成大老板销售单
                            // The values are passed by position, in the procedure's parameter
                            // order (tenant, delivery, branch).
                            conn.Execute("exec pr_esc_devilery_to_pos @tenantId,@deliverNo,@shopNo", new { tenantId = tenantId, deliverNo = deliveryNo, shopNo = shopNo }, tran);
                            #endregion
                        }
                        // One commit covers every delivery in the loop, so a failure on any
                        // delivery undoes the documents of all earlier ones.
                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    // Rollback is attempted only if BeginTransaction was reached and the
                    // transaction still reports a connection.
                    if (tran != null && tran.Connection != null)
                    {
                        tran.Rollback();
                    }
                    Logging.Logger.Error("GallaTraBackEndClientService", "DevileryToPos", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Does the same as DevileryToPos for returns. It picks returns whose order has a delivery,
        /// with Status 1 and no sales sheet of sale_way 'B' that references the return number, and
        /// converts each one.
        /// </summary>
        public Task<ShopCoreResponse> DevileryToReturn(string tenantId)
        {
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction tran = null;
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                        // The shop comes from the delivery of the returned order, joined on
                        // OrderNo and TenantId. The first two result sets are the same options as
                        // in DevileryToPos.
                        var gridRader = conn.QueryMultiple(@"select OptVal from esc_option where TenantId = @TenantId and OptKey='sys_basics_sale_manage_by_branch';
                                                            select OptVal from esc_option where TenantId = @TenantId and OptKey='sys_basics_eshop_branch_no';
                                                            select r.ReturnNo as 'Key',a.ShopNo as 'Value' 
                                                            from esc_order_return r
                                                            inner join esc_order_delivery a on r.OrderNo = a.OrderNo and r.TenantId = a.TenantId
                                                            where r.TenantId=@TenantId and [Status] = 1 
                                                            and not exists (select 1 from co_big_buy_sheet_master where sale_way ='B' and other1= r.ReturnNo)", new { TenantId = tenantId }, tran);
                        var sale_manage_by_branch = gridRader.ReadFirst<bool>();
                        var eshop_branch_no = gridRader.ReadFirst<string>();
                        var onlineShopDeliveryNos = gridRader.Read<KeyValuePair<string, string>>().ToArray();
                        foreach (var onlineShopDeliveryNo in onlineShopDeliveryNos)
                        {
                            var shopNo = onlineShopDeliveryNo.Value;
                            var returnNo = onlineShopDeliveryNo.Key;
                            if (eshop_branch_no!=shopNo&&!sale_manage_by_branch)
                            {
                                shopNo = eshop_branch_no;
                                #region 退货单生成调拨单
                                // Unlike the delivery transfer, this procedure receives only the
                                // tenant and the return number, not the branch.
                                conn.Execute("exec pr_esc_devilery_to_transfer_return @tenantId,@deliveryNo", new { tenantId = tenantId, deliveryNo = returnNo }, tran);
                                #endregion
                            }
                            #region 退货单生成大老板销售单
                            // shopNo here is the online branch when the transfer branch ran above.
                            // Otherwise it is the original delivery shop.
                            conn.Execute("exec pr_esc_devilery_to_pos_rerurn @tenantId,@deliverNo,@shopNo", new { tenantId = tenantId, deliverNo = returnNo, shopNo = shopNo }, tran);
                            #endregion
                        }
                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    if (tran != null && tran.Connection != null)
                    {
                        tran.Rollback();
                    }
                    Logging.Logger.Error("GallaTraBackEndClientService", "DevileryToReturn", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// Returns one page of enabled sub-items for the session's tenant, with optional substring
        /// filters on item number, sub-item number and item name, plus the total row count for the
        /// same filter.
        /// </summary>
        public Task<ShopCorePageResponse<SelectSubItemResponse>> SelectSubItemPage(BackEndSession session, SelectSubItemRequest parameter)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var dy = new DynamicParameters();
                        // Only fixed SQL fragments are appended to the WHERE text. User input goes
                        // in as parameters wrapped in % so LIKE matches anywhere in the value.
                        var where = new StringBuilder();
                        where.Append(" a.Enabled=1 and b.Enabled=1 ");
                        if (!string.IsNullOrEmpty(parameter.ItemNo))
                        {
                            where.Append(" and a.ItemNo like @ItemNo");
                            dy.Add("ItemNo", "%" + parameter.ItemNo + "%");
                        }
                        if (!string.IsNullOrEmpty(parameter.SubItemNo))
                        {
                            where.Append(" and a.SubItemNo like @SubItemNo");
                            dy.Add("SubItemNo", "%" + parameter.SubItemNo + "%");
                        }
                        if (!string.IsNullOrEmpty(parameter.ItemName))
                        {
                            where.Append(" and b.ItemName like @ItemName");
                            dy.Add("ItemName", "%" + parameter.ItemName + "%");
                        }
                        where.Append(" and b.TenantId = @TenantId");
                        // A null tenant key is sent as an empty string, so the parameter is never
                        // null.
                        dy.Add("TenantId", session.ValidTenantKey ?? "");
                        var wherestr = where.ToString();

                        // The filters on b (Enabled, TenantId, ItemName) sit in the WHERE clause,
                        // so sub-items without a matching item row are dropped despite the left
                        // join.
                        var countSql = "select count(1) from esc_subitem a left join esc_item b on a.TenantId=b.TenantId and a.ItemNo=b.ItemNo where " + wherestr + ";";
                        var gridSql = @"select * from (
                                       select row_number() over(order by a.ItemNo) as rowno,a.ItemNo,a.SubItemNo,b.ItemName,a.Price
                                       from esc_subitem a 
                                           left join esc_item b on a.TenantId=b.TenantId and a.ItemNo=b.ItemNo 
			                           where " + wherestr + " ) as q " + @"
			                           where rowno between @rowstart and @rowrend;";
                        // Rows are numbered by ItemNo, and BETWEEN is inclusive, so a range of 11
                        // to 20 returns up to ten rows, numbered 11 through 20.
                        var rowRange = ConditionParameterService.GetRowRange(parameter);
                        dy.Add("rowstart", rowRange.RowStart);
                        dy.Add("rowrend", rowRange.RowEnd);
                        // The count and page queries go in one batch with one parameter set. The
                        // count must be read first because it is the first result set.
                        var dyBag = conn.QueryMultiple(countSql + gridSql, dy);
                        var total = dyBag.ReadFirst<int>();
                        var models = dyBag.Read<SelectSubItemResponse>().ToList();
                        return ShopCoreResponseFactory.PageSuccess(models, total);
                    }
                }
                catch (Exception ex)
                {
                    Logging.Logger.Error("GallaTraBackEndClientService", "SelectSubItemPage", "", ex);
                    // Unlike the other methods, only the exception message, not the full text, is
                    // returned.
                    return ShopCoreResponseFactory.PageError<SelectSubItemResponse>(ex.Message);
                }
            });
        }

        /// <summary>
        /// Counts offline items that are displayable (display_flag null or 0) and not yet mapped,
        /// for this tenant, to a sub-item whose item has ItemType 0. Optionally it counts only
        /// those with stock.
        /// </summary>
        public Task<ShopCoreResponse<int>> QuickBatchItemCreateNumQuery(BackEndSession session, QuicklyBatchItemCreateQueryCondition request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var offlineSql = @"
                            select count(1) from item a 
                            where isnull(a.display_flag,'0')=0                          
                            and not exists (select 1 from esc_subitem_map m inner join esc_subitem b on m.TenantId = b.TenantId and m.SubItemNo = b.SubItemNo 
                            inner join esc_item i on i.TenantId = b.TenantId and i.ItemNo = b.ItemNo where m.TenantId = @ValidTenantKey and i.ItemType = 0 and a.item_no = m.OfflineItemNo)";
                        if(request.ExcludeStockZero)
                        {
                            // An item passes if its stock rows in wh_stock sum to more than zero,
                            // or if its stock_flag is 0. Items with no stock rows and stock_flag
                            // other than 0 are excluded.
                            offlineSql += " and (exists(select 1 from wh_stock s where s.item_no = a.item_no group by s.item_no having isnull(sum(s.stock_qty),0) > 0 ) or a.stock_flag = 0) ";
                        }
                        var total = conn.QueryFirst<int>(offlineSql, new { ValidTenantKey = session.ValidTenantKey });
                        return ShopCoreResponseFactory.Success(total, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logging.Logger.Error("GallaTraBackEndClientService", "QuickBatchItemCreateNumQuery", "", ex);
                    return ShopCoreResponseFactory.Error<int>(0, ex.ToString());
                }
            });
        }

        /// <summary>
        /// Lists the tenant's mapped items that are enabled and have an offline image in
        /// ba_item_image, but have no esc_item_resource row of ResourceType 1.
        /// </summary>
        public Task<ShopCoreResponse<List<NoMainImgItemResponse>>> QueryNoMainImgItem(BackEndSession session, QueryNoMainImgItemRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var offlineSql = @"
                            select m.TenantId,i.ItemNo,m.SubItemNo, m.OfflineItemNo 
                            from esc_subitem_map m 
                            inner join esc_subitem b on m.TenantId = b.TenantId and m.SubItemNo = b.SubItemNo 
                            inner join esc_item i on i.TenantId = b.TenantId and i.ItemNo = b.ItemNo
                            where m.TenantId=@TenantId and i.Enabled =1 and exists(select 1 from ba_item_image img where img.item_no = m.OfflineItemNo) ";
                        offlineSql += @" and not exists(select 1 from esc_item_resource r where r.TenantId = m.TenantId and r.ItemNo = i.ItemNo and ResourceType=1)";
                        // The GROUP BY collapses duplicate rows that the joins can produce,
                        // leaving one row per tenant, item, sub-item and offline number.
                        offlineSql += @" group by m.TenantId,i.ItemNo,m.SubItemNo, m.OfflineItemNo";
                        var result = conn.Query<NoMainImgItemResponse>(offlineSql, new { TenantId = session.ValidTenantKey }).ToList();
                        return ShopCoreResponseFactory.Success(result, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logging.Logger.Error("GallaTraBackEndClientService", "QueryNoMainImgItem", "", ex);
                    return ShopCoreResponseFactory.Error<List<NoMainImgItemResponse>>(null, ex.ToString());
                }
            });
        }

        /// <summary>
        /// Loads one stored image per requested offline item number, shrinks large ones, and
        /// returns them as Base64. Items with no image row are left out, so the response can hold
        /// fewer entries than were requested.
        /// </summary>
        public Task<ShopCoreResponse<List<OfflineItemImgResponse>>> QueryOfflineItemImg(BackEndSession session, OfflineItemImgResquest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    var responses = new List<OfflineItemImgResponse>();
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        foreach (var offlineItemNo in request.OfflineItemNo)
                        {
                            // This runs one query per requested number. TOP 1 without ORDER BY
                            // takes whichever matching row the server returns first.
                            var bytes=conn.QueryFirstOrDefault<byte[]>("select top 1 image1 from ba_item_image where item_no = @itemNo", new { itemNo = offlineItemNo });
                            if (bytes != null)
                            {
                                // Images of 102400 bytes (100 × 1024) or less are returned
                                // unchanged. A larger one is first resized, and only if the result
                                // is still over 102400 bytes is it compressed. Example: 250,000
                                // bytes resized to 120,000 goes on to compression, but resized to
                                // 80,000 it stops there.
                                if(bytes.Length>102400)
                                {
                                    bytes = ImageCompressor.ResizeImageIfLargerThan(bytes, 400);
                                    if (bytes.Length > 102400) {
                                        bytes = ImageCompressor.CompressImageToByte(bytes, 100);
                                    }
                                }
                                // Base64 grows the payload by a third. A 102400-byte image becomes
                                // 136,536 characters.
                                responses.Add(new OfflineItemImgResponse { OfflineItemNo = offlineItemNo, PicBase64 = Convert.ToBase64String(bytes) });
                            }
                        }
                        return ShopCoreResponseFactory.Success(responses, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logging.Logger.Error("GallaTraBackEndClientService", "QueryOfflineItemImg", "", ex);
                    return ShopCoreResponseFactory.Error<List<OfflineItemImgResponse>>(null, ex.ToString());
                }
            });
        }

        /// <summary>
        /// Inserts the given image resources for items in one transaction, stamping each with a new
        /// id, the session user and the current time. An empty list commits nothing and still
        /// reports success.
        /// </summary>
        public Task<ShopCoreResponse> AddItemMaterImg(BackEndSession session, List<ItemResourceRequest> itemResourceRequest)
        {
            return Task.Factory.StartNew(() =>
           {
               IDbTransaction tran = null;
               try
               {
                   using (var conn = DbUtil.CreateConnectionAndOpen())
                   {
                       tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                       foreach (var itemResource in itemResourceRequest)
                       {
                           // The caller's request objects are modified in place, so they carry the
                           // generated id and audit fields after the call.
                           itemResource.Id = GuidService.GetGuid32();
                           itemResource.CreatorId = itemResource.ModifierId = session.Id;
                           itemResource.CreateTime = itemResource.ModifyTime = DateTime.Now;
                           conn.Execute(GenerateSql(GenerateSqlType.InsertItemResource), itemResource, tran);
                       }
                       // Any failed insert skips this commit, and the catch rolls back every
                       // resource inserted earlier in the loop.
                       tran.Commit();
                       return ShopCoreResponseFactory.Success();
                   }
               }
               catch (Exception ex)
               {
                   // The same guard as in the delivery methods: rollback is attempted only when a
                   // transaction was begun and still has a connection.
                   if(tran!=null && tran.Connection!=null)
                   {
                       tran.Rollback();
                   }
                   Logging.Logger.Error("GallaTraBackEndClientService", "AddItemMaterImg", "", ex);
                   return ShopCoreResponseFactory.Error(ex.ToString());
               }
           });
        }
    }
}
