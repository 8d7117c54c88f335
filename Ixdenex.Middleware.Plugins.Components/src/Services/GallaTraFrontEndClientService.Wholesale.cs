/*
 * Runs wholesale customer operations for the front-end client service. Each method does
 * synchronous Dapper SQL on a pool thread started with Task.Factory.StartNew, using a connection
 * opened per call through DbUtil. The reads cover daily order totals, a customer's payment term,
 * paged statement lists, a payment sheet with its settled lines, and the customer's balance. The
 * writes call stored procedures or run a multi-step return flow inside one ReadCommitted
 * transaction. Most methods catch exceptions, log them and return an error response with the
 * exception text. QueryWholesaleOrderBill and GetWholeCpOrder have no catch, so a database failure
 * faults the returned task instead.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Dapper;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.Components;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    /// <summary>
    /// 线下代码
    /// </summary>
    public partial class GallaTraFrontEndClientService:IEShopFrontEndClientService,IWholesaleFrontEndClientService
    {
        /// <summary>
        /// Sums total_amt of the customer's orders per calendar day within the requested range. A
        /// missing StartDate or EndDate defaults to today. The end is pushed to the last second of
        /// its day, so a range from day A to day B covers A 00:00:00 through B 23:59:59.
        /// </summary>
        public Task<ShopCoreResponse<WholesaleOrderBillResponse>> QueryWholesaleOrderBill(global::Ixdenex.eShopCore.CommModels.FrontEndSession session, global::Ixdenex.eShopCore.CommModels.Domain.QueryWholesaleOrderBillRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                using (var db = DbUtil.CreateConnectionAndOpen())
                {
                    // Convert style 120 into varchar(10) keeps only the yyyy-mm-dd part, so
                    // grouping on it puts every order of a day into one bucket; Time is this text,
                    // not a date.
                    var detail = db.Query<WholesaleOrderBillDetail>("select 'Time' = convert(varchar(10), work_date,120) ,sum(total_amt) as Amount from co_order_master where sup_no=@sup_no and work_date between @StartDate and @EndDate group by convert(varchar(10), work_date,120) ", new
                    {
                        sup_no = request.CustNo,
                        StartDate = (request.StartDate ?? DateTime.Now).Date,
                        EndDate =(request.EndDate ?? DateTime.Now).Date.AddDays(1).AddSeconds(-1)
                    }).ToList();
                    // Sorting the yyyy-mm-dd text in descending order puts the newest day first,
                    // because that format sorts the same way as the dates it holds.
                    return ShopCoreResponseFactory.Success(new WholesaleOrderBillResponse()
                    {
                        Detail = detail.OrderByDescending(a => a.Time).ToList()
                    }, "操作成功");
                }
            });
        }

        /// <summary>
        /// Runs pr_esc_create_cust_dj for the sales order number and amount inside a ReadCommitted
        /// transaction. AfterReturnSuccessOperate calls the same procedure with the return amount
        /// negated.
        /// </summary>
        public Task<ShopCoreResponse<bool>> CreateCustDepositOrder(CreateCustDepositOrderRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                // Declared outside the try so the catch can tell whether a transaction was begun.
                // It stays null if opening the connection fails, and then no rollback is tried.
                IDbTransaction transaction = null;

                try
                {
                    using (var db = DbUtil.CreateConnectionAndOpen())
                    {
                        transaction = db.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                        db.Execute("exec pr_esc_create_cust_dj @sheet_no,@sheet_amt", new { sheet_no = request.SalesOrderNo, sheet_amt = request.Amount }, transaction);
                        transaction.Commit();
                        return ShopCoreResponseFactory.Success(true, "操作成功");
                    }
                }
                catch (Exception e)
                {
                    // Rollback errors are swallowed, so the exception that gets logged and
                    // returned is the one that caused the failure.
                    if (transaction != null) { try { transaction.Rollback(); } catch (Exception) { } }
                    Logger.Error(this.GetType().Name, "CreateCustDepositOrder", "", e);
                    return ShopCoreResponseFactory.Error<bool>(e.ToString());
                }
            });
        }

        /// <summary>
        /// Reads payment_term for the session's customer. An unknown customer gives a success
        /// response with a null value, because QueryFirstOrDefault returns the default when there
        /// are no rows.
        /// </summary>
        public Task<ShopCoreResponse<string>> GetCusPaymentterm(global::Ixdenex.eShopCore.CommModels.FrontEndSession session)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var db = DbUtil.CreateConnectionAndOpen())
                    {
                        var result = db.QueryFirstOrDefault<string>("select payment_term from ba_cust_info where cust_no=@cust_no", new { cust_no = session.CustomerCode });
                        return ShopCoreResponseFactory.Success(result, "操作成功");
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(this.GetType().Name, "GetCusPaymentterm", "", e);

                    return ShopCoreResponseFactory.Error<string>(e.ToString());
                }
            });
        }

        /// <summary>
        /// Posts the back-office effects of a completed return. A Refund only updates the order,
        /// outside any transaction. Every other type first reads the order's state. Then, in one
        /// transaction, it may mark the order, may create and approve a return sales sheet with its
        /// lines, and always posts a negative entry to the customer statement. A failure at any
        /// step rolls all of that back.
        /// </summary>
        public Task<ShopCoreResponse> AfterReturnSuccessOperate(AfterReturnSuccessOperateRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction transaction = null;

                try
                {
                    using (var db = DbUtil.CreateConnectionAndOpen())
                    {
                        //仅换货
                        if (request.OrderReturn.ReturnType == ReturnType.Refund)
                        {
                            // Changes the order only when the return amount equals total_amt and
                            // approve_flag is '1' (null is counted as '0'). Otherwise no row
                            // matches, and the call still reports success.
                            db.Execute("update co_order_master set order_status = '2',approve_flag = '8', approve_id = '', oper_date = getdate() where sheet_no = @OrderNo and @ReturnAmount=total_amt and isnull(approve_flag, '0') = '1'", new { OrderNo = request.OrderReturn.OrderNo, ReturnAmount = request.OrderReturn.ReturnAmount });
                            return ShopCoreResponseFactory.Success();

                        }
                        else
                        {
                            // The state is 14 when approve_flag is '8'; otherwise it is
                            // order_status converted to int. It is read before the transaction
                            // starts. If the order does not exist, QueryFirstOrDefault<int>
                            // returns 0, so the order is handled as state 0.
                            int saleOrderState = db.QueryFirstOrDefault<int>("select case when a.approve_flag = '8' then '14' else a.order_status end as SaleOrderState  from co_order_master a where a.sheet_no=@saleOrderNo", new { saleOrderNo = request.OrderReturn.OrderNo });
                            transaction = db.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                            //仅退货
                            if (request.OrderReturn.ReturnType == ReturnType.Return && saleOrderState == 0)
                            {
                                // For a plain Return on a state-0 order, this makes the same order
                                // update as the Refund branch, but without the amount check.
                                db.Execute("update co_order_master set order_status = '2',approve_flag = '8', approve_id = '', oper_date = getdate() where sheet_no = @OrderNo and isnull(approve_flag, '0') = '1'", new { OrderNo = request.OrderReturn.OrderNo }, transaction);
                            }
                            
                            //已发运
                            if (saleOrderState == 1 || saleOrderState == 2)
                            {
                                // Allocates a return sheet number and inserts its header in one
                                // batch. When sys_option sheet_no_day is not '1', a single
                                // sys_sheet_no counter is used; otherwise a per-day
                                // sys_sheet_no_detail row is used. A missing counter inserts
                                // today's detail row and uses 1. The number is 'RI' + two chars of
                                // g_branch_no + yyMMdd + the counter in four digits: counter 7
                                // gives '10007', keeping '0007', fourteen chars in total. At 9999
                                // the stored counter wraps to 0.
                                var pos= @"declare @g_branch_no varchar(20)   
                                                select @g_branch_no =system_value from sys_option where system_id ='g_branch_no'
                                                declare @sys_sheet_no char(1),@ls_sheet_max varchar(10),@ls_sheet char(14),@ls_check_no varchar(14),@ls_type_id int,@ls_check_branch varchar(100)

                                                if not exists(select system_value from sys_option where system_id = 'sheet_no_day' and system_value = '1')
                                                begin
                                                    set @sys_sheet_no = '1'
                                                end
                                                else
                                                begin
                                                    set @sys_sheet_no = '2'
                                                end
                                                if @sys_sheet_no = '1'
                                                    select @ls_sheet_max = IsNull(sheet_value, '0') + 1 FROM sys_sheet_no WHERE Lower (sheet_id) = Lower('RI') 
                                                else
                                                    select @ls_sheet_max = IsNull(value_id, '0') + 1 FROM sys_sheet_no_detail WHERE   sheet_date = Convert(char(10), Getdate(), 120) and    Lower(sheet_no) = Lower('RI')

                                                if  @ls_sheet_max is null
                                                begin
                                                    insert into sys_sheet_no_detail(sheet_no, sheet_date, value_id) values('RI', Convert(char(10), Getdate(), 120), 0)
                                                set @ls_sheet_max = 1
                                                end
                                                set @ls_sheet = 'RI' + left(rtrim(@g_branch_no), 2) + right(CONVERT(varchar(12) , getdate(), 112 ),6) + right('1000' + @ls_sheet_max, 4)

                                                if @ls_sheet_max = '9999'  set @ls_sheet_max = '0'
                                                if @sys_sheet_no = '1'  
                                                update sys_sheet_no set sheet_value = @ls_sheet_max WHERE Lower (sheet_id) = Lower('RI')
                                                 else 
                                                begin                            
                                                    update sys_sheet_no_detail set value_id = @ls_sheet_max WHERE  sheet_date = Convert(char(10), Getdate(), 120) and    Lower(sheet_no) = Lower('RI')
                                                end
                                                INSERT INTO co_salesheet ( sheet_no, work_date, voucher_no, trans_date, branch_no, cust_no, pay_way, real_amt, total_amt, approve_flag, oper_id, sale_man, oper_date, pay_date, coin_no, discount )
                                                select @ls_sheet as sheet_no, getdate() as work_date 
                                                ,voucher_no = (select max(sheet_no) from co_salesheet so where so.voucher_no= a.sheet_no and so.approve_flag =1)
                                                ,getdate() as trans_date ,a.branch_no,cust_no = a.sup_no,'A' as pay_way,@ReturnAmount as real_amt,@ReturnAmount as total_amt
                                                ,'0' as approve_flag,a.oper_id ,isnull((select max(sale_man) from co_salesheet so where so.voucher_no= a.sheet_no and so.approve_flag =1),a.oper_id) as sale_man 
                                                , getdate() as oper_date,getdate() as pay_date,'RMB' as coin_no, 1 as discount
                                                from co_order_master a
                                                where a.sheet_no=@OrderNo ;
                                                select @ls_sheet";
                                // QueryFirst reads the trailing select @ls_sheet. Running it
                                // inside the transaction means the counter update, the header
                                // insert and the later steps commit or roll back together.
                                var saleback_sheet_no = db.QueryFirst<string>(pos, new { OrderNo = request.OrderReturn.OrderNo, ReturnAmount = request.OrderReturn.ReturnAmount }, transaction);
                                // Each detail row is pointed at the new return sheet so the insert
                                // below files its lines under that number. This modifies the
                                // caller's request objects.
                                foreach (var item in request.CustReturnDetail)
                                {
                                    item.OrderNo = saleback_sheet_no;
                                }

                                // Dapper runs this insert once for each element of
                                // CustReturnDetail. unit_no and sale_price come from the item
                                // table, so a line whose OfflineItemId has no item row inserts
                                // nothing.
                                db.Execute(@"INSERT INTO co_salesheet_detail (sheet_no, item_no, line_no, unit_no, unit_factor, sale_price, real_price, sale_qty, sale_amt, sale_tax, is_tax )
                                          select @OrderNo,@OfflineItemId,@LineNo,unit_no,1,sale_price ,@Price ,@Quantity,@Amount, 0.0000,'0' from item where item_no = @OfflineItemId", request.CustReturnDetail, transaction);

                                //审核退单
                                var auditSql = @"update m set approve_flag = '1', approve_id = '1001', oper_date = getdate()
                                                 from co_salesheet m
                                                 where (isnull(m.approve_flag, '')<> '1') and m.sheet_no = @OrderNo";
                                // Sets approve_flag to '1' on the new return sheet unless it is
                                // already '1'.
                                db.Execute(auditSql, new { OrderNo = saleback_sheet_no }, transaction);

                            }


                            //插入客户对账单
                            db.Execute("exec pr_esc_create_cust_dj @sheet_no,@sheet_amt", new { sheet_no = request.OrderReturn.OrderNo, sheet_amt = -request.OrderReturn.ReturnAmount }, transaction);
                            // The commit covers the order update, any return sheet and the
                            // statement entry posted just above with the negated return amount.
                            transaction.Commit();
                            return ShopCoreResponseFactory.Success();
                        }
                    }
                }
                catch (Exception e)
                {
                    // The transaction is still null when the failure happens in the Refund branch
                    // or before BeginTransaction; in that case nothing is rolled back.
                    if (transaction != null) { try { transaction.Rollback(); } catch (Exception) { } }
                    Logger.Error(this.GetType().Name, "AfterReturnSuccessOperate", "", e);

                    return ShopCoreResponseFactory.Error(e.ToString());
                }
            });
        }

        public Task<ShopCoreResponse<bool>> CreateCPOrder(CreateCPOrderRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction transaction = null;

                try
                {
                    using (var db = DbUtil.CreateConnectionAndOpen())
                    {
                        transaction = db.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                        db.Execute("exec pr_esc_auto_paysheet @sheet_no", new { sheet_no = request.OrderNos }, transaction);
                        transaction.Commit();
                        return ShopCoreResponseFactory.Success(true, "操作成功");
                    }
                }
                catch (Exception e)
                {
                    if (transaction != null) { try { transaction.Rollback(); } catch (Exception) { } }
                    Logger.Error(this.GetType().Name, "CreateCPOrder", "", e);
                    return ShopCoreResponseFactory.Error<bool>(e.ToString());
                }
            });
        }

        /// <summary>
        /// Pages one of three statement views for the session's customer: unpaid sheets, fully paid
        /// sheets or payment records. A count statement and a row statement are built for the
        /// chosen SheetType and sent together as one batch. Errors return only the exception
        /// message, not the full exception text.
        /// </summary>
        public Task<ShopCorePageResponse<CustAccountSheetResponse>> GetCustAccountSheetList(FrontEndSession session, CustAccountSheetQueryRequest parameter)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var db = DbUtil.CreateConnectionAndOpen())
                    {
                        var sqlStr = "";
                        // Every SQL value goes in through these parameters; only fixed fragments
                        // are interpolated into the statements.
                        var validateDate = new DynamicParameters();
                        validateDate.Add("cus_no", session.CustomerCode);
                        //date
                        if (parameter.SheetType != CustAccountSheetType.UnPaid)
                        {
                            // For the dated views, a missing start defaults to three months back
                            // and a missing end to now, and these defaults are written back into
                            // the request. The end is stretched to 23:59:59 of its day.
                            parameter.StartDate = parameter.StartDate ?? DateTime.Now.AddMonths(-3);
                            parameter.EndDate = parameter.EndDate ?? DateTime.Now;
                            validateDate.Add("stDate", parameter.StartDate);
                            validateDate.Add("endDate", parameter.EndDate.Value.Date.AddDays(1).AddSeconds(-1));
                        }
                        else
                        {
                            // The unpaid view has no date filter. The caller's paging is
                            // overwritten with page 1 of size 999 before the row range is
                            // computed.
                            parameter.PageNum = 1;
                            parameter.PageSize = 999;
                        }

                        var sqlCount = "";
                        var sqlSearch = "";
                        switch (parameter.SheetType)
                        {
                            case CustAccountSheetType.UnPaid://发货单
                                // Unpaid means flow rows with other3 'C' whose sheet_amt is above
                                // paid_amt. The amount is the outstanding part: a sheet of 500
                                // with 350 paid gives 150.
                                sqlStr = $" a.supcust_no = @cus_no and a.other3='C' and a.sheet_amt > a.paid_amt";//客户
                                sqlCount = $"select count(1) from ac_payrec_flow a left join v_cust_ac_sheet v on a.voucher_no = v.sheet_no where {sqlStr};";
                                sqlSearch = $@"select * from (select row_number() over(order by v.work_date desc) as rowno,rtrim(a.supcust_no) as cust_no, a.voucher_no as sheet_no,v.work_date,a.sheet_amt - a.paid_amt as amount
                                              from ac_payrec_flow a
                                              left join v_cust_ac_sheet v on a.voucher_no = v.sheet_no
                                              where {sqlStr}) as q where rowno between @rowstart and @rowrend order by rowno;";
                                break;
                            case CustAccountSheetType.HasPaid://已还款
                                // Paid means sheet_amt equals paid_amt, with the date filter
                                // applied to the joined view's work_date.
                                sqlStr = $" a.supcust_no = @cus_no and a.other3='C' and a.sheet_amt = a.paid_amt and v.work_date between @stDate and @endDate";
                                sqlCount = $"select count(1) from ac_payrec_flow a left join v_cust_ac_sheet v on a.voucher_no = v.sheet_no where {sqlStr};";
                                sqlSearch = $@"select * from (select row_number() over(order by v.work_date desc) as rowno,rtrim(a.supcust_no) as cust_no, a.voucher_no as sheet_no,v.work_date,a.paid_amt as amount
                                              from ac_payrec_flow a
                                              left join v_cust_ac_sheet v on a.voucher_no = v.sheet_no
                                              where {sqlStr}) as q where rowno between @rowstart and @rowrend order by rowno;";
                                break;
                            case CustAccountSheetType.PaidRecord://客户还款单
                                // Payment records are grouped by sheet_no, using the latest
                                // oper_date as the sheet's work_date, and the date filter applies
                                // to that grouped date. The amount counts each line as total_amt
                                // multiplied by its flow's pay_type.
                                sqlStr = $" a.work_date between @stDate and @endDate";
                                sqlCount = $@"select count(1) from (select sheet_no as pay_sheet_no , MAX(oper_date) as work_date
                                                     from ac_payrec_record a
                                                     where a.supcust_no = @cus_no
                                                     group by sheet_no) a
                                              where {sqlStr};";
                                sqlSearch = $@"select * from (select row_number() over(order by a.work_date desc) as rowno,a.*
                                              from ( select rtrim(a.supcust_no) as cust_no,sheet_no as pay_sheet_no, MAX(a.oper_date) as work_date, SUM(a.total_amt * b.pay_type) as amount
                                                     from ac_payrec_record a inner join ac_payrec_flow b on a.settle_no=b.voucher_no 
                                                     where a.supcust_no = @cus_no
                                                     group by sheet_no,a.supcust_no) a
                                              where {sqlStr}) as q where rowno between @rowstart and @rowrend order by rowno;";
                                break;
                        }

                        #region 获取语句
                        // The bounds from GetRowRange are compared with BETWEEN against
                        // row_number, so both the first and the last row number are included.
                        var row = ConditionParameterService.GetRowRange(parameter);
                        validateDate.Add("rowstart", row.RowStart);
                        validateDate.Add("rowrend", row.RowEnd);
                        // If SheetType matches no case, both strings stay empty and the reads
                        // below fail. The catch then returns a page error.
                        var multiResult = db.QueryMultiple(sqlCount + sqlSearch, validateDate);
                        // The reads must follow the order of the statements in the batch: the
                        // count first, then the page rows.
                        var totalCount = multiResult.ReadFirst<int>();
                        var result = multiResult.Read<CustAccountSheetResponse>().ToList();
                        multiResult.Dispose();
                        #endregion
                        return ShopCoreResponseFactory.PageSuccess(result, totalCount);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(this.GetType().Name, "GetCustAccountSheetList", "", ex);
                    return ShopCoreResponseFactory.PageError<CustAccountSheetResponse>(ex.Message);
                }
            });

        }

        /// <summary>
        /// Loads a payment sheet header for the session's customer and, if it is found, its settled
        /// lines. The customer check on the header also covers the lines query, which filters on
        /// the sheet number alone.
        /// </summary>
        public Task<ShopCoreResponse<CustPayOrderResponse>> GetWholeCpOrder(FrontEndSession session, string sheetNo)
        {
            return Task.Factory.StartNew(() =>
            {
                using (var db = DbUtil.CreateConnectionAndOpen())
                {
                    // Uses top 1 because several ac_payrec_record rows can share a sheet_no.
                    // SheetAmt sums every line's total_amt multiplied by its flow's pay_type.
                    var response = db.QueryFirstOrDefault<CustPayOrderResponse>($@"
                                    SELECT top 1
                                            a.sheet_no as SheetNo,    
                                            a.settle_date as SettleDate,   
                                            (select SUM(r.total_amt * b.pay_type) 
                                            from ac_payrec_record r 
                                            inner join ac_payrec_flow b on r.settle_no=b.voucher_no
                                            where r.sheet_no = a.sheet_no) 
                                            as SheetAmt,
                                            a.other1 as Remark
                                    FROM ac_payrec_record a  
                                    WHERE a.sheet_no = @sheetNo and a.supcust_no = @cust_no ", new { sheetNo = sheetNo, cust_no = session.CustomerCode });

                    if(response != null)
                    {
                        // AccountType is looked up in sys_sheet_no by the first two chars of the
                        // flow's voucher_no. For the sheet name '费用单' it takes the first charge
                        // name on that voucher. Otherwise a name containing '单' is cut just before
                        // that character, so 'XY单' becomes 'XY'. Names without it pass through
                        // unchanged.
                        response.OrderDetails = db.Query<CustPayOrderDetail>($@"
                                    SELECT SettleNo = a.settle_no, 
                                    FlowId = c.flow_id,
                                    HasPayAmount = a.sheet_amt,  
                                    SheetAmount = IsNull(c.sheet_amt,0.00),
                                    PaidAmount = IsNull(c.paid_amt,0.00), 
                                    PayableDate = c.pay_date, 
                                    NotPaidAmount = c.sheet_amt - c.paid_amt, 
                                    AccountType = (select case when sheet_name = '费用单' then (select top 1 b.charge_name from ac_charge_detail a inner join ba_charge_info b on a.charge_no = b.charge_no where sheet_no = c.voucher_no) when charindex('单',sheet_name) > 0 then left(sheet_name,charindex('单',sheet_name) - 1) else sheet_name end from sys_sheet_no where sheet_id = left(c.voucher_no,2)) 
                                    FROM ac_payrec_record a 	 		
                                    inner join ac_payrec_flow c on a.settle_no = c.voucher_no 	
                                    WHERE a.sheet_no = @sheetNo 
                                    order by c.flow_id", new { sheetNo = sheetNo }).ToList();
                    }
                    else
                    {
                        // An unknown sheet, or one belonging to another customer, gives this error
                        // rather than an empty success.
                        return ShopCoreResponseFactory.Error<CustPayOrderResponse>("客户付款单不存在");
                    }
                  

                    return ShopCoreResponseFactory.Success(response, "操作成功");
                }
            });
        }

        /// <summary>
        /// Builds the customer's balance view from four statements sent in one batch and read back
        /// in the same order.
        /// </summary>
        public Task<ShopCoreResponse<global::Ixdenex.eShopCore.CommModels.Domain.WholeOrder.CustomerWaitPayOrder>> GetCusBalance(global::Ixdenex.eShopCore.CommModels.Domain.QueryBalanceRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                var result = new global::Ixdenex.eShopCore.CommModels.Domain.WholeOrder.CustomerWaitPayOrder();
                try
                {
                    // CanBalance is the signed outstanding amount over the customer's flows marked
                    // 'C' in other2 or other3. From it is subtracted the total of orders with
                    // approve_flag '1', trans_no 'S', order_status '0' and valid_date not before
                    // today. Example: a flow with pay_type 1, sheet 500 and paid 200 gives 300,
                    // and one such order of 120 leaves 180.
                    string vCanBalance = @"select (isnull(sum(f.pay_type * (f.sheet_amt - f.paid_amt)), 0) -
                             (select isnull(sum(m.total_amt), 0)
                                from co_order_master as m
                               where m.sup_no = c.cust_no and m.approve_flag='1' and m.trans_no='S' and m.order_status='0' and m.valid_date>= convert(char(10), getdate(), 120)
                             )) as StoredAmt
                             from ba_cust_info c
                             left join ac_payrec_flow as f on f.supcust_no = c.cust_no and (f.other2 = 'C' or f.other3='C')
                             where c.cust_no = @cust_no group by c.cust_no";

                    string vCustName = "select cust_name from ba_cust_info where cust_no = @cust_no";

                    string vCreditAmount = "select isnull(credit_amt,0) from ba_cust_info where cust_no = @cust_no";

                    // Open orders are those with order_status '0' or '1' and approve_flag not '8';
                    // FrontFeeCost is the total less the paid amount. The nolock hint reads
                    // without shared locks, so uncommitted rows may be returned.
                    string vQueryOrder = "select sheet_no as OrderNo,work_date as WorkDate,(total_amt -paid_amt) as FrontFeeCost from co_order_master a (nolock) where sup_no =@cust_no and a.order_status in ('0','1') and approve_flag <> '8'";


                    using (var db = DbUtil.CreateConnectionAndOpen())
                    {
                        // Each scalar read takes the first row or the type's default. An unknown
                        // customer therefore yields 0, null, 0 and an empty order list.
                        var r = db.QueryMultiple(vCanBalance + ";" + vCustName + ";" + vCreditAmount + ";" + vQueryOrder, new { cust_no = request.CustomerCode });
                        result.CanBalance = r.ReadFirstOrDefault<decimal>();
                        result.CustomerName = r.ReadFirstOrDefault<string>();
                        result.CreditAmount = r.ReadFirstOrDefault<decimal>();
                        result.UnshippedWholeOrders = r.Read<global::Ixdenex.eShopCore.CommModels.Domain.WholeOrder.UnshippedWholeOrder>(true).ToList();

                        // DepositBalance is given the same figure as CanBalance.
                        result.DepositBalance = result.CanBalance;

                        return ShopCoreResponseFactory.Success(result, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(GetType().Name, "GetCusBalance", "", ex);
                    return ShopCoreResponseFactory.Error<global::Ixdenex.eShopCore.CommModels.Domain.WholeOrder.CustomerWaitPayOrder>(ex.ToString());
                }
            });
        }

    }
}
