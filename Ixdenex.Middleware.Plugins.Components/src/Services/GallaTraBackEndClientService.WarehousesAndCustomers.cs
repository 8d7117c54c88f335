/*
 * Runs warehouse, coupon type and customer operations of the back-end client against a SQL Server
 * database through Dapper. Each public method runs synchronous database work inside
 * Task.Factory.StartNew and opens its own connection from DbUtil. Any exception is logged and
 * turned into an error response, so callers see failures as responses rather than as faulted
 * tasks. Tenant scoping comes from ValidTenantKey on the session or request. Warehouse deletion
 * and customer creation run in transactions: deletion also records the removed keys through
 * DeletedKeysService, and customer creation draws sequential customer codes from a counter row in
 * esc_option.
 */
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.SyncModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using System.Data;
using System.Data.Common;
using Ixdenex.eShopCore.Components;
using System.Security.Cryptography;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        #region 仓库管理

        /// <summary>
        /// 删除仓库
        /// </summary>
        /// <param name="session"></param>
        /// <param name="warehouseNo"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse> DeleteWarehouse(BackEndSession session, params string[] warehouseNo)
        {
            // Deletes the given warehouse numbers for the session's tenant and records them as
            // deleted keys, both inside one transaction, so the delete and its sync record commit
            // together.
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction dbTran = null;
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // ReadCommitted transaction shared by the delete and the deleted-key
                        // insert; nothing is written until Commit.
                        dbTran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                        // Dapper expands the array bound to @warehouseNo into one parameter per
                        // element, so the IN list matches any number of keys.
                        string query = @"delete from esc_warehouse where TenantId=@TenantId and WarehouseNo in @warehouseNo";
                        conn.Execute(query, new { warehouseNo = warehouseNo, TenantId = session.ValidTenantKey }, dbTran);

                        // Passing the same connection and transaction makes the deleted-key
                        // entries part of the delete; if either step throws, Commit is never
                        // reached.
                        DeletedKeysService.AddDeletedKeyRange(SyncObjectType.Warehouse, session.ValidTenantKey, warehouseNo.ToList(), conn, dbTran);

                        dbTran.Commit();

                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "DeleteWarehouse", "", ex);
                    // The full exception text, stack trace included, is returned in the error
                    // response.
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }


        /// <summary>
        /// 获取仓库列表信息
        /// </summary>
        /// <param name="session"></param>
        /// <param name="warehouseNo"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse<WarehouseCreateRequest>> GetWarehouse(BackEndSession session, string warehouseNo)
        {
            // Loads one warehouse by number within the session's tenant.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        string query = @"select * from esc_warehouse where TenantId=@TenantId and WarehouseNo = @warehouseNo";
                        // Columns map onto WarehouseCreateRequest by name. When no row matches,
                        // FirstOrDefault yields null and the call still reports success with null
                        // data.
                        return ShopCoreResponseFactory.Success(conn.Query<WarehouseCreateRequest>(query, new { warehouseNo = warehouseNo, TenantId = session.ValidTenantKey }).FirstOrDefault(), "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "GetWarehouse", "", ex);
                    return ShopCoreResponseFactory.Error<WarehouseCreateRequest>(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 是否启用仓库
        /// </summary>
        /// <param name="session"></param>
        /// <param name="request">仓库编号该字段代表是否启用</param>
        /// <returns></returns>
        public Task<ShopCoreResponse> EnabledWarehouse(BackEndSession session, EnabledRequest request)
        {
            // Sets the Enabled flag on every listed warehouse of the tenant, and stamps the
            // session Id and the database server time as the modifier and modify time.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        string query = @"update esc_warehouse set Enabled = @Enabled,ModifierId = @ModifierId, ModifyTime = getdate() where TenantId=@TenantId and WarehouseNo in @WarehouseNo";
                        // The cast needs Keys to be a string array at runtime; any other type
                        // throws here and comes back as an error response. The single Enable value
                        // applies to all listed keys.
                        conn.Execute(query, new { Enabled = request.Enable, TenantId = session.ValidTenantKey, WarehouseNo = (string[])request.Keys, ModifierId = session.Id });

                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "EnabledWarehouse", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });

        }
        #endregion
        #region 券类管理

        /// <summary>
        /// 查询券类信息
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse<List<CouponTypeInfoQueryResponse>>> GetCouponTypeInfo(CouponTypeQueryRequest request)
        {
            // Resolves coupon numbers to their coupon types and attaches each type's limited item
            // numbers.
            return Task.Factory.StartNew(() =>
            {
                // Rejects a null or empty coupon list before any database work is done.
                if (request.CouponIds == null || request.CouponIds.Count() == 0)
                {
                    return ShopCoreResponseFactory.Error<List<CouponTypeInfoQueryResponse>>("券编号不能为空");
                }

                // Two statements run in one batch. The first returns one row per coupon type per
                // matching coupon, so two requested coupons of the same type yield that type
                // twice. The second returns the limited items of those same types, joined on
                // sheet_no as the coupon type.
                string query =
                             @"select t.coupon_type as CouponTypeNo,coupon_name as CouponTypeName,cash_dsct_flag as CouponType,cash_amt as CashAmt,dsct_rate as DsctRate,limit_item_type as LimitItemType 
                            from dzq_coupon_type t
                            inner join dzq_coupon_info c on t.coupon_type = c.coupon_type
                            where c.coupon_no in @CouponIds;
                            select sheet_no as CouponTypeNo,rtrim(item_no) as ItemNo 
                            from pm_limit_item p 
                            inner join dzq_coupon_type t on t.coupon_type = p.sheet_no
                            inner join dzq_coupon_info c on t.coupon_type = c.coupon_type
                            where c.coupon_no in @CouponIds";
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Only CouponIds is referenced by the SQL. The result sets are read in the
                        // order of the statements.
                        var multiResponse = conn.QueryMultiple(query, new { TenantId = request.ValidTenantKey, CouponIds = request.CouponIds });
                        var data = multiResponse.Read<CouponTypeInfoQueryResponse>().ToList();
                        // Groups limit items by coupon type number; for example, rows (T1,A),
                        // (T1,B), (T2,C) give T1 -> [A,B] and T2 -> [C].
                        var dataCouponLimit = multiResponse.Read<CouponLimitItem>().ToLookup(a => a.CouponTypeNo, b => b.ItemNo);
                        if (data == null)
                        {
                            return ShopCoreResponseFactory.Error<List<CouponTypeInfoQueryResponse>>("获取不到券信息");
                        }
                        foreach (var item in data)
                        {
                            // A type with no limit rows keeps whatever LimitItemNos value the
                            // response type starts with.
                            if (dataCouponLimit.Contains(item.CouponTypeNo))
                            {
                                item.LimitItemNos = dataCouponLimit[item.CouponTypeNo].ToArray();
                            }
                        }
                        return ShopCoreResponseFactory.Success(data, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "GetCouponTypeInfo", "", ex);
                    // This method returns only the exception message, not the full exception text.
                    return ShopCoreResponseFactory.Error<List<CouponTypeInfoQueryResponse>>(null, ex.Message);
                }
            });
        }
        #endregion

        #region 客户管理

        /// <summary>
        /// 客户列表查询
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public Task<ShopCorePageResponse<CustomerResponse>> QueryCustomerList(CustomerConditionParameter parameter)
        {
            // Pages through customers filtered by exact code and partial name, and returns the
            // page together with the total count under the same filter.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Each filter is appended as SQL text only when supplied, while its value
                        // stays a bound parameter.
                        DynamicParameters dynamicParameters = new DynamicParameters();
                        dynamicParameters.Add("TenantId", parameter.TenantId);
                        StringBuilder costr = new StringBuilder();
                        if (!string.IsNullOrEmpty(parameter.CustomerCode))
                        {
                            costr.Append(" and a.cust_no = @CustomerCode");
                            dynamicParameters.Add("CustomerCode", parameter.CustomerCode);
                        }
                        if (!string.IsNullOrEmpty(parameter.CustomerName))
                        {
                            costr.Append(" and a.cust_name like @CustomerName");
                            // Wrapped in % on both sides so LIKE matches the name anywhere; for
                            // example, "Li" becomes "%Li%".
                            dynamicParameters.Add("CustomerName", "%" + parameter.CustomerName + "%");
                        }
                        string contr = costr.ToString();

                        // The count and page queries share the same filter text, so the total
                        // reflects exactly the rows being paged.
                        string sqlstr = @"select count(1) from ba_cust_info a where 1=1 " + contr + @";";

                        // row_number over cust_no numbers the matching rows from 1, and the
                        // inclusive BETWEEN picks the page; a range of 11 to 20 returns ten rows.
                        // rtrim strips padding from the code, and a null display_flag reads as
                        // false.
                        string haveSqlstr = @"select rtrim(cust_no) as CustomerCode,cust_name as CustomerName,cust_address as CustomerAddress,mobile_no as MobileNo
                                            ,cust_linkman as ContactsMan, CAST(isnull(display_flag,0) AS BIT) as EnableStatus from (select row_number() over(order by a.cust_no) as rowno,
                                            * from ba_cust_info a  
                                            where 1=1 " + contr +
                                            ") as q where rowno between @rowstart and @rowrend;";

                        // The row bounds are derived from the paging fields of the parameter by
                        // ConditionParameterService.
                        RowRange rowRange = ConditionParameterService.GetRowRange(parameter);
                        dynamicParameters.Add("rowstart", rowRange.RowStart);
                        dynamicParameters.Add("rowrend", rowRange.RowEnd);

                        // Both statements run in one round trip. The count must be read before the
                        // page rows because the results arrive in batch order.
                        var multiResponse = conn.QueryMultiple(sqlstr + haveSqlstr, dynamicParameters);
                        int total = multiResponse.ReadFirst<int>();

                        return ShopCoreResponseFactory.PageSuccess(multiResponse.Read<CustomerResponse>(), total);

                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "QueryCustomerList", "", ex);
                    return ShopCoreResponseFactory.PageError<CustomerResponse>(ex.Message);
                }
            });
        }


        /// <summary>
        /// Pages through customers linked to a given sharing customer through esc_share_customer in
        /// the tenant, with optional mobile-number and creation-date filters.
        /// </summary>
        public Task<ShopCorePageResponse<CustomerResponse>> QueryShareCustomerList(ShareCustomerConditionParameter parameter)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        DynamicParameters dynamicParameters = new DynamicParameters();
                        dynamicParameters.Add("TenantId", parameter.ValidTenantKey);
                        StringBuilder costr = new StringBuilder();
                        // The sharing-customer filter is always applied. A null CustomerCode
                        // becomes an empty string, which matches only links whose ShareCustomerNo
                        // is empty.
                        costr.Append(" and b.ShareCustomerNo = @ShareCustomerNo");
                        dynamicParameters.Add("ShareCustomerNo", parameter.CustomerCode ?? "");
                        if (!string.IsNullOrEmpty(parameter.MobileNo))
                        {
                            costr.Append(" and a.mobile_no=@mobile_no");
                            dynamicParameters.Add("mobile_no", parameter.MobileNo);
                        }
                        if (parameter.StartDate.HasValue)
                        {
                            // Both date bounds are inclusive and are compared with the link's
                            // CreateTime, not with any date on the customer record.
                            costr.Append(" and b.CreateTime>=@StartDate");
                            dynamicParameters.Add("StartDate", parameter.StartDate.Value);
                        }
                        if (parameter.EndDate.HasValue)
                        {
                            costr.Append(" and b.CreateTime<=@EndDate");
                            dynamicParameters.Add("EndDate", parameter.EndDate.Value);
                        }

                        string contr = costr.ToString();

                        string sqlstr = @"select count(1) from ba_cust_info a inner join esc_share_customer b on a.cust_no = b.CustomerNo where b.TenantId=@TenantId " + contr + @";";

                        // Uses the same paging scheme as QueryCustomerList, but the rows come from
                        // the join, so the count and the page include only customers that have a
                        // link row in this tenant.
                        string haveSqlstr = @"select rtrim(cust_no) as CustomerCode,cust_name as CustomerName,cust_address as CustomerAddress,mobile_no as MobileNo
                                            ,cust_linkman as ContactsMan, CAST(isnull(display_flag,0) AS BIT) as EnableStatus from (select row_number() over(order by a.cust_no) as rowno,
                                            * from ba_cust_info a inner join esc_share_customer b on a.cust_no = b.CustomerNo 
                                            where b.TenantId=@TenantId " + contr +
                                                        ") as q where rowno between @rowstart and @rowrend;";

                        RowRange rowRange = ConditionParameterService.GetRowRange(parameter);
                        dynamicParameters.Add("rowstart", rowRange.RowStart);
                        dynamicParameters.Add("rowrend", rowRange.RowEnd);

                        var multiResponse = conn.QueryMultiple(sqlstr + haveSqlstr, dynamicParameters);
                        int total = multiResponse.ReadFirst<int>();

                        return ShopCoreResponseFactory.PageSuccess(multiResponse.Read<CustomerResponse>(), total);

                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "QueryCustomerList", "", ex);
                    return ShopCoreResponseFactory.PageError<CustomerResponse>(ex.Message);
                }
            });
        }

        /// <summary>
        /// 更新客户上级(营业员注册时)
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse> UpdateCustomerParentId(UpdateCustomerParentRequset request)
        {
            // Records a sharing (parent) customer for a customer only when the tenant has no link
            // for that customer yet. An existing link is left unchanged, and the call still
            // reports success.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // The existence check and the insert are a single statement sent without
                        // an explicit transaction.
                        string query =
                            @"if not exists (select 1 from esc_share_customer where TenantId =@TenantId and CustomerNo=@CustomerNo) insert into esc_share_customer(Id,TenantId,CustomerNo,ShareCustomerNo,CreateTime) values(@Id,@TenantId,@CustomerNo,@ShareCustomerNo,getdate()) ";

                        conn.Execute(query, new
                        {
                            Id = GuidService.GetGuid32(false),
                            TenantId = request.ValidTenantKey,
                            CustomerNo = request.CustomerCode,
                            ShareCustomerNo = request.ParentCustomerCode
                        });

                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "UpdateCustomerParentId", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 新建客户
        /// </summary>
        /// <param name="request">客户参数列表</param>
        /// <returns>User参数列表</returns>
        public Task<ShopCoreResponse<List<CustomerCreateEntity>>> CreateCustomer(CustomerCreateRequest request)
        {
            // Creates customers in one SQL batch. The batch stages the entities in a table
            // variable, gives each a new customer code from a counter option, inserts them into
            // ba_cust_info, links them to their sharing customer, and advances the counter.
            return Task.Factory.StartNew(() =>
            {
                using (var conn = DbUtil.CreateConnectionAndOpen())
                {
                    // Declared before the try so the catch rolls back only when a transaction was
                    // actually begun.
                    DbTransaction dbTran = null;
                    try
                    {
                        StringBuilder sqlsb = new StringBuilder();
                        DynamicParameters dynamicParameters = new DynamicParameters();
                        dynamicParameters.Add("ValidTenantKey", request.ValidTenantKey);
                        // Suffix that makes each entity's parameter names unique within the batch;
                        // the second entity, for instance, binds @CustName1, @MobileNo1 and so on.
                        int index = 0;
                        // CustCode is left null here and filled in by the numbering loop later in
                        // the batch. Nulls from C# are bound as empty strings, which satisfies the
                        // not-null columns.
                        sqlsb.Append(@" DECLARE @CustomersToProcess TABLE (
                                        CustomerApplyId     varchar(32) not null,
                                        TenantId             varchar(20) not null,
                                        CustCode             varchar(10) ,
                                        UserId               varchar(32) not null,
                                        ShareCustomerCode    varchar(32),
                                        CustName             varchar(60) not null,
                                        CustAddress          varchar(60) not null,
                                        CustLinkman          varchar(18),
                                        MobileNo             varchar(15) not null,
                                        CustTel              varchar(35),
                                        CustEmail            varchar(30),
                                        Remark1              varchar(50)
                                        );");
                        // Appends one insert statement and eleven parameters per entity, so the
                        // batch grows with the list size.
                        request.CustomerCreateEntity.ForEach(e =>
                        {
                            sqlsb.Append(@" insert @CustomersToProcess(CustomerApplyId,TenantId,UserId,ShareCustomerCode,CustName,CustAddress,CustLinkman,MobileNo,CustTel,CustEmail,Remark1) 
                                        values (@CustomerApplyId" + index + ",@TenantId" + index + ",@UserId" + index + @",@ShareCustomerCode" + index + @"
                                        ,@CustName" + index + @",@CustAddress" + index + @",@CustLinkman" + index + @",@MobileNo" + index + @",@CustTel" + index + @",@CustEmail" + index + @",@Remark1" + index + @");");
                            dynamicParameters.Add("CustomerApplyId" + index, e.CustomerApplyId ?? "");
                            dynamicParameters.Add("TenantId" + index, e.TenantId ?? "");
                            dynamicParameters.Add("UserId" + index, e.UserId ?? "");
                            dynamicParameters.Add("ShareCustomerCode" + index, e.ShareCustomerCode ?? "");
                            dynamicParameters.Add("CustName" + index, e.CustName ?? "");
                            dynamicParameters.Add("CustAddress" + index, e.CustAddress ?? "");
                            dynamicParameters.Add("CustLinkman" + index, e.CustLinkman ?? "");
                            dynamicParameters.Add("MobileNo" + index, e.MobileNo ?? "");
                            dynamicParameters.Add("CustTel" + index, e.CustTel ?? "");
                            dynamicParameters.Add("CustEmail" + index, e.CustEmail ?? "");
                            dynamicParameters.Add("Remark1" + index, e.Remark1 ?? "");
                            index++;
                        });

                        // The code width comes from sys_option auto_gen_custno_num, or 5 when that
                        // is missing or below 1. The last number used comes from the esc_option
                        // sys_cust_serial_no row, read with updlock and holdlock until this
                        // transaction ends; a missing row starts at 0. With a stored 41, width 5
                        // and three customers, StartNumber is 42 and EndNumber 44, giving 00042,
                        // 00043 and 00044 to rows still without a code, and numbers already in
                        // ba_cust_info are passed over. The counter is then set to EndNumber.
                        sqlsb.Append(@" declare  @num int select @num = COUNT(1) from @CustomersToProcess
 
                                         --生成客户编号	
                                         declare @flow_no varchar(20) ,@auto_gen_custno_num int
                                         select @auto_gen_custno_num =convert(int,CONVERT(decimal(12,2) ,system_value)) from sys_option where system_id= 'auto_gen_custno_num'
                                         if @auto_gen_custno_num is null or @auto_gen_custno_num<1
                                          set @auto_gen_custno_num=5
                                         select @flow_no = OptVal from esc_option with (updlock, holdlock) where OptKey='sys_cust_serial_no'  

                                         if not exists( select 1 from esc_option where OptKey='sys_cust_serial_no')
                                         begin
                                          select @flow_no='0'
                                             insert esc_option(TenantId,OptKey,OptName,OptType,OptVal,CreatorId,CreateTime,ModifyTime)
                                             select @ValidTenantKey,'sys_cust_serial_no','sys_cust_serial_no' ,2,'0','1001',getdate(),getdate()
                                         end
 
                                        DECLARE @StartNumber INT, @EndNumber INT
                                        SELECT @StartNumber = convert(int,CONVERT(decimal(12,2) ,@flow_no))+1
                                        SELECT @EndNumber = @StartNumber + @num - 1
   
                                        DECLARE @NewCustomerID VARCHAR(10),@CustomerApplyIdTmp VARCHAR(32),@addnum int
                                        set @addnum=0
                                         WHILE @addnum < @num
                                            BEGIN      
                                                SET @NewCustomerID = RIGHT('00000000000' + CAST(@StartNumber AS VARCHAR(10)), @auto_gen_custno_num);
                                                -- 检查是否已经存在该编号
                                                IF NOT EXISTS (SELECT 1 FROM ba_cust_info WHERE cust_no = @NewCustomerID)
                                                BEGIN   
                                                    select top 1 @CustomerApplyIdTmp = CustomerApplyId from @CustomersToProcess where CustCode IS NULL
                                                    update @CustomersToProcess set CustCode=@NewCustomerID where CustomerApplyId= @CustomerApplyIdTmp
                                                    set @addnum=@addnum+1
                                                    SET @StartNumber = @StartNumber + 1        
                                                END
                                                ELSE
                                                BEGIN
                                                    -- 如果存在，就跳过这个编号
                                                    SET @EndNumber = @EndNumber + 1
                                                    SET @StartNumber = @EndNumber+1
                                                END
                                            END

                                        insert ba_cust_info(cust_no,cust_name,mobile_no,cust_type,cust_linkman,cust_address,cust_email,cust_tel,oper_date,remark1)
                                        select CustCode,CustName,MobileNo,'民营',CustLinkman,CustAddress,CustEmail,CustTel ,GETDATE(),Remark1 from @CustomersToProcess;

                                        insert esc_share_customer(Id,TenantId,CustomerNo,ShareCustomerNo,CreateTime)
                                        select lower(REPLACE(NEWID(),'-','')),@ValidTenantKey,CustCode,ShareCustomerCode,getdate() from @CustomersToProcess a where isnull(ShareCustomerCode,'') <> '' and
                                        not exists (select 1 from esc_share_customer where CustomerNo= a.CustCode);

                                        update  esc_option set OptVal = convert(int,CONVERT(decimal(12,2) ,@EndNumber)) where OptKey='sys_cust_serial_no';");

                        // The transaction begins only after the batch text is built, so a failure
                        // while building it leaves dbTran null and skips the rollback.
                        dbTran = conn.BeginTransaction();

                        // The whole batch runs as one command inside this transaction: the counter
                        // lock, the staging, the customer and link inserts, and the counter
                        // update. Link rows are added only for customers with a non-empty
                        // ShareCustomerCode whose number has no link yet.
                        conn.Execute(sqlsb.ToString(), dynamicParameters, dbTran);

                        dbTran.Commit();

                        // Returns the caller's own entity list; the codes assigned in SQL are not
                        // read back into it.
                        return ShopCoreResponseFactory.Success(request.CustomerCreateEntity, "操作成功");
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("GallaTraBackEndClientService", "CreateCustomer", "", ex);
                        if (dbTran != null)
                        {
                            // Undoes the inserts and the counter change when the batch fails.
                            dbTran.Rollback();
                        }
                        return ShopCoreResponseFactory.Error<List<CustomerCreateEntity>>(ex.ToString());
                    }
                }


            });
        }
        #endregion
    }
}
