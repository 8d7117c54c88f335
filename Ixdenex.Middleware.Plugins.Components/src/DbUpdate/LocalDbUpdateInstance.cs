/*
 * Supplies a fixed set of SQL Server stored procedures and functions for the database update. Each
 * entry is a definition object holding the object's name, its full CREATE text, a position number
 * and a drop-before-create flag. The one override builds this set and returns it to its caller,
 * which runs the CREATE statements. The position numbers run from 1 to 30 with no gaps, and every
 * entry sets DropIfExists, so each one asks for any existing object with that name to be dropped
 * first. Several bodies call other entries in the list, and a callee must exist before its caller
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate.Models;

namespace Ixdenex.Middleware.Plugins.Components.DbUpdate
{
    internal partial class LocalDbUpdateInstance:DbUpdateInstance
    {
        public override List<DbObject> GetDbObjects(SystemType systemType)
        {
            // Dependencies between entries: f_split (index 20) is used by
            // pr_esc_offline_item_price, pr_esc_offline_item_price_pf, pr_esc_coupon_det and
            // pr_esc_coupon_type_use_info. f_split trims the whole input and then splits it
            // without trimming the pieces, so 'A01, B02' yields 'A01' and ' B02', and a trailing
            // comma adds no empty row. This is why the coupon procedures wrap each value in
            // ltrim/rtrim. uf_es_enpty80 (index 5) returns '0' for null, empty or '0' input and
            // otherwise calls uf_enpty80. pr_esc_get_itemprice is called by both transfer
            // procedures, and it calls itself with 'CX'. uf_enpty80, pr_settle_posdaysum_iosheet
            // and pr_get_sheetno must already exist in the database.
            return new List<DbObject>()
            {
                new DbProcedure()
                {
                    // The first procedure rebuilds per-shop offline prices. It cross-joins every
                    // mapped item with each pos_vip_type scheme plus a synthetic '*' scheme. It
                    // keeps rows where the branch price, item, shop mapping, scheme or shop
                    // changed on or after @operdate, and optionally only items in @itemnolist. It
                    // then updates rows whose Price or OriginalPrice differ and inserts rows not
                    // yet present. Example: scheme '0', changepx_flag 1, no branch price,
                    // sale_price 10 and lowest class vip_pricerate 0.9 give Price 9 and
                    // OriginalPrice 10. An empty dsct_by_class_len makes discount schemes match on
                    // the first 2 characters of class_no.
                    ExecuteIndex=1,
                    DropIfExists=true,
                    Name="pr_esc_offline_item_price",
                    CreateSQL = @"create proc pr_esc_offline_item_price
                            @tenantId varchar(20), 
                            @operdate  datetime,
                            @currtime datetime,
                            @itemnolist  varchar(4000) 
                            as 
                            begin  
							if not object_id('tempdb..#itemprice') is null
                            drop table #itemprice
                            create table #itemprice --创建临时表#itemprice
                            (
                                SchemeNo  char(1) not null,
                                OfflineItemNo varchar(20) not null,
                                branch_no varchar(10) not null,
                                Price  decimal(14,4),
								OriginalPrice  decimal(14,4)
                            )
							create index idx_t_itemprice on #itemprice(SchemeNo, OfflineItemNo,branch_no)
							
								 declare @sys_option  varchar(80),  
								 @sys_value      int,  
								 @dsct_type      varchar(80)  

								 SELECT @sys_option = system_value FROM sys_option WHERE system_id = 'dsct_by_class_len'  
								 IF @SYS_OPTION = 'brand' OR @sys_option = 'brandclass' OR @sys_option = 'brandbigclass' OR @sys_option = 'brandmidclass'  OR @sys_option = 'sup' 
									 SELECT @dsct_type = @SYS_OPTION  
								 ELSE  
									 BEGIN  
										 SELECT @dsct_type = 'class'  
										 IF @SYS_OPTION IS NULL OR LTRIM(RTRIM(@SYS_OPTION)) = ''  
										 SELECT @sys_value = 2  
										 ELSE IF @sys_option IS NOT NULL
											   AND @sys_option NOT LIKE '%[^0-9-]%'  -- 只包含数字和负号
											   AND @sys_option NOT LIKE '%-%[0-9]%'  -- 负号只能有一个
											   AND @sys_option NOT LIKE '%.%'        -- 不能有小数点
											   AND LEN(@sys_option) <= 11            -- 长度限制
										 SELECT @sys_value = CONVERT(INT, @sys_option)  
									 END  

								 INSERT #itemprice (SchemeNo,OfflineItemNo,Price,branch_no,OriginalPrice)
								 SELECT distinct vt.sale_way as SchemeNo, OfflineItemNo, Price = CASE 
								 WHEN vt.sale_way = '*' THEN isnull(ib.sale_price,item.sale_price)   
								 WHEN vt.sale_way = '0' THEN isnull(ib.sale_price,item.sale_price) * (CASE WHEN ITEM.changepx_flag = 1         --会员折扣特价  
								 THEN (SELECT MIN(ISNULL(vip_pricerate, 1))  
									 FROM   ba_cls_info CLS   
									 WHERE  item.class_no = cls.class_no)  
								 ELSE 1 END )  
								 WHEN vt.sale_way = '1' THEN CASE WHEN item.vip_price > 0 THEN item.vip_price ELSE isnull(ib.sale_price,item.sale_price) END          --会员价  
								 WHEN vt.sale_way = '2' THEN item.base_price         --批发价                      
								 WHEN vt.sale_way = '3' THEN isnull(ib.sale_price,item.sale_price)   --零售价                                                        
								 WHEN vt.sale_way = '5' THEN item.num1            --销售价1                                                                
								 WHEN vt.sale_way = '6' THEN item.num2            --销售价2                               
								 WHEN vt.sale_way = '7' THEN item.num3            --销售价3                               
								 WHEN vt.sale_way = '8' THEN item.num4            --销售价4                                                         
								 WHEN vt.sale_way = '9' THEN item.num5            --销售价5                            
								 WHEN vt.sale_way = 'A' THEN CASE WHEN ITEM.changepx_flag = 0 THEN 0 ELSE isnull(ib.sale_price, item.sale_price) * vt.discount END         --全场折扣,因折扣率无法获取返回零售价  
								 WHEN vt.sale_way between 'B' and 'M'             --折扣方案，因无法判断商品是否特价因此只计算会员折扣价  
                                             THEN CASE WHEN ITEM.changepx_flag = 1                            
                                                         THEN (case when vt.sale_way between 'B' and 'G'  
                                                                 then isnull(ib.sale_price, item.sale_price)  
                                                                 else case when isnull(item.vip_price,0) = 0  
                                                                         then isnull(ib.sale_price, item.sale_price)  
                                                                         else item.vip_price end  
                                                                 end)  
                                                         * ( CASE WHEN @dsct_type = 'class' THEN (SELECT ISNULL(MIN(dsct_rate), 1)   
                                                                                                     FROM   pos_vip_dsct dt  
                                                                                                     WHERE  dt.vip_dsct_no = vt.sale_way  
                                                                                                     AND    lower(dt.class_no) = lower(left(item.class_no , @sys_value)))  
                                                                     WHEN @dsct_type = 'brand' THEN (SELECT ISNULL(MIN(dsct_rate), 1)   
                                                                                                     FROM   pos_vip_dsct dt  WHERE  dt.vip_dsct_no = vt.sale_way  
                                                                                                     AND    lower(dt.class_no) = lower(item.brand_no))  
																					 WHEN @dsct_type = 'sup' THEN (SELECT ISNULL(MIN(dsct_rate), 1)   
                                                                                                     FROM   pos_vip_dsct dt  WHERE  dt.vip_dsct_no = vt.sale_way  
                                                                                                     AND    lower(dt.class_no) = lower(item.sup_no)) 
                                                                     WHEN @dsct_type = 'brandclass' THEN (SELECT ISNULL(MIN(dsct_rate), 1)   
                                                                                                         FROM   pos_vip_dsct dt  
                                                                                                         WHERE  dt.vip_dsct_no = vt.sale_way  
                                                                                                         AND    lower(dt.class_no) = lower(ltrim(rtrim(item.brand_no)) + '-' + ltrim(rtrim(item.class_no))))  
                                                                     WHEN @dsct_type = 'brandbigclass' THEN (SELECT ISNULL(MIN(dsct_rate), 1)   
                                                                                                             FROM   pos_vip_dsct dt  
                                                                                                             WHERE  dt.vip_dsct_no = vt.sale_way  
                                                                                                             AND    lower(dt.class_no) = lower(ltrim(rtrim(item.brand_no)) + '-' + left(ltrim(rtrim(item.class_no)), 2)))  
                                                                     WHEN @dsct_type = 'brandmidclass' THEN (SELECT ISNULL(MIN(dsct_rate), 1)   
                                                                                                             FROM   pos_vip_dsct dt  
                                                                                                             WHERE  dt.vip_dsct_no = vt.sale_way  
                                                                                                             AND    lower(dt.class_no) = lower(ltrim(rtrim(item.brand_no)) + '-' + left(ltrim(rtrim(item.class_no)), 4)))  
                                                                     ELSE 1  
                                                                 END )  
                                                         ELSE CASE WHEN item.vip_price > 0 THEN item.vip_price ELSE isnull(ib.sale_price,item.sale_price) END  
                                                     END  
							 ELSE CASE WHEN item.vip_price > 0 THEN item.vip_price ELSE isnull(ib.sale_price,item.sale_price) END  
							END,
							branch_no = si.ShopNo,OriginalPrice = isnull(ib.sale_price,item.sale_price)
							from esc_shop_subitem si 
							inner join esc_subitem_map va on si.TenantId = va.TenantId and si.SubItemNo=va.SubItemNo 
							inner join item on (va.OfflineItemNo = item.item_no)  
							inner join (select sale_way,oper_date,discount from pos_vip_type nolock union select '*' as sale_way,'2020-01-01' as oper_date,1 as discount) vt on (1=1)
							left join ba_branch_sale_price ib on ib.item_no = item.item_no and ib.statue = 'Y' and ib.branch_no = si.ShopNo
							inner join esc_shop shop on shop.TenantId = si.TenantId and shop.ShopNo = si.ShopNo and shop.Enabled=1 
							where si.TenantId = @tenantId and (ib.oper_date>=@operdate or item.oper_date >=@operdate or si.ModifyTime>=@operdate or vt.oper_date>=@operdate or shop.ModifyTime>=@operdate) and (isnull(@itemnolist,'') ='' or item.item_no in (select val from dbo.f_split(@itemnolist,',')))  
                             
							update a 
                            set Price=b.Price,OriginalPrice = b.OriginalPrice,ModifyTime = @currtime
                            from esc_offline_item_price a 
                            inner join #itemprice b on a.ShopNo = b.branch_no and a.SchemeNo = b.SchemeNo and a.OfflineItemNo = b.OfflineItemNo and a.TenantId = @tenantId 
							where a.Price !=b.Price or a.OriginalPrice != b.OriginalPrice 

							insert esc_offline_item_price (Id,TenantId,ShopNo,SchemeNo,OfflineItemNo,Price,OriginalPrice,ModifyTime)
                            select lower(REPLACE(NEWID(),'-','')),@tenantId, branch_no,SchemeNo,OfflineItemNo,Price,OriginalPrice,@currtime
                            from #itemprice b
                            where not exists (select 1 from esc_offline_item_price a where a.ShopNo = b.branch_no and a.SchemeNo = b.SchemeNo and a.OfflineItemNo = b.OfflineItemNo and a.TenantId = @tenantId)
                            drop table #itemprice
                            end"
                },
                new DbProcedure()
                {
                    ExecuteIndex=2,
                    DropIfExists=true,
                    Name="pr_esc_offline_item_binding",
                    CreateSQL = @"create proc pr_esc_offline_item_binding
                                @tenantId varchar(20), 
                                @operdate  datetime,
                                @currtime datetime
                                as 
                                begin
	                            select  rtrim(a.item_no) as item_no, rtrim(a.item_son_no) as item_son_no, cast(a.item_son_qty as decimal(18,4)) as item_son_qty, 
	                            rtrim(b.item_name) as item_son_name
	                            into #itembinding
	                            from item a 
	                            inner join item b on a.item_son_no=b.item_no 
	                            where a.bind_flag = 1 and (a.oper_date > @operdate or not exists(select 1 from esc_offline_binding_item where TenantId = @tenantId))
	
	                            insert esc_deleted_keys (Id,ObjectType,KeyVal,DeleteTime,TenantId)
	                            select lower(REPLACE(NEWID(),'-','')),15,a.Id, @currtime ,@tenantId from esc_offline_binding_item a
	                            where a.TenantId = @tenantId and not exists (select 1 from item i where bind_flag = 1 and i.item_no = a.ItemNo)       
	
	                            delete a from esc_offline_binding_item a
	                            where a.TenantId = @tenantId and not exists (select 1 from item i where bind_flag = 1 and i.item_no = a.ItemNo)              
	                
	                            update a 
	                            set SonItemNo=b.item_son_no,SonItemName = b.item_son_name,BindingQty=b.item_son_qty,ModifyTime = @currtime
	                            from esc_offline_binding_item a 
	                            inner join #itembinding b on a.ItemNo = b.item_no and a.TenantId = @tenantId 

	                            insert esc_offline_binding_item (Id,TenantId,ItemNo,SonItemNo,SonItemName,BindingQty,ModifyTime)
	                            select lower(REPLACE(NEWID(),'-','')) as Id,@tenantId as tenantId, item_no,item_son_no,item_son_name,item_son_qty,@currtime as ModifyTime
	                            from #itembinding b
	                            where not exists (select 1 from esc_offline_binding_item a where a.TenantId = @tenantId and a.ItemNo = b.item_no)

	                            drop table #itembinding
                            end"
                },
                new DbProcedure()
                {
                    ExecuteIndex=3,
                    DropIfExists=true,
                    Name="pr_esc_validate_pay_password",
                     CreateSQL = @"create proc pr_esc_validate_pay_password
	                                @card_id varchar(20),--储值卡
	                                @pay_password varchar(10), --支付密码
	                                @res int output,--错误码（0为正常）
	                                @info varchar(100) output --返回信息
                                as begin
	                                 declare @card_status varchar(2),
		                                 @temp_pay_password varchar(10)
	                                 if (@card_id = '' or @card_id is null)
	                                 begin
		                                select @info = '卡号不可为空',@res = -1
		                                return
	                                 end	

	                                 begin		
                                        select @card_status = card_status,@temp_pay_password = other3 from pos_saving_card_info with(nolock) where card_id=@card_id
                                     end

                                     if @@error<>0
                                     begin
                                          select @info = '服务器数据库访问异常',@res = 7
                                          return
                                     end

                                     if @card_status is null or @card_status <> '1'  
                                     begin  	
                                        select @info = '储值卡不存在，或已停用',@res = 21  	
                                        return   
                                     end
     
                                     if(isnull(@temp_pay_password,'')<>isnull(@pay_password,''))
	                                 begin
		                                select @info = '支付密码错误' ,@res = 33	
		                                return  
	                                 end
	 
	                                 select @info = '支付密码效验成功', @res = 0
                                     return 
                                end
                    "
                },
                new DbProcedure()
                {
                    ExecuteIndex=4,
                    DropIfExists=true,
                    Name="pr_esc_card_pay",
                    CreateSQL=@"create proc pr_esc_card_pay
	                    @card_id varchar(20),  --卡号
                        @pay_amt decimal(14,4),	--付款金额
			            @voucher_no varchar(30),--支付单号
			            @pay_date datetime,	--付款日期,
                        @pay_type varchar(2),--消费类别 *1=订单,*2=会员卡续卡，升级
                        @residual_amt decimal(18,4) out,--返回当前余额
                        @info varchar(255) output,--返回信息
                        @res int output  --错误码（0为正常）
                    with encryption  as  
                    begin
                        declare @card_pre 	varchar(10),  	
                            @card_trail	varchar(10),  	
                            @card_status char(1),
                            @start_date	datetime,
                            @end_date	datetime,
			                @temp_residual_amt decimal(14,4),
							@consum_amt decimal(14,4)

						declare @branch_no varchar(10)
						select @branch_no = OptVal from esc_option where OptKey ='sys_basics_eshop_branch_no'
						if @branch_no is null
							set @branch_no = '00'

                        set @card_id = ltrim(rtrim(@card_id))
			            if (@card_id = '' or @card_id is null)
                        begin
 				            select @info = '卡号不可为空',@res = -1
                        	return
                        end

			            if  exists(select system_value from sys_option where (system_id='iccard_using' and system_value='2' ) )
			            begin
 				            select @info = 'IC卡不允许线上支付',@res = -1
                        	            return
			            end
                        select @info = '',@res = 0
                        select @card_pre = isnull(max(system_value),'') from sys_option where system_id = 'SAVECARD_PRE'  
                        select @card_trail = isnull(max(system_value),'') from sys_option where system_id = 'SAVECARD_TRAIL'  

                        if left(@card_id,len(@card_pre)) = @card_pre
                        begin
                            select @card_id = right(@card_id,len(@card_id) - len(@card_pre))
                        end
                        if right(@card_id,len(@card_trail)) = @card_trail
                        begin
                            select @card_id = left(@card_id,len(@card_id) - len(@card_trail))
                        end
                        select  @card_status = card_status, @start_date = card_start_date,@end_date = card_end_date,
                                @residual_amt = cast(dbo.uf_es_enpty80(residual_amt) as decimal(18,6))
                            from pos_saving_card_info where card_id=@card_id
                        if @@error<>0
                        begin
                            select @info = '服务器数据库访问异常(余额解密)',@res = 7
                            return
                        end
                        if @card_status is null or @card_status <> '1'
                        begin
                            select @info = '卡号不存在，或已停用',@res = -1
                            return
                        end
                        if @pay_amt > @residual_amt
                        begin
                            select @info = '卡内余额不足.',@res = 32
                            return
                        end
                        select @temp_residual_amt = cast(dbo.uf_es_enpty80(residual_amt) as decimal(18,6)) - @pay_amt,@consum_amt =consum_amt from pos_saving_card_info where card_id = @card_id
                        if exists (select 1 from sc_pay_flow where card_id=@card_id and voucher_no = @voucher_no and pay_amt= @pay_amt and oper_date <= getdate())
						begin
							select @residual_amt = cast(dbo.uf_es_enpty80(residual_amt) as decimal(18,6))  from pos_saving_card_info where card_id=@card_id
							select @info = '付款成功', @res = 1
							return
						end
                        insert into sc_pay_flow(oper_date,card_id,pay_amt,residual_amt,voucher_no,branch_no,remark1,pay_date)  values(getdate(),@card_id,@pay_amt,@temp_residual_amt,@voucher_no,@branch_no,@pay_type,@pay_date)
                        if @@error<> 0
                        begin
                            select @info = '服务器数据库访问异常(支付记录)',@res = 7
                            return
                        end
                        update pos_saving_card_info set residual_amt = dbo.uf_enpty80(@temp_residual_amt),consum_count = isnull(consum_count,0)+1,consum_amt=isnull(@consum_amt,0) +@pay_amt where card_id = @card_id
                        if @@error<> 0
                        begin
                            select @info = '服务器数据库访问异常(余额加密)',@res = 7
                            return
                        end
                        select @residual_amt = cast(dbo.uf_es_enpty80(residual_amt) as decimal(18,6))  from pos_saving_card_info where card_id=@card_id
                        select @info = '付款成功', @res = 0
                        return
                    end
                    "
                },
                new DbFunction()
                {
                    ExecuteIndex=5,
                    DropIfExists=true,
                    Name = "uf_es_enpty80",
                    Remark="金额加密解密码函数",
                     CreateSQL = @"create function uf_es_enpty80(@src varchar(30))
                        returns varchar(30) as
                        begin
	                        declare @result varchar(30)
	                        select @result= case when @src is null or @src='' or @src = '0' then '0' else isnull(dbo.uf_enpty80(@src),0) end
	                        return @result
                        end
                    "
                },
                new 
                    DbProcedure()
                    {
                        ExecuteIndex=6,
                        DropIfExists=true,
                        Name="pr_esc_create_vip_card",
                        CreateSQL=@"create proc pr_esc_create_vip_card
	                            @card_id    VARCHAR(20),--VIP卡号
	                            @card_type  VARCHAR(2),--卡类别
	                            @oper_id    VARCHAR(10),--操作员
	                            @mobile VARCHAR(11),
	                            @email VARCHAR(30)=null, 
	                            @vip_name varchar(10),
	                            @sex varchar(2)=null,
	                            @birthday Datetime=null,
	                            @vip_idno varchar(50)=null,
                                @pass varchar(20),
                                @branch_no varchar(6)=null,
                                @vip_add varchar(80)=null,
	                            @info       VARCHAR(255) output,--返回信息
	                            @res        INT output --错误码（0为正常）
                            with encryption  as
                            BEGIN
	                            DECLARE @card_flow_no  VARCHAR(10),@card_flow_amt VARCHAR(20)
                                ,@start_date DATETIME,--创建日期
	                            @end_date   DATETIME--结束时间

	                            SET @card_id = Ltrim(Rtrim(@card_id))

	                            IF (@card_id = '' OR @card_id IS NULL )
	                            BEGIN
		                            SELECT @info = '卡号不可为空',@res = 1
		                            RETURN
	                            END
                                IF (@card_type = '' OR @card_type IS NULL )
	                            BEGIN
		                            SELECT @info = '卡类别不可为空',@res = 1
		                            RETURN
	                            END
	                            SELECT @info = '',@res = 0

	                            IF EXISTS (SELECT card_id FROM   pos_saving_card_info WHERE  card_id = @card_id)
	                            BEGIN
		                            SELECT @info = '卡号已存在',@res = 2
		                            RETURN
	                            END
	                            ELSE
	                            BEGIN
		                            IF EXISTS (SELECT card_id FROM   pos_vip_info WHERE  card_id = @card_id)
		                            BEGIN
			                            SELECT @info = '卡号已存在',@res = 2
			                            RETURN
		                            END
	                            END
                               SET @start_date = getdate()
  
                              declare @VIPDAYS INT
                              SELECT @VIPDAYS = ISNULL((SELECT TOP 1 system_value FROM sys_option where system_id='VIPDAYS'),365)
                              SELECT @end_date = DateAdd(d,@VIPDAYS, @start_date)
	                            INSERT INTO pos_vip_info(card_id,card_type, vip_name, vip_sex, vip_birthday, vip_idno, vip_tax,vip_cons_amt,vip_adjust_integral,
		                            vip_total_integral,vip_cons_count,card_status,oper_id,oper_date,vip_start_date,vip_end_date,mobile_no,vip_email,branch_no,vip_add,vipregion_no)
		                            VALUES  (@card_id,@card_type,@vip_name, @sex, @birthday,@vip_idno, 0,0,0,0,0,'0',@oper_id,getdate(),@start_date,@end_date,@mobile,@email,@branch_no,@vip_add,'1')

	                            IF( @@ERROR <> 0 )
	                            BEGIN
		                            SELECT @info = '服务器数据库访问异常',@res = 3
		                            RETURN
	                            END

	                              SET @card_flow_amt= dbo.Uf_enpty80(0)
                                if not EXISTS ( SELECT 1 FROM sys_option WHERE system_id ='vip_autocreate_save' AND system_value = '1')
                                begin
  	                              INSERT INTO dbo.pos_saving_card_info (card_id,user_name,card_flowno,init_amt,card_amt,residual_amt,consum_amt,
	                                  card_status,card_start_date,card_end_date,oper_date,oper_id,other3,branch_no,mobile_no,card_send_date)
		                                VALUES  (@card_id,@vip_name,@card_id,'0',@card_flow_amt,@card_flow_amt,'0','1',@start_date,@end_date,getdate(),@oper_id,@pass,@branch_no,@mobile,getdate())
  	                              IF( @@ERROR <> 0 )
	                                BEGIN
	                                  SELECT @info = '服务器数据库访问异常',@res = 3
		                                RETURN
  	                              END
                                end
                                update pos_saving_card_info set other3 = @pass where card_id=@card_id
	                              IF( @@ERROR <> 0 )
	                              BEGIN
	                                SELECT @info = '服务器数据库访问异常',@res = 3
		                              RETURN
	                              END

	                            SELECT @info = '创建会员成功',@res = 0

	                            RETURN
                            END
                    "
                    },
                new 
                    DbProcedure()
                    {
                        ExecuteIndex=7,
                        DropIfExists=true,
                        Name="pr_esc_integralorcash_direction",
                        CreateSQL=@"create  procedure pr_esc_integralorcash_direction
                            @card_id varchar(20),
                            @add_intergral decimal(14,4),
                            @add_amt decimal(14,4),
                            @give_type varchar(2),
	                        @info varchar(255) output,
                            @res int output
                        with encryption as
                        begin
                            declare 	
                                @card_status char(1),
                                @start_date	datetime,
                                @end_date	datetime,
                                @intergral_amt decimal(18,4),
                                @current_amt decimal(18,4),
                                @residual_amt decimal(18,4),
                                @card_amt decimal(14,4)
                            select @info = '',@res = 0,@card_id = ltrim(rtrim(@card_id))
                            if @add_intergral=0 and @add_amt<=0
                            begin
								select @info = '',@res = 0
                                return
                            end
                            
                            --赠送积分
                            if @add_intergral <> 0
                            begin
								select  @card_status = card_status, @start_date = vip_start_date,@end_date = vip_end_date,
										@intergral_amt = vip_total_integral
									from pos_vip_info with(nolock) where card_id=@card_id
								if @@error<>0
								begin
									select @info = '服务器数据库访问异常(赠送失败)',@res = 7
									return
								end
								if @card_status is null or @card_status <> '0'  
								begin
									select @info = '卡号不存在，或已停用',@res = 21  	
									return   
								end  

								if @give_type <> '7' and not(convert(char(10),getdate(),120) >= convert(char(10),@start_date,120) 
										and convert(char(10),getdate(),120) <= convert(char(10),@end_date,120))  
								begin
									select @info = '过期卡',@res = 22
									return
								end
								
								select @intergral_amt = @intergral_amt+@add_intergral
                                if @add_intergral < 0 and @intergral_amt <0
                                begin
									select @info = '积分不足',@res = 51
									return
								end
								if @give_type = '10' and exists (select 1 from pos_card_addintegral_log where card_id = @card_id and add_type ='10')
								begin
									select @info = '积分已赠送',@res = 0
									return
								end
								insert into pos_card_addintegral_log (card_id,addintegral,oper_id,oper_date,integral_later,add_type,num3,branch_no)
								values (@card_id,@add_intergral,'1001',GETDATE(),@intergral_amt,@give_type,3,'00')
								if @@error<> 0
								begin
									select @info = '服务器数据库访问异常(赠送失败)',@res = 41
									return
								end

								UPDATE pos_vip_info SET vip_total_integral = @intergral_amt WHERE card_id = @card_id
								if(@add_intergral<0)
                                    UPDATE pos_vip_info SET vip_adjust_integral=vip_adjust_integral-@add_intergral WHERE card_id = @card_id
                                if @@error<> 0
								begin
									select @info = '服务器数据库访问异常(赠送失败)',@res = 41
									return
								end
                            end
                            --赠送现金
                            if @add_amt>0
                               begin
								select  @card_status = card_status, @start_date = card_start_date,@end_date = card_end_date,
									@residual_amt = cast(dbo.uf_es_enpty80(residual_amt) as decimal(18,6)) + @add_amt ,
									@current_amt = cast(dbo.uf_es_enpty80(card_amt) as decimal(18,6))
								from pos_saving_card_info where card_id=@card_id
								
								if @@error<>0
								begin
									select @info = '服务器数据库访问异常(赠送失败)',@res = 7
									return
								end
		                        
								if @card_status is null or @card_status <> '1'  
								begin  
									select @info = '卡号不存在，或已停用',@res = 21  	
									return   
								end  

								if not(convert(char(10),getdate(),120) >= convert(char(10),@start_date,120) 
										and convert(char(10),getdate(),120) <= convert(char(10),@end_date,120))  
								begin
									select @info = '过期卡',@res = 22
									return
								end
		                        
								select @card_status = card_status, @start_date = vip_start_date,@end_date = vip_end_date
									from pos_vip_info with(nolock) where card_id=@card_id
								if @@ERROR<>0
								begin
									select @info = '服务器数据库访问异常(赠送失败)',@res = 7
									return
								end
		                        
								if not(convert(char(10),getdate(),120) >= convert(char(10),@start_date,120) 
										and convert(char(10),getdate(),120) <= convert(char(10),@end_date,120))  
								begin
									select @info = '过期卡',@res = 22
									return
								end
								if @give_type = '10' and exists (select 1 from pos_saving_card_addmoney where card_id = @card_id and num1 =10)
								begin
									select @info = '储值已赠送',@res = 0
									return
								end
								INSERT INTO pos_saving_card_addmoney (card_id, addamt, oper_id, oper_date, c_residual_amount, branch_no, other1, real_amt, num1 ) 
								VALUES (@card_id, @add_amt, '1001', getdate(), @residual_amt, '00', '*1', 0, cast(@give_type as int))
								if @@error<> 0
								begin
									select @info = '服务器数据库访问异常(赠送失败)',@res = 41
									return
								end
								
								select @card_amt =@current_amt+@add_amt
								
								UPDATE pos_saving_card_info SET card_amt = dbo.uf_enpty80(@card_amt), residual_amt = dbo.uf_enpty80(@residual_amt)
								WHERE card_id = @card_id
								if @@error<> 0
								begin
									select @info = '服务器数据库访问异常(赠送失败)',@res = 41
									return
								end
                            end
                            
                            select @info = '赠送成功', @res = 0
                            return
                        end
                    "
                    },
                new 
                    DbProcedure()
                    {
                        ExecuteIndex=8,
                        DropIfExists=true,
                        Name="pr_esc_integral_exchange_saving",
                        CreateSQL=@"create procedure pr_esc_integral_exchange_saving
                        @oper_id varchar(20),
                        @card_id varchar(20),
                        @add_amt decimal(14,4),
                        @real_amt decimal(14,4),
                        @useintegral_amt decimal(14,4), --兑换积分
                        @integral_exchange_count int,--最大兑换次数
	                    @info varchar(255) output,
                        @res int output,
                        @total_amt decimal(14,4) output,
                        @total_integral decimal(14,4) output
						with encryption as
						begin
							declare @card_pre varchar(10),  	
								@card_trail	varchar(10),  	
								@card_status char(1),
								@start_date	datetime,
								@end_date	datetime,
								@residual_amt decimal(18,4),
								@card_amt decimal(14,4),
								@current_integral decimal(14,4), --兑换前的积分
								@current_integral_exchange_count int  --当前兑换次数

							declare @branch_no varchar(10)
								set @branch_no = '00'

							select @info = '',@res = 0,@card_id = ltrim(rtrim(@card_id))
							select @card_pre = isnull(max(system_value),'') from sys_option where system_id = 'SAVECARD_PRE'  
							select @card_trail = isnull(max(system_value),'') from sys_option where system_id = 'SAVECARD_TRAIL'  
							if  exists(select system_value from sys_option where (system_id='iccard_using' and system_value='2' ) )
							begin
 								select @info = 'IC卡不允许线上充值',@res = -1
                        		return
							end
							if left(@card_id,len(@card_pre)) = @card_pre
							begin
								select @card_id = right(@card_id,len(@card_id) - len(@card_pre))
							end
							if right(@card_id,len(@card_trail)) = @card_trail
							begin
								select @card_id = left(@card_id,len(@card_id) - len(@card_trail))
							end
							
							select  @card_status = card_status, @start_date = card_start_date,@end_date = card_end_date,
									@residual_amt = cast(dbo.uf_es_enpty80(residual_amt) as decimal(18,6)) + @add_amt ,
									@card_amt = cast(dbo.uf_es_enpty80(card_amt) as decimal(18,6))
								from pos_saving_card_info where card_id=@card_id
							if @@error<>0
							begin
								select @info = '服务器数据库访问异常(余额解密)',@res = 7
								return
							end
	                        
							if @card_status is null or @card_status <> '1'  
							begin  	
								select @info = '卡号不存在，或已停用',@res = 21  	
								return   
							end  

							if not(convert(char(10),getdate(),120) >= convert(char(10),@start_date,120) 
									and convert(char(10),getdate(),120) <= convert(char(10),@end_date,120))  
							begin
								select @info = '过期卡',@res = 22
								return
							end
	                        
							select @card_status = card_status, @start_date = vip_start_date,@end_date = vip_end_date
								from pos_vip_info with(nolock) where card_id=@card_id
							if @@ERROR<>0
							begin
								select @info = '服务器数据库访问异常',@res = 7
								return
							end
	                        
							--if @card_status is null or @card_status <> '1'  
							--begin  	
							--	select @info = '卡号不存在，或已停用',@res = 21  	
							--	return   
							--end
	                        
							if not(convert(char(10),getdate(),120) >= convert(char(10),@start_date,120) 
									and convert(char(10),getdate(),120) <= convert(char(10),@end_date,120))  
							begin
								select @info = '过期卡',@res = 22
								return
							end
							
							if @integral_exchange_count>0
							begin
								select @current_integral_exchange_count = COUNT(1) from pos_card_addintegral_log where DateDiff(month,oper_date,getdate())=0 and add_type = '3' and card_id=@card_id
							end
							if @@ERROR<>0
							begin
								select @info = '服务器数据库访问异常(兑换失败)',@res = 41
								return
							end
																									
							if  @integral_exchange_count>0 and @current_integral_exchange_count>=@integral_exchange_count
							begin
								select @info = '兑换失败，本月兑换次数超出了限制。',@res = 45
								return
							end
		                    
							select @current_integral =  cast(vip_total_integral as int) from pos_vip_info with(nolock) where card_id=@card_id
							if @@ERROR<>0
							begin
								select @info = '服务器数据库访问异常(兑换失败)',@res = 41
								return
							end
		                    
							if @current_integral is null
							begin
								select @info = '卡号不存在',@res = 43
								return
							end

							if @current_integral < @useintegral_amt
							begin
								select @info = '卡号积分不足',@res = 44
								return
							end
							
							select @card_amt = @card_amt + @add_amt
							INSERT INTO pos_saving_card_addmoney (card_id, addamt, oper_id, oper_date, c_residual_amount, branch_no, other1, real_amt, num1 ) 
								VALUES ( @card_id, @add_amt, @oper_id, getdate(), @residual_amt, @branch_no, '会员积分自动返利', @real_amt, -@useintegral_amt)
							if @@error<> 0
							begin
								select @info = '服务器数据库访问异常(兑换失败)',@res = 41
								return
							end

							UPDATE pos_saving_card_info SET card_amt = dbo.uf_enpty80(@card_amt), residual_amt = dbo.uf_enpty80(@residual_amt)
								WHERE card_id = @card_id
							if @@error<> 0
							begin
								select @info = '服务器数据库访问异常(兑换失败)',@res = 41
								return
							end
	                        
							select @current_integral = @current_integral - @useintegral_amt
							insert into dbo.pos_card_addintegral_log (card_id,addintegral,oper_id,oper_date,integral_later,add_type,num3) values
										(@card_id,-@useintegral_amt,@oper_id,GETDATE(),@current_integral,3,3)
							if @@ERROR<>0
							begin
								select @info = '服务器数据库访问异常(兑换失败)',@res = 41
								return
							end
							
							update pos_vip_info set vip_total_integral = @current_integral  where card_id=@card_id
							if @@ERROR<>0
							begin
								select @info = '服务器数据库访问异常(兑换失败)',@res = 41
								return
							end        
	                        
							select @info = '兑换成功', @res = 0,@total_integral = @current_integral,@total_amt = @card_amt
							return
						end
                    "
                    },
                    new 
                    DbProcedure()
                    {
                        ExecuteIndex=9,
                        DropIfExists=true,
                        Name="pr_esc_vip_intergral_change_flow",
                        Remark="会员卡积分变动记录",
                        CreateSQL=@"create proc pr_esc_vip_intergral_change_flow
                            @data_type int,--0全部1收入2支出
                            @card_id  char(20),
                            @start_date datetime,--时间需精确到时分秒
                            @end_date datetime,
                            @pageIndex int,
                            @pageSize int 
                            with encryption as
                            begin
                                declare @startIndex int,@endIndex int--查询参数
                                set @startIndex=(@pageIndex-1)*@pageSize+1 --开始位置
                                set @endIndex=@pageIndex*@pageSize --结束位置
                                 select * from 
                                (
                                select ROW_NUMBER()over(order by oper_date desc) id,* from (
                                select 'P' as  flow_type,pay.branch_no,(case when pay.pay_way='IA' then 'Y' else 'N' end)as on_line,(case when pay.sale_way='B' then '退货' when pay.sale_way='C' then '赠送' else '消费' end) as type_name, sale_way as type_id,(case when pay.pay_way='IA' then case when LEFT(pay.other3,2) = 'EO' then pay.other3 else pay.other1 end else flow_no end) flow_no,vip.card_id,intergral=isnull(integral,0),pay.oper_date
                                from pos_t_payflow as pay 
                                inner join pos_vip_info as vip with(nolock) on vip.card_id=pay.vip_no
                                left join ba_payment_info as payway on pay.pay_way=payway.pay_way
                                where pay.flow_id='1' 
                                and (vip.card_id=@card_id and pay.oper_date between @start_date and @end_date)
                                and (@data_type = 0 or @data_type =(case when pay.sale_way='A' or pay.sale_way='C' then 1 else 2 end)) 
                                union
                                select 'S' as flow_type,'00' as branch_no,(case when num3='3' then 'Y' else 'N' end) as on_line,
									case when add_type = '10' then '注册或绑定赠送' 
									when add_type ='2' then '积分奖励'
									when add_type ='3' then '积分转储值'
									when add_type ='4' then '积分付款'
									when add_type ='6' then '积分兑换电子券'
									when add_type ='7' then '赠送邀请人积分'
									when add_type ='11' then '签到送积分' 
									when add_type ='12' then '积分兑换商品' 
									when add_type ='13' then '活动抽奖' 
									when add_type ='14' then '积分兑活动'
									when add_type ='15' then '充值送积分'
									when add_type ='20' then '分享奖励A' 
									when add_type ='21' then '分享奖励B'
									else b.parm_name end as type_name,
                                add_type as type_id,'' as flow_no,card_id,addintegral,oper_date
                                from pos_card_addintegral_log a
                                left join ba_parm_info b on b.parm_type = '积分变更' and a.add_type= b.parm_value
                                where (card_id=@card_id and oper_date between @start_date and @end_date) 
                                and (@data_type = 0 or @data_type =(case when addintegral>0 then 1 else 2 end))
                                ) a
                                ) item
                                where id between @startIndex and @endIndex
                            end
                    "
                    },
                    new 
                    DbProcedure()
                    {
                        ExecuteIndex=10,
                        DropIfExists=true,
                        Name="pr_esc_card_paycharge_flow",
                        Remark="获取储值卡余额变更记录",
                        CreateSQL=@"create proc pr_esc_card_paycharge_flow
                            @data_type int,--0全部1收入2支出
                            @card_id  char(20),
                            @start_date datetime,--时间需精确到时分秒
                            @end_date datetime,
                            @pageIndex int,
                            @pageSize int 
                            with encryption as
                            begin
                                declare @startIndex int,@endIndex int--查询参数
                                set @startIndex=(@pageIndex-1)*@pageSize+1 --开始位置
                                set @endIndex=@pageIndex*@pageSize --结束位置
                                 select * from 
                                (
                                select ROW_NUMBER()over(order by oper_date desc) id,* from (
                                select 'P' as  flow_type,pay.branch_no,('N')as on_line,(case when pay.sale_way='B' then '退货' when pay.sale_way='C' then '赠送' else '消费' end) as type_name, 
		                            sale_way as type_id, flow_no,vip.card_id,flow_amt=case when pay.sale_way='B' then isnull(pay_amt,0) else -isnull(pay_amt,0)end,pay.oper_date,'' as remark, cast(0 as decimal(18,2)) as real_amt
	                                from pos_t_payflow as pay 
	                                inner join pos_saving_card_info vip with(nolock) on vip.card_id = pay.card_no
	                                left join ba_payment_info as payway	on pay.pay_way = payway.pay_way
	                                where (pay.pay_way = 'E' or pay.pay_way = 'D' ) 
                                    and pay.oper_date between @start_date and @end_date and vip.card_id=@card_id 
                                    and (@data_type = 0 or @data_type =(case when pay.sale_way='B' then 1 else 2 end))                                     
	                                union

	                                select 'S' as flow_type,branch_no,(case when other1='*1' then 'Y' else 'N'end) as on_line,
									(case when num1 is null and remark3 is null then '充值' 
									when remark3 is not null then remark3  
									when cast(num1 as int) =3 then '积分转储值' 
									when cast(num1 as int) =4 then '积分付款' 
									when cast(num1 as int) =10 then '注册或绑定赠送'
									when cast(num1 as int) =11 then '每日签到' 
									when cast(num1 as int) =13 then '活动抽奖' 
									when cast(num1 as int) =14 then '积分兑活动'
									when cast(num1 as int) =15 then '充值送积分'
									when cast(num1 as int) =20 then '分享奖励A' 
									when cast(num1 as int) =21 then '分享奖励B' 
									when cast(num1 as int) >0 then '充值' 
									else '积分兑换' end) 
									as type_name,
		                            '1' as type_id,'' as flow_no,card_id,addamt as flow_amt,oper_date ,other1 as remark, real_amt
	                                from pos_saving_card_addmoney
	                                where card_id=@card_id and oper_date between @start_date and @end_date 
                                    and (@data_type = 0 or @data_type =(case when addamt >0 then 1 else 2 end)) 

	                                union

                                    select 'O' as flow_type,branch_no,(case when remark1='*1' or remark1='*2'or remark1='*3' then 'Y' else 'N'end) as on_line, (case when pay_amt>0 then (case  remark1 when '*2' then '续卡' when '*3' then '升级' else '消费' end) else '退货'end ) as type_name,  -- *1表示线上消费  线上消费时 单号为线上单号
	                                (case when pay_amt>0 then 'A' else 'B'end ) as type_id,voucher_no as flow_no,card_id,-pay_amt as flow_amt,oper_date ,'' as remark, cast(0 as decimal(18,2)) as real_amt
	                                from sc_pay_flow
	                                where card_id = @card_id 
                                    and (@data_type = 0 or @data_type =(case when pay_amt<0  then 1 else 2 end)) and oper_date between @start_date and @end_date

	                                union

	                                select 'C' as flow_type,'00' as branch_no,'N' as on_line, '初始化' as type_name,
		                                '4' as type_id,'' as flow_no,card_id,dbo.uf_enpty80(new_card_amt) as flow_amt,oper_date ,'' as remark, cast(0 as decimal(18,2)) as real_amt
	                                from sys_t_saving_card_info 
	                                where do_type = '新增' and (@data_type = 0 or @data_type =1) and new_card_amt <>'0' and new_card_amt not in ('v','vutkmn') and card_id = @card_id and oper_date between @start_date and @end_date) a
                                ) item
                                where id between @startIndex and @endIndex
                            end
                    "
                    },
                    new 
                    DbProcedure()
                    {
                        ExecuteIndex=11,
                        DropIfExists=true,
                        Name="pr_esc_card_charge",
                        Remark="储值卡充值",
                        CreateSQL=@"create proc pr_esc_card_charge
                            @oper_id varchar(20),
                            @card_id varchar(20),
                            @add_amt decimal(14,4),
                            @real_amt decimal(14,4),
                            @branch_no varchar(20),
                            @on_line char(1) = 'Y',
	                        @info varchar(255) output,
                            @res int output,
							@total_amt decimal(14,4) output,
							@paytype varchar(20),
                            @order_no varchar(100)
                        with encryption as
                        begin
                            declare @card_pre 	varchar(10),  	
                                @card_trail	varchar(10),  	
                                @card_status char(1),
                                @start_date	datetime,
                                @end_date	datetime,
                                @residual_amt_src decimal(18,4),
                                @card_amt decimal(14,4)
                            select @info = '',@res = 0,@card_id = ltrim(rtrim(@card_id))
                            select @card_pre = isnull(max(system_value),'') from sys_option (nolock) where system_id = 'SAVECARD_PRE'  
                            select @card_trail = isnull(max(system_value),'') from sys_option  (nolock)  where system_id = 'SAVECARD_TRAIL'  
                            if  exists(select system_value from sys_option (nolock) where (system_id='iccard_using' and system_value='2' ) )
                            begin
                                select @info = 'IC卡不允许线上充值',@res = -1
    	                        return
                            end
                            if left(@card_id,len(@card_pre)) = @card_pre
                            begin
                                select @card_id = right(@card_id,len(@card_id) - len(@card_pre))
                            end
                            if right(@card_id,len(@card_trail)) = @card_trail
                            begin
                                select @card_id = left(@card_id,len(@card_id) - len(@card_trail))
                            end
                            select @card_status = card_status, @start_date = card_start_date,@end_date = card_end_date,
                                    @residual_amt_src = cast(dbo.uf_es_enpty80(residual_amt) as decimal(18,6)) + @add_amt ,
                                    @card_amt = cast(dbo.uf_es_enpty80(card_amt) as decimal(18,6))
                                from pos_saving_card_info where card_id=@card_id
                            if @@error<>0
                            begin
                                select @info = '服务器数据库访问异常(余额解密)',@res = 7
                                return
                            end
                            if @card_status is null or @card_status <> '1'  
                            begin  	
                                select @info = '您的会员卡号不存在，或已停止使用',@res = 21  	
                                return   
                            end  

                            --if not(convert(char(10),getdate(),120) >= convert(char(10),@start_date,120) 
                            --        and convert(char(10),getdate(),120) <= convert(char(10),@end_date,120))  
                            --begin
                            --    select @info = '您的会员卡已过期',@res = 22
                            --    return
                            --end
							
							if exists (select * from pos_saving_card_addmoney where card_id=@card_id and remark3=@order_no)
							begin
								select @info = '已充值成功',@res = 1,@total_amt=@card_amt
								return   
							end

                            select @card_amt = @card_amt + @add_amt
                            insert into pos_saving_card_addmoney (card_id,addamt,oper_id,oper_date,c_residual_amount,branch_no,other1,real_amt,remark1,remark3) 
                                values(@card_id,@add_amt,@oper_id,getdate(),@residual_amt_src,@branch_no,case when @on_line = 'Y' then '*1' else '' end,@real_amt,@paytype,@order_no)
                            if @@error<> 0
                            begin
                                select @info = '服务器数据库访问异常(充值失败)',@res = 41
                                return
                            end

                            update pos_saving_card_info set card_amt = dbo.uf_enpty80(@card_amt), residual_amt = dbo.uf_enpty80(@residual_amt_src)
                                where card_id = @card_id
                            if @@error<> 0
                            begin
                                select @info = '服务器数据库访问异常(充值失败)',@res = 41
                                return
                            end
                            declare @flow_no decimal(14,0)
                            select @flow_no = max(flow_no) from pos_saving_card_addmoney
                            select @info = '充值成功^'+convert(varchar, @flow_no), @res = 0,@total_amt=@residual_amt_src
                            return
                        end
                    "
                    },
                    new 
                    DbProcedure()
                    {
                        ExecuteIndex=12,
                        DropIfExists=true,
                        Name="pr_esc_vip_order_flow",
                        Remark="线下小票商品明细",
                        CreateSQL=@"create proc pr_esc_vip_order_flow
                                @flow_no varchar(15),@branch_no varchar(6)
                                with encryption  as  
                                begin
                                declare @ip varchar(30) ,@db_name varchar(12),@sql nvarchar(max),@hour int
                                set @hour = CONVERT(int,CONVERT(varchar(2), GETDATE(), 24))
                                if(@hour >=7 and @hour <=22)
                                    select @ip=isnull(com_ip,'') from cm_point where branch_no=@branch_no
                                if(isnull(@ip,'') ='')
                                    begin
                                        select branch_no,item.item_no,item_subno,item.item_name,sale_qty,flow.sale_price,source_price,sale_amt,flow.oper_date,
                                        has_return = case when isnull(ret.item_no,'')<>'' then 'Y' else 'N' end, flow.sale_man,flow.sale_way
                                        from pos_t_saleflow flow
                                        inner join item  on flow.item_no=item.item_no
                                        left join (select s.item_no from pos_t_saleflow s 
                                        inner join pos_t_payflow p on s.flow_no = p.flow_no and s.branch_no = @branch_no
	                                    where p.voucher_no = @flow_no) ret on ret.item_no = flow.item_no
                                        where flow.flow_no=@flow_no and flow.branch_no = @branch_no
                                    end
                                else
                                    begin
                                         select @db_name= db_name()
                                         set @sql = 'select branch_no,i.item_no,item_subno,i.item_name,sale_qty,flow.sale_price,source_price,sale_amt,flow.oper_date ,flow.sale_man,flow.sale_way
                                         from ' + ' OPENDATASOURCE(''SQLOLEDB'',''Data Source='+@ip+',1433;User ID=<db_user>;Password=<db_password>'').'+@db_name+'.dbo.'+'pos_t_saleflow  flow
                                         inner join ' + ' OPENDATASOURCE(''SQLOLEDB'',''Data Source='+@ip+',1433;User ID=<db_user>;Password=<db_password>'').'+@db_name+'.dbo.'+'item i on flow.item_no=i.item_no
                                         where  flow.flow_no=@flow_no
                                         and flow.branch_no =@branch_no'
                                         exec sp_executesql @sql, N'@flow_no varchar(15),@branch_no varchar(6)', @flow_no, @branch_no
                                    end
                                end                   "
                    },
                    new 
                    DbProcedure()
                    {
                        ExecuteIndex=13,
                        DropIfExists=true,
                        Name="pr_esc_vip_order_pay_flow",
                        Remark="线下小票支付记录",
                        CreateSQL=@"create proc pr_esc_vip_order_pay_flow
                                @flow_no varchar(15),@branch_no varchar(6)
                                with encryption  as  
                                begin
                                    declare @ip varchar(30) ,@db_name varchar(12),@sql nvarchar(max),@hour int,@dbt varchar(500)  
                                    set @hour = CONVERT(int,CONVERT(varchar(2), GETDATE(), 24))
                                    if(@hour >=7 and @hour <=22)
                                        select @ip=isnull(com_ip,'') from cm_point where branch_no=@branch_no
                                    select @db_name= db_name()
                                    if(isnull(@ip,'') <>'')
                                     set @dbt=' OPENDATASOURCE(''SQLOLEDB'',''Data Source='+@ip+',1433;User ID=<db_user>;Password=<db_password>'').'+@db_name+'.dbo.'
                                      else
                                     set @dbt=''
                                     set @sql = 'select pay_name=case when p.pay_way = ''A'' and p.sale_way =''D'' then ''找零'' else b.pay_name end,card_no= case when p.pay_way = ''I8'' then memo else card_no end,pay_amt
                                                from '+@dbt+'pos_t_payflow as p  
                                                left join '+@dbt+'ba_payment_info b on case when left(p.pay_way,1)=''C'' then ''C'' else p.pay_way end  = b.pay_way
					                                where flow_no=@flow_no and branch_no =@branch_no'
                                     exec sp_executesql @sql, N'@flow_no varchar(15),@branch_no varchar(6)', @flow_no, @branch_no
                                end"
                    },
                new 
                    DbProcedure()
                    {
                        ExecuteIndex=14,
                        DropIfExists=true,
                        Name="pr_esc_get_itemprice",
                        Remark="取线下单品单据价格",
                        CreateSQL=@"create proc pr_esc_get_itemprice
                        @as_sheettype varchar(10),
                        @as_itemno varchar(20),
                        @as_supcust varchar(20),
                        @as_branch_no varchar(20),
                        @price decimal(16,4) output
                    with encryption as
                    begin
                    /*取某个类型的价格，若传入的是单据类型则先取出该单据的默认价格类型*/
                    /* 4个参数，返回价格
                    as_sheettype	单据类型，见sys_sheet_no表
                    as_itemno          货号；
                    as_supcust       供应商或客户
                    as_branch_no   仓库
                    @price 返回商品价格
                    */
	                    declare @ls_loweast_px_before_day datetime 
	                    declare @i_loweast_px_days int
	                    declare @li_dm_inpx_before_days int
	                    declare @li_dm_inpx_after_days int
	                    declare @ls_branch_no varchar(20)
	                    select @i_loweast_px_days=isnull(max(system_value),180) from sys_option where system_id = 'loweast_px_days'
	                    set @ls_loweast_px_before_day = dateadd(day,@i_loweast_px_days * -1, getdate())
	                    set @as_supcust = isnull(@as_supcust,'')
	                    --------当单据类型是进货单和采购订单时---------------
	                    if @as_sheettype = 'PI'  or @as_sheettype='PO' or @as_sheettype='XJ'
	                    begin
		                    --取促销调进价
		                    exec pr_esc_get_itemprice N'CX',@as_itemno,@as_supcust,@as_branch_no,@price output
		                    if @price <> -999999 return
		                    --约定价
		                    if @as_supcust<>'' 
		                    begin
			                    select @price = isnull(min(order_price), 0) FROM ba_supcust_item 
				                    WHERE item_no = @as_itemno
				                      and supcust_no = @as_supcust
				                      and direct_flag = 'S'
				                      and (getdate() >= contract_b_date or contract_b_date is null)
				                      and convert(char(10), getdate(), 120) <= contract_date
			                    if @price<>0 return
		                    end
	                    end
	                    --------当单据类型是销售单和销售订单时---------------
	                    if @as_sheettype = 'SS'  or @as_sheettype='SO' or @as_sheettype='BJ'
	                    begin
		                    --约定价
		                    if @as_supcust<>'' 
		                    begin
			                    SELECT @price = isnull(min(order_price), 0) FROM ba_supcust_item 
				                    WHERE item_no = @as_itemno 
				                      and supcust_no = @as_supcust
  				                      and direct_flag = 'C'
				                      and (getdate() >= contract_b_date or contract_b_date is null)
				                      and convert(char(10), getdate(), 120) <= contract_date
			                    if @price<>0 return
		                    end
	                    end

	                    declare @ls_pxtype varchar(20)
	                    SELECT @ls_pxtype = isnull(max(system_value), @as_sheettype) FROM sys_option
		                    WHERE  flag = '8' and system_id = 'Price'+ @as_sheettype
	                    if @ls_pxtype is null goto Error_end
                        if @ls_pxtype='02'
                        begin
	                        --按客户取商品不同批发价
	                        declare @multiPrice varchar(20) 
	                        select @multiPrice = system_value from sys_option where system_id = 'MultiWholesalePrice'
                            if @multiPrice='1'
                            begin
	                            declare @ls_price_type varchar(20)
	                            SELECT @ls_price_type = IsNull(other3,'')  FROM ba_cust_info WHERE cust_no = @as_supcust
	                            if len(@ls_price_type)=4 and lower(left(@ls_price_type,3))='num' and right(@ls_price_type,1) between '1' and '5'
	                            begin
		                            set @ls_pxtype = @ls_price_type
	                            end
                            end
                        end

                    get_price_label:
	                    --进货价
	                    if @ls_pxtype='01'
	                    begin
		                    set @price=0
		                    if not (@as_branch_no='******'  or @as_branch_no='00') --总部帮分店下单时用到
			                    select @price=isnull(min(in_price), 0) from item_branch where item_no=@as_itemno and branch_no =left(@as_branch_no,2)

		                    if @price=0
			                    SELECT @price=in_price FROM item WHERE item_no = @as_itemno
		                    if  @price is null  goto Error_end
	                    end
	                    --批发价
	                    else if @ls_pxtype='02'
	                    begin
		                    SELECT @price=base_price FROM item WHERE item_no = @as_itemno
		                    if @price is null goto Error_end
	                    end
	                    --零售价
	                    else if @ls_pxtype='03'
	                    begin
		                    if @as_branch_no='******'
			                    select @price = sale_price FROM item WHERE item_no = @as_itemno
		                    else
		                    begin
			                    --商品没有设置不同店不同价时不取分店价格，直接取基本信息的价格
			                    select @price = isnull(bp.sale_price,bi.sale_price) from item bi left join ba_branch_sale_price bp
					                    on bi.item_no = bp.item_no and bp.branch_no = left(@as_branch_no,2)
						                    and bp.statue = 'Y' and bi.sub_price_flag = '1' where bi.item_no = @as_itemno

			                    --销售单使用零售价
			                    if @as_sheettype ='SO'
			                    begin
				                    declare @li_weekday int
				                    set @li_weekday = datepart(dw,getdate())
				                    set @li_weekday = case @li_weekday when 1 then 7 else @li_weekday-1 end
				                    select @price = isnull(min(spe_price), @price) from pm_spec_price
					                    where item_no = @as_itemno and special_type = '4'
					                      and branch_no = @as_branch_no  and getdate() >= start_date and getdate() <= end_date
					                      and (substring( spec_week_day , @li_weekday, 1) = '1' or spec_week_day is null)
			                    end
		                    end
		                    if @price is null goto Error_end
	                    end
	                    --当前成本价, 调出仓成本价
	                    else if (@ls_pxtype='04' or @ls_pxtype='21')
	                    begin
		                    select @price= isnull(min(cost_price), (select in_price from item WHERE item_no = @as_itemno))
			                    FROM wh_stock WHERE cost_price > 0 and item_no = @as_itemno 
			                    and (@as_branch_no = '******' or branch_no = @as_branch_no)
		                    if @price is null or @price=0
		                    begin
			                    set @ls_pxtype = '01' --改取进货价
			                    goto get_price_label
		                    end
	                    end
	                    --最近进货价(按商品)
	                    else if @ls_pxtype='05'
	                    begin
		                    select @price = in_price from wh_inout_flow
			                    where sheet_no = (select max(sheet_no) from wh_inout_flow 
			                     where item_no = @as_itemno and in_price > 0 and oper_date > @ls_loweast_px_before_day
									                     and trans_no = 'A')
		                    if @price is null or @price=0
		                    begin
			                    set @ls_pxtype = '01' --改取进货价
			                    goto get_price_label
		                    end
	                    end
	                    --最近进货价(按供应商)
	                    else if @ls_pxtype='06'
	                    begin
		                    select @price = in_price from wh_inout_flow
			                    where sheet_no = (select max(sheet_no) from wh_inout_flow 
			                                      where item_no = @as_itemno and in_price > 0
			                                        and supcust_no = @as_supcust and oper_date > @ls_loweast_px_before_day
									                     and trans_no = 'A')
		                    if @price is null or @price=0
		                    begin
			                    set @ls_pxtype = '01'	--改取进货价
			                    goto get_price_label
		                    end
	                    end
	                    --最近销售价(按商品)
	                    else if @ls_pxtype='07'
	                    begin
		                    SELECT @price = real_price from co_salesheet_detail where flow_id = 
			                    (select max(d.flow_id) FROM co_salesheet as m,co_salesheet_detail as d
			                    WHERE m.sheet_no = d.sheet_no and d.item_no = @as_itemno and m.oper_date > @ls_loweast_px_before_day
									                       and m.approve_flag ='1' and left(m.sheet_no,2) = 'SO')
		                    if @price is null or @price=0
		                    begin
			                    set @ls_pxtype = '02'	--改取批发价
			                    goto get_price_label
		                    end
	                    end
	                    --最近销售价(按客户)
	                    else if @ls_pxtype='08'
	                    begin
		                    SELECT @price =real_price  FROM co_salesheet_detail as d WHERE flow_id = 
			                    (SELECT Max(d.flow_id) FROM co_salesheet as m, co_salesheet_detail as d 
			                    WHERE m.sheet_no = d.sheet_no and m.oper_date > @ls_loweast_px_before_day
					                    and m.cust_no = @as_supcust and d.item_no = @as_itemno
					                    and m.approve_flag ='1' and left(m.sheet_no,2) = 'SO')  
		                    if @price is null or @price=0
		                    begin
			                    set @ls_pxtype = '02'	--改取批发价
			                    goto get_price_label
		                    end
	                    end
	                    --供应商约定价
	                    else if @ls_pxtype='09'
	                    begin
		                    SELECT @price = order_price FROM ba_supcust_item 
			                    WHERE item_no = @as_itemno and supcust_no = @as_supcust and direct_flag = 'S'
			                      and (getdate() >= contract_b_date or contract_b_date is null)
			                      and convert(char(10), getdate(), 120) <= contract_date
		                    if @price is null or @price=0
		                    begin
			                    set @ls_pxtype = '01'	--改取进货价
			                    goto get_price_label
		                    end
	                    end
	                    --客户约定价
	                    else if @ls_pxtype='10'
	                    begin
		                    SELECT @price = order_price FROM ba_supcust_item 
			                    WHERE item_no = @as_itemno and supcust_no = @as_supcust and direct_flag = 'C'
			                      and (getdate() >= contract_b_date or contract_b_date is null)
			                      and convert(char(10), getdate(), 120) <= contract_date
		                    if  @price is null or @price=0
		                    begin
			                    set @ls_pxtype = '02'	--改取批发价
			                    goto get_price_label
		                    end
	                    end
	                    --价格为零
	                    else if @ls_pxtype='11'
	                    begin
		                    set @price=0
	                    end
	                    --最低进货价(按商品)
	                    else if @ls_pxtype='13'
	                    begin
		                    select @price = isnull(min(in_price), 0)	from wh_inout_flow 
			                    where item_no = @as_itemno and in_price > 0 and oper_date > @ls_loweast_px_before_day
			                    and trans_no = 'A'
		                    if @price is null or @price=0
		                    begin
			                    set @ls_pxtype = '01'	--改取进货价
			                    goto get_price_label
		                    end
	                    end
	                    --最低进货价(按供应商)
	                    else if @ls_pxtype='14'
	                    begin
		                    select @price = isnull(min(in_price), 0) from wh_inout_flow
			                    where item_no = @as_itemno and in_price > 0 and oper_date > @ls_loweast_px_before_day
					                    and supcust_no = @as_supcust and trans_no = 'A'
		                    if @price is null or @price=0
		                    begin
			                    set @ls_pxtype = '01'	--改取进货价
			                    goto get_price_label
		                    end
	                    end
	                    --最低销售价(按商品)
	                    else if @ls_pxtype='15'
	                    begin
		                    select @price = isnull(min(sale_price), 0) from wh_inout_flow
			                    where item_no = @as_itemno and sale_price > 0 and oper_date > @ls_loweast_px_before_day and trans_no = 'I'
		                    if  @price is null or @price=0
		                    begin
			                    set @ls_pxtype = '02'	--改取批发价
			                    goto get_price_label
		                    end
	                    end
	                    --最低销售价(按客户)
	                    else if @ls_pxtype='16'
	                    begin
		                    select @price = isnull(min(sale_price), 0) from wh_inout_flow
			                    where item_no = @as_itemno and sale_price > 0 and oper_date > @ls_loweast_px_before_day	
                                    and supcust_no = @as_supcust and trans_no = 'I'
		                    if  @price is null or @price=0
		                    begin
			                    set @ls_pxtype = '02'	--改取批发价
			                    goto get_price_label
		                    end
	                    end
	                    --最近调拨价(按商品)
	                    else if @ls_pxtype='17'
                        begin
		                    SELECT @price = in_price  FROM wh_inout_flow WHERE sheet_no = 
			                    (SELECT Max(sheet_no) FROM wh_inout_flow
			                    WHERE item_no = @as_itemno  and oper_date > @ls_loweast_px_before_day
				                      and trans_no = 'G')	  
                    					  
		                    if  @price is null or @price=0
		                    begin
			                    set @ls_pxtype = '01'	--改取进货价
			                    goto get_price_label
		                    end
                        end
	                    --最近调拨价(按仓库)
	                    else if @ls_pxtype='18'
	                    begin
		                    SELECT @price = in_price FROM wh_inout_flow WHERE sheet_no = 
			                    (SELECT Max(sheet_no)  FROM wh_inout_flow
			                    WHERE item_no = @as_itemno  and oper_date > @ls_loweast_px_before_day
					                      and d_branch_no = @as_branch_no and trans_no = 'G')
		                    if  @price is null or @price=0
		                    begin
			                    set @ls_pxtype = '17'	
			                    goto get_price_label
		                    end
	                    end
	                    --最近实际调拨价(按商品)
	                    else if @ls_pxtype='19'
	                    begin
		                    SELECT @price = num2 FROM wh_inout_detail WHERE flow_id = 
			                    (SELECT Max(flow_id) FROM wh_inout_detail d, wh_inout_master m
			                    WHERE d.sheet_no = m.sheet_no and d.item_no = @as_itemno  
					                    and m.oper_date > @ls_loweast_px_before_day  and m.trans_no = 'G' and d.num2 > 0);		  
		                    if  @price is null or @price=0
		                    begin
			                    set @price=0
		                    end
	                    end
	                    --最近实际调拨价(按仓库)
	                    else if @ls_pxtype='20'
	                    begin
		                    SELECT @price = num2 FROM wh_inout_detail WHERE flow_id = 
			                    (SELECT Max(d.flow_id) FROM wh_inout_detail d, wh_inout_master m
			                    WHERE d.sheet_no = m.sheet_no and m.oper_date > @ls_loweast_px_before_day
			                    and d.item_no = @as_itemno and m.d_branch_no = @as_branch_no and m.trans_no = 'G' and d.num2 > 0)  
		                    if  @price is null or @price=0
		                    begin
			                    set @ls_pxtype = '19'	
			                    goto get_price_label
		                    end
	                    end
                        else if @ls_pxtype='22'--按配送价格方案//目前只支持：销售订单、销售单、调拨单
		                begin		--所有商品、按大类、按中类、按小类、按部门、按品牌、按供应商、按商品
			                --商品范围取值：加价 = XXX价格 * 百分比
			                --xxx价格可以设置为当前进价、当前批发价、末次采购价、当前成本价
        				
			                if @as_sheettype = 'SS' or @as_sheettype='SO' or @as_sheettype = 'RI' or @as_sheettype = 'BJ' 
			                begin
				                declare @ld_price_rate  decimal(16,8)
				                declare @ls_type varchar(8)
            				
				                select @ls_type=price_type, @ld_price_rate=price_rate 
				                from pm_plan_allot a, pm_plan_master m , pm_plan_detail d, item im 
				                where a.plan_no = m.plan_no and m.plan_no = d.plan_no 
				                  and a.custbranch_no = @as_supcust and im.item_no = @as_itemno
				                  and ((m.limit_type = '所有商品') or
						                 (m.limit_type = '按大类'	and left(im.class_no,2) = d.limit_type_no) or  
						                 (m.limit_type = '按中类'	and left(im.class_no,4) = d.limit_type_no) or  
						                 (m.limit_type = '按小类'	and left(im.class_no,6) = d.limit_type_no) or  
						                 (m.limit_type = '按部门'	and im.depart_no        = d.limit_type_no) or  
						                 (m.limit_type = '按品牌'	and im.brand_no         = d.limit_type_no) or  
						                 (m.limit_type = '按供应商'and im.sup_no           = d.limit_type_no) or  
						                 (m.limit_type = '按商品'	and im.item_no          = d.limit_type_no));
			                end
			                if @as_sheettype='IO'
			                begin
				                select @ls_type=price_type, @ld_price_rate=price_rate 
				                from pm_plan_allot a, pm_plan_master m , pm_plan_detail d, item im 
				                where a.plan_no = m.plan_no and m.plan_no = d.plan_no 
				                  and a.custbranch_no = @as_branch_no and im.item_no = @as_itemno
				                  and ((m.limit_type = '所有商品') or
						                 (m.limit_type = '按大类'	and left(im.class_no,2) = d.limit_type_no) or  
						                 (m.limit_type = '按中类'	and left(im.class_no,4) = d.limit_type_no) or  
						                 (m.limit_type = '按小类'	and left(im.class_no,6) = d.limit_type_no) or  
						                 (m.limit_type = '按部门'	and im.depart_no        = d.limit_type_no) or  
						                 (m.limit_type = '按品牌'	and im.brand_no         = d.limit_type_no) or  
						                 (m.limit_type = '按供应商'and im.sup_no           = d.limit_type_no) or  
						                 (m.limit_type = '按商品'	and im.item_no          = d.limit_type_no));
            				
			                end 
			                if @ls_type = 'in_price'  --当前进价
			                begin
				                if @as_branch_no <> '******' and @as_branch_no <> '00'
				                begin
					                select @price=isnull(min(in_price), 0)
					                from item_branch
					                where item_no = @as_itemno and branch_no = @as_branch_no;
            						
					                if  @price is null or @price=0
					                begin
							                SELECT @price=in_price  FROM item WHERE item_no = @as_itemno;   
					                end
					                set @price = isnull(@price,0) * (1 + @ld_price_rate)
				 	                return
				                end
			                End
			                if @ls_type = 'base_price'  --当前批发价
			                begin
				                SELECT @price=base_price FROM item WHERE item_no = @as_itemno;
				                set @price=  isnull(@price,0) * (1 + @ld_price_rate)
				                return
			                end
			                if @ls_type = 'last_in_price'  --末次采购价
			                begin
				                select @price=in_price from wh_inout_flow
				                 where sheet_no = (select max(sheet_no) from wh_inout_flow 
						                  where item_no = @as_itemno and in_price > 0 and oper_date > @ls_loweast_px_before_day
							                 and trans_no = 'A')
				                if @as_branch_no <> '******' and @as_branch_no <> '00' 	
					                select @price=isnull(min(in_price), 0) 
					                  from item_branch
					                 where item_no = @as_itemno and branch_no = @as_branch_no;
            					
				                if @price = 0 or @price is null
					                SELECT @price=in_price  FROM item WHERE item_no = @as_itemno;
				                set @price=  isnull(@price,0) * (1 + @ld_price_rate)
				                return	
			                End 
			                if @ls_type = 'cost_price'  --当前成本价
			                begin
				                SELECT @price=isnull(min(cost_price), (select in_price from item WHERE item_no = @as_itemno))
				                 FROM wh_stock
				                 WHERE cost_price > 0
					                and item_no = @as_itemno
					                and (@as_branch_no = '******' or branch_no = @as_branch_no);
            					
				                 If @price = 0 or @price is null
				                 begin
					                if @as_branch_no <> '******' and @as_branch_no <> '00' 
					                begin	
						                select @price=isnull(min(in_price), 0) 
						                  from item_branch
						                 where item_no = @as_itemno and branch_no = @as_branch_no
					                End 
					                If @price = 0 or @price is null
						                SELECT @price=in_price  FROM item WHERE item_no = @as_itemno
				                end
				                set @price=  isnull(@price,0) * (1 + @ld_price_rate)
				                return	
			                end 
		                end
	                    --促销调进价
	                    else if @ls_pxtype='CX'
	                    begin
		                    --增加开始日期提前N天，结束日期延续M天
		                    select @li_dm_inpx_before_days = isnull(max(convert(integer, system_value)), 30)
		                      from sys_option where system_id = 'dm_inpx_before_days';
		                    select @li_dm_inpx_after_days = isnull(max(convert(integer, system_value)), 0)
		                      from sys_option where system_id = 'dm_inpx_after_days';
		                    set @ls_branch_no = ( case @as_branch_no when '******' 
			                    then (select system_value from sys_option where system_id='g_branch_no') else @as_branch_no end)
		                    declare @tmpsql nvarchar(1000)
		                    set @tmpsql=N'select @price= isnull(min(d.spe_price), -999999) from pm_spec_price d
			                    where special_type = ''8'' and getdate() >= dateadd(dd, - @li_dm_inpx_before_days, start_date)
					                    and convert(char(10), getdate(), 120) <= dateadd(dd, @li_dm_inpx_after_days, end_date)
					                    and item_no = @as_itemno and branch_no = @ls_branch_no'
                            --新增加列 in_price_flag区分促销补差和特进价采购
                            if exists(select 1 from syscolumns where 
			                    id =(select id from sysobjects where name='pm_spec_price' and xtype='u') and name='in_price_flag')
			                    set @tmpsql=@tmpsql + ' and in_price_flag = ''1'''
		                    --增加栏位筛选
		                    if exists(select 1 from syscolumns where 
			                    id =(select id from sysobjects where name='pm_spec_price' and xtype='u') and name='sup_no')
			                    set @tmpsql=@tmpsql + ' and isnull(sup_no,'''') = isnull(@as_supcust,'''')  '
		                    execute sp_executesql @tmpsql,
			                    N'@price decimal(16,4) output,@li_dm_inpx_before_days int,@li_dm_inpx_after_days int,@as_itemno varchar(20),@ls_branch_no varchar(20),@as_supcust varchar(20)',
			                    @price output,@li_dm_inpx_before_days,@li_dm_inpx_after_days,@as_itemno,@ls_branch_no,@as_supcust
	                    end
	                    else if @ls_pxtype='SPECSALEPX'
	                    begin
		                    --增加开始日期提前N天，结束日期延续M天
		                    select @li_dm_inpx_before_days = isnull(max(convert(integer, system_value)), 30)
			                    from sys_option where system_id = 'dm_inpx_before_days'
		                    select @li_dm_inpx_after_days = isnull(max(convert(integer, system_value)), 0)
			                      from sys_option where system_id = 'dm_inpx_after_days'
		                    set @ls_branch_no = ( case @as_branch_no when '******' 
			                    then (select system_value from sys_option where system_id='g_branch_no') else @as_branch_no end)
		                    select @price = isnull(min(d.spe_price), 0)  from pm_spec_price d  
			                    where special_type = '4' and getdate() >= dateadd(dd, - @li_dm_inpx_before_days, start_date)
			                    and convert(char(10), getdate(), 120) <= dateadd(dd, @li_dm_inpx_after_days, end_date)
			                    and item_no = @as_itemno and branch_no = @ls_branch_no
	                    end
	                    else if @ls_pxtype='NUM5'
	                    begin
		                    SELECT @price = isnull(num5,0) From item WHERE item_no = @AS_ITEMNO
		                    if @price is null or @price=0 
		                    begin
			                    set @ls_pxtype='NUM4'
			                    goto get_price_label
		                    end
	                    end
	                    else if @ls_pxtype='NUM4'
	                    begin
		                    SELECT @price = isnull(num4,0) From item WHERE item_no = @AS_ITEMNO
		                    if @price is null or @price=0 
		                    begin
			                    set @ls_pxtype='NUM3'
			                    goto get_price_label
		                    end
	                    end
	                    else if @ls_pxtype='NUM3'
	                    begin
		                    SELECT @price = isnull(num3,0) From item WHERE item_no = @AS_ITEMNO
		                    if @price is null or @price=0 
		                    begin
			                    set @ls_pxtype='NUM2'
			                    goto get_price_label
		                    end
	                    end
	                    else if @ls_pxtype='NUM2'
	                    begin
		                    SELECT @price = isnull(num2,0) From item WHERE item_no = @AS_ITEMNO
		                    if @price is null or @price=0 
		                    begin
			                    set @ls_pxtype='NUM1'
			                    goto get_price_label
		                    end
	                    end
	                    else if @ls_pxtype='NUM1'
	                    begin
		                    SELECT @price = isnull(num1,0) From item WHERE item_no = @AS_ITEMNO
		                    if @price is null or  @price=0 
		                    begin
			                    set @ls_pxtype='02'
			                    goto get_price_label
		                    end
	                    end
	                    return
                    Error_end:
	                    set @price=0
	                    return
                    end "
                    },
                    new 
                    DbProcedure()
                    {
                        ExecuteIndex=15,
                        DropIfExists=true,
                        Name="pr_esc_devilery_to_pos",
                        Remark="配送单签收后，写入大宗购物单表和前台销售表",
                        CreateSQL=@"create proc pr_esc_devilery_to_pos 
						@tenantId varchar(20),
                        @delivery_id varchar(20),
                        @ls_branch_no varchar(10)
                    with encryption  as  
                    begin
	                    declare @g_branch_no varchar(20) 
	                    select @g_branch_no =system_value from sys_option where system_id ='g_branch_no'
	                    declare @sys_sheet_no char(1),@ls_sheet_max varchar(10),@ls_sheet char(14),@ls_check_no varchar(14),@ls_type_id int,@ls_check_branch varchar(100)

						if left(@tenantId,1) = 'D' and not exists(select 1 from pos_cashier_info where cashier_id='SMDC')
	                    begin
		                   insert pos_cashier_info (cashier_id,cashier_name,cashier_pw,cashier_grant,cashier_status,disc_grant,branch_no) 
							values('SMDC', '扫码点餐', 'mjkbde', '0000000000000000000001000000', '正常', 0, null);
	                    end

	                    if not exists(select system_value from sys_option where system_id='sheet_no_day' and system_value='1')
	                    begin
		                    set @sys_sheet_no='1'
	                    end
	                    else
	                    begin
		                    set @sys_sheet_no='2'
	                    end
	                    if @sys_sheet_no ='1'
		                    select @ls_sheet_max = IsNull ( sheet_value , '0' ) + 1 FROM sys_sheet_no WHERE Lower ( sheet_id ) =Lower ( 'BS' ) 
	                    else
		                    select @ls_sheet_max= IsNull ( value_id , '0' ) + 1 FROM sys_sheet_no_detail WHERE   sheet_date=Convert(char(10),Getdate(),120) and    Lower ( sheet_no ) =Lower ( 'BS' ) 
	                    if  @ls_sheet_max is null
	                    begin
		                    insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('BS',Convert(char(10),Getdate(),120),0)
		                    set @ls_sheet_max=1
	                    end
	                    set @ls_sheet = 'BS'+left(rtrim(@g_branch_no),2)+CONVERT(CHAR(2),RIGHT(YEAR(GETDATE()),2)) + right('100'+RTRIM(CONVERT(CHAR(2),MONTH(GETDATE()))),2)+RTRIM(CONVERT(CHAR(2),DAY(GETDATE()))) + right('1000'+ @ls_sheet_max,4)
	                    insert into co_big_buy_sheet_master (sheet_no,branch_no,order_date,require_deliver_date,actual_deliver_date,reciever_id,oper_id,oper_date,saleman_no,vip_card,other1,other2,other3,approve_flag,approve_id,paid_amount,sale_way,tel,address)
	                    select  @ls_sheet,@ls_branch_no,a.CreateTime,a.BeginTime,isnull(a.ConfirmTime,CreateTime),'1001','1001' ,isnull(a.ModifyTime,a.CreateTime),'1001',VipCardId,@delivery_id,CusName,'1 新单',0,'',0,'A',isnull(b.Telephone,b.MobileNo),b.Address
	                    from esc_order_delivery a
		                left join esc_order_address b on a.tenantId=b.tenantId and a.AddressId=b.id and b.AvailableFlag=1
	                    where a.tenantId=@tenantId and a.DeliveryNo=@delivery_id
	                    if @@error > 0
	                    begin
		                    goto error_label
	                    end

	                    insert into co_big_buy_sheet_detail (sheet_no,item_no,unit_no,buy_qnty,real_price,sale_price,vip_price,sale_money,other1,sale_tax,is_tax)
	                    select @ls_sheet,OfflineItemNo,'unit'=(select unit_no from item where item_no=detail.OfflineItemNo),FinishedQty,Price,OriginalPrice,vip_price,FinishedQty*Price,'',item.sale_tax,'1'
	                    from esc_order_delivery_offline_detail as detail,
		                    item as item
	                    where OfflineItemNo=item_no and tenantId=@tenantId and DeliveryNo=@delivery_id
	                    if @@error > 0
	                    begin
		                    goto error_label
	                    end
	                    INSERT INTO co_big_buy_payrecord ( sheet_no, line_no, sale_way, pay_way, coin_no, coin_rate, pay_amt, oper_date, oper_id )
	                    select @ls_sheet,1,'A',case when b.PaymentType = 5 then 'E' else 'IA' end as pay_way,'RMB',1,a.ReceivedAmount ,isnull(a.ConfirmTime,a.CreateTime),case when left(@tenantId,1) = 'D' then 'SMDC' else '1001' end as oper_id 
	                    from  esc_order_delivery a inner join esc_order b on a.tenantId=b.tenantId and a.OrderNo = b.OrderNo
	                    where a.tenantId=@tenantId and a.DeliveryNo=@delivery_id
	                    if @@error > 0
	                    begin
		                    goto error_label
	                    end
	                    if  @ls_sheet_max='9999' 
		                    set  @ls_sheet_max = '0'
    	                if @sys_sheet_no ='1' 
                                begin		                    
                                     update sys_sheet_no set sheet_value = @ls_sheet_max WHERE Lower ( sheet_id ) =Lower ( 'BS' ) 
                                end
                            else 
                                begin                            
                                    update sys_sheet_no_detail set value_id = @ls_sheet_max WHERE   sheet_date=Convert(char(10),Getdate(),120) and    Lower ( sheet_no ) =Lower ( 'BS' )
                                end
    	                    declare @line_no int,@offline_item_no varchar(13),@original_price decimal(14,4),@price decimal(14,4),@finished_qty decimal(14,4),@sum_amt decimal(14,4)
	                    declare cur cursor for select [LineNo],OfflineItemNo,OriginalPrice,Price,FinishedQty,FinishedQty*Price
	                    from esc_order_delivery_offline_detail as detail,
		                    item as item
	                    where tenantId=@tenantId and OfflineItemNo=item_no and DeliveryNo=@delivery_id
	                    open cur 
	                    fetch next from cur into @line_no,@offline_item_no,@original_price,@price,@finished_qty,@sum_amt
	                    while @@fetch_status=0 
	                    begin 
		                    insert into pos_t_saleflow(flow_id,flow_no,branch_no,item_no,source_price,sale_price,sale_qty,sale_amt,sale_way,oper_id,sale_man,oper_date,remote_flag)
		                    select @line_no,@ls_sheet,@ls_branch_no,@offline_item_no,@original_price,@price,@finished_qty,@sum_amt,'A',case when left(@tenantId,1) = 'D' then 'SMDC' else '1001' end as oper_id,'9999',GETDATE(),'0'
		                    if @@error > 0
		                    begin
			                    goto error_label
		                    end
		                    fetch next from cur into @line_no,@offline_item_no,@original_price,@price,@finished_qty,@sum_amt 
	                    end 
	                    close cur 
	                    deallocate cur 

	                    if @@error > 0
	                    begin
		                    goto error_label
	                    end
                        declare @coin_rate decimal(18,9)    
                        select @coin_rate = coin_rate from ba_currency_info where coin_no = 'RMB' 

                        insert into pos_t_payflow(flow_id,flow_no,sale_amt,branch_no,pay_way, memo, sale_way,vip_no,card_no,coin_no,coin_rate,pay_amt,oper_date,oper_id,sale_man,exchange_flag, shift_date, shift_no,other2,other3 )
                        select  ROW_NUMBER() over(order by a.OrderNo),@ls_sheet,(c.ItemAmount + c.ShippingCharge - isnull(c.FirstOrderDecreasestAmount,0)),@ls_branch_no
                        ,case when c.PaymentType = 5 then 'E' else 'IA' end as pay_way ,'IA' + cast(a.PayType as varchar(4)) 
                        , 'A', b.VipCardId,a.PayCardNo,'RMB',@coin_rate,pay_amt = case when c.OrderType in (1,5) then 0 else a.PayAmount end,GETDATE(), case when left(@tenantId,1) = 'D' then 'SMDC' else '1001' end as oper_id,'9999','0',CONVERT(varchar(10),GETDATE(),120),'A',isnull(a.Token,'') , a.SubmitOrderNo
                        from esc_order_payment a 
                        inner join esc_order_delivery b on a.tenantId=b.tenantId and a.OrderNo=b.OrderNo 
						inner join esc_order c on c.tenantId=b.tenantId and b.OrderNo=c.OrderNo
						where a.tenantId=@tenantId and b.DeliveryNo=@delivery_id and a.Direction=1
                      
	                    if @@error > 0
	                    begin
		                    goto error_label
	                    end
	                    update co_big_buy_sheet_master set approve_flag='1', approve_id = '1001', oper_date=getdate() where (approve_flag is null or approve_flag<>'1') and sheet_no=@ls_sheet
	                    if @@error > 0
	                    begin
		                    goto error_label
	                    end
                        declare @wh_inout_sheet_no varchar(14)
                        select top 1 @wh_inout_sheet_no = sheet_no from wh_inout_master where other2 = @delivery_id
                        if(isnull(@wh_inout_sheet_no,'') <> '')
                        begin
                            execute pr_settle_posdaysum_iosheet @wh_inout_sheet_no
                        end
	                    select 0
	                    return 
	                    error_label:
	                    select -1
	                    return 
                    end"
                    },
                    new 
                    DbProcedure()
                    {
                        ExecuteIndex=16,
                        DropIfExists=true,
                        Name="pr_esc_devilery_to_transfer",
                        Remark="提货时自动生成调拔单，从发货仓库调入Eshop仓库",
                        CreateSQL=@"create proc pr_esc_devilery_to_transfer
							@tenantId varchar(20),
	                        @delivery_id varchar(20),
	                        @to_branch varchar(5)
                        with encryption  as  
                        begin                            
                            if not exists(select 1 from esc_order_delivery_offline_detail where tenantId = @tenantId and DeliveryNo=@delivery_id)
                                return
                            declare @ls_sheet_max_io varchar(10),
                                @ls_sheet_io char(14) ,
                                @ls_cost_price decimal(14,4),
                                @ls_real_io_price decimal(14,4),
                                @ls_in_io_price decimal(14,4),
                                @ls_out_io_price decimal(14,4),
                                @lspriceType varchar(6),
                                @total_amt decimal(14,4)
                            declare @ls_branch_no varchar(10),@g_branch_no varchar(10), @dayflow_flag bit
                            select @ls_branch_no = a.ShopNo from esc_order a inner join esc_order_delivery b on a.OrderNo=b.OrderNo where b.DeliveryNo=@delivery_id
                            if not exists(select system_value from sys_option where system_id='sheet_no_day' and system_value='1')
		                        set @dayflow_flag = 0
	                        else
		                        set @dayflow_flag = 1
	
                            if @dayflow_flag = 0
		                        select @ls_sheet_max_io = isnull(sheet_value,'0')+1 from sys_sheet_no where lower(sheet_id) ='io'
                            else
		                        select @ls_sheet_max_io= isnull(value_id,'0')+1 from sys_sheet_no_detail where sheet_date=convert(char(10),getdate(),120) and lower(sheet_no)=lower('io')
                            if  @ls_sheet_max_io is null
                            begin
		                        insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('IO',convert(char(10),getdate(),120),0)
		                        set @ls_sheet_max_io=1
                            end
                            select @g_branch_no =system_value from sys_option where system_id ='g_branch_no'
                            set @ls_sheet_io = 'IO'+left(rtrim(@g_branch_no),2)+convert(char(2),right(year(getdate()),2)) + right('100'+rtrim(convert(char(2),month(getdate()))),2)+right('100'+rtrim(convert(char(2),day(getdate()))),2) + right('1000'+ @ls_sheet_max_io,4)

	                        insert into wh_inout_master(sheet_no, work_date, trans_no, db_no, branch_no,d_branch_no,other2, total_amt, 
		                        inout_amt, coin_no, pay_date, approve_flag, oper_date, oper_id, display_flag,tax_amt,discount,other3 ) 
	                        values(@ls_sheet_io, getdate(), 'G', '-', @ls_branch_no,@to_branch,@delivery_id,@total_amt, 0.00, 'RMB',  getdate(), '0',getdate(), '1001', '1',0.0000,0.0000,'微商城发货自动生成调拔单' )

	                        declare @item_info table(item_no varchar(20), qty1 decimal(18,4), qty2 decimal(18,4), price decimal(18,4), stock_qty decimal(18,4), 
		                        sale_price decimal(18,4),in_price decimal(18,4), unit_no varchar(10), sale_tax decimal(18,4),cost_price decimal(18,4), in_stock_factor varchar(20))
	
	                        insert into @item_info (item_no,qty1,qty2,price, stock_qty, sale_price, in_price,unit_no, sale_tax, cost_price,in_stock_factor)
		                        select a.OfflineItemNo, a.Quantity,a.Quantity, a.Price, b.stock_qty, b.sale_price,b.in_price,b.unit_no, b.sale_tax,b.cost_price,b.in_stock_factor
		                        from esc_order_delivery_offline_detail a
	                        inner join (select isnull(b.stock_qty,0) as stock_qty,a.sale_price,a.in_price,a.unit_no,a.sale_tax,a.item_no,b.cost_price,a.in_stock_factor 
					                        from item as a left join wh_stock as b on a.item_no =b.item_no and b.branch_no=@ls_branch_no) as b
		                        on a.OfflineItemNo= b.item_no
							where a.tenantId = @tenantId and a.DeliveryNo=@delivery_id
	
                            declare @io_item_no varchar(13),
                                @io_qty1 decimal(14,4),
                                @in_stock_factor decimal(14,4),
                                @line_no int,
                                @io_remark1  varchar(200),
                                @io_remark2  varchar(200),
                                @io_unit_no  varchar(4),
                                @io_stock_qty decimal(14,4),
                                @io_sale_price decimal(14,4),
                                @io_in_price decimal(14,4),
                                @io_sale_tax decimal(14,4),
                                @io_cost_price decimal(14,4)
                            set @line_no=0
                            declare insert_cur cursor for 
		                        select item_no,unit_no,in_stock_factor,qty1,sale_price,in_price,stock_qty,sale_tax,cost_price from @item_info for read only
                            open insert_cur 
                            fetch  insert_cur into @io_item_no,@io_unit_no,@in_stock_factor,@io_qty1,@io_sale_price,@io_in_price,@io_stock_qty,@io_sale_tax,@io_cost_price
                            while @@fetch_status=0
                                begin
			                        set @line_no = @line_no+1
			                        select @lspriceType=isnull(max(system_value),'01') from sys_option where system_id='PriceIOR'
			                        exec pr_esc_get_itemprice @lspriceType,@io_item_no,null,@to_branch,@ls_real_io_price output
			                        set @total_amt=isnull(@total_amt,0)+@io_qty1*@ls_real_io_price
			                        INSERT INTO wh_inout_detail ( sheet_no, line_no, item_no,unit_no, unit_factor, in_qty, orgi_price, valid_price,sub_amt,sub_amt2,tax,is_tax, 
				                        current_salepx,current_inpx, num1, num2, num3,batch_no,other1 ) 
				                        select  @ls_sheet_io ,@line_no,@io_item_no,@io_unit_no,@in_stock_factor,@io_qty1,@io_cost_price,@ls_real_io_price,@io_qty1*@ls_real_io_price,
						                        @io_qty1*@io_cost_price,@io_sale_tax,0,@io_sale_price,@io_in_price,0.000,@ls_real_io_price,@io_sale_price,'',@io_stock_qty
                                fetch  insert_cur into  @io_item_no,@io_unit_no,@in_stock_factor,@io_qty1,@io_sale_price,@io_in_price,@io_stock_qty,@io_sale_tax,@io_cost_price
                            end
                            close insert_cur
	                        deallocate insert_cur
                            if  @ls_sheet_max_io='9999' set  @ls_sheet_max_io = '0'
                            if @dayflow_flag = 0
		                        update sys_sheet_no set sheet_value = @ls_sheet_max_io WHERE Lower ( sheet_id ) =Lower ( 'io' ) 
                            else  
		                        update sys_sheet_no_detail set value_id = @ls_sheet_max_io WHERE Lower ( sheet_no ) =Lower ( 'IO' ) and sheet_date=Convert(char(10),Getdate(),120)
		
                            update wh_inout_master set total_amt=@total_amt where sheet_no=@ls_sheet_io	
                            update wh_inout_master set  approve_flag='1', approve_id='1001', oper_date=getdate(),  
			                        work_date = convert(char(10), work_date, 120) + substring(convert(varchar, getdate(), 121), 11, 14) 
		                        where sheet_no=@ls_sheet_io
                        end"
                    },
                    new 
                    DbProcedure()
                    {
                        ExecuteIndex=17,
                        DropIfExists=true,
                        Name="pr_esc_devilery_to_transfer_return",
                        Remark="非ESHOP退货单仓库调拔，生成调拔单从原销售单Eshop仓库调入发货仓库",
                        CreateSQL=@"create proc pr_esc_devilery_to_transfer_return
								@tenantId varchar(20),
	                            @return_no varchar(20)
                            with encryption  as  
                            begin
                                declare @ls_sheet_max_io varchar(10),
                                    @ls_sheet_io char(14) ,
                                    @ls_cost_price decimal(14,4),
                                    @ls_real_io_price decimal(14,4),
                                    @ls_in_io_price decimal(14,4),
                                    @ls_out_io_price decimal(14,4),
                                    @lspriceType varchar(6),
                                    @total_amt decimal(14,4)
                            
                                declare @ls_branch_no varchar(10),@g_branch_no varchar(10),@to_branch varchar(10), @dayflow_flag bit
                                select @ls_branch_no = d_branch_no,@to_branch=branch_no from wh_inout_master where other2 in(select DeliveryNo from esc_order_delivery where tenantId = @tenantId and OrderNo in ( select OrderNo from esc_order_return where tenantId = @tenantId and ReturnNo=@return_no))
                                declare @return_date datetime
								select @return_date = ReturnDate from esc_order_return where tenantId = @tenantId and ReturnNo=@return_no
								if @return_date is null set @return_date = getdate()
                                if not exists(select system_value from sys_option where system_id='sheet_no_day' and system_value='1')
		                            set @dayflow_flag = 0
	                            else
		                            set @dayflow_flag = 1
	
                                if @dayflow_flag = 0
		                            select @ls_sheet_max_io = isnull(sheet_value,'0')+1 from sys_sheet_no where lower(sheet_id) ='io'
                                else
		                            select @ls_sheet_max_io= isnull(value_id,'0')+1 from sys_sheet_no_detail where sheet_date=convert(char(10),@return_date,120) and lower(sheet_no)=lower('io')
                                if  @ls_sheet_max_io is null
                                begin
		                            insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('IO',convert(char(10),@return_date,120),0)
		                            set @ls_sheet_max_io=1
                                end
                                select @g_branch_no =system_value from sys_option where system_id ='g_branch_no'
                                set @ls_sheet_io = 'IO'+left(rtrim(@g_branch_no),2)+convert(char(2),right(year(@return_date),2)) + right('100'+rtrim(convert(char(2),month(@return_date))),2)+right('100'+rtrim(convert(char(2),day(@return_date))),2) + right('1000'+ @ls_sheet_max_io,4)

	                            insert into wh_inout_master(sheet_no, work_date, trans_no, db_no, branch_no,d_branch_no,other2, total_amt, 
		                            inout_amt, coin_no, pay_date, approve_flag, oper_date, oper_id, display_flag,tax_amt,discount,other3 ) 
	                            values(@ls_sheet_io, @return_date, 'G', '-', @ls_branch_no,@to_branch,@return_no,@total_amt, 0.00, 'RMB', @return_date, '0',@return_date, '1001', '1',0.0000,0.0000,'微商城退货自动生成调拔单' )

	                            declare @item_info table(item_no varchar(20), qty1 decimal(18,4), qty2 decimal(18,4), price decimal(18,4), stock_qty decimal(18,4), 
		                            sale_price decimal(18,4),in_price decimal(18,4), unit_no varchar(10), sale_tax decimal(18,4),cost_price decimal(18,4), in_stock_factor varchar(20))
	
	                            insert into @item_info (item_no,qty1,qty2,price, stock_qty, sale_price, in_price,unit_no, sale_tax, cost_price,in_stock_factor)
		                            select a.OfflineItemId, a.Quantity,a.Quantity, a.Price, b.stock_qty, b.sale_price,b.in_price,b.unit_no, b.sale_tax,b.cost_price,b.in_stock_factor
		                            from esc_order_return_offline_detail a
	                            inner join (select isnull(b.stock_qty,0) as stock_qty,a.sale_price,a.in_price,a.unit_no,a.sale_tax,a.item_no,b.cost_price,a.in_stock_factor 
					                            from item as a left join wh_stock as b on a.item_no =b.item_no and b.branch_no=@ls_branch_no) as b
		                            on a.OfflineItemId= b.item_no
							    where a.tenantId = @tenantId and a.ReturnNo=@return_no
	
                                declare @io_item_no varchar(13),
                                    @io_qty1 decimal(14,4),
                                    @in_stock_factor decimal(14,4),
                                    @line_no int,
                                    @io_remark1  varchar(200),
                                    @io_remark2  varchar(200),
                                    @io_unit_no  varchar(4),
                                    @io_stock_qty decimal(14,4),
                                    @io_sale_price decimal(14,4),
                                    @io_in_price decimal(14,4),
                                    @io_sale_tax decimal(14,4),
                                    @io_cost_price decimal(14,4)
                                set @line_no=0
                                declare insert_cur cursor for 
		                            select item_no,unit_no,in_stock_factor,qty1,sale_price,in_price,stock_qty,sale_tax,cost_price from @item_info for read only
                                open insert_cur 
                                fetch  insert_cur into @io_item_no,@io_unit_no,@in_stock_factor,@io_qty1,@io_sale_price,@io_in_price,@io_stock_qty,@io_sale_tax,@io_cost_price
                                while @@fetch_status=0
                                    begin
			                            set @line_no = @line_no+1
			                            select @lspriceType=isnull(max(system_value),'01') from sys_option where system_id='PriceIOR'
			                            exec pr_esc_get_itemprice @lspriceType,@io_item_no,null,@to_branch,@ls_real_io_price output
			                            set @total_amt=isnull(@total_amt,0)+@io_qty1*@ls_real_io_price
			                            INSERT INTO wh_inout_detail ( sheet_no, line_no, item_no,unit_no, unit_factor, in_qty, orgi_price, valid_price,sub_amt,sub_amt2,tax,is_tax, 
				                            current_salepx,current_inpx, num1, num2, num3,batch_no,other1 ) 
				                            select  @ls_sheet_io ,@line_no,@io_item_no,@io_unit_no,@in_stock_factor,@io_qty1,@io_cost_price,@ls_real_io_price,@io_qty1*@ls_real_io_price,
						                            @io_qty1*@io_cost_price,@io_sale_tax,0,@io_sale_price,@io_in_price,0.000,@ls_real_io_price,@io_sale_price,'',@io_stock_qty
                                    fetch  insert_cur into  @io_item_no,@io_unit_no,@in_stock_factor,@io_qty1,@io_sale_price,@io_in_price,@io_stock_qty,@io_sale_tax,@io_cost_price
                                end
                                close insert_cur
	                            deallocate insert_cur
                                if  @ls_sheet_max_io='9999' set  @ls_sheet_max_io = '0'
                                if @dayflow_flag = 0
		                            update sys_sheet_no set sheet_value = @ls_sheet_max_io WHERE Lower ( sheet_id ) =Lower ( 'io' ) 
                                else  
		                            update sys_sheet_no_detail set value_id = @ls_sheet_max_io WHERE Lower ( sheet_no ) =Lower ( 'IO' ) and sheet_date=Convert(char(10),@return_date,120)
		
                                update wh_inout_master set total_amt=@total_amt where sheet_no=@ls_sheet_io	
                                update wh_inout_master set  approve_flag='1', approve_id='1001', oper_date=@return_date,  
			                            work_date = convert(char(10), work_date, 120) + substring(convert(varchar, @return_date, 121), 11, 14) 
		                            where sheet_no=@ls_sheet_io
                            end"
                    },
                    new 
                    DbProcedure()
                    {
                        ExecuteIndex=18,
                        DropIfExists=true,
                        Name="pr_esc_devilery_to_pos_rerurn",
                        Remark="ESHOP退货单确认收货后，写入主系统退货记录",
                        CreateSQL=@"create proc pr_esc_devilery_to_pos_rerurn 
						@tenantId varchar(20),
                        @return_no varchar(20),
                        @ls_branch_no varchar(10)
                    with encryption  as  
                    begin
	                    declare @g_branch_no varchar(20) 
	                    select @g_branch_no =system_value from sys_option where system_id ='g_branch_no'
	                    declare @sys_sheet_no char(1),@ls_sheet_max varchar(10),@ls_sheet char(14),@ls_check_no varchar(14),@ls_type_id int,@ls_check_branch varchar(100)
	                    declare @return_date datetime
	                    select @return_date = ReturnDate from esc_order_return where tenantId = @tenantId and ReturnNo=@return_no
	                    if @return_date is null set @return_date = getdate()
	                    if not exists(select system_value from sys_option where system_id='sheet_no_day' and system_value='1')
	                    begin
		                    set @sys_sheet_no='1'
	                    end
	                    else
	                    begin
		                    set @sys_sheet_no='2'
	                    end
	                    if @sys_sheet_no ='1'
		                    select @ls_sheet_max = IsNull ( sheet_value , '0' ) + 1 FROM sys_sheet_no WHERE Lower ( sheet_id ) =Lower ( 'BS' ) 
	                    else
		                    select @ls_sheet_max= IsNull ( value_id , '0' ) + 1 FROM sys_sheet_no_detail WHERE sheet_date=Convert(char(10),Getdate(),120) and Lower(sheet_no) =Lower('BS') 
	                    if  @ls_sheet_max is null
	                    begin
		                    insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('BS',Convert(char(10),Getdate(),120),0)
		                    set @ls_sheet_max=1
	                    end

	                    set @ls_sheet = 'BS'+left(rtrim(@g_branch_no),2)+CONVERT(CHAR(2),RIGHT(YEAR(@return_date),2)) + right('100'+RTRIM(CONVERT(CHAR(2),MONTH(@return_date))),2)+RTRIM(CONVERT(CHAR(2),DAY(@return_date))) + right('1000'+ @ls_sheet_max,4)
	                    insert into co_big_buy_sheet_master (sheet_no,branch_no,order_date,require_deliver_date,actual_deliver_date,reciever_id,oper_id,oper_date,saleman_no,vip_card,other1,other2,other3,approve_flag,approve_id,paid_amount,sale_way,tel,address)
	                    select  @ls_sheet,@ls_branch_no,@return_date,@return_date,@return_date,'1001','1001',@return_date,'1001',b.VipCardId,@return_no,b.CusName,'1 新单',0,'',0,'B','',''
	                    from esc_order_return as a
                        inner join esc_order_delivery b on a.tenantId = b.tenantId and b.OrderNo = a.OrderNo
	                    where  a.tenantId = @tenantId and a.ReturnNo=@return_no
	                    if @@error > 0
	                    begin
		                    goto error_label
	                    end
	                    insert into co_big_buy_sheet_detail (sheet_no,item_no,unit_no,buy_qnty,real_price,sale_price,vip_price,sale_money,other1,sale_tax,is_tax)
	                    select @ls_sheet,OfflineItemId,'unit'=(select unit_no from item where item_no=detail.OfflineItemId),Quantity,Price,Price,vip_price,Quantity*Price,'',item.sale_tax,'1'
	                   from esc_order_return_offline_detail as detail,
		                    item as item
	                    where OfflineItemId=item_no and tenantId = @tenantId and ReturnNo=@return_no
	                    if @@error > 0
	                    begin
		                    goto error_label
	                    end
	                   
	                    INSERT INTO co_big_buy_payrecord ( sheet_no, line_no, sale_way, pay_way, coin_no, coin_rate, pay_amt, oper_date, oper_id )
	                    select @ls_sheet,1,'A',case when o.PaymentType = 5 then 'E' else 'IA' end as pay_way,'RMB',1,r.ReturnAmount,r.ModifyTime,case when left(@tenantId,1) = 'D' then 'SMDC' else '1001' end as oper_id  
						from esc_order_return r left join esc_order o on r.TenantId=o.TenantId and r.OrderNo=o.OrderNo
						where r.ReturnNo=@return_no
	                    if @@error > 0
	                    begin
		                    goto error_label
	                    end
	                    if  @ls_sheet_max='9999' 
		                    set  @ls_sheet_max = '0'
    	                    if @sys_sheet_no ='1' 
		                       begin		                    
                                     update sys_sheet_no set sheet_value = @ls_sheet_max WHERE Lower(sheet_id) =Lower ('BS') 
                                end
                            else 
                                begin                            
                                    update sys_sheet_no_detail set value_id = @ls_sheet_max WHERE   sheet_date=Convert(char(10),Getdate(),120) and    Lower(sheet_no) =Lower('BS')
                                end
    	                    declare @line_no int,@offline_item_no varchar(13),@original_price decimal(14,4),@price decimal(14,4),@finished_qty decimal(14,4),@sum_amt decimal(14,4)
	                    declare cur cursor for select [LineNo],OfflineItemId,Price,Price,Quantity,Quantity*Price
	                    from esc_order_return_offline_detail as detail,
		                    item as item
	                    where OfflineItemId=item_no and tenantId = @tenantId and ReturnNo=@return_no
	                    open cur 
	                    fetch next from cur into @line_no,@offline_item_no,@original_price,@price,@finished_qty,@sum_amt
	                    while @@fetch_status=0 
	                    begin 
		                    insert into pos_t_saleflow(flow_id,flow_no,branch_no,item_no,source_price,sale_price,sale_qty,sale_amt,sale_way,oper_id,sale_man,oper_date,remote_flag)
		                    select @line_no,@ls_sheet,@ls_branch_no,@offline_item_no,@original_price,@price,@finished_qty,@sum_amt,'B',case when left(@tenantId,1) = 'D' then 'SMDC' else '1001' end as oper_id,'9999',@return_date,'0'
		                    if @@error > 0
		                    begin
			                    goto error_label
		                    end
		                    fetch next from cur into @line_no,@offline_item_no,@original_price,@price,@finished_qty,@sum_amt 
	                    end 
	                    close cur 
	                    deallocate cur 

	                    if @@error > 0
	                    begin
		                    goto error_label
	                    end 
                        declare @coin_rate decimal(18,9)    
                        select @coin_rate = coin_rate from ba_currency_info where coin_no = 'RMB'   
                        insert into pos_t_payflow(flow_id,flow_no,sale_amt,branch_no,pay_way, memo, sale_way,vip_no,coin_no,coin_rate,pay_amt,oper_date,oper_id,sale_man,exchange_flag, shift_date, shift_no,other1 )
                        select ROW_NUMBER() over(order by other1),q.* from (
                        select @ls_sheet flow_no,b.ReturnAmount,@ls_branch_no branch_no,case when p.PayType = 5 then 'E' else 'IA' end as pay_way, memo='IA' + cast(p.PayType as varchar(4)), 'B' sale_way, p.VipCardNo,'RMB' coin_no,@coin_rate coin_rate,abs(p.PayAmount) pay_amt,@return_date oper_date,case when left(@tenantId,1) = 'D' then 'SMDC' else '1001' end as oper_id ,'9999' sale_man,'0' exchange_flag,CONVERT(varchar(10),@return_date,120) shift_date,'A' shift_no, b.OrderNo other1
                        from  esc_order_return b 
                        inner join esc_order_payment p on b.tenantId = p.tenantId and p.OrderNo = b.OrderNo and p.Direction = 0 and p.ReturnNo=b.ReturnNo 
					    where b.tenantId = @tenantId and b.ReturnNo=@return_no) q

	                    if @@error > 0
	                    begin
		                    goto error_label
	                    end
	                    update co_big_buy_sheet_master set approve_flag='1', approve_id = '1001', oper_date=@return_date where (approve_flag is null or approve_flag<>'1') and sheet_no=@ls_sheet
	                    if @@error > 0
	                    begin
		                    goto error_label
	                    end
                        declare @wh_inout_sheet_no varchar(14)
                        select top 1 @wh_inout_sheet_no = sheet_no from wh_inout_master where other2 = @return_no
                        if(isnull(@wh_inout_sheet_no,'') <> '')
                        begin
                            execute pr_settle_posdaysum_iosheet @wh_inout_sheet_no,@return_date
                        end
	                    select 0
	                    return 
	                    error_label:
	                    select -1
	                    return 
                    end"
                    },
                    new 
                    DbProcedure()
                    {
                        ExecuteIndex=19,
                        DropIfExists=true,
                        Name="pr_esc_update_pay_password",
                        Remark="修改储值卡密码",
                        CreateSQL=@"create proc pr_esc_update_pay_password
	                                @card_id varchar(20), --卡号
	                                @pos_password varchar(10),--后台支付密码（未加密）
	                                @isvalidate_old_password int,--是否验证旧密码 (1 验证 0 不验证)
	                                @pos_old_password varchar(10),--后台支付密码（未加密）
	                                @res int output,--错误码（0为正常）
	                                @info varchar(100) output --返回信息
	                                 with encryption as begin 
		                                declare @card_status varchar(2),
		                                @card_no varchar(20),
		                                @temp_pos_old_payword varchar(10)
	
	                                    if (@card_id = '' or @card_id is null)
                                         begin
                                            select @info = '卡号不可为空',@res = -1
        	                                return
                                         end
		
		                                 begin		
			                                select @card_status = card_status,@card_no =card_id ,@temp_pos_old_payword = other3 from pos_saving_card_info with(nolock) where card_id=@card_id
		                                 end
		
		                                 if @@error<>0
		                                 begin
			                                  select @info = '服务器数据库访问异常',@res = 7
			                                  return
		                                 end
		 
		                                 if (@card_no = '' or @card_no is null)
		                                 begin
			                                select @info = '储值卡不存在',@res = -1
    		                                return
		                                 end
		 
		                                 if @card_status is null or @card_status <> '1'  
                                         begin  	
                                            select @info = '储值卡不存在，或已停用',@res = 21  	
                                            return   
                                         end 
         
                                         if(@isvalidate_old_password = 1)
                                         begin
                                            if(@temp_pos_old_payword<>@pos_old_password)
                                            begin
				                                select @info = '旧密码错误' ,@res = 22	
				                                return  
                                            end
                                         end
		                                 
		                                 update pos_saving_card_info set other3 =@pos_password where card_id = @card_id
		 
		                                  if @@error<>0
		                                  begin
			                                   select @info = '服务器数据库访问异常',@res = 7
			                                   return
                                          end
                                          select @info = '修改成功', @res = 0
                                          return
	                                end
                    "
                    },
                    new 
                    DbFunction()
                    {
                        ExecuteIndex=20,
                        DropIfExists=true,
                        Name="f_split",
                        Remark="f_split函数",
                        CreateSQL=@"create function [dbo].[f_split](@SourceSql varchar(8000),@StrSeprate varchar(10)) returns @temp table(val varchar(100)) as begin declare @i int set @SourceSql=rtrim(ltrim(@SourceSql)) set @i=charindex(@StrSeprate,@SourceSql) while @i>=1 begin  insert @temp values(left(@SourceSql,@i-1))  set @SourceSql=substring(@SourceSql,@i+1,len(@SourceSql)-@i)  set @i=charindex(@StrSeprate,@SourceSql) end if @SourceSql<>''  insert @temp values(@SourceSql) return end 
                    "
                    },
                                        new 
                    DbProcedure()
                    {
                        ExecuteIndex=21,
                        DropIfExists=true,
                        Name="pr_esc_card_charge_validate",
                        Remark="储值卡充值验证",
                        CreateSQL=@"create proc pr_esc_card_charge_validate
									@card_id varchar(20),
									@res int output,
									@info varchar(100) output
								with encryption as
								begin
									declare @card_pre varchar(10),  	
										@card_trail	varchar(10),  	
										@card_status char(1),
										@start_date	datetime,
										@end_date	datetime
									select @info = '',@res = 0,@card_id = ltrim(rtrim(@card_id))
									select @card_pre = isnull(max(system_value),'') from sys_option (nolock) where system_id = 'SAVECARD_PRE'  
									select @card_trail = isnull(max(system_value),'') from sys_option  (nolock)  where system_id = 'SAVECARD_TRAIL'  
									if exists(select system_value from sys_option (nolock) where (system_id='iccard_using' and system_value='2'))
									begin
										select @info = 'IC卡不允许线上充值',@res = -1
    									return
									end
									if left(@card_id,len(@card_pre)) = @card_pre
									begin
										select @card_id = right(@card_id,len(@card_id) - len(@card_pre))
									end
									if right(@card_id,len(@card_trail)) = @card_trail
									begin
										select @card_id = left(@card_id,len(@card_id) - len(@card_trail))
									end
									select @card_status = card_status, @start_date = card_start_date,@end_date = card_end_date
										from pos_saving_card_info where card_id=@card_id
									if @@error<>0
									begin
										select @info = '服务器数据库访问异常',@res = 7
										return
									end
									if @card_status is null or @card_status <> '1'  
									begin  	
										select @info = '您的会员卡号不存在，或已停止使用',@res = 21  	
										return   
									end  

									if not(convert(char(10),getdate(),120) >= convert(char(10),@start_date,120) 
											and convert(char(10),getdate(),120) <= convert(char(10),@end_date,120))  
									begin
										select @info = '您的会员卡已过期',@res = 22
										return
									end
   
									select @info = '验证成功', @res = 0
									return
								end
                    "
                    },
                                        new 
                    DbProcedure()
                    {
                        ExecuteIndex=22,
                        DropIfExists=true,
                        Name="pr_esc_vip_coupon_list",
                        Remark="获取会员电子券列表",
                        CreateSQL=@"create proc pr_esc_vip_coupon_list
                            @status int,--1未使用2已使用3已失效
                            @card_id  char(20),
                            @pageIndex int,
                            @pageSize int 
                            with encryption as
                            begin
                                declare @startIndex int,@endIndex int--查询参数
                                set @startIndex=(@pageIndex-1)*@pageSize+1 --开始位置
                                set @endIndex=@pageIndex*@pageSize --结束位置                               
                                if (@status = 1 or @status = 2)
                                begin
									select * from 
									(
									select ROW_NUMBER()over(order by CouponNo desc) id,* from (
									select CONVERT(int, c.entity_virtual_flag) as UseScene,CONVERT(int, c.cash_dsct_flag) as CouponType, a.coupon_no as CouponNo,c.coupon_name as CouponName,c.coupon_describe as CouponDescribe,
									case when c.cash_dsct_flag='1' then c.cash_amt else c.dsct_rate*0.1 end as CouponValue 
									,replace(convert(varchar(10),begin_date,120),'-','.') +'-'+ replace(convert(varchar(10),end_date,120),'-','.') as CouponExpiryDate
									from dzq_coupon_info a 
									inner join dzq_coupon_type c on a.coupon_type = c.coupon_type
									where 
									a.vip_no=@card_id 
									and a.status = @status and (case when @status=1 then convert(varchar(10),a.end_date,120) else convert(varchar(10),GETDATE(),120) end) >= convert(varchar(10),GETDATE(),120) ) a                                                                   
									) item
									where id between @startIndex and @endIndex
                                end
                                else if @status = 3
                                 begin
									select * from 
									(
									select ROW_NUMBER()over(order by CouponNo desc) id,* from (
									select CONVERT(int, c.entity_virtual_flag) as UseScene,CONVERT(int, c.cash_dsct_flag) as CouponType, a.coupon_no as CouponNo,c.coupon_name as CouponName,c.coupon_describe as CouponDescribe,
									case when c.cash_dsct_flag='1' then c.cash_amt else c.dsct_rate*0.1 end as CouponValue
									,replace(convert(varchar(10),begin_date,120),'-','.') +'-'+ replace(convert(varchar(10),end_date,120),'-','.') as CouponExpiryDate
									from dzq_coupon_info a 
									inner join dzq_coupon_type c on a.coupon_type = c.coupon_type
									where 
									a.vip_no=@card_id 
									and (a.status = @status or (a.status <>2 and convert(varchar(10),a.end_date,120) < convert(varchar(10),GETDATE(),120))) ) a                                                                   
									) item
									where id between @startIndex and @endIndex
                                end
                            end
                    "
                    },
                    new 
                    DbProcedure()
                    {
                        ExecuteIndex=23,
                        DropIfExists=true,
                        Name="pr_esc_coupon_det",
                        Remark="获取电子券详情",
                        CreateSQL=@"create proc pr_esc_coupon_det
								@coupon_no varchar(18)
								with encryption as
								begin

								DECLARE @itemCondition varchar(max),@strShopname varchar(max)
								DECLARE @tbCouponUsableCondition Table(CouponUsableCondition varchar(5000))
								DECLARE @tbCouponUsableTime Table(CouponUsableTime varchar(1000))

								SET @itemCondition = ''
								declare @entity_virtual_flag char(1),@limit_item_type  varchar(10),@coupon_type varchar(50)
										,@limit_item_type_name varchar(10)
										,@cash_dsct_flag char(1)
										,@cash_amt decimal(10,2)
										,@dsct_rate decimal(10,2)
										,@max_offset_amt decimal(10,2)
										,@paychah_need_over_amt decimal(10,2)
										,@branch_list varchar(5000)
										,@only_himself char(1)
										,@limit_specpx_item  char(1)
										,@limit_vippx_item  char(1)
										,@UsableTimeStr varchar(50)
										,@limit_week char(7)
										,@limit_time varchar(30)
								select @coupon_type=coupon_type from dzq_coupon_info where coupon_no=@coupon_no
								select @entity_virtual_flag = entity_virtual_flag ,@limit_item_type = limit_item_type 
								,@cash_dsct_flag = cash_dsct_flag
								,@cash_amt = cash_amt
								,@dsct_rate = dsct_rate
								,@max_offset_amt = max_offset_amt
								,@branch_list = branch_list
								,@paychah_need_over_amt = paychah_need_over_amt
								,@only_himself = only_himself
								,@limit_specpx_item = limit_specpx_item
								,@limit_vippx_item = limit_vippx_item
								,@limit_week = limit_week
								,@limit_time = '每日使用时间：'+left(limit_begin_time,2)+':'+right(limit_begin_time,2)+' - ' +left(limit_end_time,2)+':'+right(limit_end_time,2)
								from dzq_coupon_type where coupon_type=@coupon_type

								if @entity_virtual_flag ='1'  and (@limit_item_type='class' or @limit_item_type='*class')
									begin
										select top 6 @itemCondition = CASE WHEN LEN(@itemCondition)>0 then @itemCondition+','+ c.class_name ELSE  c.class_name END
										from pm_limit_item a
										inner join ba_cls_info c on a.item_no = c.class_no
										where sheet_no=@coupon_type
									end
								else if @entity_virtual_flag ='1' and @limit_item_type='item'
								 begin 
										select top 3 @itemCondition = CASE WHEN LEN(@itemCondition)>0 then @itemCondition+','+ c.item_name ELSE  c.item_name END
										from pm_limit_item a
										inner join item c on a.item_no = c.item_no
										where sheet_no=@coupon_type
								 end

								 else if @entity_virtual_flag ='2' and (@limit_item_type='class' or @limit_item_type='*class')
								 begin 
										select top 6 @itemCondition = CASE WHEN LEN(@itemCondition)>0 then @itemCondition+','+ c.ClassName ELSE  c.ClassName END
										from pm_limit_item a
										inner join esc_item_class c on a.item_no = c.ClassNo
										where sheet_no=@coupon_type
								 end

								 else if @entity_virtual_flag ='2' and @limit_item_type='item'
								 begin 
										select top 3 @itemCondition = CASE WHEN LEN(@itemCondition)>0 then @itemCondition+','+ c.ItemName ELSE  c.ItemName END
										from pm_limit_item a
										inner join esc_item c on a.item_no = c.ItemNo
										where sheet_no=@coupon_type
								 end
								   else if (@limit_item_type='brand' or @limit_item_type='*brand')
								 begin 
										select top 3 @itemCondition = CASE WHEN LEN(@itemCondition)>0 then @itemCondition+','+ c.brand_name ELSE  c.brand_name END
										from pm_limit_item a
										inner join ba_brand_info c on a.item_no = c.brand_no
										where a.sheet_no=@coupon_type
								 end
								  else if (@limit_item_type='depart' or @limit_item_type='*depart')
								 begin 
										select top 3 @itemCondition = CASE WHEN LEN(@itemCondition)>0 then @itemCondition+','+ c.depart_name ELSE  c.depart_name END
										from pm_limit_item a
										inner join ba_depart_info c on a.item_no = c.depart_no
										where a.sheet_no=@coupon_type
								 end
								  else if (@limit_item_type='sup' or @limit_item_type='*sup')
								 begin 
										select top 3 @itemCondition = CASE WHEN LEN(@itemCondition)>0 then @itemCondition+','+ c.sup_name ELSE  c.sup_name END
										from pm_limit_item a
										inner join ba_sup_info c on a.item_no = c.sup_no
										where a.sheet_no=@coupon_type
								 end
 
								 if isnull(@itemCondition,'') <> ''
								 begin
								 if len(@itemCondition)>100
									set @itemCondition = left(@itemCondition,100)+'..'

								select @limit_item_type_name = case when @limit_item_type like '%sup' then '供应商' 
								when @limit_item_type like '%class' then '商品类别'
								when @limit_item_type like '%item' then '商品'
								when @limit_item_type like '%brand' then '品牌'
								when @limit_item_type like '%depart' then '部门'
								 end
								 end

								if @entity_virtual_flag ='1' 
								begin 
								if @branch_list = '*'
								select @strShopname='所有门店可用'
								else
								select @strShopname = CASE WHEN LEN(@strShopname)>0 then @strShopname+','+branch_name ELSE branch_name END from ba_stock_info where len(branch_no)=2 and branch_no in (select ltrim(rtrim(val)) from dbo.f_split(@branch_list,','))

								 insert @tbCouponUsableCondition select '只允许在实体店使用,'+'仅限以下门店：'+@strShopname 
								end
								else if @entity_virtual_flag ='2'
								 insert @tbCouponUsableCondition select '只允许在微店使用'
 
								 if @cash_dsct_flag ='2' and isnull(@max_offset_amt,0) >0
								 insert @tbCouponUsableCondition select '折扣券最多抵付' + convert(varchar(14),@max_offset_amt)    
								 if @paychah_need_over_amt >0
								 insert @tbCouponUsableCondition select '支付超过'+convert(varchar(14),@paychah_need_over_amt)   +'元后才可用'  

								insert @tbCouponUsableCondition select '使用人群范围:'+ case when @only_himself = '1' then '仅限本人使用' else '不限制' end 

								if (@limit_specpx_item ='0' and @limit_vippx_item ='0')
									insert @tbCouponUsableCondition  select '不可用于购买特价商品和会员价商品'
								else if (@limit_specpx_item ='0' and @limit_vippx_item ='1')
									insert @tbCouponUsableCondition  select '不可用于购买特价商品'
    
								 if isnull(@itemCondition,'') <> ''
									insert @tbCouponUsableCondition select '本券仅限['+@limit_item_type_name+']：'+case when @limit_item_type like '*%' then '除' else '' end +@itemCondition+case when @limit_item_type like '*%' then '外' else '' end+'使用' 

								insert @tbCouponUsableTime select convert(varchar(10),begin_date,120) +' 至 '+ convert(varchar(10),end_date,120) from dzq_coupon_info a where a.coupon_no=@coupon_no

								if(isnull(@limit_week,'') <>'')
								insert @tbCouponUsableTime 
								select (case when @limit_week like '%0%' then '周日' else '' end
								+case when @limit_week like '%1%' then ',周一' else '' end 
								+case when @limit_week like '%2%' then ',周二' else '' end
								+case when @limit_week like '%3%' then ',周三' else '' end 
								+case when @limit_week like '%4%' then ',周四' else '' end 
								+case when @limit_week like '%5%' then ',周五' else '' end 
								+case when @limit_week like '%6%' then ',周六' else '' end )
								+'可用'
								else
									insert @tbCouponUsableTime select '周一至周日均不可用'
								insert @tbCouponUsableTime select @limit_time

								select CONVERT(int, @entity_virtual_flag) as UseScene,CONVERT(int, c.cash_dsct_flag) as CouponType, a.coupon_no as CouponNo,c.coupon_name as CouponName,c.coupon_describe as CouponDescribe,
								case when c.cash_dsct_flag='1' then c.cash_amt else c.dsct_rate*0.1 end as CouponValue 
								,replace(convert(varchar(10),begin_date,120),'-','.') +'-'+ replace(convert(varchar(10),end_date,120),'-','.') as CouponExpiryDate 
								,case when isnull(a.source,0)=8 then a.send_voucher_no else '' end as BuyVoucherNo
								,case when isnull(a.source,0)=8 and a.status='1' and a.create_date>= DATEADD(MONTH, -1, GETDATE()) then cast(1 as bit) else cast(0 as bit) end as DisplayRefundFlag 
								from dzq_coupon_info a 
								inner join dzq_coupon_type c on a.coupon_type = c.coupon_type
								where a.coupon_no=@coupon_no

								select * from @tbCouponUsableCondition

								select * from @tbCouponUsableTime
								end
                    "
                    },
                    new 
                    DbProcedure()
                    {
                        ExecuteIndex=24,
                        DropIfExists=true,
                        Name="pr_esc_send_coupon",
                        Remark="发电子券",
                        CreateSQL=@"create procedure pr_esc_send_coupon 
								(@vip_no varchar(20),
								@coupon_type varchar(8),
								@send_qty int, @source int,
								@order_no varchar(20),
							    @branch_no varchar(6),
								@info varchar(255) output,
								@res int output
								)
                                 with encryption as
                                begin
									if(isnull(@order_no,'') <> '' and exists (select 1 from dzq_coupon_info where coupon_type = @coupon_type and vip_no = @vip_no and send_voucher_no=@order_no))
									begin
										select @info = '',@res = 1
										return;
									end
	                                declare @flow_no_max varchar(10),@coupon_no varchar(20),@valid_active_way char(1), @valid_day int, @notify_way char(1), @i int
	                                declare @begin_date datetime, @end_date datetime, @fix_start_time datetime, @fix_end_time datetime	
	
	                                --生成电子券编号	
	                                declare @flow_no varchar(20) 
	                                select @flow_no = option_val from es_option where option_key='es_coupon_serial_com_no'  
                                    if @flow_no is null
                                    begin
                                        insert es_option(option_key,option_name,option_val,update_time)
                                        select 'es_coupon_serial_com_no'  ,'es_coupon_serial_com_no'  ,'0',getdate()
                                        set @flow_no = '0'
                                    end
	                                if convert(int,CONVERT(decimal(12,2) ,@flow_no))+ @send_qty > 999999 
	                                begin 
		                                set @flow_no=0 
	                                end 
	                                update  es_option set option_val = convert(int,CONVERT(decimal(12,2) ,@flow_no))+ @send_qty where option_key='es_coupon_serial_com_no'
	
	                                --生效时间	
	                                select @valid_active_way = valid_active_way, @valid_day = valid_day, @fix_start_time = isnull(fix_start_time,''), @fix_end_time = isnull(fix_end_time,''), @notify_way = send_msg from dzq_coupon_type where coupon_type = @coupon_type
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
									if(isnull(@order_no,'') = '')
										set @order_no = case when @source=0 then 'DO' when @source=1 then 'VIP'  when @source=2 then 'IE' when @source=3 then '每日领券' when @source=4 then '每周领券' when @source=5 then '每月领券' when @source=10 then '生日赠券' else '' end
	                                set @i = 0
	                                while @i < @send_qty
	                                begin		
		                                set @coupon_no = 'ED' + convert(varchar(4),getdate(),12) + right('0000' + convert(varchar,round(9999*rand(),0)),4) + RIGHT('000000' + CONVERT(varchar,convert(int,CONVERT(decimal(12,2) ,@flow_no)) + @i),6)	
		                                insert into dzq_coupon_info
		                                (coupon_no,coupon_type,vip_no,begin_date,end_date,status,send_date,send_branch_no,send_voucher_no,use_date,use_branch_no,use_flow_no,create_date,notify_way,other1,other2,other3,source)
		                                values (@coupon_no,@coupon_type,@vip_no,@begin_date,@end_date,'1',GETDATE(),@branch_no,@order_no,null,null,null,GETDATE(),@notify_way,null,null,null,@source)
	                                set @i = @i+1
	                                end
									if @@error<> 0
									begin
										select @info = '服务器数据库访问异常(赠送失败)',@res = -1
										return
									end
									select @info = '',@res = 0
                                end
                    "
                    },
                    new 
                    DbProcedure()
                    {
                        ExecuteIndex=25,
                        DropIfExists=true,
                        Name="pr_esc_offline_item_price_pf",
                        CreateSQL = @"create proc pr_esc_offline_item_price_pf
                            @tenantId varchar(20), 
                            @operdate  datetime,
                            @currtime datetime,
                            @itemnolist  varchar(4000) 
                            as 
                            begin  
							if not object_id('tempdb..#itemprice_pf') is null
                            drop table #itemprice_pf
                            create table #itemprice_pf --创建临时表#itemprice_pf
                            (
                                SchemeNo  char(1) not null,
                                OfflineItemNo varchar(20) not null,
                                branch_no varchar(10) not null,
                                Price  decimal(14,4),
								OriginalPrice  decimal(14,4)
                            )
							create index idx_t_itemprice_pf on #itemprice_pf(SchemeNo, OfflineItemNo,branch_no)
							
								insert #itemprice_pf (SchemeNo,OfflineItemNo,Price,branch_no,OriginalPrice)
								select  distinct vt.sale_way as SchemeNo, va.OfflineItemNo as OfflineItemNo,
										Price = CASE 
												WHEN vt.sale_way = '*' THEN CASE WHEN isnull(ib.base_price,0) > 0 THEN ib.base_price ELSE isnull(item.base_price,0) END	--批发默认价
												WHEN vt.sale_way = '1' THEN CASE WHEN isnull(ib.vip_price,0) > 0 THEN ib.vip_price ELSE isnull(item.vip_price,0) END 	--会员价 
												WHEN vt.sale_way = '2' THEN CASE WHEN isnull(ib.base_price,0) > 0 THEN ib.base_price ELSE isnull(item.base_price,0) END	--批发价 					        
												WHEN vt.sale_way = '3' THEN CASE WHEN isnull(bs.sale_price,0) > 0 THEN bs.sale_price ELSE isnull(item.sale_price,0) END  --零售价					            
												WHEN vt.sale_way = '5' THEN item.num1								--销售价1					            
												WHEN vt.sale_way = '6' THEN item.num2								--销售价2					            
												WHEN vt.sale_way = '7' THEN item.num3								--销售价3						            
												WHEN vt.sale_way = '8' THEN item.num4								--销售价4					            
												WHEN vt.sale_way = '9' THEN item.num5								--销售价5					            
											END
	                            ,si.ShopNo as branch_no,OriginalPrice = isnull(bs.sale_price,item.sale_price)
								from esc_shop_subitem si 
								inner join esc_subitem_map va on si.TenantId = va.TenantId and si.SubItemNo=va.SubItemNo 
								inner join item on va.OfflineItemNo = item.item_no  
								inner join (
											select sale_way='*'
											union
											select sale_way='1'
											union					
											select sale_way='2'
											union
											select sale_way='3'
											union
											select sale_way='5'
											union
											select sale_way='6'
											union
											select sale_way='7'
											union
											select sale_way='8'
											union
											select sale_way='9') vt ON (1=1)
								left join item_branch ib on ib.item_no = va.OfflineItemNo and ib.branch_no = si.ShopNo  
								left join ba_branch_sale_price bs on bs.item_no = va.OfflineItemNo and bs.branch_no = si.ShopNo and bs.statue='Y' 
								inner join esc_shop shop on shop.TenantId = si.TenantId and shop.ShopNo = si.ShopNo and shop.Enabled=1 
								where si.TenantId = @tenantId and (ib.oper_date>=@operdate or item.oper_date >= @operdate or bs.oper_date >= @operdate or si.ModifyTime>=@operdate or shop.ModifyTime>=@operdate) and (isnull(@itemnolist,'') ='' or item.item_no in (select val from dbo.f_split(@itemnolist,',')))
								
							update a 
                            set Price=b.Price,OriginalPrice = b.OriginalPrice,ModifyTime = @currtime
                            from esc_offline_item_price a 
                            inner join #itemprice_pf b on a.ShopNo = b.branch_no and a.SchemeNo = b.SchemeNo and a.OfflineItemNo = b.OfflineItemNo and a.TenantId = @tenantId 
							where a.Price !=b.Price or a.OriginalPrice != b.OriginalPrice 

							insert esc_offline_item_price (Id,TenantId,ShopNo,SchemeNo,OfflineItemNo,Price,OriginalPrice,ModifyTime)
                            select lower(REPLACE(NEWID(),'-','')),@tenantId, branch_no,SchemeNo,OfflineItemNo,Price,Price,@currtime
                            from #itemprice_pf b
                            where not exists (select 1 from esc_offline_item_price a where a.ShopNo = b.branch_no and a.SchemeNo = b.SchemeNo and a.OfflineItemNo = b.OfflineItemNo and a.TenantId = @tenantId)
                            drop table #itemprice_pf
                            end"
                },
                new DbProcedure()
                {
                    ExecuteIndex=26,
                    DropIfExists=true,
                    Name="pr_esc_offline_item_stock",
                    CreateSQL = @"create proc pr_esc_offline_item_stock
                            @tenantId varchar(20), 
                            @currtime datetime
                            as 
                            begin  
							if not object_id('tempdb..#itemstock') is null
								 drop table #itemstock
								 create table #itemstock --创建临时表#Tmp
								 (
									item_no  varchar(13)  not null,
									branch_no  varchar(6),
									stock_qty  decimal(14,6)   
								)

								create index idx_t_retFindReports on #itemstock(item_no, branch_no)

								if not object_id('tempdb..#ShopNo') is null
								  drop table #ShopNo
								select ShopNo into #ShopNo from esc_shop_item where TenantId = @tenantId and [Enabled]=1 group by ShopNo

								declare @days int
								declare @upmode varchar(20), @begin_date datetime, @match_right_len int, @now_date datetime

								set @days = 1  /*表示必须3天内日结过，这样能减少计算的数据量*/
								select @now_date = GETDATE() 
								select @begin_date = convert(char(10), dateadd(dd, -@days, @now_date), 120)

								/*先计算商品*/
								if not object_id('tempdb..#titem') is null
								  drop table #titem
								select item_no into #titem from item with(nolock) 
								where  item.sale_type<>3 and item.stock_flag=1 and isnull(item.item_son_no,'') = '' and exists (select 1 from esc_subitem_map where TenantId=@tenantId and item.item_no = OfflineItemNo)
								union
								select item_son.item_no  
								from item item_son with(nolock) 
								inner join item with(nolock) on item.item_son_no = item_son.item_no
								where isnull(item.item_son_no,'') <> '' and item.sale_type<>3 and item.stock_flag=1 
								and exists (select 1 from esc_subitem_map where TenantId=@tenantId and item.item_no = OfflineItemNo) 
								create index idx_titem_item_no on #titem(item_no)

								/*
								实时库存数量 = 当前库存数量 + 已日结出库数量 - 本身前台销售数量 - 母商品销售数量 * 因子
								*/

								/*先取出库存 + 已日结数量*/
								insert #itemstock
								select a.item_no, a.branch_no, a.stock_qty
								from wh_stock a with(nolock)
								inner join #titem t on a.item_no = t.item_no
								inner join #ShopNo s on a.branch_no = s.ShopNo

								if not object_id('tempdb..#tinoutttl') is null
								  drop table #tinoutttl
								select a.item_no, a.branch_no,  qty = isnull(sum(a.real_qty), 0)
								  into #tinoutttl
								  from #titem t
								 inner join wh_inout_flow a with(nolock, index(idex_wh_inout_flow)) on t.item_no = a.item_no  
								 and a.oper_date >= @begin_date   and a.trans_no = 'S'
								 group by a.item_no, a.branch_no
								create index idx_tinoutttl on #tinoutttl(item_no, branch_no)

								update x set stock_qty = x.stock_qty + b.qty
								  from #itemstock x
								 inner join #tinoutttl b on x.item_no = b.item_no and x.branch_no = b.branch_no


								/*取出自己的销售并扣除*/
								update #itemstock set stock_qty = stock_qty - a.qty
								  from 
								(
								  select a.item_no, a.branch_no, qty = sum( a.sale_qty + a.giv_qty - a.ret_qty ) 
									from pos_daysum a
								   inner join #itemstock z
									  on a.item_no = z.item_no
								   inner join item b
									  on a.branch_no = z.branch_no
									 and b.bind_flag <> '1' 
									 and b.item_no = a.item_no 
								   where a.oper_date >= @begin_date
								   group by a.item_no, a.branch_no
								) a, #itemstock x
								 where a.item_no = x.item_no
								   and a.branch_no = x.branch_no

								/*取出母商品的销售并扣除*/
								declare @tz table(m_item_no varchar(13), branch_no varchar(6), z_item_no varchar(13), item_son_qty decimal(18,8), primary key(m_item_no, branch_no))
								insert @tz
								select m_item_no = b.item_no, z.branch_no, z_item_no = z.item_no, item_son_qty = b.item_son_qty
								from item b
								 inner join #itemstock z  on b.item_son_no = z.item_no and b.bind_flag = '1' 
								 group by b.item_no, z.branch_no,z.item_no,  b.item_son_qty

								declare @tt1 table(item_no varchar(13), branch_no varchar(6), qty decimal(16,6), primary key(item_no, branch_no))
								insert @tt1
								select b.z_item_no, a.branch_no, qty = sum( ( a.sale_qty + a.giv_qty - a.ret_qty ) * b.item_son_qty ) 
									from pos_daysum a
								   inner join @tz b
									  on a.item_no = b.m_item_no
									 and a.branch_no = b.branch_no
								   where a.oper_date >= @begin_date
								   group by b.z_item_no, a.branch_no


								update #itemstock set stock_qty = stock_qty - a.qty
								  from @tt1 a, #itemstock x
								 where a.item_no = x.item_no
								   and a.branch_no = x.branch_no


								/*取出捆绑单母商品的销售并扣除*/
								update #itemstock set stock_qty = stock_qty - a.qty
								  from 
								(
								 select z.item_no, a.branch_no, qty = sum( ( a.sale_qty + a.giv_qty - a.ret_qty ) * d.qty ) 
									from #itemstock z, wh_bind_detail d, wh_bind_master m, pos_daysum a
								   where z.item_no = d.item_no
									 and d.sheet_no = m.sheet_no
									 and m.bind_flag = 'B'
									 and m.approve_flag = '1'
									 and m.item_no = a.item_no 
									 and z.branch_no = a.branch_no
									 and a.oper_date >= @begin_date
								   group by z.item_no, a.branch_no
								) a, #itemstock x
								 where a.item_no = x.item_no
								   and a.branch_no = x.branch_no

								declare @orderVlid_day int
								select @orderVlid_day = convert(integer, isnull(max(system_value), '30')) from sys_option where system_id = 'Order_Valid_Day'
								select @begin_date = convert(char(10), dateadd(dd, -@orderVlid_day, (select nowdate from v_nowdate )), 120)

								/*扣减输入了子商品的已保存未审核的销售单的数量*/
								declare @sosale TABLE (item_no varchar(13),branch_no varchar(6),qty decimal(18,4),primary key(item_no, branch_no))
								 insert @sosale
								 select z.item_no, z.branch_no, qty = isnull(sum(d.sale_qty), 0)
								   from #itemstock z
								   inner join co_salesheet_detail d on d.item_no = z.item_no
								   inner join co_salesheet m on m.sheet_no = d.sheet_no and m.branch_no = z.branch_no
								   where m.approve_flag = '0' and (m.sheet_no like 'GO%' or m.sheet_no like 'SO%')

								   and m.work_date > @begin_date
								   group by z.item_no, z.branch_no
								update #itemstock set stock_qty = stock_qty - a.qty
								  from @sosale a, #itemstock x
								 where a.item_no = x.item_no
								   and a.branch_no = x.branch_no
								/*扣减输入了母商品的已保存未审核的销售单的数量*/
								declare @zmsale TABLE (item_no varchar(13),branch_no varchar(6),qty decimal(18,4),primary key(item_no, branch_no))
								 insert @zmsale
								 select z.item_no, z.branch_no, qty = isnull(sum(d.sale_qty * bi.item_son_qty), 0)
								   from #itemstock z
								   inner join item bi on bi.item_son_no = z.item_no and bi.bind_flag = '1'
								   inner join co_salesheet_detail d on d.item_no = bi.item_no
								   inner join co_salesheet m on m.sheet_no = d.sheet_no and m.branch_no = z.branch_no
								   where m.approve_flag = '0' and (m.sheet_no like 'GO%' or m.sheet_no like 'SO%')

								   and m.work_date > @begin_date
								   group by z.item_no, z.branch_no
								update #itemstock set stock_qty = stock_qty - a.qty
								  from @zmsale a, #itemstock x
								 where a.item_no = x.item_no
								   and a.branch_no = x.branch_no
								/*扣减输入了子商品的已保存未审核的调拨单的数量*/
								declare @iosale TABLE (item_no varchar(13),branch_no varchar(6),qty decimal(18,4),primary key(item_no, branch_no))
								 insert @iosale
								 select z.item_no, z.branch_no, qty = isnull(sum(d.in_qty), 0)
									from #itemstock z
								   inner join wh_inout_detail d on d.item_no = z.item_no
								   inner join wh_inout_master m on m.sheet_no = d.sheet_no and m.branch_no = z.branch_no
								   where m.approve_flag = '0'   
								and left(m.sheet_no,2) = 'IO'

								   and m.work_date > @begin_date
								   group by z.item_no, z.branch_no
								update #itemstock set stock_qty = stock_qty - a.qty
								  from @iosale a, #itemstock x
								 where a.item_no = x.item_no
								   and a.branch_no = x.branch_no
								/*扣减输入了子商品的已保存未审核的配送出库单的数量*/
								declare @allotqty TABLE (item_no varchar(13),branch_no varchar(6),qty decimal(18,4),primary key(item_no, branch_no))
								 insert @allotqty
								 select z.item_no, z.branch_no, qty = isnull(sum(case when m.sheet_no like 'MO%' then -allot_qty else real_qty end), 0)
									from #itemstock z
								   inner join wh_allot_detail d on d.item_no = z.item_no
								   inner join wh_allot_master m on m.sheet_no = d.sheet_no and (m.source_branch = z.branch_no or m.target_branch = z.branch_no)
								   where m.approve_flag = '0' 

								   and m.work_date > @begin_date
								   group by z.item_no, z.branch_no
								update #itemstock set stock_qty = stock_qty - a.qty
								  from @allotqty a, #itemstock x
								 where a.item_no = x.item_no
								   and a.branch_no = x.branch_no

								if (select system_value from sys_option where system_id = 'rtstock_kj_orderqty') = '1' /*计算实时库存时扣减掉订单数量*/
								begin

								/*扣减输入了子商品的未做销售单的销售订单的数量*/
								declare @sssale1 TABLE (item_no varchar(13),branch_no varchar(6),qty decimal(18,4),primary key(item_no, branch_no))
								insert @sssale1
								 select z.item_no, z.branch_no, qty = isnull(sum(d.order_qty), 0)
									from #itemstock z
								   inner join co_order_detail d on d.item_no = z.item_no
								   inner join co_order_master m on m.sheet_no = d.sheet_no and m.branch_no = z.branch_no
									left join co_salesheet so on so.voucher_no = m.sheet_no
								   where so.sheet_no is null
									 and m.approve_flag = '1' AND m.trans_no = 'S'
									 and m.work_date > @begin_date
								   group by z.item_no, z.branch_no

								update #itemstock set stock_qty = stock_qty - a.qty
								  from @sssale1 a, #itemstock x
								 where a.item_no = x.item_no
								   and a.branch_no = x.branch_no

								/*扣减输入了母商品的未做销售单的销售订单的数量*/
								declare @sssale2 TABLE (item_no varchar(13),branch_no varchar(6),qty decimal(18,4),primary key(item_no, branch_no))
								insert @sssale2
								 select z.item_no, z.branch_no, qty = isnull(sum(d.order_qty * bi.item_son_qty), 0)
								   from #itemstock z
								  inner join item bi on bi.item_son_no = z.item_no and bi.bind_flag = '1'
								  inner join co_order_detail d on d.item_no = bi.item_no
								  inner join co_order_master m on m.sheet_no = d.sheet_no and m.branch_no = z.branch_no
								   left join co_salesheet so on so.voucher_no = m.sheet_no
								  where so.sheet_no is null
									and m.approve_flag = '1' and m.trans_no = 'S'
									and m.work_date > @begin_date
								  group by z.item_no, z.branch_no

								update #itemstock set stock_qty = stock_qty - a.qty
								  from @sssale2 a, #itemstock x
								 where a.item_no = x.item_no
								   and a.branch_no = x.branch_no
								end

								/*不管理库存商品返回99999999库存*/

								insert #itemstock
								select item.item_no, s.ShopNo,99999999 as stock_qty
								from item with(nolock) 
								inner join #ShopNo s on 1=1
								left join #itemstock a on item.item_no = a.item_no and s.ShopNo = a.branch_no
								where a.item_no is null and item.stock_flag='0' 
								and exists (select 1 from esc_subitem_map m 
								inner join esc_subitem sub on sub.TenantId = m.TenantId and sub.SubItemNo = m.SubItemNo
								inner join esc_shop_item si on si.TenantId = sub.TenantId and si.ItemNo = sub.ItemNo
								where m.TenantId=@tenantId and item.item_no = m.OfflineItemNo and s.ShopNo= si.ShopNo and si.Enabled=1
								)

								/*捆绑母商品返回库存*/
								insert #itemstock
								select item.item_no, s.ShopNo,round(c.stock_qty/item.item_son_qty,2) as stock_qty
								from item with(nolock) 
								inner join #ShopNo s on 1=1
								inner join #itemstock c on c.item_no = item.item_son_no and s.ShopNo = c.branch_no
								left join #itemstock a on item.item_no = a.item_no and s.ShopNo = a.branch_no
								where a.item_no is null and item.bind_flag='1' and item.item_son_qty >0 
								and exists (select 1 from esc_subitem_map m 
								inner join esc_subitem sub on sub.TenantId = m.TenantId and sub.SubItemNo = m.SubItemNo
								inner join esc_shop_item si on si.TenantId = sub.TenantId and si.ItemNo = sub.ItemNo
								where m.TenantId=@tenantId and item.item_no = m.OfflineItemNo and s.ShopNo= si.ShopNo and si.Enabled=1
								)
								--select * from #itemstock

								 insert esc_deleted_keys (Id,ObjectType,KeyVal,DeleteTime,TenantId)
								 select lower(REPLACE(NEWID(),'-','')),20,a.Id, @currtime ,@tenantId from esc_offline_item_stock a
								 where a.TenantId = @tenantId and not exists (select 1 from #itemstock i where i.branch_no = a.ShopNo and i.item_no = a.OfflineItemNo)       
	
								 delete a from esc_offline_item_stock a
								 where a.TenantId = @tenantId and not exists (select 1 from #itemstock i where i.branch_no = a.ShopNo and i.item_no = a.OfflineItemNo)              
	                
						 
								update a 
								set StockQty=b.stock_qty,ModifyTime = @currtime
								from esc_offline_item_stock a 
								inner join #itemstock b on a.ShopNo = b.branch_no and a.OfflineItemNo = b.item_no and a.TenantId = @tenantId 
								where a.StockQty <> isnull(b.stock_qty,0)  

								insert esc_offline_item_stock (Id,TenantId,ShopNo,OfflineItemNo,StockQty,ModifyTime)
								select lower(REPLACE(NEWID(),'-','')),@tenantId, rtrim(branch_no),item_no,isnull(b.stock_qty,0),@currtime
								from #itemstock b
								where not exists (select 1 from esc_offline_item_stock a where a.ShopNo = b.branch_no and a.OfflineItemNo = b.item_no and a.TenantId = @tenantId)
                            end"
                },
                new DbProcedure()
                {
                    ExecuteIndex=27,
                    DropIfExists=true,
                    Name="pr_esc_offline_item_bigunit_factor",
                    CreateSQL = @"create proc pr_esc_offline_item_bigunit_factor
								@tenantId varchar(20), 
								@currtime datetime
								as 
								begin
										select distinct rtrim(a.item_no) as OfflineItemNo, rtrim(a.in_stock_unit) as BigUnitNo, a.in_stock_factor as Factor
										into #itembigunitfactor
										from item a inner join esc_subitem_map b on a.item_no = b.OfflineItemNo and @tenantId = b.TenantId 
										where in_stock_factor>1 and ISNULL(in_stock_unit,'') <> '' 

										insert esc_deleted_keys (Id,ObjectType,KeyVal,DeleteTime,TenantId)
										select lower(REPLACE(NEWID(),'-','')),21,a.Id, @currtime ,@tenantId from esc_offline_item_unit_factor a
										where a.TenantId = @tenantId and not exists (select 1 from #itembigunitfactor i where i.OfflineItemNo = a.OfflineItemNo)       

										delete a from esc_offline_item_unit_factor a
										where a.TenantId = @tenantId and not exists (select 1 from #itembigunitfactor i where i.OfflineItemNo = a.OfflineItemNo)              

										update a 
										set BigUnitNo=b.BigUnitNo,Factor = b.Factor,ModifyTime = @currtime
										from esc_offline_item_unit_factor a 
										inner join #itembigunitfactor b on a.OfflineItemNo = b.OfflineItemNo and a.TenantId = @tenantId 
										where a.BigUnitNo <> b.BigUnitNo or a.Factor <> b.Factor

										insert esc_offline_item_unit_factor (Id,TenantId,OfflineItemNo,BigUnitNo,Factor,ModifyTime)
										select lower(REPLACE(NEWID(),'-','')) as Id,@tenantId as tenantId, b.OfflineItemNo,b.BigUnitNo,b.Factor,@currtime as ModifyTime
										from #itembigunitfactor b
										where not exists (select 1 from esc_offline_item_unit_factor a where a.TenantId = @tenantId and a.OfflineItemNo = b.OfflineItemNo)

										drop table #itembigunitfactor
								 end"
                },
                new 
                    DbProcedure()
                    {
                        ExecuteIndex=28,
                        DropIfExists=true,
                        Name="pr_esc_create_cust_dj",
                        CreateSQL=@"create proc pr_esc_create_cust_dj
								   @sheet_no      varchar(14) ,@sheet_amt decimal(9,4)
								as
								begin
								/* 使用方法：
								exec pr_esc_create_cust_dj 'DJ002501160001'，20
								*/	
								declare @branch_no      varchar(6),
										@cust_no		varchar(8),
										@sheet_no_day char(1),
										@dj_sheet_no  varchar(14),
										@sheet_value int,
										@i int        
								select @i=COUNT(1)  from  ac_charge_master where  remark =@sheet_no
								if @i>0 and @sheet_amt>0
								return       
								select @branch_no=branch_no, @cust_no=sup_no from co_order_master where sheet_no =@sheet_no
								select @sheet_no_day = isnull(system_value,'0') from sys_option where system_id = 'sheet_no_day'
									IF @sheet_no_day = '0' 
										SELECT @sheet_value = Convert(numeric(10),IsNull(Max(sheet_value),'0') + 1)
										FROM sys_sheet_no
										WHERE Lower(sheet_id) = Lower('DJ')
									ELSE
										SELECT @sheet_value = Convert(numeric(10),IsNull(Max(value_id),'0') + 1)
										FROM sys_sheet_no_detail
										WHERE Lower(sheet_no) = Lower('DJ') AND convert(varchar(10),sheet_date,120) = convert(varchar(10),getdate(),120) ;
									IF @sheet_value > 9999 set @sheet_value = 0
									IF @sheet_no_day = '0'
										update sys_sheet_no set sheet_value = @sheet_value  where sheet_id = 'DJ'
									ELSE
									begin
										update sys_sheet_no_detail set value_id = @sheet_value WHERE Lower(sheet_no) = Lower('DJ') AND convert(varchar(10),sheet_date,120) = convert(varchar(10),getdate(),120)
										if @@rowcount = 0
											insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('DJ',convert(char(10),getdate(),120),@sheet_value)
									end
									set  @dj_sheet_no = 'DJ00' + substring(convert(char(10),getdate(),112),3,6)   + right('00000' + convert(varchar,@sheet_value),4)

								   --begin tran tru_table
									if @sheet_amt >0
									begin
										update co_order_master set paid_amt=@sheet_amt, approve_flag ='1',approve_id='1001' where sheet_no=@sheet_no 
									 if @@error <> 0
									 begin
									   --print '审核客户订单失败'
									   --rollback
									  return
									 end 
									end
	 
									 insert ac_charge_master(sheet_no,work_date,sup_no,sup_type,inout_flag,pay_date,oper_id,oper_date,remark,approve_flag,branch_no)
									 select @dj_sheet_no,GETDATE(),@cust_no,'3','1',GETDATE(),'1001',GETDATE(),@sheet_no,'0',@branch_no
									if @@error <> 0
									begin
									  --print '插入客户定金单主表失败'
									  --rollback
									  return
									end 

								   insert ac_charge_detail(sheet_no,line_no,charge_no,sub_amt,num1,num2,num3)
									select @dj_sheet_no,'1','DJ',@sheet_amt,0,0,0
									if @@error <> 0
									begin
									   --print '插入客户定金单明细表失败'
									   --rollback
									   return
									end 
       
									update ac_charge_master set approve_flag ='1',approve_id='1001' where sheet_no=@dj_sheet_no
									if @@error <> 0
									 begin
									   --print '审核客户定金单失败'
									   --rollback
									  return
									end 
								   --commit tran tru_table
								end  "
                    },
                    new 
                    DbProcedure()
                    {
                        ExecuteIndex=29,
                        DropIfExists=true,
                        Name="pr_esc_auto_paysheet",
                        CreateSQL=@"create procedure pr_esc_auto_paysheet 
								@sheet_no     varchar(8000)         --传入要生成单号的单据
								as begin
								declare @voucher_no char(14),@cust_no char(10),@sheet_amt decimal(14,4)
								declare @pay_no char(14)
								exec pr_get_sheetno 'CP','00' ,@pay_no OUTPUT
								DECLARE @delimiter CHAR(1) = ','
								-- 添加首尾分隔符确保完整解析

								SET @sheet_no = @delimiter + @sheet_no + @delimiter
								-- 生成数字辅助表 (1-1000)
								;WITH Numbers AS (
									SELECT TOP (LEN(@sheet_no)) 
										ROW_NUMBER() OVER (ORDER BY (SELECT NULL)) AS N
									FROM sys.objects o1, sys.objects o2
								),
								SplitPositions AS (
									SELECT 
										N AS StartPos,
										CHARINDEX(@delimiter, @sheet_no, N + 1) AS EndPos
									FROM Numbers
									WHERE 
										SUBSTRING(@sheet_no, N, 1) = @delimiter
										AND CHARINDEX(@delimiter, @sheet_no, N + 1) > 0)
        

								SELECT  'voucher_no'=SUBSTRING(@sheet_no, StartPos + 1, EndPos - StartPos - 1) 
									into #t
								FROM SplitPositions

								 declare ls_voucher_no cursor for
									select voucher_no from  #t 
    
									open ls_voucher_no
									fetch ls_voucher_no into @voucher_no
									while  @@fetch_status=0
									begin
									   select @cust_no=null,@sheet_amt=null
									   select @cust_no=supcust_no,@sheet_amt=sheet_amt-paid_amt from ac_payrec_flow  where voucher_no=@voucher_no
									   if @cust_no is null 
									   begin 
										 return
									   end 
									   insert ac_payrec_record(sheet_no,settle_no,sale_way,supcust_no,settle_date,sheet_amt,discount,total_amt,coin_no,pay_way,approve_id,approve_flag,oper_id,oper_date,flag_post,other3,branch_no,dz_sheetno)
									   select  @pay_no,@voucher_no,'A',@cust_no,getdate(),@sheet_amt,1,@sheet_amt,'RMB','A',null,'0','1001',getdate(),'0','1','00','';
       
									fetch next from ls_voucher_no into @voucher_no
									end
									close ls_voucher_no
									deallocate ls_voucher_no 
									update ac_payrec_record set approve_id='1001',approve_flag='1' where sheet_no=@pay_no
    
									   update b set b.paid_amt=b.sheet_amt  from ac_payrec_record  a
									   inner join ac_payrec_flow b on a.settle_no =b.voucher_no
									   where a.sheet_no=@pay_no
									drop table #t
								end "
                    },
                                        new 
                    DbProcedure()
                    {
                        ExecuteIndex=30,
                        DropIfExists=true,
                        Name="pr_esc_coupon_type_use_info",
                        CreateSQL=@"create proc pr_esc_coupon_type_use_info
								@coupon_type varchar(50)
								with encryption as
								begin

								DECLARE @itemCondition varchar(max),@strShopname varchar(max)
								DECLARE @tbCouponUsableCondition Table(CouponUsableCondition varchar(5000))
								DECLARE @tbCouponUsableTime Table(CouponUsableTime varchar(1000))

								SET @itemCondition = ''
								declare @entity_virtual_flag char(1),@limit_item_type  varchar(10)
										,@limit_item_type_name varchar(10)
										,@cash_dsct_flag char(1)
										,@cash_amt decimal(10,2)
										,@dsct_rate decimal(10,2)
										,@max_offset_amt decimal(10,2)
										,@paychah_need_over_amt decimal(10,2)
										,@branch_list varchar(5000)
										,@only_himself char(1)
										,@limit_specpx_item  char(1)
										,@limit_vippx_item  char(1)
										,@UsableTimeStr varchar(50)
										,@limit_week char(7)
										,@limit_time varchar(30)
								select @entity_virtual_flag = entity_virtual_flag ,@limit_item_type = limit_item_type 
								,@cash_dsct_flag = cash_dsct_flag
								,@cash_amt = cash_amt
								,@dsct_rate = dsct_rate
								,@max_offset_amt = max_offset_amt
								,@branch_list = branch_list
								,@paychah_need_over_amt = paychah_need_over_amt
								,@only_himself = only_himself
								,@limit_specpx_item = limit_specpx_item
								,@limit_vippx_item = limit_vippx_item
								,@limit_week = limit_week
								,@limit_time = '每日使用时间：'+left(limit_begin_time,2)+':'+right(limit_begin_time,2)+' - ' +left(limit_end_time,2)+':'+right(limit_end_time,2)
								from dzq_coupon_type where coupon_type=@coupon_type
								if @entity_virtual_flag is null 
								begin
									select * from @tbCouponUsableCondition
									select * from @tbCouponUsableTime
									return
								end

								if @entity_virtual_flag ='1'  and (@limit_item_type='class' or @limit_item_type='*class')
									begin
										select top 6 @itemCondition = CASE WHEN LEN(@itemCondition)>0 then @itemCondition+','+ c.class_name ELSE  c.class_name END
										from pm_limit_item a
										inner join ba_cls_info c on a.item_no = c.class_no
										where sheet_no=@coupon_type
									end
								else if @entity_virtual_flag ='1' and @limit_item_type='item'
								 begin 
										select top 3 @itemCondition = CASE WHEN LEN(@itemCondition)>0 then @itemCondition+','+ c.item_name ELSE  c.item_name END
										from pm_limit_item a
										inner join item c on a.item_no = c.item_no
										where sheet_no=@coupon_type
								 end

								 else if @entity_virtual_flag ='2' and (@limit_item_type='class' or @limit_item_type='*class')
								 begin 
										select top 6 @itemCondition = CASE WHEN LEN(@itemCondition)>0 then @itemCondition+','+ c.ClassName ELSE  c.ClassName END
										from pm_limit_item a
										inner join esc_item_class c on a.item_no = c.ClassNo
										where sheet_no=@coupon_type
								 end

								 else if @entity_virtual_flag ='2' and @limit_item_type='item'
								 begin 
										select top 3 @itemCondition = CASE WHEN LEN(@itemCondition)>0 then @itemCondition+','+ c.ItemName ELSE  c.ItemName END
										from pm_limit_item a
										inner join esc_item c on a.item_no = c.ItemNo
										where sheet_no=@coupon_type
								 end
								   else if (@limit_item_type='brand' or @limit_item_type='*brand')
								 begin 
										select top 3 @itemCondition = CASE WHEN LEN(@itemCondition)>0 then @itemCondition+','+ c.brand_name ELSE  c.brand_name END
										from pm_limit_item a
										inner join ba_brand_info c on a.item_no = c.brand_no
										where a.sheet_no=@coupon_type
								 end
								  else if (@limit_item_type='depart' or @limit_item_type='*depart')
								 begin 
										select top 3 @itemCondition = CASE WHEN LEN(@itemCondition)>0 then @itemCondition+','+ c.depart_name ELSE  c.depart_name END
										from pm_limit_item a
										inner join ba_depart_info c on a.item_no = c.depart_no
										where a.sheet_no=@coupon_type
								 end
								  else if (@limit_item_type='sup' or @limit_item_type='*sup')
								 begin 
										select top 3 @itemCondition = CASE WHEN LEN(@itemCondition)>0 then @itemCondition+','+ c.sup_name ELSE  c.sup_name END
										from pm_limit_item a
										inner join ba_sup_info c on a.item_no = c.sup_no
										where a.sheet_no=@coupon_type
								 end
 
								 if isnull(@itemCondition,'') <> ''
								 begin
								 if len(@itemCondition)>100
									set @itemCondition = left(@itemCondition,100)+'..'

								select @limit_item_type_name = case when @limit_item_type like '%sup' then '供应商' 
								when @limit_item_type like '%class' then '商品类别'
								when @limit_item_type like '%item' then '商品'
								when @limit_item_type like '%brand' then '品牌'
								when @limit_item_type like '%depart' then '部门'
								 end
								 end

								if @entity_virtual_flag ='1' or @entity_virtual_flag ='3'
								begin 
								if @branch_list = '*'
								select @strShopname='所有门店可用'
								else
								select @strShopname = CASE WHEN LEN(@strShopname)>0 then @strShopname+','+branch_name ELSE branch_name END from ba_stock_info where len(branch_no)=2 and branch_no in (select ltrim(rtrim(val)) from dbo.f_split(@branch_list,','))

								 insert @tbCouponUsableCondition select case when @entity_virtual_flag ='1' then '只允许在实体店使用,' else '线上线下都可使用' end +'线下仅限以下门店：'+@strShopname 
								end
								else if @entity_virtual_flag ='2'
								    insert @tbCouponUsableCondition select '只允许在微店使用'

								 if @cash_dsct_flag ='2' and isnull(@max_offset_amt,0) >0
								 insert @tbCouponUsableCondition select '折扣券最多抵付' + convert(varchar(14),@max_offset_amt)    
								 if @paychah_need_over_amt >0
								 insert @tbCouponUsableCondition select '支付超过'+convert(varchar(14),@paychah_need_over_amt)   +'元后才可用'  

								insert @tbCouponUsableCondition select '使用人群范围:'+ case when @only_himself = '1' then '仅限本人使用' else '不限制' end 

								if (@limit_specpx_item ='0' and @limit_vippx_item ='0')
									insert @tbCouponUsableCondition  select '不可用于购买特价商品和会员价商品'
								else if (@limit_specpx_item ='0' and @limit_vippx_item ='1')
									insert @tbCouponUsableCondition  select '不可用于购买特价商品'
    
								 if isnull(@itemCondition,'') <> ''
									insert @tbCouponUsableCondition select '本券仅限['+@limit_item_type_name+']：'+case when @limit_item_type like '*%' then '除' else '' end +@itemCondition+case when @limit_item_type like '*%' then '外' else '' end+'使用' 

									declare @valid_active_way char(1), @valid_day int,@begin_date datetime, @end_date datetime, @fix_start_time datetime, @fix_end_time datetime

									--生效时间	
	                                select @valid_active_way = valid_active_way, @valid_day = valid_day, @fix_start_time = isnull(fix_start_time,''), @fix_end_time = isnull(fix_end_time,'') from dzq_coupon_type where coupon_type = @coupon_type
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
								insert @tbCouponUsableTime select convert(varchar(10),@begin_date,120) +' 至 '+ convert(varchar(10),@end_date,120) 

								if(isnull(@limit_week,'') <>'')
								insert @tbCouponUsableTime 
								select (case when @limit_week like '%0%' then '周日' else '' end
								+case when @limit_week like '%1%' then ',周一' else '' end 
								+case when @limit_week like '%2%' then ',周二' else '' end
								+case when @limit_week like '%3%' then ',周三' else '' end 
								+case when @limit_week like '%4%' then ',周四' else '' end 
								+case when @limit_week like '%5%' then ',周五' else '' end 
								+case when @limit_week like '%6%' then ',周六' else '' end )
								+'可用'
								else
									insert @tbCouponUsableTime select '周一至周日均不可用'
								insert @tbCouponUsableTime select @limit_time

								select * from @tbCouponUsableCondition

								select * from @tbCouponUsableTime
								end"
                    }

            };
        }
    }
}
