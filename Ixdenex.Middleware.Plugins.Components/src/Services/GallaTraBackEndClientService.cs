/*
 * Saves purchase orders and coupon purchase schemes to the back-end database with Dapper, on
 * connections opened by DbUtil. Each public method runs its synchronous work through
 * Task.Factory.StartNew. Any exception is logged and returned as an Error response, so the
 * returned task does not fault. A purchase order first loads the request lines into a session temp
 * table. One SQL batch in a transaction then numbers the sheet and writes the master, item and
 * branch rows. A coupon scheme is checked, its dates are normalised and ids are handed from parent
 * to child rows, and the rows are inserted parent-first in one transaction.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Data.Common;

using Dapper;
using Newtonsoft.Json;
using System.Data.SqlClient;

using Ixdenex.Abstracts;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.Components;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.Abstracts.ValudAddedPlugins;

using SMM = Ixdenex.eShopCore.CommModels;
using Logger = Ixdenex.Abstracts.Logging.Logger;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        #region 采购单
        /// <summary>
        /// Builds one PO sheet from every request detail, whatever item or shop it names, and
        /// returns Success only after the whole batch commits.
        /// </summary>
        public Task<ShopCoreResponse> CreatePurchaseOrder(PurchaseOrderRequest purchaseOrderRequest)
        {
            // StartNew runs the blocking database calls on a thread-pool thread, and the try/catch
            // inside turns every failure into a returned Error response.
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction transaction = null;
                try
                {
                    using (DbConnection connection = DbUtil.CreateConnectionAndOpen())
                    {
                        // The temp table belongs to this connection's session, so the later batch
                        // only sees it because it runs on the same open connection; the leading
                        // drop clears any table of that name already on the session.
                        connection.Execute(@"if not object_id('tempdb..#eshopItemCart') is null
                                          drop table #eshopItemCart
                                        create table #eshopItemCart --创建临时表
                                        (
	                                        item_no  varchar(13)  not null,
	                                        branch_no  varchar(6),
	                                        qty  decimal(14,6)   
                                        )");
                        // Dapper runs this insert once per element of PurchaseOrderDetail, mapping
                        // OfflineItemNo, ShopNo and Quantity by name. A null item number, or one
                        // longer than 13 characters, makes the insert fail and ends in an Error
                        // response.
                        connection.Execute("insert into #eshopItemCart (item_no,branch_no,qty) values (@OfflineItemNo,@ShopNo,@Quantity) ", purchaseOrderRequest.PurchaseOrderDetail);

                        // The batch keeps a PO counter that is global when sys_option has no
                        // sheet_no_day = '1' row, and per-day in sys_sheet_no_detail otherwise. If
                        // the lookup yields null, a zero row for today is inserted and the counter
                        // starts at 1. The counter is written back after use, and 9999 is stored
                        // as 0 so the next sheet starts at 1 again.
                        transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                        // The sheet number is 'PO', the first two characters of g_branch_no, a
                        // two-digit year, month and day, and a four-digit counter. For example,
                        // counter 7 gives right('1000'+'7',4) = '0007', and month 3 gives
                        // right('1003',2) = '03'. The supplier comes from one cart item's sup_no
                        // and is used for the whole order. total_amt is the sum of qty*in_price
                        // over the raw cart rows. Detail lines group quantities by item across
                        // shops and are numbered by item_no. wh_sheet_branch_detail keeps one row
                        // per cart row with its shop.
                        connection.Execute(@"declare @sys_sheet_no char(1), @ls_sheet_max_po varchar(10),@ls_sheet_po char(14),@ls_cust_no char(8),@g_branch_no varchar(20),@ls_branch_no varchar(20),@ld_real_amt  numeric(16,4)
                                         select @g_branch_no =system_value from sys_option where system_id ='g_branch_no';
                                         set @ls_branch_no='00'
                                        if not exists(select system_value from sys_option where system_id='sheet_no_day' and system_value='1')
                                        begin
	                                        set @sys_sheet_no='1'
                                        end
                                        else
                                        begin
	                                        set @sys_sheet_no='2'
                                        end

                                        if @sys_sheet_no='1'
                                        select @ls_sheet_max_po = IsNull ( sheet_value , '0' ) + 1 FROM sys_sheet_no WHERE Lower ( sheet_id ) =Lower ( 'PO' ) 
                                        else
                                        select @ls_sheet_max_po= IsNull ( value_id , '0' ) + 1 FROM sys_sheet_no_detail WHERE   sheet_date=Convert(char(10),Getdate(),120) and    Lower ( sheet_no ) =Lower ( 'PO' ) 

                                        if  @ls_sheet_max_po is null
                                        begin
                                        insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('PO',Convert(char(10),Getdate(),120),0)
                                        set @ls_sheet_max_po=1
                                        end
                                        set @ls_sheet_po = 'PO'+left(rtrim(@g_branch_no),2)+CONVERT(CHAR(2),RIGHT(YEAR(GETDATE()),2)) + right('100'+RTRIM(CONVERT(CHAR(2),MONTH(GETDATE()))),2)+right('100'+RTRIM(CONVERT(CHAR(2),DAY(GETDATE()))),2) + right('1000'+ @ls_sheet_max_po,4)								

                                        select top 1 @ls_cust_no =sup_no from item where item_no = (select top 1 item_no from #eshopItemCart)

                                        select @ld_real_amt = SUM(a.qty*item.in_price) from #eshopItemCart a inner join item on item.item_no=a.item_no	

                                        INSERT INTO co_order_master (sheet_no, work_date, sup_no, order_man, oper_id, valid_date, oper_date, total_amt, paid_amt, trans_no, order_status, coin_code, branch_no, sale_way, sale_type, hasten_type, approve_flag ) 
                                        VALUES (@ls_sheet_po, GETDATE(), @ls_cust_no, @oper_id, @oper_id, DATEADD(MONTH, 1, GETDATE()), GETDATE(), @ld_real_amt, 0.0000, 'P', '0', 'RMB', @ls_branch_no, 'A', '1', '1', '0' )

                                        if  @ls_sheet_max_po='9999' set  @ls_sheet_max_po = '0'
	                                        if @sys_sheet_no='1'
	                                        update sys_sheet_no set sheet_value = @ls_sheet_max_po WHERE Lower ( sheet_id ) =Lower ( 'PO' ) 
	                                        else  update sys_sheet_no_detail set value_id = @ls_sheet_max_po WHERE Lower ( sheet_no ) =Lower ( 'PO' ) and sheet_date=Convert(char(10),Getdate(),120)
	
                                        INSERT INTO co_order_detail ( sheet_no, line_no, item_no, pack_unit, unit_no, unit_factor, in_price, order_qty, sub_amt, other3, num1, num2, num3 ) 
                                        select  @ls_sheet_po ,row_number() over(order by item.item_no) as line_no,a.item_no,item.unit_no,item.unit_no,in_stock_factor,in_price,qty,qty*in_price,item.sale_price,0.00,0.00,0.00 
                                        from (select item_no ,sum(qty) as qty from #eshopItemCart group by item_no) a 
                                        inner join item  on a.item_no=item.item_no
                                        left join ba_unit_info unit on item.unit_no=unit.unit_no

                                        INSERT wh_sheet_branch_detail(sheet_no,item_no,branch_no,voucher_no,allot_qty,sale_price,supcust_no)
                                        select @ls_sheet_po ,a.item_no,a.branch_no,'',a.qty,item.sale_price,@ls_cust_no
                                        from #eshopItemCart a
                                        inner join item  on a.item_no=item.item_no;
                                        update wh_inout_master set approve_flag='0', approve_id=null, oper_date=getdate() where branch_no='98' and approve_flag='1';                                         
                                        ", new { oper_id = purchaseOrderRequest.OperId }, transaction);

                        // Nothing in the numbered batch becomes permanent until this commit.
                        // Temp-table rows were written before the transaction and are not part of
                        // it.
                        transaction.Commit();

                        // The connection is disposed on return, which also drops the session temp
                        // table.
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "CreatePurchaseOrder", "", ex);
                    // The full exception text, including the stack trace, is sent back to the
                    // caller as the error message.
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
        #endregion

        #region 购买券方案
        /// <summary>
        /// Validates the request, then inserts the scheme, its coupon pool, its details and each
        /// detail's coupons. Ids are generated here, so any ids the caller sends are overwritten.
        /// </summary>
        public Task<ShopCoreResponse> AddCouponBuyScheme(CouponBuySchemeSaveRequest request)
        {
            return Task.Factory.StartNew<ShopCoreResponse>(() =>
            {
                IDbTransaction transaction = null;
                try
                {
                    #region 基本验证
                    // A rejected request returns before any connection is opened, so nothing is
                    // written.
                    if (request.Details != null && request.Details.Count > 0)
                    {
                        // Every coupon in the pool must appear in at least one detail's Coupons,
                        // and every detail coupon must be in the pool.
                        // The check runs only when details exist, and a detail with null Coupons
                        // throws here and ends as an Error response.
                        var couponIds = request.Details.SelectMany(a => a.Coupons).Select(a => a.CouponId);
                        // Example: with pool {A, B} and detail coupons {A}, B is not used by any
                        // detail, so the request is rejected. Pool {A} with detail coupons {A, C}
                        // is rejected because C is not in the pool.
                        if (request.CouponPool.Any(a => !couponIds.Contains(a.CouponId)) || !couponIds.All(c => request.CouponPool.Any(a => a.CouponId == c)))
                        {
                            return ShopCoreResponseFactory.Error("方案明细的券类别不在券类别设定池子里,请检查！");
                        }
                    }
                    if (request.StartDate.HasValue)
                    {
                        // Formatting and reparsing drops the time of day, so a start at 14:30
                        // becomes 00:00:00 of the same day.
                        request.StartDate = Convert.ToDateTime(request.StartDate.Value.ToString("yyyy-MM-dd"));
                    }

                    if (request.EndDate.HasValue)
                    {
                        // The end date is pushed to 23:59:59 of its day, so the scheme covers that
                        // whole last day.
                        request.EndDate = Convert.ToDateTime(request.EndDate.Value.ToString("yyyy-MM-dd 23:59:59"));
                    }
                    #endregion
                    // The scheme id is set before any insert because every pool, detail and coupon
                    // row stores it as SchemeNo.
                    request.Id = GuidService.GetGuid32(false);
                    using (DbConnection connection = DbUtil.CreateConnectionAndOpen())
                    {
                        transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                        #region 保存数据
                        string insertCouponBuySchemeSql = @"insert into esc_coupon_buy_scheme (Id, TenantId, SchemeName, SchemeType, VipTypeLimit, ShopLimit, PeriodType, PeriodWeek, PeriodMonth, StartDate, EndDate, StateType, ApprovalId, ApprovalTime, CreatorId, CreateTime, ModifierId, ModifyTime) VALUES (@Id, @TenantId, @SchemeName, @SchemeType, @VipTypeLimit, @ShopLimit, @PeriodType, @PeriodWeek, @PeriodMonth, @StartDate, @EndDate, @StateType, @ApprovalId, @ApprovalTime, @CreatorId, getdate(), @ModifierId, getdate());";
                        // Dapper binds the request's properties by name. CreateTime and ModifyTime
                        // come from the server clock through getdate() rather than from the
                        // request.
                        connection.Execute(insertCouponBuySchemeSql, request, transaction);
                        if (request.CouponPool != null && request.CouponPool.Count > 0)
                        {
                            // Each pool row is linked to the scheme and given its own id, then the
                            // pool statement runs once per element inside the same transaction.
                            foreach (var item in request.CouponPool)
                            {
                                item.SchemeNo = request.Id;
                                item.Id = GuidService.GetGuid32(false);
                                item.ModifyTime = DateTime.Now;
                            }
                            connection.Execute(insertCouponBuySchemePoolSql, request.CouponPool, transaction);
                        }
                        if (request.Details != null && request.Details.Count > 0)
                        {
                            foreach (var item in request.Details)
                            {
                                item.SchemeNo = request.Id;
                                // The detail id is assigned before its coupons are visited so that
                                // each coupon's DetailId points at its parent detail.
                                item.Id = GuidService.GetGuid32(false);
                                item.ModifyTime = DateTime.Now;
                                item.ModifierId = request.ModifierId;
                                if (item.Coupons != null && item.Coupons.Count > 0)
                                {
                                    foreach (var itemA in item.Coupons)
                                    {
                                        itemA.SchemeNo = request.Id;
                                        itemA.DetailId = item.Id;
                                        itemA.Id = GuidService.GetGuid32(false);
                                        itemA.ModifyTime = DateTime.Now;
                                    }
                                }
                            }
                            // Details are inserted before their coupons, so the parent rows exist
                            // when the coupon rows that reference them are written.
                            connection.Execute(insertCouponBuySchemeDetailSql, request.Details, transaction);
                            // The validation above has already enumerated every detail's Coupons,
                            // so no detail with null Coupons reaches this point.
                            connection.Execute(insertCouponBuySchemeCouponDetailSql, request.Details.SelectMany(a => a.Coupons), transaction);
                        }

                        #endregion
                        // All four inserts commit together. If an exception occurs before this
                        // line, the scheme is not committed and the catch returns an Error
                        // response.
                        transaction.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "AddCouponBuyScheme", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
        #endregion
    }
}
