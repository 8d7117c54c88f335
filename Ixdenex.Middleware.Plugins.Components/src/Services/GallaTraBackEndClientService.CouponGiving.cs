/*
 * Issues, redeems and manages coupons against a SQL Server database, with each public method
 * running its work on a task-pool thread and turning exceptions from its database work into logged
 * error responses. Bulk issuing first runs one batch that selects the qualifying member cards and
 * reads the coupon type's validity window and a stored serial counter. It then builds the coupon
 * rows in memory and, in one transaction, writes them with SqlBulkCopy, updates the counter and
 * inserts a send record. Redemption changes a coupon's status once. The remaining methods list,
 * add, edit, delete, read and enable automatic-giving schemes, always scoped by the session's
 * tenant key, and pass added, edited or deleted schemes on to SendCouponService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.Abstracts.ValudAddedPlugins;
using Ixdenex.Abstracts.Logging;
using Dapper;
using System.Data;
using System.Data.Common;
using Ixdenex.eShopCore.CommModels.Domain;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Ixdenex.eShopCore.Components;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        /// <summary>
        /// Shared by every call of NextCouponRandom; this cryptographic generator supplies the four
        /// random digits placed in each coupon number.
        /// </summary>
        private static readonly RandomNumberGenerator CouponRandom = new RNGCryptoServiceProvider();

        /// <summary>
        /// Reads four random bytes as an unsigned 32-bit value and takes it modulo 9999, so the
        /// result lies in 0 to 9998; for example, a value of 20000 gives 2. The caller pads the
        /// result to four digits.
        /// </summary>
        private static int NextCouponRandom()
        {
            byte[] bytes = new byte[4];
            CouponRandom.GetBytes(bytes);
            return (int)(BitConverter.ToUInt32(bytes, 0) % 9999);
        }

        /// <summary>
        /// Issues request.SendQty coupons of type request.CouponId to every active member card that
        /// passes the request's filters, and records one send-master row. It returns an error when
        /// no card qualifies or when the coupon type row cannot be read.
        /// </summary>
        public Task<ShopCoreResponse> SendCoupon(BackEndSession session, SendCouponByCondRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                // Second statement of the batch. It reads the coupon type's settings and derives
                // the validity window from valid_active_way: 1 starts now, 2 starts tomorrow, 3
                // starts 9 minus the weekday number days ahead (a Wednesday under the default
                // Sunday-first numbering is weekday 4, so 5 days ahead), 4 starts on the first of
                // next month, and 5 copies the fixed times. Ends fall at 23:59:59, valid_day days
                // after the start for 1 and 2 and valid_day minus one for 3 and 4. It creates the
                // counter row at 0 if missing.
                string vipSql = @"declare @valid_active_way char(1), @valid_day int, @notify_way char(1) ,@branch_no varchar(6) 
                                         declare @begin_date datetime, @end_date datetime, @fix_start_time datetime, @fix_end_time datetime	
	                                       
                                          --生效时间	
                                          select @valid_active_way = valid_active_way, @valid_day = valid_day, @fix_start_time = isnull(fix_start_time,''),
                                           @fix_end_time = isnull(fix_end_time,''), @notify_way = send_msg,@branch_no=branch_no from dzq_coupon_type where coupon_type = @coupon_type
                                          if @valid_active_way = '1' --立即生效
                                          begin
                                              set @begin_date = GETDATE()
                                              set @end_date = DATEADD(D,@valid_day ,convert(varchar(10),@begin_date)) + '23:59:59'
                                          end
                                          else if @valid_active_way = '2' --次日生效
                                          begin
                                              set @begin_date = DATEADD(D,1,GETDATE())
                                              set @end_date = DATEADD(D,@valid_day,convert(varchar(10),@begin_date)) + '23:59:59'
                                          end
                                          else if @valid_active_way = '3' --下周生效
                                          begin
                                              set @begin_date = CONVERT(varchar(10),DATEADD(D,(select 9-(select DATEPART(weekday,GETDATE()))), GETDATE()),120)
                                              set @end_date = DATEADD(D,@valid_day - 1,convert(varchar(10),@begin_date)) + '23:59:59'
                                          end
                                          else if @valid_active_way = '4' --下月生效
                                          begin
                                              set @begin_date = CONVERT(varchar(7), dateadd(mm,1,getdate()) , 120) + '-01'
                                              set @end_date = DATEADD(D,@valid_day - 1,convert(varchar(10),convert(varchar(10),@begin_date))) + '23:59:59'
                                          end
                                          else if @valid_active_way = '5' --固定时间
                                          begin
                                              set @begin_date = @fix_start_time
                                              set @end_date = @fix_end_time
                                          end

                                            declare @flow_no varchar(20) 
	                                        select @flow_no = option_val from es_option where option_key='es_coupon_serial_com_no'  
                                            if @flow_no is null
                                            begin
                                                set @flow_no='0'
                                                insert es_option(option_key,option_name,option_val,update_time)
                                                select 'es_coupon_serial_com_no'  ,'es_coupon_serial_com_no'  ,'0',getdate()
                                            end
	                                         
                                          select @branch_no as SendShopNo,@begin_date as BeginDate,@end_date as EndDate,@notify_way as NotifyWay,convert(int,CONVERT(decimal(12,2) ,@flow_no)) as FlowStartId ";
                try
                {
                    // ps holds the parameters for both statements of the batch; Dapper expands
                    // array values such as branch_no and VipType into lists for the in clauses.
                    Dictionary<string, object> ps = new Dictionary<string, object>();
                    string select = "select v.card_id ";
                    string from = " from pos_vip_info v with(nolock) ";
                    // Only cards with card_status '0' are selected; each filter that is set below
                    // narrows this with another and clause.
                    string where = " where v.card_status = '0' ";
                    if (!string.IsNullOrEmpty(request.VipNo))
                    {
                        where += " and v.card_id = @card_id";
                        ps.Add("card_id", request.VipNo);
                    }

                    // A null or empty ShopNo array means any branch.
                    if (request.ShopNo != null && request.ShopNo.Length > 0)
                    {
                        where += " and v.branch_no in @branch_no";
                        ps.Add("branch_no", request.ShopNo);
                    }


                    if (!string.IsNullOrEmpty(request.VipMobileNo))
                    {
                        where += " and v.mobile_no = @mobile_no";
                        ps.Add("mobile_no", request.VipMobileNo);
                    }
                    if (request.VipType != null && request.VipType.Length > 0)
                    {
                        where += " and v.card_type in @VipType";
                        ps.Add("VipType", request.VipType);
                    }
                    // Integral and balance thresholds of zero or less mean no filter.
                    if (request.VipIntegral > decimal.Zero)
                    {
                        where += " and v.vip_total_integral >= @vip_total_integral";
                        ps.Add("vip_total_integral", request.VipIntegral);
                    }
                    if (request.VipBalance > decimal.Zero)
                    {
                        // Members with no saving card row get a balance of 0.0 through the left
                        // join, so they never pass a positive threshold.
                        from += " left join pos_saving_card_info sc with(nolock) on v.card_id = sc.card_id ";
                        where += " and convert(decimal(10,2), case when sc.residual_amt is not null then dbo.uf_enpty80(sc.residual_amt) else 0.0 end) >= @VipBalance";
                        ps.Add("VipBalance", request.VipBalance);
                    }
                    // Any consumption filter replaces the from clause, so cards are found through
                    // their paid sales: payflow rows with flow_id 1, sale_way 'A', a non-empty
                    // vip_no and an oper_date inside the date range. The balance join is added
                    // again because the earlier from clause is discarded, while the card filters
                    // already in where still apply through alias v.
                    if (!string.IsNullOrEmpty(request.ConsumeItemClassNo) || request.ConsumeAmountPass > decimal.Zero || request.ConsumeTimesPass > 0)
                    {
                        from = @" from pos_t_saleflow s
                                            inner join pos_t_payflow p on s.flow_no = p.flow_no and s.branch_no=p.branch_no
                                            inner join item i on i.item_no = s.item_no
                                            inner join pos_vip_info v with(nolock) on p.vip_no = v.card_id "
                            + (request.VipBalance > decimal.Zero ? " left join pos_saving_card_info sc with(nolock) on v.card_id = sc.card_id " : "");
                        where += @" and p.flow_id = 1 and s.sale_way='A' and isnull(p.vip_no,'') <> '' and s.oper_date between @stDate and @endDate ";
                        if (!string.IsNullOrEmpty(request.ConsumeItemClassNo))
                        {
                            where += " and i.class_no = @class_no";
                            ps.Add("class_no", request.ConsumeItemClassNo);
                        }
                        where += " group by v.card_id ";
                        // The group by just appended gives one row per card. Both thresholds are
                        // strict, so a card whose sales sum to exactly ConsumeAmountPass is left
                        // out.
                        if (request.ConsumeAmountPass > decimal.Zero)
                        {
                            where += " having sum(s.sale_amt)>@lowestamt ";
                            ps.Add("lowestamt", request.ConsumeAmountPass);
                        }
                        if (request.ConsumeTimesPass > 0)
                        {
                            // A second condition must extend the existing having clause with and
                            // rather than open a new one; for example, amount 100 and times 2 give
                            // having sum(s.sale_amt) > 100 and count(s.flow_no) > 2.
                            if (request.ConsumeAmountPass == decimal.Zero)
                            {
                                where += " having count(s.flow_no) >@lowesttimes ";
                            }
                            else
                            {
                                where += " and count(s.flow_no) >@lowesttimes ";
                            }
                            ps.Add("lowesttimes", request.ConsumeTimesPass);
                        }
                        // Without dates, the window is the year up to now.
                        ps.Add("stDate", request.StartDate ?? DateTime.Now.AddYears(-1));
                        ps.Add("endDate", request.EndDate ?? DateTime.Now);
                    }
                    // Only the second statement, vipSql, uses coupon_type.
                    ps.Add("coupon_type", request.CouponId);
                    string dbConnectionStr = "";
                    int flowno = 0;
                    List<string> memberCardList;
                    CouponTypeSendTemp coupontemp;
                    //开启事务发优惠券流程
                    //   先根据会员信息获得符合券发券到券模板逻辑得到的会员列表    memberCardList  
                    //   然后计算需要发券流程号 （SendQty*默认会员卡数量）  
                    //   使用SqlBulkCopy写入优惠券信息
                    using (DbConnection db = DbUtil.CreateConnectionAndOpen())
                    {
                        // Runs the card query and vipSql as one batch, so the results must be read
                        // in order: card ids first, then the coupon type row.
                        var gird = db.QueryMultiple(select + from + where + ";" + vipSql, ps);
                        //得到会员列表
                        memberCardList = gird.Read<string>().ToList();
                        if (memberCardList.Count == 0)
                        {
                            gird.Dispose();
                            return ShopCoreResponseFactory.Error("没有符合发券条件的会员");
                        }
                        coupontemp = gird.ReadFirstOrDefault<CouponTypeSendTemp>();
                        if (coupontemp == null)
                        {
                            return ShopCoreResponseFactory.Error("获取券类别信息失败");
                        }
                        // flowno starts at the stored counter and is raised once for each coupon
                        // built below.
                        flowno = coupontemp.FlowStartId;
                        // Builds the connection string for the SqlConnection used by SqlBulkCopy
                        // from the open connection's string. It appends a password, because
                        // SqlClient leaves it out of an opened connection's string unless Persist
                        // Security Info is set. It also appends the timeout, and an application
                        // name when none is given.
                        dbConnectionStr = string.Format("{0};pwd=YOUR_DB_PASSWORD;Connection Timeout ={1};", db.ConnectionString, db.ConnectionTimeout);
                        if (!dbConnectionStr.ToLower().Contains("application name"))
                        {
                            dbConnectionStr += "application name = Tiger.eShopCore;";
                        }
                    }

                    // allQty is the total number of coupons; for example, 3 cards with SendQty 2
                    // give 6.
                    int allQty = memberCardList.Count * request.SendQty;
                    using (SqlConnection conn = new SqlConnection(dbConnectionStr))
                    {
                    // The rest of the work runs on this second connection, since the first one was
                    // closed when its using block ended.
                    conn.Open();

                    DataSet ds = new DataSet();
                    //模拟创建表
                    SqlDataAdapter adp = new SqlDataAdapter(new SqlCommand("select * from dzq_coupon_info where 1=2", conn));
                    // The where 1=2 query returns no rows, so Fill only gives dt the columns of
                    // dzq_coupon_info in table order. This lets the rows built below line up with
                    // the bulk copy destination.
                    adp.Fill(ds);

                    DataTable dt = ds.Tables[0];
                    // One timestamp is shared by every coupon's create date, send date and the
                    // year and month in its number.
                    DateTime now = DateTime.Now;
                    //构造券数据插入至临时表
                    foreach (var item in memberCardList)
                    {
                        // Each card gets SendQty rows, and each row takes the next serial number.
                        for (int i = 0; i < request.SendQty; i++)
                        {
                            flowno++;
                            DataRow row = dt.NewRow();
                            row["begin_date"] = coupontemp.BeginDate;
                            row["end_date"] = coupontemp.EndDate;
                            row["create_date"] = now;
                            row["coupon_type"] = request.CouponId;
                            // The coupon number is 'ED', then the two-digit year and month, then
                            // four random digits, then the serial padded to six digits. Argument 2
                            // comes before argument 1, so random 42 and serial 101 give ED, yyMM,
                            // then 0042000101.
                            row["coupon_no"] = string.Format("ED{0:yyMM}{2:0000}{1:000000}", now, flowno, NextCouponRandom());
                            // '**' is used when the coupon type has no branch.
                            row["send_branch_no"] = coupontemp.SendShopNo ?? "**";
                            row["send_voucher_no"] = request.SheetNo;
                            row["send_date"] = now;
                            row["vip_no"] = item.Trim();
                            row["Status"] = "1";
                            row["notify_way"] = coupontemp.NotifyWay;
                            row["source"] = 0;
                            dt.Rows.Add(row);
                        }
                    }
                    StringBuilder flowsql = new StringBuilder();
                    // Worked example: with a counter of 100 and 6 coupons, the coupons are
                    // numbered 101 to 106, flowno ends at 106, and the stored value becomes 106 +
                    // 6 = 112.
                    flowsql.AppendFormat(string.Format("update es_option set option_val = '{0}' where option_key='es_coupon_serial_com_no'; ", flowno + allQty));
                    // The send-master row records this batch once, whatever the number of coupons.
                    flowsql.Append(@"insert into esc_coupon_send_master(Id,TenantId,SheetNo,CouponId,SendBranchNo,SendTitle,BeginDate,EndDate,SendQty,Remark,CreatorId,CreateTime) 
                                   values(@Id,@TenantId,@SheetNo,@CouponId,@SendBranchNo,@SendTitle,@BeginDate,@EndDate,@SendQty,@Remark,@CreatorId,getdate())");

                    // The bulk copy, the counter update and the master insert share this
                    // transaction. Disposing it without Commit after a failure rolls all three
                    // back.
                    using (SqlTransaction trans = conn.BeginTransaction())
                    {

                    using (SqlBulkCopy copy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, trans))
                    {
                        // Rows go to the server in batches of 20000 inside the one transaction,
                        // with a 200-second timeout for the copy.
                        copy.BatchSize = 20000;
                        copy.BulkCopyTimeout = 200;
                        //目标表
                        copy.DestinationTableName = "dzq_coupon_info";
                        //写入优惠券流程表
                        copy.WriteToServer(dt);
                        // The command must be given the transaction, because SqlClient rejects a
                        // command on a connection with a pending transaction unless the command is
                        // enlisted in it.
                        SqlCommand cmd = conn.CreateCommand();
                        cmd.Transaction = trans;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = flowsql.ToString();
                        cmd.Parameters.Add(new SqlParameter("Id", GuidService.GetGuid32(false)));
                        cmd.Parameters.Add(new SqlParameter("TenantId", session.ValidTenantKey));
                        cmd.Parameters.Add(new SqlParameter("SheetNo", request.SheetNo));
                        cmd.Parameters.Add(new SqlParameter("CouponId", request.CouponId));
                        cmd.Parameters.Add(new SqlParameter("SendBranchNo", coupontemp.SendShopNo ?? "**"));
                        cmd.Parameters.Add(new SqlParameter("SendTitle", request.SendTitle));
                        cmd.Parameters.Add(new SqlParameter("SendQty", request.SendQty));
                        cmd.Parameters.Add(new SqlParameter("Remark", request.Remark));
                        cmd.Parameters.Add(new SqlParameter("BeginDate", coupontemp.BeginDate));
                        cmd.Parameters.Add(new SqlParameter("EndDate", coupontemp.EndDate));
                        cmd.Parameters.Add(new SqlParameter("CreatorId", session.Id));
                        cmd.ExecuteNonQuery();
                    }
                    // Commit is reached only after both the bulk copy and the command have
                    // succeeded.
                    trans.Commit();
                    return ShopCoreResponseFactory.Success();
                    }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including one that causes a rollback, is logged and returned
                    // with the full exception text.
                    Logger.Error("GallaTraBackEndClientService", "SendCoupon", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// Marks a coupon as used, with the order number and the current time. The status check
        /// means the update happens at most once per coupon. A second call for the same coupon, or
        /// a call for an unknown number, affects no rows and returns an error.
        /// </summary>
        public Task<ShopCoreResponse> OrderUseCoupon(OrderUseCouponRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection db = DbUtil.CreateConnectionAndOpen())
                    {
                        string sql = "update dzq_coupon_info set status='2',use_flow_no=@OrderNo,use_date = getdate() where coupon_no = @Coupono and status != '2'";
                        var affected = db.Execute(sql, new { Coupono = request.Coupono, OrderNo = request.OrderNo });
                        if (affected == 0)
                        {
                            return ShopCoreResponseFactory.Error("优惠券不存在或已使用");
                        }
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "OrderUseCoupon", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Returns one page of the tenant's auto-give schemes, ordered by creation time, together
        /// with the total count of matching schemes. The count and page queries share the same
        /// filter text and run in one batch. Rows are numbered after filtering, so rowno is the
        /// position within the filtered list.
        /// </summary>
        public Task<ShopCorePageResponse<AutoGiveCouponResponse>> QueryAutoGiveCouponCouponPage(BackEndSession session, AutoGiveCouponConditionParameter parameter)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection db = DbUtil.CreateConnectionAndOpen())
                    {
                        var ps = new DynamicParameters();
                        ps.Add("TenantId", session.ValidTenantKey);
                        StringBuilder conditon = new StringBuilder();
                        if (!string.IsNullOrEmpty(parameter.Title))
                        {
                            conditon.Append(@" and a.Title like @Title");
                            // Title is wrapped in % so it matches anywhere in the title.
                            ps.Add("Title", "%" + parameter.Title + "%");
                        }
                        if (!string.IsNullOrEmpty(parameter.CouponId))
                        {
                            conditon.Append(@" and a.CouponId=@CouponId");
                            ps.Add("CouponId", parameter.CouponId);
                        }
                        if (parameter.IntervalType != null)
                        {
                            conditon.Append(@" and a.IntervalType=@IntervalType");
                            ps.Add("IntervalType", parameter.IntervalType);
                        }
                        string condition = conditon.ToString();
                        string counttsql = @"select count(1) from dzq_auto_give_coupon a where tenantId=@TenantId " + condition + ";";
                        string sql = @"select * from (select row_number() over(order by a.CreateTime) as rowno,
                                            a.*,c.coupon_name as CouponName,ad.OperName as CreatorName, up.OperName as ModifierName 
                                            from dzq_auto_give_coupon a 
                                            left join dzq_coupon_type c on a.CouponId=c.coupon_type 
                                            left join esc_sys_operator ad on a.CreatorId=ad.Id 
                                            left join esc_sys_operator up on a.ModifierId = up.Id  
                                            where a.tenantId=@TenantId " + condition + ") as q where rowno between @rowstart and @rowrend;";
                        // RowStart and RowEnd are inclusive bounds for the between test on rowno.
                        RowRange range = Ixdenex.eShopCore.Components.ConditionParameterService.GetRowRange(parameter);
                        ps.Add("rowstart", range.RowStart);
                        ps.Add("rowrend", range.RowEnd);
                        var gird = db.QueryMultiple(counttsql + sql, ps);
                        // The count is read first, matching the statement order in the batch.
                        var total = gird.ReadFirst<int>();
                        return ShopCoreResponseFactory.PageSuccess(gird.Read<AutoGiveCouponResponse>(), total);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "QueryAutoGiveCouponCouponPage", "", ex);
                    // Unlike the other methods, this one returns only the exception message.
                    return ShopCoreResponseFactory.PageError<AutoGiveCouponResponse>(ex.Message);
                }
            });
        }
        /// <summary>
        /// Before saving, it sets a new Id, the session user as both creator and modifier, and the
        /// session tenant, overwriting whatever the caller passed in these fields.
        /// </summary>
        public Task<ShopCoreResponse> AddAutoGiveCoupon(BackEndSession session, AutoGiveCoupon autoGiveCoupon)
        {
            return Task.Factory.StartNew(() =>
            {
                autoGiveCoupon.Id = GuidService.GetGuid32(false);
                autoGiveCoupon.CreatorId = autoGiveCoupon.ModifierId = session.Id;
                autoGiveCoupon.TenantId = session.ValidTenantKey;
                try
                {
                    using (DbConnection db = DbUtil.CreateConnectionAndOpen())
                    {
                        // Refuses to insert when a row with the generated Id already exists.
                        var count = db.QueryFirst<int>("select count(1) from dzq_auto_give_coupon where Id=@Id", new { Id = autoGiveCoupon.Id });
                        if (count > 0)
                        {
                            return ShopCoreResponseFactory.Error("新增失败，编号已存在");
                        }
                        string sql = @"insert into dzq_auto_give_coupon(Id,TenantId,Title,VipType,ExcludedVipType,ShopNo,ExcludedShopNo,CouponId,StartDate,EndDate,IntervalType,IntervalDays,Quantity,WeekDay,MonthDay,ReleaseTime,StateFlag,CreatorId,CreateTime,ModifierId,ModifyTime)
                            values(@Id,@TenantId,@Title,@VipType,@ExcludedVipType,@ShopNo,@ExcludedShopNo,@CouponId,@StartDate,@EndDate,@IntervalType,@IntervalDays,@Quantity,@WeekDay,@MonthDay,@ReleaseTime,@StateFlag,@CreatorId,getdate(),@ModifierId,getdate())";
                        db.Execute(sql, autoGiveCoupon);
                        // Runs only after the insert succeeds, so a failed insert never reaches
                        // SendCouponService.
                        SendCouponService.AddAutoGiveCoupon(autoGiveCoupon);
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "AddAutoGiveCoupon", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Refuses to edit a scheme that already has giving records for this tenant. The update is
        /// limited to the session tenant, and SendCouponService is told only when a row matched; an
        /// unknown Id still returns success.
        /// </summary>
        public Task<ShopCoreResponse> EditAutoGiveCoupon(BackEndSession session, AutoGiveCouponRequst autoGiveCoupon)
        {
            return Task.Factory.StartNew(() =>
            {
                autoGiveCoupon.TenantId = session.ValidTenantKey;
                try
                {
                    using (DbConnection db = DbUtil.CreateConnectionAndOpen())
                    {
                        // The if exists form always returns one row, 1 or 0, so QueryFirst has a
                        // value to read.
                        var count = db.QueryFirst<int>(@"if exists (select 1 from dzq_auto_give_coupon_record where GiveSchemeId =@Id and TenantId=@TenantId) select 1 else select 0 ", new { Id = autoGiveCoupon.Id, TenantId = autoGiveCoupon.TenantId });
                        if (count > 0)
                        {
                            return ShopCoreResponseFactory.Error<List<string>>(new List<string>(), "修改失败，方案已经有发券记录");
                        }
                        string sql = @"update dzq_auto_give_coupon set Title=@Title,VipType=@VipType,ExcludedVipType=@ExcludedVipType,ShopNo=@ShopNo,ExcludedShopNo=@ExcludedShopNo,CouponId=@CouponId,
                                         StartDate=@StartDate,EndDate=@EndDate,IntervalType=@IntervalType,Quantity=@Quantity,IntervalDays=@IntervalDays,WeekDay=@WeekDay,MonthDay=@MonthDay,ReleaseTime=@ReleaseTime,
                                         StateFlag=@StateFlag,ModifierId=@ModifierId,ModifyTime=getdate() where Id=@Id and TenantId=@TenantId";
                        var affected = db.Execute(sql, autoGiveCoupon);
                        if (affected > 0)
                        {
                            SendCouponService.UpdateAutoGiveCoupon(autoGiveCoupon);
                        }
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "EditAutoGiveCoupon", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// Deletes the listed schemes of the session tenant, but refuses all of them if any one has
        /// giving records.
        /// </summary>
        public Task<ShopCoreResponse> DeleteAutoGiveCoupon(BackEndSession session, params string[] ids)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection db = DbUtil.CreateConnectionAndOpen())
                    {
                        var count = db.QueryFirst<int>(@"if exists (select 1 from dzq_auto_give_coupon_record where GiveSchemeId in @ids and TenantId=@TenantId) select 1 else select 0 ", new { ids = ids, TenantId = session.ValidTenantKey });
                        if (count > 0)
                        {
                            return ShopCoreResponseFactory.Error<List<string>>(new List<string>(), "删除失败，方案已经有发券记录");
                        }

                        // Reads the Ids that actually belong to the tenant before deleting, so
                        // only those reach SendCouponService; unknown Ids and Ids of other tenants
                        // are dropped.
                        string[] tenantIds = db.Query<string>(@"select Id from dzq_auto_give_coupon where Id in @ids and TenantId=@TenantId", new { ids = ids, TenantId = session.ValidTenantKey }).ToArray();
                        string sql = @"delete from dzq_auto_give_coupon where Id in @ids and TenantId=@TenantId";
                        db.Execute(sql, new { ids = ids, TenantId = session.ValidTenantKey });
                        SendCouponService.DeleteAutoGiveCoupon(tenantIds);
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "DeleteAutoGiveCoupon", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Loads one scheme together with its coupon type name. A missing scheme, or one belonging
        /// to another tenant, gives an error response carrying an empty AutoGiveCouponRequst.
        /// </summary>
        public Task<ShopCoreResponse<AutoGiveCouponRequst>> GetAutoGiveCoupon(BackEndSession session, string id)
        {
            return Task.Factory.StartNew<ShopCoreResponse<AutoGiveCouponRequst>>(() =>
            {
                try
                {
                    using (DbConnection db = DbUtil.CreateConnectionAndOpen())
                    {
                        string sql = @"select a.*,c.coupon_name as CouponName from dzq_auto_give_coupon a left join dzq_coupon_type c on a.CouponId=c.coupon_type where a.id=@id and TenantId=@TenantId";
                        var data = db.Query<AutoGiveCouponRequst>(sql, new { id, TenantId = session.ValidTenantKey }).FirstOrDefault();
                        if (data == null)
                        {
                            return ShopCoreResponseFactory.Error<AutoGiveCouponRequst>(new AutoGiveCouponRequst(), "自动送券方案不存在");
                        }
                        return ShopCoreResponseFactory.Success<AutoGiveCouponRequst>(data, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "GetAutoGiveCoupon", "", ex);
                    return ShopCoreResponseFactory.Error<AutoGiveCouponRequst>(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Sets StateFlag to request.Enable on every listed scheme of the session tenant and
        /// records the modifier; schemes of other tenants are left unchanged.
        /// </summary>
        public Task<ShopCoreResponse> EnabledAutoGiveCoupon(BackEndSession session, EnabledRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection db = DbUtil.CreateConnectionAndOpen())
                    {
                        string sql = @"update dzq_auto_give_coupon set StateFlag=@StateFlag,ModifierId = @ModifierId,ModifyTime=getdate() where Id in @Id and TenantId=@TenantId";
                        db.Execute(sql, new { StateFlag = request.Enable, Id = request.Keys, ModifierId = session.Id, TenantId = session.ValidTenantKey });
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "EnabledAutoGiveCoupon", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
    }
}
