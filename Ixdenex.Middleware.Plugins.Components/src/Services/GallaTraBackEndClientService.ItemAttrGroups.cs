/*
 * Provides tenant-scoped create, read, update, delete and enable operations for item attribute
 * groups and their detail rows, using Dapper over SQL. Each public method runs on
 * Task.Factory.StartNew, opens its own connection through DbUtil and turns exceptions into error
 * responses instead of throwing. Add, edit and delete run inside one ReadCommitted transaction per
 * call. Removed group and detail keys are recorded through DeletedKeysService on that same
 * transaction, so the record commits or rolls back together with the rows. Add and edit both
 * insert details with insertAttrGroupDetailSql.
 */
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.CommModels.Domain.Condition;
using Ixdenex.eShopCore.Components;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ixdenex.eShopCore.SyncModels;
using Ixdenex.Abstracts.Logging;

namespace Ixdenex.Middleware.Plugins.Components.Services
{  

    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        #region ItemAttrGroup

        public Task<ShopCorePageResponse<ItemAttrGroupResponse>> QueryItemAttrGroupPage(BackEndSession session,
            ItemAttrGroupConditionParameter parameter)
        {
            // Runs the query on a pool thread. Any failure is caught inside the lambda, so the
            // returned task completes with an error response rather than faulting.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // The tenant key from the session is always bound, so every result is
                        // restricted to that tenant regardless of the filters.
                        var p = new DynamicParameters();
                        p.Add("TenantId", session.ValidTenantKey);
                        // Filter fragments go into one string that is pasted into both the count
                        // and the data query. This keeps the total consistent with the rows
                        // returned.
                        var condition = new StringBuilder();
                        if (!string.IsNullOrEmpty(parameter.AttrGroupName))
                        {
                            condition.Append(" and AttrGroupName like @AttrGroupName");
                            // The value is wrapped in % on both sides to make a contains-match: a
                            // filter of "red" matches "dark red". Any % or _ typed by the user
                            // still acts as a wildcard.
                            p.Add("AttrGroupName", "%" + parameter.AttrGroupName + "%");
                        }
                        // A null Enabled means no filter, so both enabled and disabled groups are
                        // counted and returned.
                        if (parameter.Enabled != null)
                        {
                            condition.Append(" and a.Enabled=@Enabled");
                            p.Add("Enabled", parameter.Enabled.Value);
                        }
                        var condStr = condition.ToString();
                        string sqlCount = $"select count(1) from esc_item_attr_group a where tenantId=@TenantId {condStr};";
                        // Rows are numbered by creation time inside the subquery and then cut by
                        // rowno. The BETWEEN is inclusive, so a range of 11 to 20 yields ten rows.
                        // The joins add the creator and modifier operator names; a missing
                        // operator leaves the name null.
                        var sqlData =
                            $@"select * from (select row_number() over(order by a.createtime) as rowno,a.*,ad.OperName as CreatorName, up.OperName as ModifierName from esc_item_attr_group a
                                            left join esc_sys_operator ad on a.CreatorId=ad.Id 
                                            left join esc_sys_operator up on a.ModifierId = up.Id 
                                            where a.tenantId=@TenantId {condStr}) as q where rowno between @rowstart and @rowrend;";
                        RowRange rowRange = parameter.GetRowRange();
                        p.Add("rowstart", rowRange.RowStart);
                        p.Add("rowrend", rowRange.RowEnd);
                        // Both statements go in one batch, and QueryMultiple reads their results
                        // in order. The count must be read first and the page second.
                        var sql = sqlCount + sqlData;
                        var reader = conn.QueryMultiple(sql, p);
                        int total = reader.ReadFirst<int>();
                        return ShopCoreResponseFactory.PageSuccess(reader.Read<ItemAttrGroupResponse>(), total);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "QueryItemAttrGroupPage", "", ex);
                    // Only the exception message is returned here, while the write methods return
                    // the full exception text.
                    return ShopCoreResponseFactory.PageError<ItemAttrGroupResponse>(ex.Message);
                }
            });
        }

        public Task<ShopCoreResponse> AddItemAttrGroup(ItemAttrGroupRequest itemAttrGroup)
        {
            return Task.Factory.StartNew(() =>
            {
                // Finds the first AttrId that appears more than once. For example, details with
                // AttrIds A, B, A give "A". Null or empty AttrIds are not reported as duplicates,
                // because the check below ignores them. A null detail list throws here, outside
                // the try, so the task faults instead of returning an error response.
                string attrIdRepeat = itemAttrGroup.ItemAttrGroupDetail.GroupBy(x => x.AttrId).Where(g => g.Count() > 1).Select(y => y.Key).FirstOrDefault();
                if(!string.IsNullOrEmpty(attrIdRepeat))
				{
                    // The check runs before any connection is opened, so a rejected request
                    // touches no database state.
                    return ShopCoreResponseFactory.Error("新增属性组失败，属性编号:" + attrIdRepeat + "重复");
                }
                // Declared outside the try so the catch block can reach it for rollback.
                IDbTransaction tran = null;
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                        // The existence check runs inside the transaction, using the request's own
                        // TenantId rather than a session tenant.
                        int c = conn.QueryFirst<int>(@"select count(1) from esc_item_attr_group where TenantId=@TenantId and AttrGroupId=@AttrGroupId", new { itemAttrGroup.TenantId, itemAttrGroup.AttrGroupId }, tran);
                        // Returns before anything is inserted, so the transaction has nothing to
                        // commit.
                        if (c > 0)
                            return ShopCoreResponseFactory.Error("新增属性组；'" + itemAttrGroup.AttrGroupId + "'失败，属性组编号已存在");
                        // The group's timestamps come from the database clock through getdate().
                        string sql = @"insert into esc_item_attr_group(TenantId,AttrGroupId,AttrGroupName,Icon,Enabled,Sort,CreatorId,CreateTime,ModifierId,ModifyTime)
                            values(@TenantId,@AttrGroupId,@AttrGroupName,@Icon,@Enabled,@Sort,@CreatorId,getdate(),@ModifierId,getdate())";
                        // Dapper binds the statement's parameters from the request's matching
                        // property names.
                        conn.Execute(sql, itemAttrGroup, tran);
                        // Each detail inherits the parent's group id, tenant and creator. It also
                        // gets a new id from GuidService, so any client-supplied Id is
                        // overwritten. Detail timestamps use the application's DateTime.Now, not
                        // the database clock.
                        foreach (var attrGroup in itemAttrGroup.ItemAttrGroupDetail)
                        {
                            attrGroup.AttrGroupId = itemAttrGroup.AttrGroupId;
                            attrGroup.Id = GuidService.GetGuid32(false);
                            attrGroup.CreatorId = attrGroup.ModifierId = itemAttrGroup.CreatorId;
                            attrGroup.CreateTime = attrGroup.ModifyTime = DateTime.Now;
                            attrGroup.TenantId = itemAttrGroup.TenantId;

                            conn.Execute(insertAttrGroupDetailSql, attrGroup, tran);
                        }
                        // The commit happens only after the group row and all detail rows are
                        // inserted, so a failure on any detail leaves no partial group.
                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    if (tran != null)
                        try { tran.Rollback(); } catch (Exception) { }
                    Logger.Error("GallaTraBackEndClientService", "AddItemAttrGroup", "", ex);
                    // ex.ToString() puts the exception type, message and stack trace into the
                    // response text.
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        public Task<ShopCoreResponse> EditItemAttrGroup(ItemAttrGroupRequest itemAttrGroup)
        {
            return Task.Factory.StartNew(() =>
            {
                // Uses the same duplicate-AttrId rule as AddItemAttrGroup, with the same null-list
                // behaviour.
                string attrIdRepeat = itemAttrGroup.ItemAttrGroupDetail.GroupBy(x => x.AttrId).Where(g => g.Count() > 1).Select(y => y.Key).FirstOrDefault();
                if(!string.IsNullOrEmpty(attrIdRepeat))
				{
                    return ShopCoreResponseFactory.Error("修改属性组失败，属性编号:" + attrIdRepeat + "重复");
                }
                IDbTransaction tran = null;
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                        // Matches on TenantId and AttrGroupId from the request. If no row matches,
                        // nothing is updated and the method still reports success.
                        string sql = @"update esc_item_attr_group set AttrGroupName=@AttrGroupName,Enabled=@Enabled,Icon=@Icon,Sort=@Sort,
                                    ModifierId=@ModifierId,ModifyTime=getdate() where TenantId=@TenantId and AttrGroupId=@AttrGroupId";
                        conn.Execute(sql, itemAttrGroup, tran);
                        var updateDetailSql = @"update esc_item_attr_group_detail set AttrId=@AttrId,Enabled=@Enabled,Sort=@Sort,
                                    ModifierId=@ModifierId,ModifyTime=getdate() where TenantId=@TenantId and Id=@Id";
                        // A detail with an empty Id counts as new: it gets the group id and a
                        // fresh id and is inserted. A detail with an Id is updated in place by
                        // that Id and tenant.
                        itemAttrGroup.ItemAttrGroupDetail.ForEach(t =>
                        {
                            if (string.IsNullOrEmpty(t.Id))
                            {
                                t.AttrGroupId = itemAttrGroup.AttrGroupId;
                                t.Id = GuidService.GetGuid32(false);
                                conn.Execute(insertAttrGroupDetailSql, t, tran);
                            }
                            else
                                conn.Execute(updateDetailSql, t, tran);
                        });
                        // This runs after the loop, so newly inserted details already carry their
                        // ids here and are kept. Computing it before the loop would delete the
                        // rows just inserted.
                        var existId = itemAttrGroup.ItemAttrGroupDetail.Where(t => !string.IsNullOrEmpty(t.Id)).Select(a => a.Id).ToList();
                        // With an empty detail list this is skipped, so sending no details leaves
                        // the existing detail rows untouched.
                        if (existId.Count > 0)
                        {
                            // The ids of the rows about to be deleted are read first, because the
                            // delete returns only a count. Dapper expands @ids into an IN list.
                            var deleteIds = conn.Query<string>("select Id from esc_item_attr_group_detail where Id not in @ids and AttrGroupId=@AttrGroupId and TenantId=@TenantId",
                                    new { ids = existId, itemAttrGroup.AttrGroupId, itemAttrGroup.TenantId }, tran).ToList();
                            var deleteDetailSql = "delete from esc_item_attr_group_detail where Id not in @ids and AttrGroupId=@AttrGroupId and TenantId=@TenantId";
                            conn.Execute(deleteDetailSql,
                                new { ids = existId, itemAttrGroup.AttrGroupId, itemAttrGroup.TenantId }, tran);
                            // Records the removed detail ids on the same connection and
                            // transaction, so the record is kept only if the deletes commit.
                            DeletedKeysService.AddDeletedKeyRange(SyncObjectType.ItemAttrGroupDetail, itemAttrGroup.TenantId, deleteIds, conn, tran);
                        }
                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    if (tran != null)
                        try { tran.Rollback(); } catch (Exception) { }
                    Logger.Error("GallaTraBackEndClientService", "EditItemAttrGroup", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// attrGroupIds is a params array, so callers can pass one id or many. Each id is matched
        /// inside the session's tenant.
        /// </summary>
        public Task<ShopCoreResponse> DeleteItemAttrGroup(BackEndSession session, params string[] attrGroupIds)
        {
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction tran = null;
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                        // Detail ids are captured before their rows are deleted, so they can be
                        // recorded as deleted keys afterwards.
                        var deleteDetailIdsSql = "select id from esc_item_attr_group_detail where AttrGroupId in @AttrGroupId and TenantId=@TenantId";
                        var deleteDetailIds = conn.Query<string>(deleteDetailIdsSql, new { AttrGroupId = attrGroupIds, TenantId = session.ValidTenantKey }, tran).ToList();
                        // Details are deleted before their groups, within the same transaction.
                        var delDetailSql = "delete from esc_item_attr_group_detail where AttrGroupId in @AttrGroupId and TenantId=@TenantId";
                        conn.Execute(delDetailSql, new { AttrGroupId = attrGroupIds, TenantId = session.ValidTenantKey }, tran);
                        var delSql = "delete from esc_item_attr_group where AttrGroupId in @AttrGroupId and TenantId=@TenantId";
                        conn.Execute(delSql, new { AttrGroupId = attrGroupIds, TenantId = session.ValidTenantKey }, tran);
                        // Both the group ids as passed in and the detail ids actually found are
                        // recorded. The group ids are recorded even if some did not exist.
                        DeletedKeysService.AddDeletedKeyRange(SyncObjectType.ItemAttrGroup, session.ValidTenantKey, attrGroupIds.ToList(), conn, tran);
                        DeletedKeysService.AddDeletedKeyRange(SyncObjectType.ItemAttrGroupDetail, session.ValidTenantKey, deleteDetailIds, conn, tran);

                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    if (tran != null)
                        try { tran.Rollback(); } catch (Exception) { }
                    Logger.Error("GallaTraBackEndClientService", "DeleteItemAttrGroup", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        public Task<ShopCoreResponse<ItemAttrGroupRequest>> GetItemAttrGroup(BackEndSession session, string attrGroupId)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Returns Success with a null payload when no group matches, so callers
                        // must check the data, not just success.
                        string sql = $@"select * from esc_item_attr_group where AttrGroupId=@attrGroupId and TenantId=@TenantId";
                        var attrGroup = conn.Query<ItemAttrGroupRequest>(sql, new
                        {
                            attrGroupId = attrGroupId,
                            TenantId = session.ValidTenantKey,
                        }).FirstOrDefault();
                        // Details are loaded only for a found group and are ordered by their sort
                        // column.
                        if (attrGroup != null)
                            attrGroup.ItemAttrGroupDetail = conn.Query<ItemAttrGroupDetail>($@"select * from esc_item_attr_group_detail where AttrGroupId=@attrGroupId and TenantId=@TenantId order by sort", new
                            {
                                attrGroupId = attrGroupId,
                                TenantId = session.ValidTenantKey,
                            }).ToList();
                        return ShopCoreResponseFactory.Success(attrGroup);
                    }
                }
                catch (Exception ex)
                {
                    // This path returns the error without logging it.
                    return ShopCoreResponseFactory.Error<ItemAttrGroupRequest>(ex.ToString());
                }
            });
        }

        public Task<ShopCoreResponse> EnabledItemAttrGroup(BackEndSession session, EnabledRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // One statement changes every listed group; Dapper expands request.Keys
                        // into the IN list. There is no transaction and no existence check, and
                        // the session's Id is stored as the modifier.
                        string sql = $@"update esc_item_attr_group set Enabled=@Enabled,ModifierId = @ModifierId,ModifyTime=getdate() where AttrGroupId in @AttrGroupId and TenantId=@TenantId";
                        conn.Execute(sql, new
                        {
                            Enabled = request.Enable,
                            AttrGroupId = request.Keys,
                            ModifierId = session.Id,
                            TenantId = session.ValidTenantKey
                        });
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "EnabledItemAttrGroup", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        public Task<ShopCoreResponse<List<ItemAttrInfo>>> GetAttrListByGroupId(BackEndSession session, string attrGroupId)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var sql = @"select b.* from esc_item_attr_group_detail a inner join esc_item_attr b on a.AttrId = b.AttrId
                                       where a.TenantId = b.TenantId and b.TenantId=@TenantId and a.AttrGroupId = @AttrGroupId";
                        var itemAttr = conn.Query<ItemAttrRequest>(sql, new { TenantId = session.ValidTenantKey, AttrGroupId = attrGroupId }).AsList();
                        var attrIds = itemAttr.Select(t => t.AttrId);
                        var itemAttrDetailSql = @"select * from esc_item_attr_detail a
                                       where a.TenantId = @TenantId and a.AttrId in @AttrId";
                        var itemAttrDetailList =
                            conn.Query<ItemAttrDetail>(itemAttrDetailSql, new { TenantId = session.ValidTenantKey, AttrId = attrIds }).AsList();
                        itemAttr.ForEach(t => { t.ItemAttrDetail = itemAttrDetailList.Where(a => a.AttrId == t.AttrId).ToList(); });
                        // Only group entries and attributes that are both enabled are returned,
                        // ordered by the group's own Sort. The tenant equality in the join keeps
                        // attributes from other tenants out.
                        var sql2 = @"select b.AttrId,b.AttrName from esc_item_attr_group_detail a inner join esc_item_attr b on a.AttrId = b.AttrId
                                       where a.TenantId = b.TenantId and b.Enabled=1 and a.Enabled=1 and b.TenantId=@TenantId and a.AttrGroupId = @AttrGroupId order by a.Sort";
                        var itemAttrInfo = conn.Query<ItemAttrInfo>(sql2, new { TenantId = session.ValidTenantKey, AttrGroupId = attrGroupId }).ToList();
                        // Loads the enabled values of all those attributes in one query, ordered
                        // by Sort. They are matched to their attributes in memory below.
                        var attrDetailsSql = @"select Id,DetailId,AttrId,Caption from esc_item_attr_detail
                                       where Enabled=1 and TenantId = @TenantId and AttrId in @AttrId order by Sort ";
                        var attrDetails = conn.Query<ItemAttrDetailInfo>(attrDetailsSql,
                            new { TenantId = session.ValidTenantKey, AttrId = itemAttrInfo.Select(t => t.AttrId) }).AsList();
                        // Assigns each attribute its values by AttrId. The Sort order from the
                        // query is preserved, and an attribute with no enabled values gets an
                        // empty array.
                        itemAttrInfo.ForEach(t => { t.ItemAttrDetail = attrDetails.Where(a => a.AttrId == t.AttrId).ToArray(); });
                        return ShopCoreResponseFactory.Success(itemAttrInfo);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "GetAttrListByGroupId", "", ex);
                    return ShopCoreResponseFactory.Error<List<ItemAttrInfo>>(ex.ToString());
                }
            });
        }

        #endregion
    }
}
