/*
 * Reads a filtered, paged list of items for one tenant, and adds a new item along with its
 * sub-items, offline-item mappings, sale attributes and resources. Both methods do their work
 * inside Task.Factory.StartNew and open their own connection through DbUtil. Both catch exceptions
 * inside the task, log them, and return an error response rather than a faulted task. The paging
 * path builds one criteria string that a count query and a row_number page query both use, sends
 * them as one batch, and reads the results in order. The add path runs every statement on one
 * ReadCommitted transaction and commits only after the last insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Threading.Tasks;
using System.Data.SqlClient;
using Ixdenex.Abstracts.Logging;

using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.CommModels.Domain.Condition;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.Components;
using Dapper;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    using Ixdenex.eShopCore.CommModels.Domain.Conditions;

    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        #region IItemService Members
        /// <summary>
        /// 获取商品列表 
        /// </summary>
        /// <param name="session"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public Task<ShopCorePageResponse<ItemResponse>> GetItemPage(BackEndSession session, ItemConditionParameter parameter)
        {
            // The returned task completes with either PageSuccess or PageError, because every
            // exception is caught inside the delegate.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        //整理参数
                        DynamicParameters dynamicParameters = new DynamicParameters();
                        // TenantId is always bound and both queries always filter on it, so each
                        // optional criterion below only narrows that tenant's rows.
                        dynamicParameters.Add("TenantId", session.ValidTenantKey);
                        // Each fragment starts with " and " so it can follow the tenant condition
                        // in either where clause; the same string is reused by the count and
                        // paging statements.
                        StringBuilder criteria = new StringBuilder();

                        //大商户分析
                        bool bbUseMainSoft = conn.Query<bool>(@"select OptVal from esc_option where TenantId=@TenantId and OptKey='sys_basics_use_mainsoft_itemclass'", new { TenantId = session.ValidTenantKey }).FirstOrDefault();

                        // The option read above is false when the tenant has no such row, because
                        // FirstOrDefault on bool yields false.
                        if (!string.IsNullOrEmpty(parameter.ItemNo))
                        {
                            criteria.Append(" and ItemNo = @ItemNo");
                            dynamicParameters.Add("ItemNo", parameter.ItemNo);
                        }
                        if (!string.IsNullOrEmpty(parameter.ItemName))
                        {
                            criteria.Append(" and ItemName like @ItemName");
                            // Wrapping the value in % makes a contains match, e.g. "tea" is bound
                            // as "%tea%".
                            dynamicParameters.Add("ItemName", "%" + parameter.ItemName + "%");
                        }
                        if (parameter.ItemType.HasValue)
                        {
                            criteria.Append(" and ItemType = @ItemType");
                            // The enum is bound as its int value, so the column is compared with
                            // the stored number.
                            dynamicParameters.Add("ItemType", (int)parameter.ItemType.Value);
                        }
                        if (parameter.Enabled.HasValue)
                        {
                            // Columns here are qualified with item. because the paging query joins
                            // operator, unit and class tables; the count query also aliases
                            // esc_item as item, so the same fragments resolve there.
                            criteria.Append(" and item.Enabled=@Enabled");
                            dynamicParameters.Add("Enabled", parameter.Enabled.Value);
                        }
                        if (!string.IsNullOrEmpty(parameter.UnitNo))
                        {
                            criteria.Append(" and item.UnitNo = @UnitNo");
                            dynamicParameters.Add("UnitNo", parameter.UnitNo);
                        }             

                        // StartDate and EndDate are inclusive bounds on CreateTime.
                        if (parameter.StartDate.HasValue)
                        {
                            criteria.Append(" and item.CreateTime >= @BeginTime");
                            dynamicParameters.Add("BeginTime", parameter.StartDate.Value);
                        }

                        // "**" is treated the same as an empty class number, so no class filter is
                        // added.
                        if (!string.IsNullOrEmpty(parameter.ClassNo) && parameter.ClassNo != "**")
                        {
                            // With the option set, the filter is a prefix match on OfflineClassNo.
                            // Otherwise it is a prefix match on ClassNo whose length is a multiple
                            // of the filter's length; e.g. "01" matches "01" and "0102" but not
                            // "011".
                            criteria.Append(bbUseMainSoft ? " and item.OfflineClassNo like @ClassNo" : string.Format(" and item.ClassNo like @ClassNo and len(item.ClassNo)%{0}=0", parameter.ClassNo.Length));
                            dynamicParameters.Add("ClassNo", parameter.ClassNo + "%");
                        }

                        if (parameter.EndDate.HasValue)
                        {
                            criteria.Append(" and item.CreateTime <= @EndTime");
                            dynamicParameters.Add("EndTime", parameter.EndDate.Value);
                        }

                        //商品修改时间

                        if (parameter.StartUpdate.HasValue)
                        {
                            // StartUpdate and EndUpdate are inclusive bounds on ModifyTime.
                            criteria.Append(" and item.ModifyTime >= @BeginUpdate");
                            dynamicParameters.Add("BeginUpdate", parameter.StartUpdate.Value);
                        }
                        if (parameter.EndUpdate.HasValue)
                        {
                            criteria.Append(" and item.ModifyTime <= @EndUpdate");
                            dynamicParameters.Add("EndUpdate", parameter.EndUpdate.Value);
                        }

                        var estimateSql = criteria.ToString();
                        string countSql = @"select count(1) from esc_item item where tenantId=@TenantId " + estimateSql + ";";
                        // row_number numbers the filtered rows by create time from 1, and the
                        // outer where keeps rowstart to rowrend inclusive. The class join follows
                        // the same option as the filter, so OnlineClassName comes from the offline
                        // class table when it is set.
                        string pagingSql = @"select * from (select row_number() over(order by item.createtime) as rowno,item.*,c.ClassName as OnlineClassName,unit.UnitName as UnitName,ad.OperName as CreatorName, up.OperName as ModifierName from esc_item item 
                                          left join esc_sys_operator ad on item.TenantId = ad.TenantId and item.CreatorId=ad.Id
                                          left join esc_item_unit unit on item.TenantId = unit.TenantId and item.unitno=unit.unitno
                                          left join esc_sys_operator up on item.TenantId = up.TenantId and item.ModifierId = up.Id " +
                                       (bbUseMainSoft ? "left join esc_item_offline_class c on item.TenantId = c.TenantId and item.OfflineClassNo = c.ClassNo" : "left join esc_item_class c on item.TenantId = c.TenantId and item.ClassNo = c.ClassNo")
                                       + " where item.tenantId=@TenantId " + estimateSql + ") as q where rowno between @rowstart and @rowrend;";

                        var rowRange = ConditionParameterService.GetRowRange(parameter);
                        dynamicParameters.Add("rowstart", rowRange.RowStart);
                        dynamicParameters.Add("rowrend", rowRange.RowEnd);
                        // Both statements go in one round trip; the count must be read before the
                        // rows because QueryMultiple yields result sets in statement order.
                        var multi = conn.QueryMultiple(countSql + pagingSql, dynamicParameters);
                        var count = multi.ReadFirst<int>();
                        var dyitems = multi.Read<ItemResponse>();
                        // count is the total of all matching rows, not the size of this page.
                        return ShopCoreResponseFactory.PageSuccess(dyitems, count);
                    }

                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "GetItemPage", ex.Message, ex);
                    // Only the exception message reaches the caller; the full exception goes to
                    // the log.
                    return ShopCoreResponseFactory.PageError<ItemResponse>(ex.Message);
                }
            });
        }

        
        #endregion

        #region 3.7 ItemService Members
        /// <summary>
        /// 添加商品
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse> AddItem(ItemRequest request)
        {
            // item and request refer to the same object, so OfflineClassNo set below is also seen
            // through request.
            var item = request;
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction tran = null;
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Every command below passes tran, so all inserts commit together or not
                        // at all.
                        tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                        // The duplicate checks run before any insert, so these early returns leave
                        // nothing written and the transaction uncommitted.
                        if (conn.QueryFirst<int>(@"select count(1) from esc_item where TenantId = @TenantId and ItemNo = @ItemNo", new { item.TenantId, item.ItemNo }, tran) > 0)
                        {
                            return ShopCoreResponseFactory.Error("商品编号" + item.ItemNo + "已存在");
                        }
                        if (conn.QueryFirst<int>(@"select count(1) from esc_item where TenantId = @TenantId and ItemName = @ItemName", new { item.TenantId, item.ItemName }, tran) > 0)
                        {
                            return ShopCoreResponseFactory.Error("商品名称" + item.ItemName + "已存在");
                        }

                        if (item.ItemType == ItemType.Single)
                        {
                            // The offline class comes from the first offline item of the first
                            // sub-item; an empty SubItemList or OfflineItemList makes this line
                            // throw, and the catch turns that into an error response.
                            var itemNo = request.SubItemList.FirstOrDefault().OfflineItemList.FirstOrDefault().ItemNo;
                            if (string.IsNullOrEmpty(itemNo))
                            {
                                return ShopCoreResponseFactory.Error("未检测到默认绑定的线下商品货号");
                            }
                            // QueryFirst throws when no row matches, which also ends in the catch;
                            // a matching row with an empty class_no returns the message below
                            // instead.
                            var classNo = conn.QueryFirst<string>(@"select class_no from item where item_no =@item_no", new { item_no = itemNo }, tran);
                            if (string.IsNullOrEmpty(classNo))
                            {
                                return ShopCoreResponseFactory.Error("未检测到默认绑定的线下商品类别");
                            }
                            item.OfflineClassNo = classNo;
                        }

                        // The parent item row is inserted first, and sub-items, maps, attributes
                        // and resources then refer to its ItemNo.
                        conn.Execute(GenerateSql(GenerateSqlType.InsertItem), item, tran);

                        // Attribute details are loaded once for all AttrDetailIds and matched per
                        // sub-item in the loop below.
                        var attrDetails = conn.Query<ItemAttrDetail>(@"select * from esc_item_attr_detail where TenantId = @TenantId and Id in @Id", new { item.TenantId, Id = request.AttrDetailIds }, tran);//获取子商品的规格、商品属性值

                        //增加子商品

                        foreach (var subitem in request.SubItemList)
                        {
                            // Each sub-item takes the parent's number, tenant and creator and a
                            // fresh timestamp before its insert.
                            subitem.ItemNo = item.ItemNo;
                            subitem.TenantId = item.TenantId;
                            subitem.CreatorId = subitem.ModifierId = item.CreatorId;
                            subitem.CreateTime = subitem.ModifyTime = DateTime.Now;
                            if (item.ItemType == ItemType.Single)
                            {
                                //商品重量
                                subitem.Weight = item.Weight;
                            }

                            conn.Execute(GenerateSql(GenerateSqlType.InsertSubItem), subitem, tran);

                            //如果是虚拟组合商品的话，关联每一款商品
                            if (subitem.OfflineItemList != null && subitem.OfflineItemList.Count > 0)
                            {
                                // A blank offline item number aborts the whole add; rows already
                                // inserted stay uncommitted.
                                if (subitem.OfflineItemList.Any(t => string.IsNullOrEmpty(t.ItemNo)))
                                {
                                    return ShopCoreResponseFactory.Error("未检测到绑定的线下商品信息");
                                }

                                var itemNos = subitem.OfflineItemList.Select(a => a.ItemNo).ToArray();
                                // Builds a map from trimmed item_no to trimmed item_subno;
                                // ToDictionary throws if two returned rows share the same trimmed
                                // item_no.
                                var itemasrcodes = conn.Query<KeyValuePair<string, string>>(" select rtrim(item_no) as 'Key',rtrim(item_subno) as 'Value' from item where item_no in @itemNos", new { itemNos }, tran, true).ToDictionary(a => a.Key, b => b.Value);

                                foreach (var offlineAttr in subitem.OfflineItemList)
                                {
                                    var submapitem = new SubItemMap();

                                    submapitem.Id = GuidService.GetGuid32(false);
                                    submapitem.TenantId = request.TenantId;
                                    // TrimEnd matches the key form of the rtrimmed dictionary
                                    // above; Barcode stays unset when no offline row matched.
                                    submapitem.OfflineItemNo = offlineAttr.ItemNo?.TrimEnd();
                                    submapitem.ItemName = offlineAttr.ItemName ?? "";
                                    submapitem.SubItemNo = subitem.SubItemNo;
                                    submapitem.MapQty = offlineAttr.MapQty;
                                    submapitem.UnitPrice = offlineAttr.UnitPrice;
                                    submapitem.CreatorId = request.CreatorId;
                                    submapitem.ModifierId = request.CreatorId;
                                    submapitem.CreateTime = DateTime.Now;
                                    submapitem.ModifyTime = DateTime.Now;

                                    if (itemasrcodes.ContainsKey(submapitem.OfflineItemNo))
                                    {
                                        submapitem.Barcode = itemasrcodes[submapitem.OfflineItemNo];
                                    }

                                    conn.Execute(GenerateSql(GenerateSqlType.InsertSubItemMap), submapitem, tran);
                                }
                            }

                            //插入子商品的销售属性
                            string[] attrValIds = subitem.Id.Split('|');
                            // The sub-item Id holds attribute detail ids joined by '|', e.g. "a|b"
                            // gives two SubItemAttr rows; an id missing from attrDetails leaves
                            // attrDetail null, and reading its AttrId throws into the catch.
                            for (int i = 0; i < attrValIds.Length; i++)
                            {
                                string attrValId = attrValIds[i];
                                var attrDetail = attrDetails.FirstOrDefault(a => a.Id == attrValId);
                                var subitemattr = new SubItemAttr()
                                {
                                    Id = GuidService.GetGuid32(false),
                                    TenantId = item.TenantId,
                                    SubItemNo = subitem.SubItemNo,
                                    AttrId = attrDetail.AttrId,
                                    AttrDetailId = attrDetail.DetailId,
                                    ModifyTime = DateTime.Now
                                };
                                conn.Execute(GenerateSql(GenerateSqlType.InsertSubItemAttr), subitemattr, tran);
                            }

                        }
                        //添加商品资源

                        foreach (var itemres in request.ItemResourceList)
                        {
                            itemres.Id = GuidService.GetGuid32(false);
                            itemres.ItemNo = item.ItemNo;
                            // SubItemNo is set to the item's own number, so resources are attached
                            // at item level rather than to a sub-item.
                            itemres.SubItemNo = item.ItemNo;
                            itemres.TenantId = item.TenantId;
                            itemres.CreatorId = itemres.ModifierId = item.CreatorId;
                            itemres.CreateTime = itemres.ModifyTime = DateTime.Now;

                            conn.Execute(GenerateSql(GenerateSqlType.InsertItemResource), itemres, tran);
                        }

                        // The commit runs only after every insert has succeeded; any return before
                        // this point leaves the work uncommitted.
                        tran.Commit();

                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception e)
                {
                    // tran is still null when the exception happened before BeginTransaction, for
                    // example while opening the connection.
                    if (tran != null)
                    {
                        try
                        {
                            tran.Rollback();
                        }
                        catch (Exception)
                        {
                            // Disposing the connection has already ended the transaction.
                        }
                    }
                    Logger.Error("GallaTraBackEndClientService", "AddItem", "", e);
                    // Unlike GetItemPage, the caller gets the whole exception text, including the
                    // stack trace, not only the message.
                    return ShopCoreResponseFactory.Error(e.ToString());
                }
            });
        }
        #endregion

    }
}
