/*
 * Reads and maintains item attributes and their detail values for one tenant, using Dapper queries
 * over connections opened by DbUtil. Each public method runs its work on a task started with
 * Task.Factory.StartNew and opens its own connection. Any exception is logged and returned as an
 * error response, so the returned task does not fault. Writes that touch both esc_item_attr and
 * esc_item_attr_detail share one ReadCommitted transaction, so the header and its details change
 * together. Deletions also record the removed keys through DeletedKeysService inside that same
 * transaction.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.CommModels.Domain.Condition;
using Ixdenex.eShopCore.Components;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        /// <summary>
        /// Shared by AddItemAttr and EditItemAttr. Parameters bind by name from the detail object,
        /// so Id, AttrId, CreatorId, ModifierId and TenantId must be set on it first. CreateTime
        /// and ModifyTime come from the database's getdate(), not from the object.
        /// </summary>
        private static readonly string insertItemAttrDetailSql = @"insert into esc_item_attr_detail(Id,AttrId,DetailId,Caption,Enabled,Icon,Sort,
                        CreatorId,CreateTime,ModifierId,ModifyTime,TenantId) 
                        values(@Id,@AttrId,@DetailId,@Caption,@Enabled,@Icon,@Sort,
                        @CreatorId,getdate(),@ModifierId,getdate(),@TenantId) ";

        /// <summary>
        /// Returns the tenant's attribute groups as options ordered by Sort. The column aliases let
        /// Dapper map the columns onto SelectOptionItem properties by name.
        /// </summary>
        public Task<ShopCoreResponse<List<SelectOptionItem>>> GetItemAttrGroupList(BackEndSession session)
        {
            return Task.Factory.StartNew<ShopCoreResponse<List<SelectOptionItem>>>(() =>
            {
                try
                {
                    using (var con = DbUtil.CreateConnectionAndOpen())
                    {
                        var sql = "select AttrGroupId as Value,AttrGroupName as Label,Sort as Sort from esc_item_attr_group a where a.TenantId=@TenantId order by sort";
                        var result = con.Query<SelectOptionItem>(sql, new { TenantId=session.ValidTenantKey}).AsList();
                        return ShopCoreResponseFactory.Success(result, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "GetItemAttrGroupList", "", ex);
                    // The error text here is the whole exception string, stack trace included,
                    // while QueryItemAttrPage returns only the message.
                    return ShopCoreResponseFactory.Error<List<SelectOptionItem>>(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Pages the tenant's attributes with optional name and enabled filters. A single round
        /// trip returns both the total count and the rows of the requested page.
        /// </summary>
        public Task<ShopCorePageResponse<ItemAttrResponse>> QueryItemAttrPage(BackEndSession session,ItemAttrConditionParameter parameter)
        {
            return Task.Factory.StartNew<ShopCorePageResponse<ItemAttrResponse>>(() =>
            {
                try
                {
                    using (var con = DbUtil.CreateConnectionAndOpen())
                    {
                        var param = new DynamicParameters();
                        param.Add("TenantId", session.ValidTenantKey);
                        StringBuilder whereSqlSb = new System.Text.StringBuilder();
                        // Each filter appends an "and" clause plus its named parameter, so one
                        // whereSql fragment serves both the count and the page query. The name
                        // filter wraps the value for a substring match: "col" becomes "%col%".
                        if (!string.IsNullOrEmpty(parameter.AttrName))
                        {
                            whereSqlSb.Append(" and AttrName like @AttrName");
                            param.Add("AttrName", "%" + parameter.AttrName + "%");
                        }
                        if (parameter.Enabled.HasValue)
                        {
                            whereSqlSb.Append(" and a.Enabled=@Enabled");
                            param.Add("Enabled", parameter.Enabled.Value);
                        }
                        string whereSql = whereSqlSb.ToString();
                        // The trailing semicolon lets this statement be joined with the data
                        // statement and sent as one batch.
                        string sqlCount = "select count(1) from esc_item_attr a where tenantId=@TenantId " + whereSql + ";";
                        // row_number orders the filtered rows by creation time and numbers them
                        // from 1, and the outer between keeps an inclusive window. If GetRowRange
                        // gives 11 and 20, rows 11 through 20 come back. Left joins keep
                        // attributes whose creator or modifier has no operator row, leaving those
                        // names null.
                        string sqlGetData = @"select * from (select row_number() over(order by a.createtime) as rowno,a.*,ad.OperName as CreatorName, up.OperName as ModifierName from esc_item_attr a 
                                            left join esc_sys_operator ad on a.CreatorId=ad.Id 
                                            left join esc_sys_operator up on a.ModifierId = up.Id 
                                            where a.tenantId=@TenantId " + whereSql + ") as q where rowno between @rowstart and @rowrend;";

                        var rowRange = ConditionParameterService.GetRowRange(parameter);
                        param.Add("rowstart", rowRange.RowStart);
                        param.Add("rowrend", rowRange.RowEnd);
                        // The results must be read in statement order: first the count scalar,
                        // then the page rows.
                        var command = con.QueryMultiple(sqlCount + sqlGetData, param);
                        var rows = command.ReadFirst<int>();
                        var data = command.Read<ItemAttrResponse>();
                        return ShopCoreResponseFactory.PageSuccess(data, rows);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "QueryItemAttrPage", "", ex);
                    // Only ex.Message is returned here, not the full exception string.
                    return ShopCoreResponseFactory.PageError<ItemAttrResponse>(ex.Message);
                }
            });
        }
        /// <summary>
        /// Creates an attribute and its details. Validation runs before any connection opens: every
        /// detail needs a non-empty DetailId and Caption, and neither value may repeat within the
        /// request.
        /// </summary>
        public Task<ShopCoreResponse> AddItemAttr(ItemAttrRequest itemAttr)
        {
            return Task.Factory.StartNew<ShopCoreResponse>(() =>
            {
                if (itemAttr.ItemAttrDetail.Any(t => string.IsNullOrEmpty(t.DetailId) || string.IsNullOrEmpty(t.Caption))) return ShopCoreResponseFactory.Error( "属性编号或属性值不能为空");
                // Grouping by DetailId and taking the first key with more than one member finds
                // the first duplicate. Details "A", "B", "A" yield "A", and the error names it.
                // Empty keys were already rejected above, so a non-empty result always means a
                // real duplicate.
                var sameDetId = itemAttr.ItemAttrDetail.GroupBy(x => x.DetailId).Where(g => g.Count() > 1).Select(y => y.Key).FirstOrDefault();
                if (!string.IsNullOrEmpty(sameDetId)) return ShopCoreResponseFactory.Error( "新增属性失败，属性值编号:" + sameDetId + "重复");
                var sameCap = itemAttr.ItemAttrDetail.GroupBy(x => x.Caption).Where(g => g.Count() > 1).Select(y => y.Key).FirstOrDefault();
                if (!string.IsNullOrEmpty(sameCap)) return ShopCoreResponseFactory.Error( "新增属性失败，属性值:" + sameCap + "重复");
                IDbTransaction tran = null;
                try
                {
                    using (var con = DbUtil.CreateConnectionAndOpen())
                    {
                        // The transaction starts before the existence check, so the check and the
                        // inserts run under the same transaction.
                        tran = con.BeginTransaction(IsolationLevel.ReadCommitted);
                        // A row with the same tenant and AttrId makes the method return an error
                        // before anything is inserted.
                        var hasCon = con.QueryFirst<int>("select count(1) from esc_item_attr where TenantId=@TenantId and AttrId=@AttrId", new { itemAttr.TenantId, itemAttr.AttrId }, tran);
                        if (hasCon > 0) return ShopCoreResponseFactory.Error( "新增属性；'" + itemAttr.AttrId + "'失败，属性编号已存在");
                        var sql = @"insert into esc_item_attr(TenantId,AttrId,AttrName,Icon,Enabled,Sort,CreatorId,CreateTime,ModifierId,ModifyTime)
                            values(@TenantId,@AttrId,@AttrName,@Icon,@Enabled,@Sort,@CreatorId,getdate(),@ModifierId,getdate())";
                        con.Execute(sql, itemAttr, tran);
                        // Each detail gets the parent's AttrId and TenantId, a new id from
                        // GuidService.GetGuid32, and the parent's CreatorId as both its creator
                        // and modifier. Detail rows therefore always belong to the same tenant and
                        // attribute as the header inserted above.
                        foreach (var p in itemAttr.ItemAttrDetail)
                        {
                            p.AttrId = itemAttr.AttrId;
                            p.Id = GuidService.GetGuid32();
                            p.CreatorId = p.ModifierId = itemAttr.CreatorId;
                            p.CreateTime = itemAttr.ModifyTime = DateTime.Now;
                            p.TenantId = itemAttr.TenantId;
                            con.Execute(insertItemAttrDetailSql, p, tran);
                        }
                        // The commit happens only after the header and every detail are inserted.
                        // An exception before this point skips the commit, and disposing the
                        // connection then discards the uncommitted writes.
                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "AddItemAttr", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Edits an attribute using the same validation as AddItemAttr. It updates the header, then
        /// updates existing details or inserts new ones, then deletes stored details that are
        /// absent from the request, all in one transaction.
        /// </summary>
        public Task<ShopCoreResponse> EditItemAttr(ItemAttrRequest itemAttr)
        {
            return Task.Factory.StartNew<ShopCoreResponse>(() =>
            {
                if (itemAttr.ItemAttrDetail.Any(t => string.IsNullOrEmpty(t.DetailId) || string.IsNullOrEmpty(t.Caption))) return ShopCoreResponseFactory.Error("属性编号或属性值不能为空");
                var sameDetId = itemAttr.ItemAttrDetail.GroupBy(x => x.DetailId).Where(g => g.Count() > 1).Select(y => y.Key).FirstOrDefault();
                if (!string.IsNullOrEmpty(sameDetId)) return ShopCoreResponseFactory.Error("修改属性失败，属性值编号:" + sameDetId + "重复");
                var sameCap = itemAttr.ItemAttrDetail.GroupBy(x => x.Caption).Where(g => g.Count() > 1).Select(y => y.Key).FirstOrDefault();
                if (!string.IsNullOrEmpty(sameCap)) return ShopCoreResponseFactory.Error("修改属性失败，属性值:" + sameCap + "重复");

                IDbTransaction tran = null;
                try
                {
                    using (var con = DbUtil.CreateConnectionAndOpen())
                    {
                        tran = con.BeginTransaction(IsolationLevel.ReadCommitted);
                        var sql = @"update esc_item_attr set AttrName=@AttrName,Enabled=@Enabled,Icon=@Icon,Sort=@Sort,
                                    ModifierId=@ModifierId,ModifyTime=getdate() where TenantId=@TenantId and AttrId=@AttrId";
                        con.Execute(sql, itemAttr, tran);
                        var sqlUpdateAttrDet = @"update esc_item_attr_detail set Caption=@Caption,Enabled=@Enabled,Icon=@Icon,Sort=@Sort,
                                    ModifierId=@ModifierId,ModifyTime=getdate() where TenantId=@TenantId and Id=@Id";
                        // A detail without an Id is new: it gets the parent's AttrId and TenantId
                        // and a fresh id, then is inserted. A detail with an Id is updated by that
                        // Id within the tenant.
                        itemAttr.ItemAttrDetail.ForEach(t =>
                        {
                            if (string.IsNullOrEmpty(t.Id))
                            {
                                t.AttrId = itemAttr.AttrId;
                                t.Id = GuidService.GetGuid32();
                                t.CreatorId = t.ModifierId = itemAttr.ModifierId;
                                t.TenantId = itemAttr.TenantId;
                                con.Execute(insertItemAttrDetailSql, t, tran);
                            }
                            else
                            {
                                con.Execute(sqlUpdateAttrDet, t, tran);
                            }
                        });
                        // This keep list is built after the loop above, so it includes the ids
                        // just generated for new details. Without that ordering, the rows inserted
                        // moments earlier would be deleted below.
                        var canDelPropertList = itemAttr.ItemAttrDetail.Where(t => !string.IsNullOrEmpty(t.Id)).Select(a => a.Id).ToList();
                        // If the request carries no ids, the filter is left out, so every stored
                        // detail of the attribute is selected and deleted. If the request keeps X
                        // and Y and the store holds X, Y and Z, only Z goes.
                        var idFilter = canDelPropertList.Count > 0 ? "Id not in @ids and " : "";
                        {
                            // The ids are read before the delete, using the same filter, so the
                            // keys recorded in DeletedKeysService match exactly the rows removed
                            // in this transaction.
                            var deleteIdSource = con.Query<string>("select Id from esc_item_attr_detail where " + idFilter + "AttrId=@AttrId and TenantId=@TenantId", new { ids = canDelPropertList, itemAttr.AttrId, itemAttr.TenantId }, tran).ToList();
                            var sqlDel = "delete from esc_item_attr_detail where " + idFilter + "AttrId=@AttrId and TenantId=@TenantId";
                            con.Execute(sqlDel, new { ids = canDelPropertList, itemAttr.AttrId, itemAttr.TenantId }, tran);
                            DeletedKeysService.AddDeletedKeyRange(Ixdenex.eShopCore.SyncModels.SyncObjectType.ItemAttrDetail, itemAttr.TenantId, deleteIdSource, con, tran);
                        }
                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "EditItemAttr", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Deletes the listed attributes together with all of their details in one transaction, and
        /// records both sets of removed keys.
        /// </summary>
        public Task<ShopCoreResponse> DeleteItemAttr(BackEndSession session,params string[] attrIds)
        {
            return Task.Factory.StartNew<ShopCoreResponse>(() =>
            {
                IDbTransaction tran = null;
                try
                {
                    using (var con = DbUtil.CreateConnectionAndOpen())
                    {
                        tran = con.BeginTransaction(IsolationLevel.ReadCommitted);
                        // The detail ids are collected first because they can no longer be read
                        // once the rows are deleted.
                        var sqlDet = "select id from esc_item_attr_detail where AttrId in @AttrId and TenantId=@TenantId";
                        var deleteIdSource= con.Query<string>(sqlDet, new { AttrId = attrIds, TenantId = session.ValidTenantKey }, tran).ToList();
                        var sqlDelDet = "delete from esc_item_attr_detail where AttrId in @AttrId and TenantId=@TenantId";
                        // Details are removed before their parent attribute rows.
                        con.Execute(sqlDelDet, new { AttrId = attrIds, TenantId = session.ValidTenantKey }, tran);
                        var sqlDelAttr = "delete from esc_item_attr where AttrId in @AttrId and TenantId=@TenantId";
                        con.Execute(sqlDelAttr, new { AttrId = attrIds, TenantId = session.ValidTenantKey }, tran);
                        // Attribute keys are recorded exactly as passed in attrIds, and detail
                        // keys as read above, each under its own sync object type. Both are
                        // recorded inside the transaction, so they commit or fail together with
                        // the deletes.
                        DeletedKeysService.AddDeletedKeyRange(Ixdenex.eShopCore.SyncModels.SyncObjectType.ItemAttr, session.ValidTenantKey,attrIds.ToList(), con, tran);
                        DeletedKeysService.AddDeletedKeyRange(Ixdenex.eShopCore.SyncModels.SyncObjectType.ItemAttrDetail, session.ValidTenantKey, deleteIdSource, con, tran);
                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "DeleteItemAttr", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Loads one attribute and, when it exists, its details ordered by Sort. A missing
        /// attribute still yields a success response, carrying null data.
        /// </summary>
        public Task<ShopCoreResponse<ItemAttrRequest>> GetItemAttr(BackEndSession session,string attrId)
        {
            return Task.Factory.StartNew<ShopCoreResponse<ItemAttrRequest>>(() =>
            {
                try
                {
                    using (var con = DbUtil.CreateConnectionAndOpen())
                    {
                        var sql = "select * from esc_item_attr where AttrId=@attrId and TenantId=@TenantId";
                        var data = con.Query<ItemAttrRequest>(sql, new { attrId = attrId, TenantId=session.ValidTenantKey }).FirstOrDefault();
                        // The details are assigned only when the header was found, so a null
                        // result never gets a detail list.
                        if(data!=null)
                            data.ItemAttrDetail = con.Query<ItemAttrDetail>("select * from esc_item_attr_detail where AttrId=@attrId and TenantId=@TenantId order by sort", new { attrId = attrId, TenantId = session.ValidTenantKey }).ToList();
                        return ShopCoreResponseFactory.Success(data, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "GetItemAttr", "", ex);
                    return ShopCoreResponseFactory.Error<ItemAttrRequest>(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Sets Enabled on every listed attribute in one update, stamping the session's Id as
        /// modifier and using the database time. Detail rows are not changed, and no transaction is
        /// used because there is only this single statement.
        /// </summary>
        public Task<ShopCoreResponse> EnabledItemAttr(BackEndSession session, EnabledRequest request)
        {
            return Task.Factory.StartNew<ShopCoreResponse>(() =>
            {
                try
                {
                    using (var con = DbUtil.CreateConnectionAndOpen())
                    {
                        var sql = "update esc_item_attr set Enabled=@Enabled,ModifierId = @ModifierId,ModifyTime=getdate() where AttrId in @AttrId and TenantId=@TenantId";
                        con.Execute(sql, new { Enabled = request.Enable, AttrId = request.Keys, ModifierId = session.Id, TenantId=session.ValidTenantKey });
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "EnabledItemAttr", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
    }
}
