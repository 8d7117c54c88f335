/*
 * Keeps one process-wide list of four stored-procedure definitions, each pairing a procedure name
 * and its CREATE text with the product types it is meant for. There are two procedures, card
 * payment pr_cs_card_pay and card top-up pr_cs_card_charge, each written once against
 * pos_saving_card_info for the front-desk card products and once against vip_account_info for the
 * member-account products. The private constructor fills the list and the static field initializer
 * runs it, so the list is complete by the first read of Instance. Every caller gets the same list
 * object from Procdures, so changes made through it reach all later readers.
 */
using System.Collections.Generic;
using System.Linq;
using Tiger.Utility.DBUpdate;
using Tiger.Utility.Product;

namespace CylaNex.Service
{
    public class ProcDefinitions
    {
        /// <summary>
        /// Filled only by the private constructor, in the order of its Add calls, and never
        /// replaced. Procdures hands out this object itself, so adding, removing or editing an
        /// entry through it changes what every other reader of Instance sees for the rest of the
        /// process.
        /// </summary>
        List<ProcedureInfo> _proclist = new List<ProcedureInfo>();

        #region 构造函数将所需操作添加到列表中
        /// <summary>
        /// Adds payment before top-up for each family, with every ExecuteIndex set to 1. Entries
        /// sharing a ProcName carry product lists with no type in common, so no product type is
        /// listed under two bodies of one name. Each body strips the SAVECARD_PRE prefix before
        /// testing the SAVECARD_TRAIL suffix, so the suffix is sought on the already shortened id;
        /// with trail 99, 12345699 becomes 123456. Each also checks validity on yyyy-mm-dd text
        /// from convert style 120, so time of day is ignored: a card works from the first moment of
        /// its start date through the whole of its end date.
        /// </summary>
        private ProcDefinitions()
        {
            #region 前台通用卡系统
            // Front-desk stored-value card payment. Result codes: 0 success, 7 database error, 21
            // missing or inactive card, 22 outside the validity dates, 31 wrong password, 32
            // balance too low. A configured card prefix or suffix is removed
            // before lookup, e.g. prefix 88 turns card 88123456 into 123456. An empty option has
            // length 0, so left(card,0) equals '' and the id is kept whole. A password is demanded
            // only when SAVECARD_PASS is 1 and the amount is at least SAVECARD_SAMT_PASS. That
            // threshold defaults to 0, so with the check on, every payment needs the password. The
            // flow row keeps the balance read before the deduction. The balance returned to the
            // caller is re-read after the update, e.g. 100 before paying 30 gives 70 back. It runs
            // in the caller's transaction (SaveCardHelper), which keeps the flow row and the
            // deduction together; the updlock holds the card row until that transaction ends.
            _proclist.Add(new ProcedureInfo()
            {
                ExecuteIndex = 1,
                ProcName = "pr_cs_card_pay",
                SupportSystems = new ProductType[] { ProductType.Retail, ProductType.VIPCenter, ProductType.NortetecRetail, ProductType.TigerForDalsatia, ProductType.VIPCenter_Update, ProductType.TigerForDalsatia },
                CreateSQL = @"
                  create  procedure pr_cs_card_pay
                        @card_id varchar(20),  
                        @pay_amt decimal(14,4),	
                        @pwd varchar(30),
						@voucher_no varchar(30),
						@pay_date datetime,
                        @branch_no varchar(6),
                        @residual_amt decimal(18,4) out,
                        @info varchar(255) output,
                        @res int output  
                    with encryption  as  
                    begin
                        declare @card_pre 	varchar(10),  	
                            @card_trail	varchar(10),  	
                            @card_status char(1),
                            @start_date	datetime,
                            @end_date	datetime,
                            @db_pwd varchar(30),
	                    	@sc_pass		char(1),
			                @sc_samt_pass	decimal(14,4)

                        select @info = '',@res = 0,@card_id = ltrim(rtrim(@card_id))
                        select @card_pre = isnull(max(system_value),'') from sys_option where system_id = 'SAVECARD_PRE'  
                        select @card_trail = isnull(max(system_value),'') from sys_option where system_id = 'SAVECARD_TRAIL'  
				        select @sc_pass = isnull(max(system_value),'0') from sys_option where system_id = 'SAVECARD_PASS'
				        select @sc_samt_pass = convert(decimal(14,4),isnull(max(system_value),'0')) from sys_option where system_id = 'SAVECARD_SAMT_PASS'

                        if left(@card_id,len(@card_pre)) = @card_pre
                        begin
                            select @card_id = right(@card_id,len(@card_id) - len(@card_pre))
                        end
                        if right(@card_id,len(@card_trail)) = @card_trail
                        begin
                            select @card_id = left(@card_id,len(@card_id) - len(@card_trail))
                        end
                        select  @card_status = card_status, @start_date = card_start_date,@end_date = card_end_date,@db_pwd=other3,
                                @residual_amt = cast(dbo.uf_enpty80(isnull(residual_amt,'vutk')) as decimal(18,6))
                            from pos_saving_card_info with (updlock) where card_id=@card_id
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
                        if @sc_pass = '1' and @pay_amt >= @sc_samt_pass
				        begin
                            if @pwd<>@db_pwd
                            begin
                                select @info = '卡密码校验失败', @res = 31
                                return
                            end
                        end
                        if @pay_amt > @residual_amt
                        begin
                            select @info = '卡内余额不足.',@res = 32
                            return
                        end

                        insert into sc_pay_flow(oper_date,card_id,pay_amt,residual_amt,voucher_no,branch_no,pay_date)  values(getdate(),@card_id,@pay_amt,@residual_amt,@voucher_no,@branch_no,@pay_date)
                        if @@error<> 0
                        begin
                            select @info = '服务器数据库访问异常(支付记录)',@res = 7
                            return
                        end
                        update pos_saving_card_info set residual_amt = dbo.uf_enpty80(cast(dbo.uf_enpty80(residual_amt) as decimal(18,6)) - @pay_amt)  where card_id = @card_id
                        if @@error<> 0
                        begin
                            select @info = '服务器数据库访问异常(余额加密)',@res = 7
                            return
                        end
                        select  @residual_amt = cast(dbo.uf_enpty80(residual_amt) as decimal(18,6))  from pos_saving_card_info where card_id=@card_id
                        select @info = '付款成功', @res = 0
                        return
                    end"
            });
            #endregion
            #region 会员通用卡系统
            // Member-account pr_cs_card_pay. The card is found only through a join to
            // vip_type_info that also demands vip_status '1' and '1' as the third character of
            // func_flag, so a card whose type lacks that flag gets code 21 just like an unknown
            // card; the test is on @AccountId, which stays null when no row matches. Its only
            // write is a vip_salepay_flow row with com_date set to now, oper_date to @pay_date,
            // vip_type wk and sale_type P, and pos_id from the first two characters of the
            // voucher, e.g. A1000123 gives A1; the residual returned is then read from
            // vip_account_info.
            _proclist.Add(new ProcedureInfo()
            {
                ExecuteIndex = 1,
                ProcName = "pr_cs_card_pay",
                SupportSystems = new ProductType[] { ProductType.EJourRetail, ProductType.VIPCenterPlus, ProductType.EJournalForDalsatia, ProductType.TigerForMY,ProductType.TigerForIDZA },
                CreateSQL = @"             
                    create procedure pr_cs_card_pay
	                    @card_id varchar(20),  
                        @pay_amt decimal(14,4),	
                        @pwd varchar(30),
			            @voucher_no varchar(30),
			            @pay_date datetime,
                        @branch_no varchar(6),
                        @residual_amt decimal(18,4) out,
                        @info varchar(255) output,
                        @res int output  
                        with encryption as  
                    begin  
                        --去除卡前后缀   
                        declare @card_pre 	varchar(80),  	
                                @card_trail	varchar(80),
                                @sc_pass		char(1),
                                @sc_samt_pass	decimal(14,4),
								@start_date datetime,
								@end_date datetime

                        select @card_pre = isnull(max(system_value),'')  from sys_option where system_id = 'SAVECARD_PRE'  
                        select @card_trail = isnull(max(system_value),'') from sys_option where system_id = 'SAVECARD_TRAIL'  
                        select @sc_pass = isnull(max(system_value),'0') from sys_option where system_id = 'SAVECARD_PASS'
                        select @sc_samt_pass = convert(decimal(14,4),isnull(max(system_value),'0')) from sys_option where system_id = 'SAVECARD_SAMT_PASS'

                        if left(@card_id,len(@card_pre)) = @card_pre  
                        begin  	
                            set @card_id = right(@card_id,len(@card_id) - len(@card_pre))  
                        end  
                        if right(@card_id,len(@card_trail)) = @card_trail  
                        begin  
                            set @card_id = left(@card_id,len(@card_id) - len(@card_trail))  
                        end

                        declare	@db_pwd varchar(30),
                            @AccountId      varchar(20)	,
                            @card_status char(1)

                        select @residual_amt = cast(dbo.uf_enpty80(isnull(residual_amt,'vutk')) as decimal(18,6)),
							@db_pwd=pwd,@AccountId=account_id,@card_status=vip_status,
							@start_date = vip_start_date,@end_date=vip_end_date
  		                    from  vip_account_info,vip_type_info  where  vip_account_info.type_id=vip_type_info.type_id and card_id = @card_id and vip_status='1' and substring(func_flag,3,1)='1'
                        if @@error<>0
                        begin
                            select @info = '服务器数据库访问异常(余额解密)',@res = 7
                            return
                        end
                        if @AccountId is null
                        begin
                            select @info='卡号不存在，或已停用',@res=21
                            return
                        end
                        if not(convert(char(10),getdate(),120) >= convert(char(10),@start_date,120) 
	                            and convert(char(10),getdate(),120) <= convert(char(10),@end_date,120))  
                        begin
                            select @info = '过期卡',@res = 22
                            return
                        end

                        if @sc_pass = '1' and @pay_amt >= @sc_samt_pass
                        begin
                            if @pwd<>@db_pwd 
                            begin
                                select @info = '卡密码校验失败', @res = 31  	
                                return
                            end
                        end
                        if @pay_amt > @residual_amt
                        begin
                            select @info = '卡内余额不足.',@res = 32  	
                            return
                        end
                        insert into vip_salepay_flow(com_date,oper_date,vip_type,account_id,card_id,voucher_no,shop_type,branch_no,pos_id,sale_type,sale_amt,sale_integral,pay_amt)
		                    values(getdate(),@pay_date,'wk',@AccountId,@card_id,@voucher_no,'I',@branch_no,substring(@voucher_no,1,2),'P',0,0,@pay_amt)
                        if @@error <> 0
                        begin
                            select @info = '服务器数据库访问异常(支付记录)',@res = 7
                            return
                        end
	                    select  @residual_amt = cast(dbo.uf_enpty80(residual_amt) as decimal(18,6))  from vip_account_info where card_id = @card_id   	       
	                    if @@error <> 0 
                        begin
                            select @info = '服务器数据库访问异常(支付记录)',@res = 7
                            return
                        end
                        select @info = '卡付款记录保存成功。',@res = 0 
                    end"

        });
            #endregion

            #region 前台充值系统
            // Front-desk top-up. The caller sends in @residual_amt the balance it expects after
            // the top-up; the procedure computes stored residual plus @add_amt, rounded to four
            // decimals by the type of @residual_amt_src, and any difference ends with code 42 and
            // nothing written, e.g. a stored 50 with 20 added needs 70 sent in. On a match it logs
            // a pos_saving_card_addmoney row holding that new balance and @real_amt, raises
            // card_amt by @add_amt and stores the new residual. It opens its own transaction after
            // reading the options, and each failure exit after that calls rollback before
            // returning.
            _proclist.Add(new ProcedureInfo()
            {
                ExecuteIndex = 1,
                ProcName = "pr_cs_card_charge",
                SupportSystems = new ProductType[] { ProductType.Retail, ProductType.VIPCenter, ProductType.NortetecRetail, ProductType.VIPCenter_Update, ProductType.TigerForDalsatia },
                CreateSQL = @"
                    create  procedure pr_cs_card_charge
                        @oper_id varchar(20),
                        @card_id varchar(20),
                        @add_amt decimal(14,4),
                        @real_amt decimal(14,4),
                        @residual_amt decimal(18,4),
                        @branch_no varchar(20),
	                    @info varchar(255) output,
                        @res int output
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

                        begin tran
                        select  @card_status = card_status, @start_date = card_start_date,@end_date = card_end_date,
                                @residual_amt_src = cast(dbo.uf_enpty80(isnull(residual_amt,'vutk')) as decimal(18,6)) + @add_amt ,
			                    @card_amt = cast(dbo.uf_enpty80(isnull(card_amt,'vutk')) as decimal(18,6))
                            from pos_saving_card_info where card_id=@card_id
                        if @@error<>0
                        begin
                            rollback
                            select @info = '服务器数据库访问异常(余额解密)',@res = 7
                            return
                        end
                        if @card_status is null or @card_status <> '1'  
                        begin  	
		                    rollback
	                        select @info = '卡号不存在，或已停用',@res = 21  	
	                        return   
                        end  

                        if not(convert(char(10),getdate(),120) >= convert(char(10),@start_date,120) 
                                and convert(char(10),getdate(),120) <= convert(char(10),@end_date,120))  
                        begin
		                    rollback
                            select @info = '过期卡',@res = 22
                            return
                        end
                    	
	                    if 	@residual_amt <> @residual_amt_src
	                    begin
		                    rollback
                            select @info = '充值失败，卡已变更',@res = 42
                            return
	                    end

	                    select @card_amt = @card_amt + @add_amt
                    	
	                    INSERT INTO pos_saving_card_addmoney ( card_id, addamt, oper_id, oper_date, c_residual_amount, branch_no, other1, real_amt ) 
		                    VALUES ( @card_id, @add_amt, @oper_id, getdate(), @residual_amt, @branch_no, '泰格中间件充值', @real_amt)
                        if @@error<> 0
                        begin
                            rollback
                            select @info = '服务器数据库访问异常(充值失败)',@res = 41
                            return
                        end

	                    UPDATE pos_saving_card_info SET card_amt = dbo.uf_enpty80(@card_amt), residual_amt = dbo.uf_enpty80(@residual_amt)
		                    WHERE card_id = @card_id
                        if @@error<> 0
                        begin
                            rollback
                            select @info = '服务器数据库访问异常(充值失败)',@res = 41
                            return
                        end
                        commit tran
                        select @info = '充值成功', @res = 0
                        return
                    end
                "
            });
            #endregion
            #region 会员通用卡充值
            // Member-account top-up, with the same expected-balance test: the stored
            // vip_account_info residual plus @add_amt must equal the @residual_amt sent in, else
            // code 42. The lookup needs only vip_status '1' and has no vip_type_info join, so a
            // card refused by the member payment for its func_flag can still be topped up here.
            // Its only write is an sc_charge row with shop_type I, holding account, card, branch,
            // paid and added amounts and the operator; a failed insert rolls back and reports code
            // 7. Neither top-up has a balance output, since the caller already sent the new
            // balance in.
            _proclist.Add(new ProcedureInfo()
            {
                ExecuteIndex = 1,
                ProcName = "pr_cs_card_charge",
                SupportSystems = new ProductType[] { ProductType.EJourRetail, ProductType.VIPCenterPlus, ProductType.EJournalForDalsatia, ProductType.TigerForMY,ProductType.TigerForIDZA },
                CreateSQL = @"
                    create procedure pr_cs_card_charge
                        @oper_id varchar(20),
                        @card_id varchar(20),
                        @add_amt decimal(14,4),
                        @real_amt decimal(14,4),
                        @residual_amt decimal(18,4),
                        @branch_no varchar(20),
                        @info varchar(255) output,
                        @res int output
                    with encryption as  
                    begin  
                        --去除卡前后缀   
                        declare @card_pre 	varchar(80),  	
                                @card_trail	varchar(80),
                                @card_status	char(1),
			                    @start_date datetime,
			                    @end_date datetime,
                                @residual_amt_src decimal(18,4),
			                    @AccountId  varchar(20)

	                    select @info = '',@res = 0,@card_id = ltrim(rtrim(@card_id))
                        select @card_pre = isnull(max(system_value),'')  from sys_option where system_id = 'SAVECARD_PRE'  
                        select @card_trail = isnull(max(system_value),'') from sys_option where system_id = 'SAVECARD_TRAIL'  

                        if left(@card_id,len(@card_pre)) = @card_pre  
                        begin  	
                            set @card_id = right(@card_id,len(@card_id) - len(@card_pre))  
                        end  
                        if right(@card_id,len(@card_trail)) = @card_trail  
                        begin  
                            set @card_id = left(@card_id,len(@card_id) - len(@card_trail))  
                        end

                        begin tran
                        select @residual_amt_src = cast(dbo.uf_enpty80(isnull(residual_amt,'vutk')) as decimal(18,6)) + @add_amt,
		                    @AccountId=account_id,@card_status=vip_status,
		                    @start_date = vip_start_date,@end_date=vip_end_date
                            from vip_account_info where card_id = @card_id and vip_status='1'
                        if @@error<>0
                        begin
                            rollback
                            select @info = '服务器数据库访问异常(余额解密)',@res = 7
                            return
                        end
                        if @AccountId is null
                        begin
                            rollback
                            select @info='卡号不存在，或已停用',@res=21
                            return
                        end
                        if not(convert(char(10),getdate(),120) >= convert(char(10),@start_date,120) 
                                and convert(char(10),getdate(),120) <= convert(char(10),@end_date,120))  
                        begin
                            rollback
                            select @info = '过期卡',@res = 22
                            return
                        end

                        if 	@residual_amt <> @residual_amt_src
                        begin
                            rollback
                            select @info = '充值失败，卡已变更',@res = 42
                            return
                        end
	                    Insert into sc_charge ( account_id , card_id , shop_type , branch_no , real_amt , addamt , remark3 , oper_id , oper_date) 
		                    values ( @AccountId , @card_id , 'I' , @branch_no , @real_amt , @add_amt , '使用泰格中间件充值' , @oper_id , getdate ( ) ) 
                        if @@error <> 0 
                        begin
                            rollback 
                            select @info = '服务器数据库访问异常(充值失败)',@res = 7
                            return
                        end
                        commit tran
                        select @info = '充值成功',@res = 0 
                    end"

        });
            #endregion
        }
        #endregion
        #region 实例
        /// <summary>
        /// Created during type initialization, which the runtime performs once, so the constructor
        /// and its four Add calls run once per application domain; nothing else assigns this field.
        /// </summary>
        private static ProcDefinitions _instance = new ProcDefinitions();
        /// <summary>
        /// The only route to the definitions, as the constructor is private; every call returns the
        /// same instance, and so the same list.
        /// </summary>
        public static ProcDefinitions Instance
        {
            // There is no setter, so callers can't swap in another instance.
            get
            {
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// Returns the live list rather than a copy, holding both bodies of each ProcName side by
        /// side; adding or removing entries while a foreach runs over it throws
        /// InvalidOperationException.
        /// </summary>
        public List<ProcedureInfo> Procdures
        {
            get { return _proclist; }
        }
    }
}
