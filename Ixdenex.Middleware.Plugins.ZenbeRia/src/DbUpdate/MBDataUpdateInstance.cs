/*
 * Supplies this plugin's database update module to the DbUpdateInstance base class. GetDbObjects
 * hands over three stored procedure scripts, and GetSqlUpdateCollections hands over an ordered
 * list of eight versioned SQL update sets. Both methods build a new list on each call and share no
 * state. The largest script is an import procedure that turns the staged rows of one bill into a
 * purchase, sales, stock or quotation document inside a single transaction.
 */
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.DbUpdate.Models;
using System.Collections.Generic;

namespace Ixdenex.Middleware.Plugins.ZenbeRia.DbUpdate
{
    /// <summary>
    /// Database update module that supplies its stored procedures and versioned SQL update sets to
    /// the DbUpdateInstance base class.
    /// </summary>
    public class MBDataUpdateInstance : DbUpdateInstance
    {
        public override List<DbObject> GetDbObjects(SystemType systemType)
        {
            // A generated number joins the type prefix, the first two characters of g_branch_no,
            // the date as yymmdd and a four-digit counter. For example, a stored counter of 7
            // gives 8, and right('1000'+'8',4) yields 0008. The counter comes from sys_sheet_no,
            // or from the per-day sys_sheet_no_detail row when sys_option sheet_no_day is '1'. If
            // no counter row is found, a per-day row is inserted at 0 and numbering starts at 1. A
            // counter of 9999 is stored back as 0. CJ uses only the per-day counter and a
            // four-digit year, with no prefix. pr_test1 and pr_test2 both set @resp to @a1 plus
            // @a2.
            return new List<DbObject>
                {
                    DbObject.CreateProcedure(1, "pr_test1"
                        , @"create procedure pr_test1 
                    @a1 int, @a2 int, @resp int output
                    as 
                begin
                    set @resp= @a1+@a2
                end
                ", "测试1", true)
                        , DbObject.CreateProcedure(2, "pr_test2"
                        , @"create procedure pr_test2
                    @a1 int, @a2 int, @resp int output
                    as 
                begin
                    set @resp= @a1+@a2
                end
                ", "测试2", true)
                          , DbObject.CreateProcedure(3, "pr_mb_import_data"
                        , @"create proc pr_mb_import_data 
                @sheet_type varchar(6), 
                @table_name varchar(30),
                @bill_id varchar(36),
                @oper_id varchar(20),
                @sale_man varchar(20),
                @edit_sheet_no varchar(14), 
                @approved bit,
                @memo varchar(100),
                @valid_days int =10,
                @paid_amt decimal(16,4) =0 ,
                @pay_date datetime = null
            with encryption  as
            BEGIN
                begin tran
                --获取当前数据库所属门店
                declare @g_branch_no varchar(20),@err_str varchar(500)
                select @g_branch_no =system_value from sys_option where system_id ='g_branch_no'
                set @err_str='系统错误'
                declare @ll_count int
                select @ll_count =count(1) from sysobjects where xtype = 'u' and name = @table_name
                if @ll_count =0 
                begin
                       set  @err_str='导入数据失败，错误信息:表'+rtrim(@table_name)+'不存在,请输入正确的表名'
                       goto error_label
                end
                set @sale_man= (case when @sale_man is null then '9999' when @sale_man='' then '9999' else @sale_man end)
                if not object_id('tempdb..#item_info') is null drop table #item_info
                create table #item_info(
                        item_no char(13) not null,
                        branch_no varchar(6),
                        batch_no varchar(10),
                        qty1     decimal(14,4) not null,
                        price1   decimal(14,4),
                        qty2     decimal(14,4),
                        price2   decimal(14,4),
                        supcust_no	varchar(10), 
                        remark1  varchar(200),
                        remark2  varchar(200),
                        machine_no varchar(4),
                        flow_no varchar(14),
                        oper_date datetime,
                        valid_date datetime,
                        remark3 varchar(50),  
						start_date datetime,
                )
                declare @sheet_no char(14), @ls_sql varchar(2000),@ls_string varchar(2000),@ls_branch_no char(6),@ls_work_date datetime,@ls_valid_date datetime,@ls_oper_date datetime 
                declare @ls_cust_no varchar(10),@ld_real_amt numeric(14,4),@remark1 varchar(14)
                declare @vip_no varchar(50),@sys_sheet_no char(1)
                if not exists(select system_value from sys_option where system_id='sheet_no_day' and system_value='1')
                begin
					set @sys_sheet_no='1'
                end
                else
                begin
					set @sys_sheet_no='2'
                end
                --资料先导入到临时表
                set @ls_sql = 'insert #item_info select item_no,branch_no,batch_no,qty1,price1,qty2,price2,supcust_no,remark1,remark2,machine_no,flow_no,oper_date,valid_date,remark3,start_date from ' + quotename(@table_name) + ' where billid=' + quotename(@bill_id, '''')   
                execute(@ls_sql)
                if @@error > 0
                begin
                        goto error_label
                end

                select @ll_count = count(1) from #item_info
                if @ll_count =0 
                begin
                set  @err_str='临时表无商品信息'
                       goto error_label
                end 
                --做采购订单接口
                if upper(@sheet_type) = 'PO'
                begin
                        --为sheet_no赋值
                        declare @ls_sheet_max_po varchar(10),@ls_sheet_po char(14)
                        select  @ls_branch_no = max(isnull(branch_no,'')),@ls_cust_no = max(isnull(supcust_no,'')),
                        @ls_valid_date = max(isnull(valid_date,getdate())),@ls_oper_date = max(isnull(oper_date,getdate())),@ls_work_date = max(isnull(start_date,getdate()))from #item_info
							
							if @ls_branch_no ='' or @ls_cust_no = ''
							begin
									set @err_str = '导入数据失败，导入仓库或供应商为空'
									goto error_label
							end
							select @ld_real_amt = sum(#item_info.qty1*#item_info.price1) from #item_info inner join item on #item_info.item_no=item.item_no left join item_branch bib on bib.item_no = item.item_no and bib.branch_no = @ls_branch_no where case when isnull(bib.display_flag, '')='' then item.display_flag else bib.display_flag end = '0'
                        if @edit_sheet_no =''
                        begin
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
							INSERT INTO co_order_master (sheet_no, work_date, sup_no, order_man, oper_id, valid_date, oper_date, total_amt, paid_amt, trans_no, order_status, coin_code, branch_no, sale_way, sale_type, hasten_type, approve_flag,memo ) 
									VALUES (@ls_sheet_po, @ls_work_date, @ls_cust_no, @sale_man, @oper_id, @ls_valid_date, @ls_oper_date, @ld_real_amt, 0.0000, 'P', '0', 'RMB', @ls_branch_no, 'A', '1', '1', '0',@memo )
							if @@error > 0
							begin
								set @err_str = '导入单头信息发生错误'
								goto error_label
							end
							if  @ls_sheet_max_po='9999' set  @ls_sheet_max_po = '0'
							if @sys_sheet_no='1'
							update sys_sheet_no set sheet_value = @ls_sheet_max_po WHERE Lower ( sheet_id ) =Lower ( 'PO' ) 
							else  update sys_sheet_no_detail set value_id = @ls_sheet_max_po WHERE Lower ( sheet_no ) =Lower ( 'PO' ) and sheet_date=Convert(char(10),Getdate(),120)
						end
						else
						begin
							update 	co_order_master set work_date=@ls_work_date, sup_no=@ls_cust_no, order_man=@sale_man, oper_id=@oper_id, valid_date=@ls_valid_date, oper_date=@ls_oper_date, total_amt=@ld_real_amt,branch_no=@ls_branch_no,memo=@memo where sheet_no=@edit_sheet_no
							if @@error > 0
							begin
									set @err_str = '删除单据原单头信息发生错误'
									goto error_label
							end
							delete co_order_detail where sheet_no=@edit_sheet_no
							if @@error > 0
							begin
									set @err_str = '删除单据原明细信息发生错误'
									goto error_label
							end
                            set @ls_sheet_po=@edit_sheet_no
						end
                        if not object_id('tempdb..#temp_po') is null drop table #temp_po
                        declare @itemdisableinfo varchar(20)                       
                        select top 1 @itemdisableinfo = rtrim(#item_info.item_no) from #item_info inner join item on #item_info.item_no=item.item_no where item.display_flag = '1' 
                        if(isnull(@itemdisableinfo,'') <> '')
                            begin
									set @err_str ='货号:'+@itemdisableinfo+ '是禁用商品，请删除再保存'
									goto error_label
							end
                        select item_no,qty1,qty2,price1,price2,sale_amt = price1*qty1,IDENTITY(int, 1,1) AS line_no,remark1,remark2 into #temp_po from #item_info
                        INSERT INTO co_order_detail ( sheet_no, line_no, item_no, pack_unit, unit_no, unit_factor, in_price, order_qty, sub_amt, other3, num1, num2, num3 ) 
                        select  @ls_sheet_po ,line_no,#temp_po.item_no,item.unit_no,item.unit_no,in_stock_factor,price1,qty1,qty1*price1,sale_price=case when bib.sale_price = 0 or bib.sale_price is null then isnull(bp.sale_price, item.sale_price) else bib.sale_price end,0.00,0.00,0.00
                        from #temp_po inner join item  on #temp_po.item_no=item.item_no
                         left join ba_unit_info unit
                           on item.unit_no=unit.unit_no
                         left join ba_branch_sale_price bp
                           on bp.branch_no = @ls_branch_no and bp.item_no = item.item_no and bp.statue = 'Y'
                         left join item_branch bib
                           on bib.item_no = item.item_no and  bib.branch_no = @ls_branch_no
                        where case when isnull(bib.display_flag, '')='' then item.display_flag else bib.display_flag end = '0' 
                        if @@error > 0
                        begin
                                if not object_id('tempdb..#temp_po') is null drop table #temp_po
                                set @err_str = '添加单据明细发生错误'
                                goto error_label
                        end
                        if not object_id('tempdb..#temp_po') is null drop table #temp_po
                        --审核操作
                        if @approved =1 
                        begin
                            update co_order_master set approve_flag='1', approve_id = @oper_id where sheet_no=@ls_sheet_po
							if @@error > 0
							begin
									set @err_str = '审核单据发生错误'
									goto error_label
							end
                        end
                        exec('delete from ' + quotename(@table_name) + ' where billid=' + quotename(@bill_id, '''')) 
                        --Print '成功导入单据'
                        commit tran
                        select @ls_sheet_po as sheet_no 
                        return
                end
                --采购入库
                if upper(@sheet_type) = 'PI'
                begin
                        --为sheet_no赋值
                        declare @ls_sheet_max_rk varchar(10),@ls_sheet_rk char(14) 
                        select   @ls_branch_no = max(isnull(branch_no,'')),@ls_cust_no = max(isnull(supcust_no,'')),@remark1= max(isnull(remark1,'')),@ls_valid_date = max(isnull(valid_date,getdate())),@ls_oper_date = max(isnull(oper_date,getdate())),@ls_work_date = max(isnull(start_date,getdate())) from #item_info
                        select @ld_real_amt = sum(#item_info.qty1*#item_info.price1) from #item_info inner join item on #item_info.item_no=item.item_no left join item_branch bib on bib.item_no = item.item_no and bib.branch_no = @ls_branch_no where isnull(bib.display_flag, item.display_flag) = '0'
                        if @edit_sheet_no=''
                        begin
							if @sys_sheet_no='1'
							select @ls_sheet_max_rk = IsNull ( sheet_value , '0' ) + 1 FROM sys_sheet_no WHERE Lower ( sheet_id ) =Lower ( 'PI' ) 
							else
							select @ls_sheet_max_rk= IsNull ( value_id , '0' ) + 1 FROM sys_sheet_no_detail WHERE   sheet_date=Convert(char(10),Getdate(),120) and    Lower ( sheet_no ) =Lower ( 'PI' ) 
							if  @ls_sheet_max_rk is null
							begin
							insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('PI',Convert(char(10),Getdate(),120),0)
							set @ls_sheet_max_rk=1
							end
							set @ls_sheet_rk = 'PI'+left(rtrim(@g_branch_no),2)+CONVERT(CHAR(2),RIGHT(YEAR(GETDATE()),2)) + right('100'+RTRIM(CONVERT(CHAR(2),MONTH(GETDATE()))),2)+right('100'+RTRIM(CONVERT(CHAR(2),DAY(GETDATE()))),2) + right('1000'+ @ls_sheet_max_rk,4)

							if  @ls_cust_no = ''
							begin
									set @err_str = '导入数据失败，导入仓库和客户为空'
									if not object_id('tempdb..#item_info') is null drop table #item_info
									rollback tran
									select -3
									return
							end
							INSERT INTO wh_inout_master(sheet_no, work_date, trans_no, db_no, branch_no,voucher_no,supcust_no, total_amt, inout_amt, coin_no, pay_way, pay_date, approve_flag, oper_date, oper_id, display_flag,sale_type,hasten_type, other1 ) 
									VALUES (@ls_sheet_rk, @ls_work_date, 'A', '+', @ls_branch_no,@remark1,@ls_cust_no,@ld_real_amt, @ld_real_amt, 'RMB', 'A',@ls_valid_date, '0',@ls_oper_date, @oper_id, '1','1','1', @memo )
							if @@error > 0
							begin
									goto error_label
							end
							if  @ls_sheet_max_rk='9999' set  @ls_sheet_max_rk = '0'
							if @sys_sheet_no ='1'
							update sys_sheet_no set sheet_value = @ls_sheet_max_rk WHERE Lower ( sheet_id ) =Lower ( 'PI' ) 
							else  update sys_sheet_no_detail set value_id = @ls_sheet_max_rk WHERE Lower ( sheet_no ) =Lower ( 'PI' ) and sheet_date=Convert(char(10),Getdate(),120)
						end
						else
						begin
							update 	wh_inout_master set work_date=@ls_work_date,oper_id=@oper_id, oper_date=@ls_oper_date,branch_no=@ls_branch_no,other1=@memo,total_amt=@ld_real_amt,inout_amt=@ld_real_amt,voucher_no =@remark1 where sheet_no=@edit_sheet_no
									if @@error > 0
									begin
											set @err_str = '删除单据原单头信息发生错误'
											goto error_label
									end
									delete wh_inout_detail where sheet_no=@edit_sheet_no
									if @@error > 0
									begin
											set @err_str = '删除单据原明细信息发生错误'
											goto error_label
									end
									set @ls_sheet_rk=@edit_sheet_no
						end	
                        if not object_id('tempdb..#temp_jhrk') is null drop table #temp_jhrk
                        select item_no,qty1,qty2,price1,price2,sale_amt = price1*qty1,IDENTITY(int, 1,1) AS line_no,remark1,remark2,batch_no,valid_date into #temp_jhrk from #item_info
                        INSERT INTO wh_inout_detail ( sheet_no, line_no, item_no,unit_no, unit_factor, in_qty, orgi_price, valid_price,sub_amt,tax,is_tax, current_salepx,current_inpx, num1, num2, num3,batch_no,valid_date) 
                        select  @ls_sheet_rk ,line_no,#temp_jhrk.item_no,item.unit_no,in_stock_factor,qty1,sale_price=case when #temp_jhrk.price2<>0 then #temp_jhrk.price2   
                                                                                                                           when bib.sale_price = 0 or bib.sale_price is null then isnull(bp.sale_price, item.sale_price)
                                                                                                                             else bib.sale_price end,
                        price1,qty1*price1,item.sale_tax,0,sale_price=case when bib.sale_price = 0 or bib.sale_price is null then isnull(bp.sale_price, item.sale_price) else bib.sale_price end,price1,0, isnull((select min(spe_price) from pm_spec_price where getdate() between start_date and end_date and branch_no=@ls_branch_no and item_no=#temp_jhrk.item_no  and special_type='4'),0.00),0,batch_no,dateadd(day,ISNULL(item.shelf_day,30),#temp_jhrk.valid_date)
                        from #temp_jhrk inner join item  on #temp_jhrk.item_no=item.item_no
                         left join ba_unit_info unit
                           on item.unit_no=unit.unit_no
                         left join ba_branch_sale_price bp
                           on bp.branch_no = @ls_branch_no and bp.item_no = item.item_no and bp.statue = 'Y'
                         left join
                              item_branch bib
                           on bib.item_no = item.item_no and  bib.branch_no = @ls_branch_no
                        where isnull(bib.display_flag, item.display_flag) = '0' 
                        if @@error > 0 goto error_label
                        if @approved =1
                        begin
                                update wh_inout_master set approve_flag='1', approve_id=@oper_id, oper_date=getdate(),  work_date = convert(char(10), work_date, 120) + substring(convert(varchar, getdate(), 121), 11, 14) where (approve_flag is null or approve_flag<>'1') and sheet_no=@ls_sheet_rk
                        end
                        if @@error > 0
                        begin
                                if not object_id('tempdb..#temp_jhrk') is null drop table #temp_jhrk
                                goto error_label
                        end

                        if not object_id('tempdb..#temp_jhrk') is null drop table #temp_jhrk
                        exec('delete from ' + quotename(@table_name) + ' where billid=' + quotename(@bill_id, '''')) 
                        --Print '成功导入单据'
						commit tran
						select @ls_sheet_rk as sheet_no 
                        return
                end
                --采购退货
                if upper(@sheet_type) = 'RO'
                begin
                        --为sheet_no赋值
                        declare @ls_sheet_max_th varchar(4),@ls_sheet_th char(14) 
                        select   @ls_branch_no = max(isnull(branch_no,'')),@ls_cust_no = max(isnull(supcust_no,'')),@remark1=max(isnull(remark1,'')),@ls_valid_date = max(isnull(valid_date,getdate())),@ls_oper_date = max(isnull(oper_date,getdate())),@ls_work_date = max(isnull(start_date,getdate())) from #item_info
                        select @ld_real_amt = sum(#item_info.qty1*#item_info.price1) from #item_info inner join item on #item_info.item_no=item.item_no left join item_branch bib on bib.item_no = item.item_no and bib.branch_no = @ls_branch_no where isnull(bib.display_flag, item.display_flag) = '0'

                        if @edit_sheet_no=''
                        begin
							if @sys_sheet_no ='1'
							select @ls_sheet_max_th = IsNull ( sheet_value , '0' ) + 1 FROM sys_sheet_no WHERE Lower ( sheet_id ) =Lower ( 'RO' ) 
							else
							select @ls_sheet_max_th= IsNull ( value_id , '0' ) + 1 FROM sys_sheet_no_detail WHERE   sheet_date=Convert(char(10),Getdate(),120) and    Lower ( sheet_no ) =Lower ( 'RO' ) 
							if  @ls_sheet_max_th is null
							begin
							insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('RO',Convert(char(10),Getdate(),120),0)
							set @ls_sheet_max_th=1
							end
							set @ls_sheet_th = 'RO'+left(rtrim(@g_branch_no),2)+CONVERT(CHAR(2),RIGHT(YEAR(GETDATE()),2)) + right('100'+RTRIM(CONVERT(CHAR(2),MONTH(GETDATE()))),2)+right('100'+RTRIM(CONVERT(CHAR(2),DAY(GETDATE()))),2) + right('1000'+ @ls_sheet_max_th,4)
							if  @ls_cust_no = ''
							begin
									set @err_str = '导入数据失败，导入仓库和客户为空'
									if not object_id('tempdb..#item_info') is null drop table #item_info
									rollback tran
									select -3
									return 
							end
							
							INSERT INTO wh_inout_master(sheet_no, work_date, trans_no, db_no, branch_no, supcust_no, total_amt, inout_amt, coin_no, pay_way, pay_date, approve_flag, oper_date, oper_id, display_flag,sale_type,voucher_no,other1  ) 
									VALUES (@ls_sheet_th, @ls_work_date, 'F', '-', @ls_branch_no, @ls_cust_no,@ld_real_amt, @ld_real_amt, 'RMB', 'A', @ls_valid_date, '0',@ls_oper_date , @oper_id, '1','1',@remark1,@memo )
							if @@error > 0
							begin
									goto error_label
							end
							if  @ls_sheet_max_th='9999' set  @ls_sheet_max_th = '0'
							if @sys_sheet_no ='1'
							update sys_sheet_no set sheet_value = @ls_sheet_max_th WHERE Lower ( sheet_id ) =Lower ( 'RO' ) AND ( CASE when convert ( numeric ( 10 ) , IsNull ( sheet_value , '0' ) ) =9999 THEN - 1 ELSE convert ( numeric ( 25 ) , IsNull ( sheet_value , '0' ) ) END ) < @ls_sheet_max_th 
							else  update sys_sheet_no_detail set value_id = @ls_sheet_max_th WHERE Lower ( sheet_no ) =Lower ( 'RO' ) and sheet_date=Convert(char(10),Getdate(),120)
						end
						else
						begin
							update 	wh_inout_master set work_date=@ls_work_date,oper_id=@oper_id, oper_date=@ls_oper_date,branch_no=@ls_branch_no,other1=@memo,total_amt=@ld_real_amt,inout_amt=@ld_real_amt,voucher_no =@remark1  where sheet_no=@edit_sheet_no
								if @@error > 0
								begin
										set @err_str = '删除单据原单头信息发生错误'
										goto error_label
								end
								delete wh_inout_detail where sheet_no=@edit_sheet_no
								if @@error > 0
								begin
										set @err_str = '删除单据原明细信息发生错误'
										goto error_label
								end
								set @ls_sheet_th=@edit_sheet_no
						end
                        if not object_id('tempdb..#temp_cgth') is null drop table #temp_cgth
                        select item_no,qty1,qty2,price1,price2,sale_amt = price1*qty1,IDENTITY(int, 1,1) AS line_no,remark1,remark2 into #temp_cgth from #item_info

                        INSERT INTO wh_inout_detail ( sheet_no, line_no, item_no,unit_no, unit_factor, in_qty, orgi_price, valid_price,sub_amt,tax,is_tax, current_salepx,current_inpx ) 
                        select  @ls_sheet_th ,line_no,#temp_cgth.item_no,item.unit_no,in_stock_factor,qty1,sale_price=case when #temp_cgth.price2<>0 then #temp_cgth.price2  
                                                                                                                            when bib.sale_price = 0 or bib.sale_price is null then isnull(bp.sale_price, item.sale_price) 
                                                                                                                              else bib.sale_price end,
                        price1,qty1*price1,item.sale_tax,0,sale_price=case when bib.sale_price = 0 or bib.sale_price is null then isnull(bp.sale_price, item.sale_price) else bib.sale_price end,price1 
                        from #temp_cgth inner join item  on #temp_cgth.item_no=item.item_no
                         left join ba_unit_info unit
                           on item.unit_no=unit.unit_no
                         left join ba_branch_sale_price bp
                           on bp.branch_no = @ls_branch_no and bp.item_no = item.item_no and bp.statue = 'Y'
                         left join item_branch bib
                           on bib.item_no = item.item_no and  bib.branch_no = @ls_branch_no
                        where isnull(bib.display_flag, item.display_flag) = '0' 
                        if @@error > 0 goto error_label
                        if @approved =1 
                        begin
                                update wh_inout_master set approve_flag='1', approve_id=@oper_id, oper_date=getdate(),  work_date = convert(char(10), work_date, 120) + substring(convert(varchar, getdate(), 121), 11, 14) where (approve_flag is null or approve_flag<>'1') and sheet_no=@ls_sheet_th
                        end
        		
                        if @@error > 0
                        begin
                                if not object_id('tempdb..#temp_cgth') is null
                                drop table #temp_cgth
                                goto error_label
                        end
                        if not object_id('tempdb..#temp_cgth') is null drop table #temp_cgth
                        exec('delete from ' + quotename(@table_name) + ' where billid=' + quotename(@bill_id, '''')) 
                        --Print '成功导入单据'
                        commit tran
                        select @ls_sheet_th as sheet_no 
                        return 
                end 
                --做报价单接口
                if upper(@sheet_type) = 'BJ'
                begin
                        --为sheet_no赋值
                        declare @ls_sheet_max_bj varchar(10),@ls_sheet_bj char(14)
                        select  @ls_branch_no = max(isnull(branch_no,'')),@ls_cust_no = max(isnull(supcust_no,'')),
                        @ls_valid_date = max(isnull(valid_date,getdate())),@ls_oper_date = max(isnull(oper_date,getdate())),@ls_work_date = max(isnull(start_date,getdate()))from #item_info
							
							if @ls_cust_no = ''
							begin
									set @err_str = '导入数据失败，客户为空'
									goto error_label
							end
							select @ld_real_amt = sum(qty1*price1) from #item_info
                        if @edit_sheet_no =''
                        begin
							if @sys_sheet_no='1'
							select @ls_sheet_max_bj = IsNull ( sheet_value , '0' ) + 1 FROM sys_sheet_no WHERE Lower ( sheet_id ) =Lower ( 'BJ' ) 
							else
							select @ls_sheet_max_bj= IsNull ( value_id , '0' ) + 1 FROM sys_sheet_no_detail WHERE sheet_date=Convert(char(10),Getdate(),120) and    Lower ( sheet_no ) =Lower ( 'BJ' ) 

							if  @ls_sheet_max_bj is null
							begin
							insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('BJ',Convert(char(10),Getdate(),120),0)
							set @ls_sheet_max_bj=1
							end
							set @ls_sheet_bj = 'BJ'+left(rtrim(@g_branch_no),2)+CONVERT(CHAR(2),RIGHT(YEAR(GETDATE()),2)) + right('100'+RTRIM(CONVERT(CHAR(2),MONTH(GETDATE()))),2)+right('100'+RTRIM(CONVERT(CHAR(2),DAY(GETDATE()))),2) + right('1000'+ @ls_sheet_max_bj,4)							
							INSERT INTO pm_price_rep_master (sheet_no, cust_id, price_date, value_day, oper_id, oper_date, other1, approve_flag, type_flag )  
							VALUES (@ls_sheet_bj, @ls_cust_no, @ls_valid_date,@valid_days, @oper_id, @ls_oper_date,@memo ,'0', '0' )
							if @@error > 0
							begin
								set @err_str = '导入单头信息发生错误'
								goto error_label
							end
							if  @ls_sheet_max_bj='9999' set  @ls_sheet_max_bj = '0'
							if @sys_sheet_no='1'
							update sys_sheet_no set sheet_value = @ls_sheet_max_bj WHERE Lower ( sheet_id ) =Lower ( 'BJ' ) 
							else  update sys_sheet_no_detail set value_id = @ls_sheet_max_bj WHERE Lower ( sheet_no ) =Lower ( 'BJ' ) and sheet_date=Convert(char(10),Getdate(),120)
						end
						else
						begin
							update 	pm_price_rep_master set cust_id=@ls_cust_no, price_date=@ls_valid_date, oper_id=@oper_id, oper_date=@ls_oper_date,other1=@memo where sheet_no=@edit_sheet_no
							if @@error > 0
							begin
									set @err_str = '删除单据原单头信息发生错误'
									goto error_label
							end
							delete pm_price_rep_detail where sheet_no=@edit_sheet_no
							if @@error > 0
							begin
									set @err_str = '删除单据原明细信息发生错误'
									goto error_label
							end
                            set @ls_sheet_bj=@edit_sheet_no
						end
                        if not object_id('tempdb..#temp_bj') is null drop table #temp_bj
                        
                        select item_no,qty1,qty2,price1,price2,sale_amt = price1*qty1,IDENTITY(int, 1,1) AS line_no,remark1,remark2 into #temp_bj from #item_info
                        INSERT INTO pm_price_rep_detail ( sheet_no, line_no, item_no, unit_no, unit_factor, item_qty, rep_price, other3 )
                        select @ls_sheet_bj ,line_no,#temp_bj.item_no,item.unit_no,in_stock_factor,qty1,price1
                        ,sale_price=convert(varchar(10),case when isnull(price2,0)=0 then isnull(item.sale_price,0) else price2 end)
                        from #temp_bj 
                        inner join item on #temp_bj.item_no=item.item_no
                        left join ba_unit_info unit on item.unit_no=unit.unit_no 
                        if @@error > 0
                        begin
                                if not object_id('tempdb..#temp_bj') is null drop table #temp_bj
                                set @err_str = '添加单据明细发生错误'
                                goto error_label
                        end
                        if not object_id('tempdb..#temp_bj') is null drop table #temp_bj
                        --审核操作
                        if @approved =1 
                        begin
                            update pm_price_rep_master set approve_flag='1',approve_id=@oper_id where sheet_no=@ls_sheet_bj
							if @@error > 0
							begin
									set @err_str = '审核单据发生错误'
									goto error_label
							end
                        end
                        exec('delete from ' + quotename(@table_name) + ' where billid=' + quotename(@bill_id, '''')) 
                        commit tran
                        select @ls_sheet_bj as sheet_no 
                        return
                end
                --做批发销售订单接口
                if upper(@sheet_type) = 'SS'
                begin
                        --为sheet_no赋值
                        declare @ls_sheet_max_ss varchar(10),@ls_sheet_ss char(14)
                        select  @ls_branch_no = max(isnull(branch_no,'')),@ls_cust_no = max(isnull(supcust_no,'')),@remark1= max(isnull(remark1,'')),
                        @ls_valid_date = max(isnull(valid_date,getdate())),@ls_oper_date = max(isnull(oper_date,getdate())),@ls_work_date = max(isnull(start_date,getdate()))from #item_info
							
							if @ls_branch_no ='' or @ls_cust_no = ''
							begin
									set @err_str = '导入数据失败，导入仓库或客户为空'
									goto error_label
							end
							select @ld_real_amt = sum(#item_info.qty1*#item_info.price1) from #item_info inner join item on #item_info.item_no=item.item_no left join item_branch bib on bib.item_no = item.item_no and bib.branch_no = @ls_branch_no where isnull(bib.display_flag, item.display_flag) = '0'
                        if @edit_sheet_no =''
                        begin
							if @sys_sheet_no='1'
							select @ls_sheet_max_ss = IsNull ( sheet_value , '0' ) + 1 FROM sys_sheet_no WHERE Lower ( sheet_id ) =Lower ( 'SS' ) 
							else
							select @ls_sheet_max_ss= IsNull ( value_id , '0' ) + 1 FROM sys_sheet_no_detail WHERE   sheet_date=Convert(char(10),Getdate(),120) and    Lower ( sheet_no ) =Lower ( 'SS' ) 

							if  @ls_sheet_max_ss is null
							begin
							insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('SS',Convert(char(10),Getdate(),120),0)
							set @ls_sheet_max_ss=1
							end
							set @ls_sheet_ss = 'SS'+left(rtrim(@g_branch_no),2)+CONVERT(CHAR(2),RIGHT(YEAR(GETDATE()),2)) + right('100'+RTRIM(CONVERT(CHAR(2),MONTH(GETDATE()))),2)+right('100'+RTRIM(CONVERT(CHAR(2),DAY(GETDATE()))),2) + right('1000'+ @ls_sheet_max_ss,4)							
							INSERT INTO co_order_master (sheet_no,voucher_no, work_date, sup_no, order_man, oper_id, valid_date, oper_date, total_amt, paid_amt, trans_no, order_status, coin_code, branch_no, sale_way, sale_type, hasten_type, approve_flag,memo ) 
									VALUES (@ls_sheet_ss,@remark1, @ls_work_date, @ls_cust_no, @sale_man, @oper_id, @ls_valid_date, @ls_oper_date, @ld_real_amt, @paid_amt, 'S', '0', 'RMB', @ls_branch_no, 'A', '1', '1', '0',@memo )
							if @@error > 0
							begin
								set @err_str = '导入单头信息发生错误'
								goto error_label
							end
							if  @ls_sheet_max_ss='9999' set  @ls_sheet_max_ss = '0'
							if @sys_sheet_no='1'
							update sys_sheet_no set sheet_value = @ls_sheet_max_ss WHERE Lower ( sheet_id ) =Lower ( 'SS' ) 
							else  update sys_sheet_no_detail set value_id = @ls_sheet_max_ss WHERE Lower ( sheet_no ) =Lower ( 'SS' ) and sheet_date=Convert(char(10),Getdate(),120)
						end
						else
						begin
							update 	co_order_master set voucher_no=@remark1,work_date=@ls_work_date, sup_no=@ls_cust_no, order_man=@sale_man, oper_id=@oper_id, valid_date=@ls_valid_date, oper_date=@ls_oper_date, total_amt=@ld_real_amt,paid_amt=@paid_amt,branch_no=@ls_branch_no,memo=@memo where sheet_no=@edit_sheet_no
							if @@error > 0
							begin
									set @err_str = '删除单据原单头信息发生错误'
									goto error_label
							end
							delete co_order_detail where sheet_no=@edit_sheet_no
							if @@error > 0
							begin
									set @err_str = '删除单据原明细信息发生错误'
									goto error_label
							end
                            set @ls_sheet_ss=@edit_sheet_no
						end
                        if not object_id('tempdb..#temp_ss') is null drop table #temp_ss
                        
                        select item_no,qty1,qty2,price1,price2,sale_amt = price1*qty1,IDENTITY(int, 1,1) AS line_no,remark1,remark2 into #temp_ss from #item_info
                        INSERT INTO co_order_detail ( sheet_no, line_no, item_no, pack_unit, unit_no, unit_factor, in_price, order_qty, sub_amt, other3, num1, num2, num3 ) 
                        select  @ls_sheet_ss ,line_no,#temp_ss.item_no,item.unit_no,item.unit_no,in_stock_factor,price1,qty1,qty1*price1,sale_price=case when bib.sale_price = 0 or bib.sale_price is null then isnull(bp.sale_price, item.sale_price) else bib.sale_price end,0.00,0.00,0.00
                        from #temp_ss inner join item  on #temp_ss.item_no=item.item_no
                         left join ba_unit_info unit
                           on item.unit_no=unit.unit_no
                         left join ba_branch_sale_price bp
                           on bp.branch_no = @ls_branch_no and bp.item_no = item.item_no and bp.statue = 'Y'
                         left join item_branch bib
                           on bib.item_no = item.item_no and  bib.branch_no = @ls_branch_no
                        where isnull(bib.display_flag, item.display_flag) = '0' 
                        if @@error > 0
                        begin
                                if not object_id('tempdb..#temp_ss') is null drop table #temp_ss
                                set @err_str = '添加单据明细发生错误'
                                goto error_label
                        end
                        if not object_id('tempdb..#temp_ss') is null drop table #temp_ss
                        --审核操作
                        if @approved =1 
                        begin
                            update co_order_master set approve_flag='1', approve_id = @oper_id where sheet_no=@ls_sheet_ss
							if @@error > 0
							begin
									set @err_str = '审核单据发生错误'
									goto error_label
							end
                        end
                        exec('delete from ' + quotename(@table_name) + ' where billid=' + quotename(@bill_id, '''')) 
                        --Print '成功导入单据'
                        commit tran
                        select @ls_sheet_ss as sheet_no 
                        return
                end
                --批发销售单
                if upper(@sheet_type) = 'SO'
                begin
                        --为sheet_no赋值
                        declare @ls_sheet_max_so varchar(10),@ls_sheet_so char(14),@ls_base_price decimal(14,4)
                        declare @ls_sheet_value int,@ls_sk_sheetno char(14)
                        select   @ls_branch_no = max(isnull(branch_no,'')),@ls_cust_no = max(isnull(supcust_no,'')),@ls_valid_date = max(isnull(valid_date,getdate())),@ls_oper_date = max(isnull(oper_date,getdate())),@ls_work_date = max(isnull(start_date,getdate())) from #item_info
                        select @ld_real_amt = sum(#item_info.qty1*#item_info.price1) from #item_info inner join item on #item_info.item_no=item.item_no left join item_branch bib on bib.item_no = item.item_no and bib.branch_no = @ls_branch_no where isnull(bib.display_flag, item.display_flag) = '0'

                        if @edit_sheet_no=''
                        begin
							if @sys_sheet_no='1'
							select @ls_sheet_max_so = IsNull ( sheet_value , '0' ) + 1 FROM sys_sheet_no WHERE Lower ( sheet_id ) =Lower ( 'SO' ) 
							else
							select @ls_sheet_max_so= IsNull ( value_id , '0' ) + 1 FROM sys_sheet_no_detail WHERE   sheet_date=Convert(char(10),Getdate(),120) and    Lower ( sheet_no ) =Lower ( 'SO' ) 
							if  @ls_sheet_max_so is null
							begin
							insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('SO',Convert(char(10),Getdate(),120),0)
							set @ls_sheet_max_so=1
							end
	                                
							set @ls_sheet_so = 'SO'+left(rtrim(@g_branch_no),2)+CONVERT(CHAR(2),RIGHT(YEAR(GETDATE()),2)) + right('100'+RTRIM(CONVERT(CHAR(2),MONTH(GETDATE()))),2)+right('100'+RTRIM(CONVERT(CHAR(2),DAY(GETDATE()))),2) + right('1000'+ @ls_sheet_max_so,4)
							if @ls_branch_no ='' or @ls_cust_no =''
							begin
									set @err_str = '导入数据失败，导入仓库和客户为空'
									if not object_id('tempdb..#item_info') is null drop table #item_info
									rollback tran
									select -3
									return 
							end
							
							insert into co_salesheet( sheet_no, work_date, trans_date, branch_no, cust_no, pay_way, real_amt, total_amt, paid_amt, approve_flag, oper_id, sale_man, oper_date, pay_date, coin_no, discount,remark )
									values(@ls_sheet_so,@ls_work_date,@ls_valid_date,@ls_branch_no,@ls_cust_no,'A',@ld_real_amt,@ld_real_amt,@paid_amt,'0',@oper_id,@sale_man,@ls_oper_date,@pay_date,'RMB',1.00,@memo)

							if @@error > 0
							begin
									goto error_label
							end
							if  @ls_sheet_max_so='9999' set  @ls_sheet_max_so = '0'
							if @sys_sheet_no ='1'
							update sys_sheet_no set sheet_value = @ls_sheet_max_so WHERE Lower ( sheet_id ) =Lower ( 'SO' ) 
							else
							update sys_sheet_no_detail set value_id = @ls_sheet_max_so WHERE Lower ( sheet_no ) =Lower ( 'SO' ) and sheet_date=Convert(char(10),Getdate(),120)
						end
						else
						begin
							update co_salesheet set paid_amt=@paid_amt,pay_date=@pay_date,trans_date=@ls_valid_date,work_date=@ls_work_date,oper_id=@oper_id, oper_date=@ls_oper_date,branch_no=@ls_branch_no,remark=@memo where sheet_no=@edit_sheet_no
							if @@error > 0
							begin
									set @err_str = '删除单据原单头信息发生错误'
									goto error_label
							end
							delete co_salesheet_detail where sheet_no=@edit_sheet_no
							if @@error > 0
							begin
									set @err_str = '删除单据原明细信息发生错误'
									goto error_label
							end
                            set @ls_sheet_so=@edit_sheet_no
						end
                        if not object_id('tempdb..#temp_so') is null  drop table #temp_so  
                        select item_no,qty1,qty2,price1,price2,sale_amt = price1*qty1,IDENTITY(int, 1,1) AS line_no,remark1,remark2,valid_date,remark3 into #temp_so from #item_info

                        INSERT INTO co_salesheet_detail ( sheet_no, item_no, line_no, unit_no, unit_factor, sale_price, real_price, sale_qty, sale_amt, sale_tax, is_tax, current_salepx, current_inpx,valid_date,other1) 
                                select  @ls_sheet_so ,#temp_so.item_no,line_no,item.unit_no,in_stock_factor,base_price=case when bib.base_price is null or bib.base_price = 0 then item.base_price else bib.base_price end,price1,qty1,sale_amt,sale_tax=isnull(bib.sale_tax,item.sale_tax),0,sale_price=case when bib.sale_price = 0 or bib.sale_price is null then isnull(bp.sale_price, item.sale_price) else bib.sale_price end,in_price=case when bib.in_price is null or bib.in_price = 0 then item.in_price else bib.in_price end,case when #temp_so.valid_date='' or #temp_so.valid_date is null then null else dateadd(dd,isnull(item.shelf_day,30),#temp_so.valid_date) end,#temp_so.remark3
                                 from #temp_so inner join item  on #temp_so.item_no=item.item_no
                         left join ba_unit_info unit
                           on item.unit_no=unit.unit_no
                         left join ba_branch_sale_price bp
                           on bp.branch_no = @ls_branch_no and bp.item_no = item.item_no and bp.statue = 'Y'
                         left join item_branch bib
                           on bib.item_no = item.item_no and  bib.branch_no = @ls_branch_no
                        where isnull(bib.display_flag, item.display_flag) = '0' 
                        if @@error > 0 goto error_label
                        if @approved =1 
                        begin
                                --审核操作
                                update co_salesheet set approve_flag='1', approve_id=@oper_id, oper_date=getdate(), work_date = convert(char(10), work_date, 120) + substring(convert(varchar, getdate(), 121), 11, 14) where (approve_flag is null or approve_flag<>'1') and sheet_no=@ls_sheet_so
                                Insert Into sys_log ( oper_date , oper_id , class_type , module , description , sheet_no ) values ( GetDate ( ) , @oper_id , 'sheet' , '销售单' , '审核单据信息' , @ls_sheet_so)          
	                                select @ls_base_price=isnull ( sum ( ( sheet_amt - paid_amt ) *pay_type ) , 0 ) 
	                                from ac_payrec_flow where supcust_no =@ls_cust_no and other3 ='C' 
                                update co_salesheet set other3 ='本单欠'+convert(varchar(20),convert(decimal(18,2),@ld_real_amt-@paid_amt))+',合计欠'+convert(varchar(20),convert(decimal(18,2),@ls_base_price))
	                                where sheet_no = @ls_sheet_so
                                --收款操作
                                SELECT @ls_sheet_value=Convert ( numeric ( 10 ) , IsNull ( sheet_value , '0' ) + 1 ) FROM sys_sheet_no WHERE Lower ( sheet_id ) =Lower ( 'CP' ) 
                                if  @ls_sheet_value='9999' set  @ls_sheet_value = '0'
                                update sys_sheet_no SET sheet_value =@ls_sheet_value WHERE Lower ( sheet_id ) =Lower ( 'CP' ) 
                                set @ls_sk_sheetno = 'CP00'+CONVERT(CHAR(2),RIGHT(YEAR(GETDATE()),2)) + right('100'+RTRIM(CONVERT(CHAR(2),MONTH(GETDATE()))),2)+right('100'+RTRIM(CONVERT(CHAR(2),DAY(GETDATE()))),2) + right('1000'+ @ls_sheet_value,4)
                                update ac_payrec_flow SET paid_amt =@paid_amt, memo =memo + space ( 1 ) + '' WHERE ( ac_payrec_flow.voucher_no =@ls_sheet_so ) 
                                if @paid_amt>0
                                begin
	                                INSERT INTO ac_payrec_record ( branch_no , sheet_no , settle_no , sale_way , supcust_no , settle_date , sheet_amt , coin_no , pay_way , approve_flag , oper_id , oper_date , flag_post , other1 , other2 , other3 , discount , total_amt , handle_id , km_no , approve_id ) VALUES (@ls_branch_no , @ls_sk_sheetno , @ls_sheet_so, 'A' ,@ls_cust_no , getdate ( ) , @paid_amt , 'RMB' , 'A' , '0' , @oper_id , getdate ( ) , '0' , '' , '' , '' , 1.00000000 , @paid_amt, @oper_id , '' , @oper_id ) 
                                        if @@error > 0 goto error_label
                                end
                                update ac_payrec_record set approve_flag ='1' where sheet_no =@ls_sk_sheetno
                                select @ls_base_price=isnull ( sum ( ( sheet_amt - paid_amt ) *pay_type ) , 0 ) from ac_payrec_flow where supcust_no =@ls_cust_no and other3 ='C' 
                                update co_salesheet set other3 ='本单欠'+convert(varchar(20),convert(decimal(18,2),@ld_real_amt-@paid_amt))+',合计欠'+convert(varchar(20),convert(decimal(18,2),@ls_base_price))
	                            where sheet_no = @ls_sheet_so
                        end
                        if @@error > 0
                        begin
                                if not object_id('tempdb..#temp_so') is null  drop table #temp_so
                                goto error_label
                        end
                        if not object_id('tempdb..#temp_so') is null  drop table #temp_so
                        exec('delete from ' + quotename(@table_name)  + ' where billid=' + quotename(@bill_id, '''') )
                        --Print '成功导入单据'
                        commit tran
                        select @ls_sheet_so as sheet_no 
                        return
                end
                --销售退货
                if upper(@sheet_type) = 'RI'
                begin
                declare @ls_sheet_max_ri varchar(10),@ls_sheet_ri char(14),@voucher_no char(14)
                select   @ls_branch_no = max(isnull(branch_no,'')),@ls_cust_no = max(isnull(supcust_no,'')),@voucher_no= max(isnull(remark1,'')),@ls_valid_date = max(isnull(valid_date,getdate())),@ls_oper_date = max(isnull(oper_date,getdate())),@ls_work_date = max(isnull(start_date,getdate())) from #item_info
                select @ld_real_amt = sum(#item_info.qty1*#item_info.price1) from #item_info inner join item on #item_info.item_no=item.item_no left join item_branch bib on bib.item_no = item.item_no and bib.branch_no = @ls_branch_no where isnull(bib.display_flag, item.display_flag) = '0'
                  if @edit_sheet_no=''
                        begin
							--为sheet_no赋值
							if @sys_sheet_no ='1'
							select @ls_sheet_max_ri = IsNull ( sheet_value , '0' ) + 1 FROM sys_sheet_no WHERE Lower ( sheet_id ) =Lower ( 'RI' ) 
							else
							select @ls_sheet_max_ri= IsNull ( value_id , '0' ) + 1 FROM sys_sheet_no_detail WHERE   sheet_date=Convert(char(10),Getdate(),120) and    Lower ( sheet_no ) =Lower ( 'RI' ) 
							if  @ls_sheet_max_ri is null
							begin
							insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('RI',Convert(char(10),Getdate(),120),0)
							set @ls_sheet_max_ri=1
							end
	                        
							set @ls_sheet_ri = 'RI'+left(rtrim(@g_branch_no),2)+CONVERT(CHAR(2),RIGHT(YEAR(GETDATE()),2)) + right('100'+RTRIM(CONVERT(CHAR(2),MONTH(GETDATE()))),2)+right('100'+RTRIM(CONVERT(CHAR(2),DAY(GETDATE()))),2) + right('1000'+ @ls_sheet_max_ri,4)
							if @ls_branch_no ='' or @ls_cust_no =''
							begin
									set @err_str = '导入数据失败，导入仓库和客户为空'
									if not object_id('tempdb..#item_info') is null drop table #item_info
									rollback tran
									select -3
									return 
							end
	                        
							insert into co_salesheet( sheet_no, work_date, trans_date, voucher_no,branch_no, cust_no, pay_way, real_amt, total_amt, paid_amt, approve_flag, oper_id, sale_man, oper_date, pay_date, coin_no, discount,other1 )
									values(@ls_sheet_ri,@ls_work_date,@ls_valid_date,@voucher_no,@ls_branch_no,@ls_cust_no,'A',@ld_real_amt,@ld_real_amt,0.00,'0',@oper_id,@sale_man,@ls_oper_date,@pay_date,'RMB',1.00,@memo)
							if @@error > 0
							begin
									goto error_label
							end
							if  @ls_sheet_max_ri='9999' set @ls_sheet_max_ri = '0'
							if @sys_sheet_no ='1'
								update sys_sheet_no set sheet_value = @ls_sheet_max_ri WHERE Lower ( sheet_id ) =Lower ( 'RI' )     
							else 
								update sys_sheet_no_detail set value_id = @ls_sheet_max_ri WHERE Lower ( sheet_no ) =Lower ( 'RI' ) and sheet_date=Convert(char(10),Getdate(),120)
						end
                        else
						begin
							update 	co_salesheet set pay_date=@pay_date,work_date=@ls_work_date,oper_id=@oper_id, oper_date=@ls_oper_date,branch_no=@ls_branch_no,other1=@memo where sheet_no=@edit_sheet_no
							if @@error > 0
							begin
									set @err_str = '删除单据原单头信息发生错误'
									goto error_label
							end
							delete co_salesheet_detail where sheet_no=@edit_sheet_no
							if @@error > 0
							begin
									set @err_str = '删除单据原明细信息发生错误'
									goto error_label
							end
                            set @ls_sheet_ri=@edit_sheet_no
						end
                        if not object_id('tempdb..#temp_ri') is null  drop table #temp_ri  
                        select item_no,qty1,qty2,price1,price2,sale_amt = price1*qty1,IDENTITY(int, 1,1) AS line_no,remark1,remark2,remark3 into #temp_ri from #item_info
                        INSERT INTO co_salesheet_detail ( sheet_no, item_no, line_no, unit_no, unit_factor, sale_price, real_price, sale_qty, sale_amt, sale_tax, is_tax, current_salepx, current_inpx,other1 ) 
                        select  @ls_sheet_ri ,#temp_ri.item_no,line_no,item.unit_no,in_stock_factor,sale_price=case when bib.sale_price = 0 or bib.sale_price is null then isnull(bp.sale_price, item.sale_price) else bib.sale_price end,price1,qty1,sale_amt,sale_tax=isnull(bib.sale_tax,item.sale_tax),0,sale_price=case when bib.sale_price = 0 or bib.sale_price is null then isnull(bp.sale_price, item.sale_price) else bib.sale_price end,in_price=case when bib.in_price is null or bib.in_price = 0 then item.in_price else bib.in_price end , #temp_ri.remark3
                        from #temp_ri inner join item  on #temp_ri.item_no=item.item_no
                         left join ba_unit_info unit
                           on item.unit_no=unit.unit_no
                         left join ba_branch_sale_price bp
                           on bp.branch_no = @ls_branch_no and bp.item_no = item.item_no and bp.statue = 'Y'
                         left join item_branch bib
                           on bib.item_no = item.item_no and  bib.branch_no = @ls_branch_no
                        where isnull(bib.display_flag, item.display_flag) = '0' 
                        if @@error > 0 goto error_label
                        if @approved =1 
                        begin
                                update co_salesheet set approve_flag='1', approve_id=@oper_id, oper_date=getdate(), work_date = convert(char(10), work_date, 120) + substring(convert(varchar, getdate(), 121), 11, 14) where (approve_flag is null or approve_flag<>'1') and sheet_no=@ls_sheet_ri
                                Insert Into sys_log ( oper_date , oper_id , class_type , module , description , sheet_no ) 
	                                values ( GetDate ( ) , @oper_id ,  'sheet' , '客户退货单' , '审核单据信息' , @ls_sheet_ri)          
                                SELECT @ls_sheet_value=Convert ( numeric ( 10 ) , IsNull ( sheet_value , '0' ) + 1 ) FROM sys_sheet_no WHERE Lower ( sheet_id ) =Lower ( 'CP' ) 
                                if  @ls_sheet_value='9999'  set  @ls_sheet_value = '0'
                                update sys_sheet_no SET sheet_value =@ls_sheet_value WHERE Lower ( sheet_id ) =Lower ( 'CP' ) 
                        end
                        if @@error > 0
                        begin
                                goto error_label
                        end
                        if not object_id('tempdb..#temp_ri') is null drop table #temp_ri
                        exec('delete from ' + quotename(@table_name)  + ' where billid=' + quotename(@bill_id, '''') )
                        --Print '成功导入单据'
                        commit tran
                        select @ls_sheet_ri as sheet_no 
                        return

                end
                
		        --做要货申请单接口
                if upper(@sheet_type) = 'AP'
                begin
                        --为sheet_no赋值
                        declare @ls_sheet_max_ap varchar(10),@ls_sheet_ap char(14)
                        select   @ls_branch_no = max(isnull(branch_no,'')),@ls_oper_date = max(isnull(oper_date,getdate())),@ls_work_date = max(isnull(start_date,getdate())) from #item_info
                        
                        if @ls_branch_no ='' 
							begin
									set @err_str = '导入数据失败，导入仓库为空'
									goto error_label						
							end
						select @ld_real_amt = sum(qty1*price1) from #item_info
                        if @edit_sheet_no=''
                        begin
							
							if @sys_sheet_no='1'
							select @ls_sheet_max_ap = IsNull ( sheet_value , '0' ) + 1 FROM sys_sheet_no WHERE Lower ( sheet_id ) =Lower ( 'AP' ) 
							else
							select @ls_sheet_max_ap= IsNull ( value_id , '0' ) + 1 FROM sys_sheet_no_detail WHERE   sheet_date=Convert(char(10),Getdate(),120) and    Lower ( sheet_no ) =Lower ( 'AP' ) 
							if  @ls_sheet_max_ap is null
							begin
							insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('AP',Convert(char(10),Getdate(),120),0)
							set @ls_sheet_max_ap=1
							end--此处@oper_id作为申请人
							set @ls_sheet_ap = 'AP'+left(rtrim(@g_branch_no),2)+CONVERT(CHAR(2),RIGHT(YEAR(GETDATE()),2)) + right('100'+RTRIM(CONVERT(CHAR(2),MONTH(GETDATE()))),2)+right('100'+RTRIM(CONVERT(CHAR(2),DAY(GETDATE()))),2) + right('1000'+ @ls_sheet_max_ap,4)
							INSERT INTO wh_apply_master (sheet_no, work_date, branch_no, order_status, approve_flag, oper_id, oper_date, apply_man,memo) 
									VALUES (@ls_sheet_ap, getdate(), @ls_branch_no, '0','0', @oper_id, getdate(),@oper_id,@memo )
							if @@error > 0
							begin
								set @err_str = '导入单头信息发生错误'
								goto error_label
							end
							if  @ls_sheet_max_ap='9999' set  @ls_sheet_max_ap = '0'
							if @sys_sheet_no='1'
							update sys_sheet_no set sheet_value = @ls_sheet_max_ap WHERE Lower ( sheet_id ) =Lower ( 'AP' ) 
							else  
							update sys_sheet_no_detail set value_id = @ls_sheet_max_ap WHERE Lower ( sheet_no ) =Lower ( 'AP' ) and sheet_date=Convert(char(10),Getdate(),120)
						end
						else
						begin
							update 	wh_apply_master set work_date=@ls_work_date,oper_id=@oper_id, oper_date=@ls_oper_date,branch_no=@ls_branch_no,memo=@memo where sheet_no=@edit_sheet_no
							if @@error > 0
							begin
									set @err_str = '删除单据原单头信息发生错误'
									goto error_label
							end
							delete wh_apply_detail where sheet_no=@edit_sheet_no
							if @@error > 0
							begin
									set @err_str = '删除单据原明细信息发生错误'
									goto error_label
							end
                            set @ls_sheet_ap=@edit_sheet_no
						end
                        if not object_id('tempdb..#temp_ap') is null drop table #temp_ap
                        
                        select item_no,qty1,qty2,price1,price2,sale_amt = price1*qty1,IDENTITY(int, 1,1) AS line_no,remark1,remark2 into #temp_ap from #item_info
                        INSERT INTO wh_apply_detail ( line_no, sheet_no, item_no, unit_no, unit_factor, order_qty, real_qty, current_qty, price )
                        select  line_no,@ls_sheet_ap,#temp_ap.item_no,item.unit_no,in_stock_factor,qty1,0.0000,qty2,price1
                        from #temp_ap inner join item  on #temp_ap.item_no=item.item_no
                         left join ba_unit_info unit
                           on item.unit_no=unit.unit_no
                         left join ba_branch_sale_price bp
                           on bp.branch_no = @ls_branch_no and bp.item_no = item.item_no and bp.statue = 'Y'
                         left join item_branch bib
                           on bib.item_no = item.item_no and  bib.branch_no = @ls_branch_no
                        where isnull(bib.display_flag, item.display_flag) = '0' 
                        if @@error > 0
                        begin
                                if not object_id('tempdb..#temp_ap') is null drop table #temp_ap
                                set @err_str = '添加单据明细发生错误'
                                goto error_label
                        end
                        if not object_id('tempdb..#temp_ap') is null drop table #temp_ap
 			            --审核操作
                        if @approved =1 
                        begin
                            update wh_apply_master set approve_flag='1', approve_id = @oper_id where sheet_no=@ls_sheet_ap
							if @@error > 0
							begin
									set @err_str = '审核单据发生错误'
									goto error_label
							end
                        end
                        exec('delete from ' + quotename(@table_name) + ' where billid=' + quotename(@bill_id, '''')) 
                        commit tran
                        select @ls_sheet_ap as sheet_no 
                        return
                end
                  --做通用采集接口
                    if upper(@sheet_type) = 'CJ'
                    begin
                            --为sheet_no赋值
                            declare @ls_sheet_max_cj varchar(10),@ls_sheet_cj char(14)
                            select  @ls_branch_no = max(isnull(branch_no,'')),@ls_cust_no = max(isnull(supcust_no,'')),
                            @ls_valid_date = max(isnull(valid_date,getdate())),@ls_oper_date = max(isnull(oper_date,getdate())),@ls_work_date = max(isnull(start_date,getdate()))from #item_info
				
				                if @ls_branch_no ='' 
				                begin
						                set @err_str = '导入数据失败，导入仓库为空'
						                goto error_label
				                end
				                select @ld_real_amt = sum(qty1*price1) from #item_info
                            if @edit_sheet_no =''
                            begin
				                select @ls_sheet_max_cj= IsNull(value_id , '0') + 1 FROM sys_sheet_no_detail WHERE sheet_date=Convert(char(10),Getdate(),120) and  Lower (sheet_no) =Lower ('CJ' ) 

				                if  @ls_sheet_max_cj is null
				                begin
				                insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('CJ',Convert(char(10),Getdate(),120),0)
				                set @ls_sheet_max_cj=1
				                end
				                set @ls_sheet_cj = left(rtrim(@g_branch_no),2)+CONVERT(CHAR(4),YEAR(GETDATE())) + right('100'+RTRIM(CONVERT(CHAR(2),MONTH(GETDATE()))),2)+right('100'+RTRIM(CONVERT(CHAR(2),DAY(GETDATE()))),2) + right('1000'+ @ls_sheet_max_cj,4)							

				                if  @ls_sheet_max_cj='9999' set  @ls_sheet_max_cj = '0'
			                    update sys_sheet_no_detail set value_id = @ls_sheet_max_cj WHERE Lower ( sheet_no ) =Lower ( 'CJ' ) and sheet_date=Convert(char(10),Getdate(),120)
			                end
			                else
			                begin
				                delete t_pdj_data where flow_no=@edit_sheet_no
				                if @@error > 0
				                begin
						                set @err_str = '删除单据原明细信息发生错误'
						                goto error_label
				                end
                                set @ls_sheet_cj=@edit_sheet_no
			                end
                            if not object_id('tempdb..#temp_cj') is null drop table #temp_cj
                            select item_no,qty1,qty2,price1,price2,sale_amt = price1*qty1,IDENTITY(int, 1,1) AS line_no,remark1,remark2,machine_no into #temp_cj from #item_info
                            INSERT INTO t_pdj_data ( flow_no, item_no, price1, qty1, supcust_no, remark1, oper_date,branch_no,machine_no ) 
                            select  @ls_sheet_cj,#temp_cj.item_no,price1,qty1,@ls_cust_no,@memo,@ls_oper_date,@ls_branch_no,machine_no 
                            from #temp_cj inner join item  on #temp_cj.item_no=item.item_no
                            left join ba_unit_info unit
                            on item.unit_no=unit.unit_no
                            left join ba_branch_sale_price bp
                            on bp.branch_no = @ls_branch_no and bp.item_no = item.item_no and bp.statue = 'Y'
                            left join item_branch bib
                            on bib.item_no = item.item_no and  bib.branch_no = @ls_branch_no
                            where case when isnull(bib.display_flag, '')='' then item.display_flag else bib.display_flag end = '0' 
                            if @@error > 0
                            begin
                                    if not object_id('tempdb..#temp_cj') is null drop table #temp_cj
                                    set @err_str = '添加单据明细发生错误'
                                    goto error_label
                            end
                            if not object_id('tempdb..#temp_cj') is null drop table #temp_cj

                            exec('delete from ' + quotename(@table_name) + ' where billid=' + quotename(@bill_id, '''')) 
                            commit tran
                            select @ls_sheet_cj as sheet_no 
                            return
                    end
                --做盘点录入单接口
                   if upper(@sheet_type) = 'PD'
                    begin
                         --为sheet_no赋值
                         declare @ls_sheet_max_pd varchar(10),@ls_sheet_pd char(14)
                         select  @ls_branch_no = max(isnull(branch_no,'')),@ls_cust_no = max(isnull(supcust_no,'')),@remark1= max(isnull(remark1,'')),
                         @ls_valid_date = max(isnull(valid_date,getdate())),@ls_oper_date = max(isnull(oper_date,getdate())),@ls_work_date = max(isnull(start_date,getdate())) from #item_info 				
				                if @ls_branch_no =''
				                begin
						                set @err_str = '导入数据失败，导入仓库为空'
						                goto error_label
				                end
				                select @ld_real_amt = sum(qty1*price1) from #item_info
                         if @edit_sheet_no =''
                         begin
				                if @sys_sheet_no='1'
				                select @ls_sheet_max_pd = IsNull ( sheet_value , '0' ) + 1 FROM sys_sheet_no WHERE Lower ( sheet_id ) =Lower ( 'PD' ) 
				                else
				                select @ls_sheet_max_pd= IsNull ( value_id , '0' ) + 1 FROM sys_sheet_no_detail WHERE   sheet_date=Convert(char(10),Getdate(),120) and    Lower ( sheet_no ) =Lower ( 'PD' ) 
				                if  @ls_sheet_max_pd is null
				                begin
				                    insert into sys_sheet_no_detail(sheet_no,sheet_date,value_id) values('PD',Convert(char(10),Getdate(),120),0)
				                    set @ls_sheet_max_pd=1
				                end
				                set @ls_sheet_pd = 'PD'+left(rtrim(@g_branch_no),2)+CONVERT(CHAR(2),RIGHT(YEAR(GETDATE()),2)) + right('100'+RTRIM(CONVERT(CHAR(2),MONTH(GETDATE()))),2)+right('100'+RTRIM(CONVERT(CHAR(2),DAY(GETDATE()))),2) + right('1000'+ @ls_sheet_max_pd,4)							
				                insert into wh_check_master (sheet_no, branch_no, check_date, oper_id, oper_date, approve_flag, meno, check_no) 
										                 VALUES (@ls_sheet_pd, @ls_branch_no, @ls_work_date, @oper_id, @ls_oper_date, '0', @memo, @remark1)
				                if @@error > 0
				                begin
					                set @err_str = '导入单头信息发生错误'
					                goto error_label
				                end
				                if  @ls_sheet_max_pd='9999' set  @ls_sheet_max_pd = '0'
				                if @sys_sheet_no='1'
				                update sys_sheet_no set sheet_value = @ls_sheet_max_pd WHERE Lower ( sheet_id ) =Lower ( 'PD' ) 
				                else  update sys_sheet_no_detail set value_id = @ls_sheet_max_pd WHERE Lower ( sheet_no ) =Lower ( 'PD' ) and sheet_date=Convert(char(10),Getdate(),120)
			                end
			                else
			                begin
				                update wh_check_master set oper_id=@oper_id, oper_date=@ls_oper_date,branch_no=@ls_branch_no,meno=@memo,check_no=@remark1 where sheet_no=@edit_sheet_no 
				                if @@error > 0
				                begin
						                set @err_str = '删除单据原单头信息发生错误'
						                goto error_label
				                end
				                delete wh_check_detail where sheet_no=@edit_sheet_no
				                if @@error > 0
				                begin
						                set @err_str = '删除单据原明细信息发生错误'
						                goto error_label
				                end
                             set @ls_sheet_pd=@edit_sheet_no
			                end
                         if not object_id('tempdb..#temp_pd') is null drop table #temp_pd

                         select item_no,qty1,qty2,price1,price2,sale_amt = price1*qty1,IDENTITY(int, 1,1) AS line_no,remark1,remark2 into #temp_pd from #item_info
		                 insert into wh_check_detail (sheet_no, line_no, item_no, unit_no, unit_factor, in_price, sale_price, stock_qty, real_qty, balance_qty) 
                         select  @ls_sheet_pd ,line_no,#temp_pd.item_no,item.unit_no,in_stock_factor,isnull(bib.in_price,item.in_price) as in_price,
                         sale_price=case when bib.sale_price = 0 or bib.sale_price is null then isnull(bp.sale_price, item.sale_price) else bib.sale_price end
                         ,qty2,qty1,qty1-qty2 as balance_qty 
                         from #temp_pd 
                         inner join item on #temp_pd.item_no=item.item_no
                          left join ba_unit_info unit
                            on item.unit_no=unit.unit_no
                          left join ba_branch_sale_price bp
                            on bp.branch_no = @ls_branch_no and bp.item_no = item.item_no and bp.statue = 'Y'
                          left join item_branch bib
                            on bib.item_no = item.item_no and bib.branch_no = @ls_branch_no
                         where case when isnull(bib.display_flag, '')='' then item.display_flag else bib.display_flag end = '0' 
                         if @@error > 0
                         begin
                                 if not object_id('tempdb..#temp_pd') is null drop table #temp_pd
                                 set @err_str = '添加单据明细发生错误'
                                 goto error_label
                         end
                         if not object_id('tempdb..#temp_pd') is null drop table #temp_pd

                         exec('delete from ' + quotename(@table_name) + ' where billid=' + quotename(@bill_id, '''')) 
                         --Print '成功导入单据'
                         commit tran
                         select @ls_sheet_pd as sheet_no 
                         return
                 end
                error_label:
                if @@trancount > 0 rollback tran
                if not object_id('tempdb..#item_info') is null drop table #item_info
                raiserror(@err_str, 16,1);
                return
            end
                ", "pr_mb_import_data", true)
                };
        }
        /// <summary>
        /// Returns the versioned SQL update sets of this module, from MBSqlUpdate01 to
        /// MBSqlUpdate08, as new instances on every call.
        /// </summary>
        protected override List<UpdateSqlCollection> GetSqlUpdateCollections()
        {
            // Keep the list in numeric order and add new sets at the end. The order of the list is
            // the order the sets are handed to the DbUpdateInstance base class.
            return new List<UpdateSqlCollection>()
                {
                   new MBSqlUpdate01(),
                   new MBSqlUpdate02(),
                   new MBSqlUpdate03(),
                   new MBSqlUpdate04(),
                   new MBSqlUpdate05(),
                   new MBSqlUpdate06(),
                   new MBSqlUpdate07(),
                   new MBSqlUpdate08()
                };
        }
    }
}
