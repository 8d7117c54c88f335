/*
 * Stores and queries item units, offline operators and promoter bindings by running SQL through
 * Dapper on a connection that DbUtil.CreateConnectionAndOpen opens for each call and disposes at
 * the end of it. Every public method wraps its synchronous database work in Task.Factory.StartNew
 * and returns a response object built by ShopCoreResponseFactory. Most methods catch exceptions
 * and turn the exception text into an error response instead of throwing, usually logging it
 * through Logger.Error first. Unit and promoter rows are scoped by TenantId, taken from the item
 * or from session.ValidTenantKey, while the offline operator queries read sys_user_info,
 * sys_user_ckbranch and ba_stock_info with no tenant filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using System.Text;

using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.SyncModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.Model.Condition;
using Ixdenex.eShopCore.CommModels.Domain.Promoter;

using Dapper;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.Components;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        /// <summary>
        /// Inserts a unit only after two separate existence counts within the tenant, one on UnitNo
        /// and one on UnitName, so each kind of clash gets its own error message.
        /// </summary>
        public Task<ShopCoreResponse> AddUnit(ItemUnit unit)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // count(1) always yields exactly one row, so QueryFirst cannot fail for
                        // lack of rows here; any value above zero means the number is taken.
                        var existsCountByUnitNo = conn.QueryFirst<int>(@"select count(1) from esc_item_unit where TenantId=@TenantId and UnitNo=@UnitNo", new { unit.TenantId, unit.UnitNo });
                        if (existsCountByUnitNo > 0)
                        {
                            return ShopCoreResponseFactory.Error("新增商品单位；'" + unit.UnitNo + "'失败，单位编号已存在");
                        }

                        // The name check runs only after the number check passes, so a unit that
                        // clashes on both reports only the number clash.
                        var existsCountByUnitName = conn.QueryFirst<int>(@"select count(1) from esc_item_unit where TenantId=@TenantId and UnitName=@UnitName", new { unit.TenantId, unit.UnitName });
                        if (existsCountByUnitName > 0)
                        {
                            return ShopCoreResponseFactory.Error("新增商品单位；'" + unit.UnitName + "'失败，单位名称已存在");
                        }

                        // Every column, CreateTime and ModifyTime included, is bound from the
                        // unit's own properties by name, so the caller must fill the audit fields
                        // before calling.
                        var sql = @"insert into esc_item_unit(TenantId,UnitNo,UnitName,Enabled,CreatorId,CreateTime,ModifierId,ModifyTime)
                            values(@TenantId,@UnitNo,@UnitName,@Enabled,@CreatorId,@CreateTime,@ModifierId,@ModifyTime)";
                        conn.Execute(sql, unit);
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(AddUnit), "", ex);
                    // The full exception text from ToString is returned to the caller as the error
                    // message.
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// Updates a unit found by TenantId and UnitNo; UnitNo itself cannot be changed here
        /// because it is only used as the key.
        /// </summary>
        public Task<ShopCoreResponse> EditUnit(ItemUnit unit)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Excluding the unit's own UnitNo lets a unit keep its current name; only
                        // another unit in the tenant holding the same name blocks the edit.
                        var existsCountByUnitName = conn.QueryFirst<int>(@"select count(1) from esc_item_unit where TenantId=@TenantId and UnitName=@UnitName and UnitNo != @UnitNo", new { unit.TenantId, unit.UnitName, unit.UnitNo });
                        if (existsCountByUnitName > 0)
                        {
                            return ShopCoreResponseFactory.Error("修改商品单位；'" + unit.UnitName + "'失败，类别名称已存在");
                        }

                        // ModifyTime is taken from the database server's getdate(), not from the
                        // unit object, and the creator columns are left untouched.
                        var sql = @"update esc_item_unit set UnitName=@UnitName,Enabled=@Enabled,
                                    ModifierId=@ModifierId,ModifyTime=getdate() where TenantId=@TenantId and UnitNo=@UnitNo";

                        // The affected-row count is ignored, so an edit whose UnitNo matches no
                        // row still returns Success.
                        conn.Execute(sql, unit);

                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(EditUnit), "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });

        }

        /// <summary>
        /// Deletes any number of units by number and hands the same keys to DeletedKeysService
        /// within one transaction, so the delete and the deleted-key record are committed together.
        /// </summary>
        public Task<ShopCoreResponse> DeleteUnit(BackEndSession session, params string[] unitNos)
        {
            return Task.Factory.StartNew(() =>
            {
                // Declared outside the try so it stays in scope for the whole block.
                IDbTransaction transaction = null;
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // The transaction must be started before both statements, because each of
                        // them is given it explicitly.
                        transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                        var sql = @"delete from esc_item_unit where TenantId=@TenantId and UnitNo in @UnitNo";
                        // Dapper expands the unitNos array bound to "in @UnitNo" into one
                        // parameter per element, e.g. {"01","02"} becomes in (@UnitNo1,@UnitNo2).
                        conn.Execute(sql, new { TenantId = session.ValidTenantKey, UnitNo = unitNos }, transaction);

                        // The deleted keys are tagged SyncObjectType.ItemUnit and passed the open
                        // connection and transaction, so this call runs before anything is
                        // committed.
                        DeletedKeysService.AddDeletedKeyRange(SyncObjectType.ItemUnit, session.ValidTenantKey, unitNos.ToList(), conn, transaction);
                        // Commit is reached only if both the delete and the deleted-key call
                        // returned without throwing.
                        transaction.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(DeleteUnit), "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });

        }

        /// <summary>
        /// Returns the tenant's unit with the given number; when no row matches, FirstOrDefault
        /// yields null and the response is still a success with null data.
        /// </summary>
        public Task<ShopCoreResponse<ItemUnit>> GetUnit(BackEndSession session, string unitNo)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var query = @"select * from esc_item_unit where TenantId=@TenantId and UnitNo=@unitNo";
                        return ShopCoreResponseFactory.Success(conn.Query<ItemUnit>(query, new { TenantId = session.ValidTenantKey, unitNo }).FirstOrDefault(), "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    // This catch returns the error without logging it.
                    return ShopCoreResponseFactory.Error<ItemUnit>(ex.ToString());
                }
            });

        }

        /// <summary>
        /// Builds the unit list query from optional filters; each filter that is present appends
        /// one clause and one named parameter, and absent filters leave the query unrestricted
        /// beyond the tenant.
        /// </summary>
        public Task<ShopCoreResponse<List<ItemUnitResponse>>> GetUnitList(BackEndSession session, UnitConditionParameter parameter)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var p = new DynamicParameters();
                        p.Add("TenantId", session.ValidTenantKey);
                        StringBuilder qc = new StringBuilder();
                        // Number and name filters are substring matches: UnitNo "KG" is bound as
                        // "%KG%" and matches "KG01" or "BKG".
                        if (!string.IsNullOrEmpty(parameter.UnitNo)) {
                            qc.Append(" and unit.UnitNo like @UnitNo");
                            p.Add("UnitNo", "%" + parameter.UnitNo + "%");
                        }
                        if (!string.IsNullOrEmpty(parameter.UnitName))
                        {
                            qc.Append(" and unit.UnitName like @UnitName");
                            p.Add("UnitName", "%" + parameter.UnitName + "%");
                        }
                        // Enabled is matched exactly and only when the nullable value is set, so
                        // null means both enabled and disabled units.
                        if (parameter.Enabled.HasValue)
                        {
                            qc.Append(" and unit.Enabled=@Enabled");
                            p.Add("Enabled", parameter.Enabled.Value);
                        }
                        // The operator table is joined twice under two aliases, once for the
                        // creator and once for the last modifier; left joins keep units whose
                        // operator id has no match, leaving that name null.
                        var query = @"select unit.*,adp.OperName as CreatorName,upp.OperName as ModifierName from esc_item_unit unit
		                                 left join esc_sys_operator adp on unit.CreatorId =adp.Id
		                                 left join esc_sys_operator upp on unit.ModifierId = upp.Id where unit.tenantId=@TenantId " + qc.ToString();
                        return ShopCoreResponseFactory.Success(conn.Query<ItemUnitResponse>(query, p).ToList(), "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(GetUnitList), "", ex);
                    return ShopCoreResponseFactory.Error<List<ItemUnitResponse>>(ex.ToString());
                }
            });
        }

        /// <summary>
        /// Returns only the tenant's enabled units, with UnitNo and UnitName aliased to Value and
        /// Label so Dapper maps them onto SelectOptionItem.
        /// </summary>
        public Task<ShopCoreResponse<List<SelectOptionItem>>> GetUnitSelectOptionItems(BackEndSession session)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {

                        var query = @"select UnitNo as Value,UnitName as Label from esc_item_unit where TenantId=@TenantId and Enabled=1";

                        return ShopCoreResponseFactory.Success(conn.Query<SelectOptionItem>(query, new { TenantId = session.ValidTenantKey }).ToList(), "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    return ShopCoreResponseFactory.Error<List<SelectOptionItem>>(ex.ToString());
                }
            });
        }

        /// <summary>
        /// Sets Enabled on every unit whose number is in request.Keys in a single update, and
        /// stamps the given operatorId and the server time as the modifier.
        /// </summary>
        public Task<ShopCoreResponse> EnabledUnit(BackEndSession session, string operatorId, EnabledRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var sql = "update esc_item_unit set Enabled=@Enabled,ModifierId = @ModifierId,ModifyTime=getdate() where TenantId=@TenantId and UnitNo in @UnitNo";
                        // As in DeleteUnit, the Keys collection is expanded by Dapper into an
                        // in-list; units in the list that do not exist are simply not updated.
                        conn.Execute(sql, new { Enabled = request.Enable, UnitNo = request.Keys, ModifierId = operatorId, TenantId = session.ValidTenantKey });
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(EnabledUnit), "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 获取线下操作员线下密码登陆
        /// </summary>
        public Task<ShopCoreResponse<OfflineOperatorLoginResponse>> OfflineLogin(LoginRequest request)
        {
            // Checks an offline operator's credentials and, on success, returns the operator's
            // name along with every branch number in ba_stock_info.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    // An empty password is rejected before any connection is opened.
                    if (string.IsNullOrEmpty(request.DecodePassword))
                    {
                        return ShopCoreResponseFactory.Error<OfflineOperatorLoginResponse>("密码不能空");
                    }
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // A match requires a user-type row whose parent is a role-type row with a
                        // fixed name, whose stored oper_pw passed through dbo.uf_enptyzz with
                        // argument 1 equals the supplied password, and whose oper_id equals
                        // request.UserName.
                        var sql = @"select a.oper_name as OperName 
                                    from sys_user_info a
                                    inner join sys_user_info b on a.parent_id = b.oper_id and b.oper_type = '角色'
                                    where a.oper_type = '用户' and b.oper_name = '系统管理员' 
                                    and dbo.uf_enptyzz(a.oper_pw,1)=@password and a.oper_id = @operid;";

                        var operInfo = conn.QueryFirstOrDefault<OfflineOperatorLoginResponse>(sql, new { password = request.DecodePassword, operid = request.UserName });

                        // No row means the user is missing, has another parent role, or gave a
                        // wrong password; all three cases get the same error.
                        if (operInfo == null)
                        {
                            return ShopCoreResponseFactory.Error<OfflineOperatorLoginResponse>("线下用户名或密码错误");
                        }
                        else
                        {
                            // ShopNos is filled from all rows of ba_stock_info, not limited to the
                            // branches linked to this operator.
                            operInfo.ShopNos = conn.Query<string>("select branch_no from ba_stock_info").ToArray();
                            return ShopCoreResponseFactory.Success(operInfo, "操作成功");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(OfflineLogin), "", ex);
                    return ShopCoreResponseFactory.Error<OfflineOperatorLoginResponse>(ex.ToString());
                }
            });
        }


        /// <summary>
        /// Returns the two-character branch numbers an offline operator may use, chosen in one SQL
        /// batch by an if/else on the operator's branch setup.
        /// </summary>
        public Task<ShopCoreResponse<List<string>>> GetOfflineOperShops(string tenantKey, string operId)
        {
            return Task.Factory.StartNew(() =>
            {
                using (var conn = DbUtil.CreateConnectionAndOpen())
                {
                    // The if-test yields 0, meaning only the operator's own branches, when the
                    // operator has exactly one sys_user_ckbranch row other than '00' and is not
                    // the fixed-named account, or when the operator's branch_no is not empty, '00'
                    // or '**'; otherwise it yields 1 and all branches are returned. An operator id
                    // with no row gives NULL, which is not 1, so the else branch runs.
                    var sql = @"if (select case when (select count(1) from sys_user_ckbranch b where b.oper_id = a.oper_id and a.oper_name<>'系统管理员' and b.branch_no<>'00' ) = 1 or isnull(branch_no, '') not in ('', '00', '**') then 0 else 1 end                      
                                from sys_user_info a                           
                                where oper_status=N'正常' and oper_type=N'用户' and oper_id = @operId)=1
                                select rtrim(branch_no) as branch_no from ba_stock_info where len(rtrim(branch_no)) = 2
                                else select rtrim(branch_no) as branch_no from sys_user_ckbranch where oper_id=@operId and len(rtrim(branch_no)) = 2";

                    // No try/catch here, so a database exception ends the returned task as faulted
                    // rather than producing an error response.
                    return ShopCoreResponseFactory.Success(conn.Query<string>(sql, new { operId }).ToList(), "操作成功");
                }
            });
        }
        /// <summary>
        /// 获取线下操作员
        /// </summary>
        public Task<ShopCoreResponse<List<OfflineOperatorResponse>>> GetOfflineOperrators(BackEndSession session, OfflineOperatorRequest request)
        {
            // Lists user-type offline operators with their decoded password column and a
            // comma-joined list of their branch numbers.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // The derived table uses for xml path('') to join each operator's distinct
                        // trimmed branches as ",01,02", and stuff removes the first character,
                        // giving "01,02"; operators with no sys_user_ckbranch rows get '00'
                        // through isnull.
                        var sql = @"select u.oper_id as OperId,u.oper_name as OperName,dbo.uf_enptyzz(u.oper_pw,1) as OperPassword,isnull(s.branch_nos,'00') as ShopNos from sys_user_info u left join (
select oper_id,stuff((select distinct ','+rtrim(branch_no) from sys_user_ckbranch where a.oper_id=oper_id for xml path('')),1,1,'') as branch_nos from sys_user_ckbranch a group by oper_id ) s
on u.oper_id = s.oper_id where  u.oper_type = '用户'";

                        var p = new DynamicParameters();
                        // Operator id and name filters are substring matches appended to the end
                        // of the where clause, e.g. OperId "10" is bound as "%10%".
                        if (!string.IsNullOrEmpty(request.OperId))
                        {
                            p.Add("oper_id", "%" + request.OperId + "%");
                            sql += " and u.oper_id like @oper_id";
                        }
                        if (!string.IsNullOrEmpty(request.OperName))
                        {
                            p.Add("oper_name", "%" + request.OperName + "%");
                            sql += " and u.oper_name like @oper_name";
                        }
                        
                        return ShopCoreResponseFactory.Success(conn.Query<OfflineOperatorResponse>(sql.ToString(), p).ToList(), "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(GetOfflineOperrators), "", ex);
                    return ShopCoreResponseFactory.Error<List<OfflineOperatorResponse>>(ex.ToString());
                }
            });
        }

        /// <summary>
        /// Returns one page of promoter bindings plus the total count of bindings that match the
        /// same filters, both fetched in a single round trip.
        /// </summary>
        public Task<ShopCorePageResponse<QueryPromoterResponse>> GetPromoterPage(BackEndSession session, PromoterConditionParameter request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var p = new DynamicParameters();
                        p.Add("TenantId", session.ValidTenantKey);
                        StringBuilder sb = new StringBuilder();
                        // The filter text is built once and appended to both the count query and
                        // the page query, so the total always describes the same set of rows that
                        // is being paged.
                        if (!string.IsNullOrEmpty(request.OperId))
                        {
                            sb.Append(" and b.oper_id like @oper_id");
                            p.Add("oper_id", "%" + request.OperId + "%");
                        }
                        if (request.StateFlag.HasValue)
                        {
                            sb.Append(" and a.StateFlag=@StateFlag");
                            p.Add("StateFlag", request.StateFlag.Value);
                        }
                        // Both date bounds are inclusive; a date with no time part as EndDate
                        // excludes rows created later that same day.
                        if (request.StartDate.HasValue) {
                            sb.Append(" and a.createtime>=@StartDate");
                            p.Add("StartDate", request.StartDate.Value);
                        }
                        if (request.EndDate.HasValue) {
                            sb.Append(" and a.createtime<=@EndDate");
                            p.Add("EndDate", request.EndDate.Value);
                        }
                        var qc = sb.ToString();

                        var sqlc = @"select count(1) from esc_share_reward_promoter_map a
		                                            left join sys_user_info b on a.OfflineUserId=b.oper_id  where a.tenantId=@TenantId " + qc + ";";

                        // row_number numbers the filtered rows from 1 by createtime, and between
                        // is inclusive, so a range of 11 to 20 returns the eleventh through
                        // twentieth rows, ten in all.
                        var sql = @"select * from (select row_number() over(order by a.createtime) as rowno,a.*,b.oper_name as OfflineUserName from esc_share_reward_promoter_map a
		                                            left join sys_user_info b on a.OfflineUserId=b.oper_id
                                            where a.tenantId=@TenantId " + qc + ") as q where rowno between @rowstart and @rowrend;";

                        // ConditionParameterService.GetRowRange turns the paging fields of the
                        // request into the start and end row numbers bound below.
                        var cr = ConditionParameterService.GetRowRange(request);
                        p.Add("rowstart", cr.RowStart);
                        p.Add("rowrend", cr.RowEnd);
                        // The two statements are sent as one batch, and their result sets must be
                        // read in order: the count first, then the page rows.
                        var query = conn.QueryMultiple(sqlc + sql, p);
                        var count = query.ReadFirst<int>();

                        // Read with buffered set to true loads the whole page before the
                        // connection is disposed.
                        return ShopCoreResponseFactory.PageSuccess(query.Read<QueryPromoterResponse>(true), count);

                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(GetPromoterPage), "", ex);
                    // Unlike the other methods, the error response carries only ex.Message, not
                    // the full exception text.
                    return ShopCoreResponseFactory.PageError<QueryPromoterResponse>(ex.Message);
                }
            });
        }

        /// <summary>
        /// 新增推广人
        /// </summary>
        public Task<ShopCoreResponse> AddPromoter(BackEndSession session, CreatePromoterRequest request)
        {
            // Binds an offline user to an online user within the tenant, rejecting the request if
            // either side is already bound, so each user appears in at most one binding per
            // tenant.
            return Task.Factory.StartNew(() =>
            {
                // The two required ids are checked before the try block, so these errors are
                // returned without opening a connection.
                if (string.IsNullOrEmpty(request.OfflineUserId))
                {
                    return ShopCoreResponseFactory.Error("线下用户编号不能空");
                }
                if (string.IsNullOrEmpty(request.OnlineUserId))
                {
                    return ShopCoreResponseFactory.Error("线上用户编号不能空");
                }
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // A single count covers both sides through the or condition, so a conflict
                        // on either id blocks the insert with one shared message.
                        var sqlc = @"select count(1) from esc_share_reward_promoter_map where TenantId=@TenantId and (OfflineUserId=@OfflineUserId or OnlineUserId=@OnlineUserId)";
                        var count = conn.QueryFirst<int>(sqlc, new { TenantId = session.ValidTenantKey, request.OfflineUserId, request.OnlineUserId });
                        if (count > 0)
                        {
                            return ShopCoreResponseFactory.Error("线下用户或线上用户已经绑定，不能重复绑定");
                        }
                        var sql = @"insert into esc_share_reward_promoter_map(Id,TenantId,OfflineUserId,OnlineUserId,StateFlag,CreateTime)
                                values(@Id,@TenantId,@OfflineUserId,@OnlineUserId,@StateFlag,getdate())";
                        // A new binding always starts with StateFlag true; its Id comes from
                        // GuidService.GetGuid32(false) and CreateTime from the server's getdate().
                        conn.Execute(sql, new { Id = GuidService.GetGuid32(false), TenantId = session.ValidTenantKey, StateFlag = true, OnlineUserId = request.OnlineUserId, OfflineUserId = request.OfflineUserId });
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(AddPromoter), "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

    }

}
