/*
 * Serves member-facing loyalty operations against the store database through Dapper: turning
 * points into stored value, paging points or stored-value history, listing and applying card
 * renewals and upgrades, finding today's purchases above a threshold, binding an official-account
 * openId to a member, and paging share-reward records. Every public method runs its work inside
 * Task.Factory.StartNew, opens its own connection with DbUtil.CreateConnectionAndOpen and, for
 * exceptions raised inside its try block, logs through Logger.Error and returns an error response
 * instead of throwing. The methods share no in-memory state; they meet only through the tables and
 * stored procedures they read and write.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.Components;
using System.Data.Common;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;
using System.Collections.Generic;
using Newtonsoft.Json;
using Ixdenex.eShopCore.CommModels.Domain.Member;
using System.Linq.Expressions;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraFrontEndClientService : IEShopFrontEndClientService, IWholesaleFrontEndClientService
    {

        /// <summary>
        /// 将设置的积分兑换为储值
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse<StoredValueResult>> IntegralExchangedStored(FrontEndSession session, IntegralExchangeSavingRequest request)
        {
            // The Dapper calls are synchronous, so the whole body runs on a thread-pool task, and
            // the caller awaits the finished response.
            return Task.Factory.StartNew(() =>
            {
                if (request == null)
                {
                    return new ShopCoreResponse<StoredValueResult>(ShopCoreResponseType.ERROR, "请求对象不能为空");
                }
                if (string.IsNullOrEmpty(request.CardNo))
                {
                    return new ShopCoreResponse<StoredValueResult>(ShopCoreResponseType.ERROR, "卡号不能为空");
                }
                // Rejected only when both amounts are zero or negative; for example UseIntegralAmt
                // 0 with AddAmt 50 passes on to the procedure.
                if (request.UseIntegralAmt <= 0 && request.AddAmt <= 0)
                {
                    return new ShopCoreResponse<StoredValueResult>(ShopCoreResponseType.ERROR, "积分和储值都必须大于零");
                }
                IDbTransaction transaction = null;
                try
                {
                    // The using declaration disposes the connection when the lambda's scope ends,
                    // after commit or rollback; the braces below only form a plain block.
                    using var connection = DbUtil.CreateConnectionAndOpen();
                    {
                        // The procedure call runs inside this ReadCommitted transaction, so its
                        // writes are kept or discarded according to the @res code it returns.
                        transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);//开启新的事务

                        #region 执行储积兑
                        var parameters = new DynamicParameters();
                        parameters.Add("@oper_id", "1001");
                        parameters.Add("@card_id", request.CardNo);
                        parameters.Add("@add_amt", request.AddAmt);
                        parameters.Add("@real_amt", request.RealAmt);
                        parameters.Add("@useintegral_amt", request.UseIntegralAmt);
                        parameters.Add("@integral_exchange_count", request.IntegralExchangeCount);
                        // The four output parameters carry the procedure's result: @res is the
                        // status code, @info the message on failure, @total_amt and
                        // @total_integral the balances after the exchange.
                        parameters.Add("@res", 0, dbType: DbType.Int32, direction: ParameterDirection.Output);
                        parameters.Add("@info", string.Empty, dbType: DbType.String, direction: ParameterDirection.Output);
                        parameters.Add("@total_amt", 0, dbType: DbType.Decimal, direction: ParameterDirection.Output);
                        parameters.Add("@total_integral", 0, dbType: DbType.Decimal, direction: ParameterDirection.Output);
                        connection.Execute("pr_esc_integral_exchange_saving", parameters, transaction, commandType: CommandType.StoredProcedure);
                        #endregion 执行储积兑
                        // Dapper strips the leading @ when it stores parameter names, so "res"
                        // reads back the @res output; a value of 0 means success.
                        var res = parameters.Get<int>("res");
                        if (res == 0)
                        {
                            // Both balances are read from the output parameters before the commit
                            // and are returned to the caller as the new totals.
                            var totalAmt = parameters.Get<decimal>("total_amt");  //获取储值余额
                            var totalIntegral = parameters.Get<decimal>("total_integral"); //获取积分余额
                            transaction.Commit();
                            return ShopCoreResponseFactory.Success(new StoredValueResult()
                            {
                                TotalAmount = totalAmt,
                                TotalIntegral = totalIntegral
                            }, "操作成功");
                        }
                        else
                        {
                            var info = parameters.Get<string>("info");
                            // Any nonzero status rolls back and passes the procedure's @info text
                            // through as the error message.
                            transaction.Rollback();
                            return new ShopCoreResponse<StoredValueResult>(ShopCoreResponseType.ERROR, info);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraFrontEndClientService", "IntegralExchangedStored", "", ex);
                    // The full exception text, stack trace included, becomes the response message.
                    return new ShopCoreResponse<StoredValueResult>(ShopCoreResponseType.ERROR, ex.ToString());
                }
            });
        }

        /// <summary>
        /// 获取会员卡记录数据
        /// </summary>
        /// <param name="session"></param>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse<List<SavingCardRecord>>> GetSavingCardRecords(FrontEndSession session, SavingCardRecordConditionParameter parameter)
        {
            return Task.Factory.StartNew(() =>
            {
                // The card number comes from the session and not from the request, so a member can
                // only list the records of their own card; a non-member is refused before any
                // database access.
                if (!session.VipFlag||string.IsNullOrEmpty(session.VipCardId))
                {
                    return ShopCoreResponseFactory.Error<List<SavingCardRecord>>("您未注册会员,不能查询记录");
                }
                if (parameter == null)
                {
                    return new ShopCoreResponse<List<SavingCardRecord>>(ShopCoreResponseType.ERROR, "请求对象不能为空");
                }
                try
                {
                    List<SavingCardRecord> response = new List<SavingCardRecord>();
                    using var connection = DbUtil.CreateConnectionAndOpen();
                    {
                        // Dapper binds each property of this anonymous object to the @-parameter
                        // of the same name in the exec text, and the procedures take them by
                        // position in the order written.
                        var parameters = new
                        {
                            data_type = parameter.RecordRange,
                            card_id = session.VipCardId,
                            start_date = parameter.StartDate,
                            end_date = parameter.EndDate,
                            pageIndex = parameter.PageNum,
                            pageSize = parameter.PageSize
                        };
                        // Only Integral and StoredValue run a query; any other RecordType leaves
                        // the empty list in place and still returns a success response.
                        switch (parameter.RecordType)
                        {
                            case CardRecordType.Integral://会员积分记录
                                response = connection.Query<SavingCardRecord>("exec pr_esc_vip_intergral_change_flow @data_type,@card_id,@start_date,@end_date,@pageIndex,@pageSize", parameters).ToList();
                                break;
                            case CardRecordType.StoredValue://储值记录
                                response = connection.Query<SavingCardRecord>("exec pr_esc_card_paycharge_flow @data_type,@card_id,@start_date,@end_date,@pageIndex,@pageSize", parameters).ToList();
                                break;
                        }
                    }
                    return ShopCoreResponseFactory.Success(response, "操作成功");
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraFrontEndClientService", "GetSavingCardRecords", "", ex);
                    return ShopCoreResponseFactory.Error<List<SavingCardRecord>>(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 获取续费升级参数
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse<List<RenewalUpgradeResponse>>> GetRenewalUpgradeInfo(FrontEndSession session)
        {
            return Task.Factory.StartNew(() =>
            {
                if (!session.VipFlag || string.IsNullOrEmpty(session.VipCardId))
                {
                    return ShopCoreResponseFactory.Error<List<RenewalUpgradeResponse>>("您未注册会员");
                }
                try
                {
                    using var connection = DbUtil.CreateConnectionAndOpen();
                    // Every fee row is joined to its type name; the tenant key is echoed back as a
                    // column, and both VipCardTypeId and VipCardTypeCode come from the same
                    // trimmed type_id.
                    var response= connection.Query<RenewalUpgradeResponse>(@"select @TenantId as TenantId, rtrim(a.type_id) as VipCardTypeId,rtrim(a.type_id) as VipCardTypeCode,t.type_name as VipCardTypeName,
                                                                            a.Card_day as CardDay,a.card_amt as CardAmoumt,a.continue_day as ContinueDay,a.continue_amt as ContinueAmoumt
                                                                            from pos_vip_type_fee a
                                                                            inner join pos_vip_type t on a.type_id = t.type_id", new { TenantId=session.ValidTenantKey }).ToList();
                    var list = new List<RenewalUpgradeResponse>();
                    if (response != null)
                    {
                        // Finds the fee row for the member's current card type, which sets the
                        // lower price bound for the list.
                        var vipInfo= response.FirstOrDefault(a => a.VipCardTypeCode == session.CardType);
                        foreach (var item in response)
                        {
                            // Types priced below the current type are skipped; for example with a
                            // current card_amt of 200 and rows of 100, 200 and 300, only 200 and
                            // 300 are offered. If the current type has no fee row, every row is
                            // kept.
                            if (vipInfo != null && item.CardAmoumt < vipInfo.CardAmoumt)
                                continue;
                            list.Add(item);
                            // The member's own type is a renewal and shows continue_day; any other
                            // type is an upgrade and shows Card_day. For example a current type
                            // with Card_day 365 and continue_day 180 reads "有效期180天".
                            if (session.CardType == item.VipCardTypeCode)
                            {
                                item.Desc = string.Format("有效期{0}天", item.ContinueDay);
                            }
                            else
                            {
                                item.Desc = string.Format("有效期{0}天", item.CardDay);
                            }
                        }
                    }
                    return ShopCoreResponseFactory.Success(list, "操作成功");
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraFrontEndClientService", "GetRenewalUpgradeInfo", "", ex);
                    return ShopCoreResponseFactory.Error<List<RenewalUpgradeResponse>>(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 会员续费/升级
        /// </summary>
        /// <returns></returns>
        public Task<ShopCoreResponse> VipRenewalUpgrade(VipRenewalUpgradeSaveRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    if (request == null)
                    {
                        return ShopCoreResponseFactory.Error("请求信息不能为空");
                    }
                    using (var connection = DbUtil.CreateConnectionAndOpen()) 
                    {
                        //检查是否支付
                        var other2= connection.QueryFirstOrDefault<string>(@"select other2 from pos_vip_type_fee_flow where other1=@ValidTenantKey and other2=@OrderNo",new { request.ValidTenantKey ,request.OrderNo });
                        if (!string.IsNullOrEmpty(other2))
                        {
                            return ShopCoreResponseFactory.Success();
                        }
                        // Upgrade sets the end date and card type straight from the request and
                        // records the flow with continue_day 0.
                        if (request.RenewalUpgradeType == PaySourceType.VipCardUpgrade)
                        {
                            // The same existence test is repeated inside the SQL batch, so the
                            // update and insert run only if no flow row for the order has appeared
                            // since the check above.
                            connection.Execute(@"if not exists (select 1 from pos_vip_type_fee_flow where other1=@ValidTenantKey and other2=@OrderNo)
                                            begin
                                             update pos_vip_info set vip_end_date=@vip_end_date,card_type=@card_type where card_id=@card_id 
                                             insert pos_vip_type_fee_flow (branch_no,oper_id,pay_way,sale_way,oper_date,card_id,card_amt,continue_day,end_date,other1,other2) 
                                             select @branch_no,'1001','5','2',getdate(),@card_id,@totalAmount,0,@vip_end_date,@ValidTenantKey,@OrderNo
                                            end
                                            ",new {
                                    request.ValidTenantKey, request.OrderNo,
                                    branch_no = request.ShopNo,
                                    vip_end_date = request.EndDate,
                                    card_type = request.VipCardTypeCode,
                                    card_id = request.VipCardNo,
                                    totalAmount = request.CardAmount
                                });
                        }
                        else if (request.RenewalUpgradeType == PaySourceType.VIpCardRenew)
                        {
                            // Renewal extends from the later of the current end date and now; for
                            // example a card that has already expired gets now plus @days, while
                            // one still valid gets its existing end date plus @days.
                            connection.Execute(@"if not exists (select 1 from pos_vip_type_fee_flow where other1=@ValidTenantKey and other2=@OrderNo)
                                            begin
                                            update pos_vip_info set vip_end_date=dateadd(dd,@days,case when vip_end_date< getdate() then getdate() else vip_end_date end) where card_id=@card_id ;
                                             insert pos_vip_type_fee_flow (branch_no,oper_id,pay_way,sale_way,oper_date,card_id,card_amt,continue_day,end_date,other1,other2) 
                                             select @branch_no,'1001','5','1',getdate(),@card_id,@totalAmount,@days,vip_end_date,@ValidTenantKey,@OrderNo from pos_vip_info with(nolock) where card_id=@card_id
                                            end",new { 
                                request.ValidTenantKey, request.OrderNo,
                                branch_no=request.ShopNo,
                                card_id=request.VipCardNo,
                                totalAmount= request.CardAmount,
                                days= request.ContinueDay
                            });
                        }
                        else
                        {
                            // Any other type returns an error before anything is written or any
                            // coupon is sent.
                            return ShopCoreResponseFactory.Error("不是续费升级请求类型");
                        }
                        // The card's branch is read after the write and passed to coupon sending
                        // together with the card type from the request.
                        var branch_no= connection.QueryFirstOrDefault<string>(@"select branch_no from pos_vip_info where card_id=@card_id",new { card_id=request.VipCardNo });
                        // The update and flow insert run outside a transaction, so if coupon
                        // sending throws, the caller gets an error response while the membership
                        // change stays in place.
                        SendCouponService.AutoSendCoupon(request.TenantKey, request.ValidTenantKey, request.VipCardNo, request.VipCardTypeCode, branch_no);

                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraFrontEndClientService", "VipRenewalUpgrade", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 今日累计会员满额商品购买
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse<List<VipBuyAmountTodayEntity>>> GetVipBuyAmountToday(VipBuyAmountTodayQueryRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var connection = DbUtil.CreateConnectionAndOpen())
                    {
                        // The temp table is dropped first in case an earlier batch on the same
                        // connection left it behind, since the later select into would fail if it
                        // already existed.
                        var response = connection.Query<VipBuyAmountTodayEntity>(@"if not object_id('tempdb..#flow_nopay_amt') is null
                                drop table #flow_nopay_amt
                            declare @vip_integral_pw varchar(80)
                            select @vip_integral_pw = ',' +isnull(max(system_value),'A,C,E,I2,I3,I5,I6,IT,ID,IF,IA')+',' from sys_option where system_id = 'vip_integral_pw'

                            select flow_no as FlowNo,PayAmount = isnull(sum(case when charindex(',' + case when left(pay_way,1) in ('A','C','N') then left(pay_way,1) else rtrim(pay_way) end + ',', @vip_integral_pw ) > 0 
                            and not (pay_way='IA' and charindex(case when isnull(memo,'')='' then '**'else memo end+',', 'IA6,IA7,') > 0) and pay_way <> 'I1'
                            then 1 
							when pay_way = 'I1' then case when charindex(',' +rtrim(pay_way)+',',@vip_integral_pw ) > 0 then 0 else 1 end
							else 0 end * pay_amt * case sale_way when 'D' then -1 else 1 end), 0) into #flow_nopay_amt 
                            from pos_t_payflow
                            where branch_no = @BranchNo 
                            and vip_no = @VipCardId and convert(varchar(10),oper_date,120) = convert(varchar(10),getdate(),120) 
                            group by flow_no 
                            select * from #flow_nopay_amt where PayAmount > @PayAmount ", new { request.VipCardId, request.BranchNo, PayAmount = request.PurchaseFullAmountDay }).ToList();
                        return ShopCoreResponseFactory.Success(response, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraFrontEndClientService", "GetVipBuyAmountToday", "", ex);
                    return ShopCoreResponseFactory.Error<List<VipBuyAmountTodayEntity>>(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 保存公众号关注者的openId
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse> SaveGzhOpenId(FrontEndSession session,SaveGzhOpenIdRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    if (request == null)
                    {
                        return ShopCoreResponseFactory.Error("请求信息不能为空");
                    }
                    using (var connection = DbUtil.CreateConnectionAndOpen())
                    {
                        // The batch has three outcomes: an openId held by another member is moved
                        // to this member and nothing else changes; if this member has no row with
                        // this openId, all of the member's rows with other id_no values are
                        // deleted, whatever their idtype, and one clientwxopenid row is inserted;
                        // if the pair already exists, nothing changes.
                        connection.Execute(@" IF EXISTS (SELECT 1 FROM vip_other_id_info WHERE vip_no <> @vip_no AND id_no = @id_no)
                                                BEGIN
                                                    -- 如果存在其他 VIP_NO 使用相同的 ID_NO，则更新为当前 VIP_NO
                                                    UPDATE vip_other_id_info 
                                                    SET vip_no = @vip_no 
                                                    WHERE id_no = @id_no;
                                                END
                                                ELSE IF NOT EXISTS (SELECT 1 FROM vip_other_id_info WHERE vip_no = @vip_no AND id_no = @id_no)
                                                BEGIN
                                                    -- 如果不存在当前 VIP_NO 和 ID_NO 的记录，则执行以下操作：
                                                    -- 1. 删除当前 VIP_NO 下的其他 ID_NO 记录
                                                    DELETE FROM vip_other_id_info 
                                                    WHERE vip_no = @vip_no AND id_no <> @id_no;

                                                    -- 2. 插入新的记录
                                                    INSERT INTO vip_other_id_info (vip_no, idtype, id_no)
                                                    VALUES (@vip_no, 'clientwxopenid', @id_no);
                                                END; 
                        ", new {vip_no= session.VipCardId,id_no=request.GzhOpenId});
                        // Success is returned whichever branch ran, including when nothing
                        // changed.
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraFrontEndClientService", "SaveGzhOpenId", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 获取共享奖励明细
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public Task<ShopCorePageResponse<ShareRewardRelevanceRecordRespones>> GetShareRewardRelevanceRecord(FrontEndSession session,ShareRewardRelevanceRecordRequest parameter)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var connection = DbUtil.CreateConnectionAndOpen())
                    {
                        var paramters = new DynamicParameters();
                        paramters.Add("TenantId", session.ValidTenantKey);
                        StringBuilder sbParam = new StringBuilder();
                        // Each filter fragment is built once and appended to both the count and
                        // the page query, so the total matches the rows being paged; user values
                        // travel only as parameters.
                        if(!string.IsNullOrEmpty(parameter.Keyword))
                        {
                            sbParam.Append(" and (UserIdB like @UserIdB or Remark like @UserIdB )");
                            // The keyword is wrapped in % for a contains match, and the same
                            // parameter is tested against both UserIdB and Remark.
                            paramters.Add("UserIdB","%"+parameter.Keyword+"%");
                        }
                        // A null ScenesType applies no scene filter, so records of every scene are
                        // counted and listed.
                        if(parameter.ScenesType!=null)
                        {
                            sbParam.Append(" and ScenesType=@ScenesType ");
                            paramters.Add("ScenesType",parameter.ScenesType);
                        }
                        string param=sbParam.ToString();
                        string countSql=@"select count(1) from esc_share_reward_scheme_relevance_record rec where tenantId=@TenantId "+param+";";

                        // Rows are numbered by CreateTime ascending, and between is inclusive at
                        // both ends, so rowstart 11 with rowrend 20 returns ten rows.
                        string contensSql=@"select * from (select row_number() over(order by rec.CreateTime) as rowno,rec.ScenesType,rec.UserIdB,rec.Remark,rec.CreateTime,rec.OrderNo,rec.OrderAmount from esc_share_reward_scheme_relevance_record rec
				            where rec.tenantId=@TenantId "+param+") as q where rowno between @rowstart and @rowrend;";
                        // The page bounds come from ConditionParameterService.GetRowRange, applied
                        // to the request's paging values.
                        var rowRange = ConditionParameterService.GetRowRange(parameter);
                        paramters.Add("rowstart",rowRange.RowStart);
                        paramters.Add("rowrend",rowRange.RowEnd);
                        // Both statements go in one round trip, and the grid reader must be read
                        // in the same order: the count first, then the page rows.
                        var reader = connection.QueryMultiple(countSql+contensSql,paramters);
                        var total = reader.ReadFirst<int>();
                        return new ShopCorePageResponse<ShareRewardRelevanceRecordRespones>(reader.Read<ShareRewardRelevanceRecordRespones>(),total);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "GetShareRewardRelevanceRecord", $"获取数据异常", ex);
                    // Unlike the other methods, only the exception message is returned here, not
                    // the full exception text.
                    return ShopCoreResponseFactory.PageError<ShareRewardRelevanceRecordRespones>(ex.Message);
                }
            });
        }
    }
}
