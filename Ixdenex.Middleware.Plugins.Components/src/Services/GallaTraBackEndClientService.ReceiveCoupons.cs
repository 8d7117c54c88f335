/*
 * Manages coupon-claim schemes stored in dzq_receive_coupon and redeems single-item coupons.
 * Scheme queries and changes are scoped to the session's ValidTenantKey. Every method runs its
 * work inside Task.Factory.StartNew and opens its own connection through DbUtil. Each method's try
 * block turns an exception into a logged error response instead of a faulted task. Edit and delete
 * are refused once dzq_receive_coupon_record holds claim records for a scheme. Redemption checks
 * the coupon first, then in one transaction advances a per-day counter in es_option to build a
 * sheet number, runs a stored procedure and writes a gift flow row.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Condition;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.Components;


namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    { 
        /// <summary>
        /// Builds one optional filter clause that the count query and the page query share, and
        /// sends both in a single batch. It returns the page rows together with the total. On an
        /// exception it logs and returns a page error carrying only the exception message.
        /// </summary>
        public Task<ShopCorePageResponse<ReceiveCouponResponse>> QueryReceiveCouponPage(BackEndSession session, ReceiveCouponConditionParameter parameter)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var p = new DynamicParameters();
                        // TenantId is always bound, so both queries see only rows of the session's
                        // tenant.
                        p.Add("TenantId", session.ValidTenantKey);

                        // Each appended clause begins with " and", so an empty builder leaves only
                        // the tenant test in the where clause. Splicing the same string s into
                        // both statements makes the count and the page filter identically. Filter
                        // values travel as parameters, and only fixed text is concatenated.
                        System.Text.StringBuilder conditionClause = new System.Text.StringBuilder();
                        if (!string.IsNullOrEmpty(parameter.Title))
                        {
                            conditionClause.Append(" and a.Title like @Title");
                            // Wrapping the title in % makes LIKE match it anywhere, so "gift"
                            // matches "Spring gift pack".
                            p.Add("Title", "%" + parameter.Title + "%");
                        }

                        // Null or empty CouponId and a null ReceiveType are skipped rather than
                        // matched.
                        if (!string.IsNullOrEmpty(parameter.CouponId))
                        {
                            conditionClause.Append(" and a.CouponId=@CouponId");
                            p.Add("CouponId", parameter.CouponId);
                        }

                        if (parameter.ReceiveType != null)
                        {
                            conditionClause.Append(" and a.ReceiveType=@ReceiveType");
                            p.Add("ReceiveType", parameter.ReceiveType);
                        }

                        string s = conditionClause.ToString();
                        var sqlCount = "select count(1) from dzq_receive_coupon a where tenantId=@TenantId " + s + ";";
                        // row_number numbers the filtered rows by CreateTime, and "between" is
                        // inclusive at both ends, so a range of 11 to 20 returns ten rows. The
                        // left joins keep a scheme whose coupon type or operator rows are missing,
                        // with null names in those columns.
                        var sqlPage = @"select * from (select row_number() over(order by a.CreateTime) as rowno,
                                            a.*,c.coupon_name as CouponName,ad.OperName as CreatorName, up.OperName as ModifierName 
                                            from dzq_receive_coupon a 
                                            left join dzq_coupon_type c on a.CouponId=c.coupon_type 
                                            left join esc_sys_operator ad on a.CreatorId=ad.Id 
                                            left join esc_sys_operator up on a.ModifierId = up.Id  
                                            where a.tenantId=@TenantId " + s + ") as q where rowno between @rowstart and @rowrend;";
                        var paging = parameter.GetRowRange();
                        p.Add("rowstart", paging.RowStart);
                        p.Add("rowrend", paging.RowEnd);
                        // Results must be read in batch order: the single count value first, then
                        // the page rows.
                        using (var multi = conn.QueryMultiple(sqlCount + sqlPage, p))
                        {
                            var total = multi.ReadFirst<int>();
                            return ShopCoreResponseFactory.PageSuccess(multi.Read<ReceiveCouponResponse>(), total);
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(QueryReceiveCouponPage), "", e);
                    return ShopCoreResponseFactory.PageError<ReceiveCouponResponse>(e.Message);
                }
            });
        }

        /// <summary>
        /// Fills in the server-owned fields, rejects the scheme if its Id already exists, and
        /// inserts it with getdate for both timestamps.
        /// </summary>
        public Task<ShopCoreResponse> AddReceiveCoupon(BackEndSession session, ReceiveCoupon receiveCoupon)
        {
            return Task.Factory.StartNew(() =>
            {
                // These assignments overwrite any Id, creator, modifier or tenant values the
                // caller supplied. They run before the try, so an exception here faults the
                // returned task instead of producing an error response.
                receiveCoupon.Id = GuidService.GetGuid32();
                receiveCoupon.CreatorId = receiveCoupon.ModifierId = session.Id;
                receiveCoupon.TenantId = session.ValidTenantKey;
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var sql0 = "select count(1) from dzq_receive_coupon where Id=@Id";
                        // The existence check matches on Id alone, across all tenants. A hit
                        // returns an error saying the number already exists.
                        if (conn.QueryFirst<int>(sql0, new { receiveCoupon.Id }) > 0)
                        {
                            return ShopCoreResponseFactory.Error("新增失败，编号已存在");
                        }

                        string sql = @"insert into dzq_receive_coupon(Id,TenantId,Title,VipType,ExcludedVipType,ShopNo,ExcludedShopNo,Integral,CouponId,PeriodFlag,StartDate,EndDate,ReceiveType,PeriodQuantity,PeriodAmount,StateFlag,CreatorId,CreateTime,ModifierId,ModifyTime)
                            values(@Id,@TenantId,@Title,@VipType,@ExcludedVipType,@ShopNo,@ExcludedShopNo,@Integral,@CouponId,@PeriodFlag,@StartDate,@EndDate,@ReceiveType,@PeriodQuantity,@PeriodAmount,@StateFlag,@CreatorId,getdate(),@ModifierId,getdate())";
                       // Dapper binds each @name in the insert to the receiveCoupon property of
                       // the same name.
                       conn.Execute(sql, receiveCoupon);

                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(AddReceiveCoupon), "", e);
                    return ShopCoreResponseFactory.Error(e.ToString());
                }
            });
        }
        /// <summary>
        /// The update matches both Id and the session tenant. Success is returned even when no row
        /// matched.
        /// </summary>
        public Task<ShopCoreResponse> EditReceiveCoupon(BackEndSession session, ReceiveCouponRequst receiveCoupon)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var sql00 = "if exists (select 1 from dzq_receive_coupon_record where ReceiveCouponId =@Id and TenantId=@TenantId) select 1 else select 0 ";
                        // "if exists ... select 1 else select 0" always yields exactly one row, so
                        // QueryFirst gets a value. A nonzero result means claims were already made
                        // under this scheme, and the edit is refused.
                        if (conn.QueryFirst<int>(sql00, new { receiveCoupon.Id, TenantId = session.ValidTenantKey }) > 0)
                        {
                            return ShopCoreResponseFactory.Error<List<string>>(new List<string>(), "修改失败，方案已经有领券记录");
                        }

                        string sql = @"update dzq_receive_coupon set Title=@Title,VipType=@VipType,ExcludedVipType=@ExcludedVipType,ShopNo=@ShopNo,ExcludedShopNo=@ExcludedShopNo,Integral=@Integral,CouponId=@CouponId,
                                         PeriodFlag=@PeriodFlag,StartDate=@StartDate,EndDate=@EndDate,ReceiveType=@ReceiveType,PeriodQuantity=@PeriodQuantity,PeriodAmount=@PeriodAmount,
                                         StateFlag=@StateFlag,ModifierId=@ModifierId,ModifyTime=getdate() where Id=@Id and TenantId=@TenantId";
                        // The request's properties become the parameters, and TenantId is added
                        // from the session.
                        var p = new DynamicParameters(receiveCoupon);
                        p.Add("TenantId", session.ValidTenantKey);
                        conn.Execute(sql, p);
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(EditReceiveCoupon), "", e);
                    return ShopCoreResponseFactory.Error(e.ToString());
                }
            });
        }

        public Task<ShopCoreResponse> DeleteReceiveCoupon(BackEndSession session, params string[] ids)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var sql00 = "if exists (select 1 from dzq_receive_coupon_record where ReceiveCouponId in @ids and TenantId=@TenantId) select 1 else select 0 ";
                        // If any one of the ids has claim records, the method returns before the
                        // delete, so none of the schemes is removed.
                        if (conn.QueryFirst<int>(sql00, new { ids, TenantId = session.ValidTenantKey }) > 0)
                        {
                            return ShopCoreResponseFactory.Error<List<string>>(new List<string>(), "删除失败，方案已经有领券记录");
                        }

                        string sql = "delete from dzq_receive_coupon where Id in @ids and TenantId=@TenantId";
                        conn.Execute(sql, new { ids, TenantId = session.ValidTenantKey });
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(DeleteReceiveCoupon), "", e);
                    return ShopCoreResponseFactory.Error(e.ToString());
                }
            });
        }

        /// <summary>
        /// Returns the scheme with its coupon type name joined in. A missing or other-tenant Id
        /// gives an error response wrapping an empty ReceiveCouponRequst.
        /// </summary>
        public Task<ShopCoreResponse<ReceiveCouponRequst>> GetReceiveCoupon(BackEndSession session, string id)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        string sql = "select a.*,c.coupon_name as CouponName from dzq_receive_coupon a left join dzq_coupon_type c on a.CouponId=c.coupon_type where a.id=@id and TenantId=@TenantId";
                        // FirstOrDefault yields null when no row matched, which the next check
                        // turns into the "scheme does not exist" error.
                        ReceiveCouponRequst result = conn.Query<ReceiveCouponRequst>(sql, new { id, TenantId = session.ValidTenantKey }).FirstOrDefault();
                        if (result == null)
                        {
                            return ShopCoreResponseFactory.Error<ReceiveCouponRequst>(new ReceiveCouponRequst(), "领券方案不存在");
                        }
                     
                        return ShopCoreResponseFactory.Success(result, "操作成功");
                      
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(GetReceiveCoupon), "", e);
                    return ShopCoreResponseFactory.Error<ReceiveCouponRequst>(e.ToString());
                }
            });
        }

        /// <summary>
        /// Sets StateFlag to request.Enable on every scheme listed in Keys for the session tenant
        /// in one statement, and stamps the modifier and time. Unlike edit and delete, it does not
        /// check for claim records.
        /// </summary>
        public Task<ShopCoreResponse> EnabledReceiveCoupon(BackEndSession session, EnabledRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        string sql = "update dzq_receive_coupon set StateFlag=@StateFlag,ModifierId = @ModifierId,ModifyTime=getdate() where Id in @Id and TenantId=@TenantId";
                        conn.Execute(sql, new { StateFlag = request.Enable, Id = request.Keys, ModifierId= session.Id, TenantId = session.ValidTenantKey });
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(EnabledReceiveCoupon), "", e);
                    return ShopCoreResponseFactory.Error(e.ToString());
                }
            });
        }

        public Task<ShopCoreResponse> SingleItemCouponRedemption(BackEndSession session, SingleItemCouponRedemptionRequest request)
        {            
            // The coupon number is read on the calling thread before the task starts.
            var couponNo = request.CouponNo; 
            return Task.Factory.StartNew(() =>
            {
                 IDbTransaction tran = null;               
                try
                {                    
                    // The batch returns two result sets: the coupon row joined with its type and
                    // any item limit, then the current counter value. Because pm_limit_item is
                    // left-joined, item_no is null for a coupon type with no item limit. When
                    // several limit items exist, only the first row is used.
                    var sql = @" 
                            select i.coupon_no, p.item_no ,i.status,begin_date,end_date,send_branch_no 
                            from dzq_coupon_info i
                            inner join dzq_coupon_type t on t.coupon_type = i.coupon_type
                            left join pm_limit_item p on p.sheet_no = t.coupon_type and limit_item_type = 'item' 
                            left join item bi on bi.item_no = p.item_no
                            where i.coupon_no = @coupon_no;
                            select option_val from es_option where option_key ='es_dzqlp_flow_id'";

                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    { 
                        var multi=conn.QueryMultiple(sql, new { coupon_no = couponNo });
                        CouponItemSingle coupon = multi.ReadFirstOrDefault<CouponItemSingle>();
                        // The checks run in this order: the coupon exists, it limits an item, its
                        // status is neither 2 nor 3, and the current time lies within its dates.
                        // Each failure returns before any transaction is opened.
                        if (coupon == null||string.IsNullOrEmpty(coupon.coupon_no))
                        {
                            return ShopCoreResponseFactory.Error("券编号不存在");
                        }
                        if (coupon.item_no == null)
                        {
                            return ShopCoreResponseFactory.Error("不是单品券");
                        }
                        if (coupon.status == "2")
                        {
                            return ShopCoreResponseFactory.Error("券已经核销");
                        }
                        if (coupon.status == "3")
                        {
                            return ShopCoreResponseFactory.Error("券已经作废");
                        }
                        // The comparison uses the full current time. An end_date with no time part
                        // therefore counts as expired from midnight of that day onward.
                        if (coupon.end_date < DateTime.Now)
                        {
                            return ShopCoreResponseFactory.Error("券已经过期");
                        }
                        if (coupon.begin_date > DateTime.Now)
                        {
                            return ShopCoreResponseFactory.Error("券还没生效");
                        }

                        var flow_val = multi.ReadFirstOrDefault<string>();
                        // The transaction begins only after every validity check has passed, so a
                        // rejected coupon never opens one. The counter value is read again inside
                        // the transaction under a held update lock, so concurrent redemptions wait.
                        tran= conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                        flow_val = conn.QueryFirstOrDefault<string>("select option_val from es_option with (updlock, holdlock) where option_key ='es_dzqlp_flow_id'", null, tran);

                        var flow = 0;                        
                        var nextFlow = string.Empty;
                        // The counter is stored as text "yyyy-MM-dd,N", keyed by the current date
                        // without its time.
                        var now = DateTime.Now.Date;

                        // With no counter row, the first value for today is written as ",1". Flow
                        // stays 0 here and becomes 1 below, matching the stored value.
                        if (string.IsNullOrEmpty(flow_val))
                        {
                            var sqlIniFlow = @"insert into es_option (option_key,option_name,option_val,val_desc,update_time)
                                            values('es_dzqlp_flow_id','兑换电子券礼品单号当天流水','" + now.ToString("yyyy-MM-dd") + @",1','格式：当天时间, 流水号',getdate())";

                            conn.Execute(sqlIniFlow,null,tran);
                        }
                        else
                        {
                            // Example: if the stored text has today's date and 41, flow becomes
                            // 41, 42 is written back, and the sheet uses 42. If the stored date is
                            // an earlier day, flow stays 0, 1 is written, and the sequence
                            // restarts at 1.
                            var fs = flow_val.Split(',');
                            if(now.ToString("yyyy-MM-dd") ==fs[0])
                            {
                                // A counter part that fails to parse leaves flow at 0, so
                                // numbering restarts at 1.
                                int.TryParse(fs[1], out flow);
                            }

                            // flow+1 is the value flow reaches after the increment below, so the
                            // stored counter always equals the last number issued.
                            conn.Execute("update es_option set option_val='" + string.Format($"{now:yyyy-MM-dd},{flow+1}") + @"' where option_key= 'es_dzqlp_flow_id'", null, tran);
                        }

                        flow++;
                        // The :000000 format pads to six digits, so flow 42 gives "DL" followed by
                        // the date and "000042".
                        nextFlow = $"DL{now:yyyyMMdd}{flow:000000}";

                        //调用存储过程进行券兑换
                        var sqlItemRdemption = @"exec pr_dzq_calc_use @coupon_no,@sheet_no,@branch_no
                                  if @@error<> 0
	                                begin
		                                raiserror('兑换失败', 16, 1)
		                                return
	                                end
                                   insert into es_dzpgift_flow(sheet_no,branch_no,coupon_no,item_no,oper_date,gen_flag) values(@sheet_no,@branch_no,@coupon_no,@item_no,getdate(),'0')
                                  ";
                        // The batch runs pr_dzq_calc_use with the new sheet number and the
                        // coupon's send branch. A nonzero @@error raises "redemption failed",
                        // which reaches the catch as an exception. Otherwise it records the gift
                        // flow row with gen_flag '0'.
                        conn.Execute(sqlItemRdemption, new { coupon_no=couponNo, sheet_no=nextFlow, branch_no= coupon.send_branch_no, item_no= coupon.item_no }, tran);

                        // The counter update, the procedure call and the flow row all run under
                        // tran, so they commit together here. Any exception before this point
                        // skips the commit.
                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception e)
                {
                    // The full exception text is both logged and returned as the error message.
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(SingleItemCouponRedemption), "", e);
                    return ShopCoreResponseFactory.Error(e.ToString());
                }
            });        
        }
    }
}
