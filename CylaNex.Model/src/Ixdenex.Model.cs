using System;
using System.Linq;
using CylaNex;
using CylaNex.Model;
namespace CylaNex.Model
{
///<summary>
///W83PosCashierSummaryInfo
///</summary>
[ObjectDoc("W83PosCashierSummaryInfo", "class", "类别汇总报表（只允许查询）", "Blue", ObjectDocActions.INDISPENSABLE, "",typeof(W83PosCashierSummaryInfo))]
[Sql("select\r\n'branch_no' = branch.branch_no,  \r\n'branch_name' = branch.branch_name,\r\n'oper_date'=convert(char(10), isnull(a.shift_date, a.oper_date), 120),\r\n'sale_rmb' = sum(case when pay_way='a' and sale_way='a' and coin_no='rmb' then pay_amt\r\nwhen pay_way='a' and sale_way='d' and coin_no='rmb' then - pay_amt else 0 end),\r\n'ret_rmb' = sum(case when pay_way='a' and sale_way='b' and coin_no='rmb' then pay_amt else 0 end),\r\n'savecard_rmb' = sum(case when pay_way='e' and sale_way='a' then pay_amt\r\nwhen pay_way='e' and sale_way='b' then -pay_amt else 0 end),\r\n'dsf_rmb' = sum(case when pay_way='d' and sale_way='a' then pay_amt\r\nwhen pay_way='d' and sale_way='b' then -pay_amt else 0 end),\r\n'bankcard_rmb' = sum(case when left(pay_way,1)='c' and sale_way='a' then pay_amt\r\nwhen left(pay_way,1)='c' and sale_way='b' then -pay_amt else 0 end),\r\n'ticket_rmb' = sum(case when left(pay_way,1)='n' and sale_way='a' then pay_amt\r\nwhen left(pay_way,1)='n' and sale_way='b' then -pay_amt else 0 end),\r\n'check_rmb' = sum(case when pay_way='b' and sale_way='a' then pay_amt\r\nwhen pay_way='b' and sale_way='b' then -pay_amt else 0 end),\r\n'hkd_rmb' = sum(case when pay_way='a' and coin_no='hkd' and sale_way='a' then pay_amt\r\nwhen pay_way='a' and coin_no='hkd' and sale_way in('b','d') then -pay_amt else 0 end),\r\n'usd_rmb' = sum(case when pay_way='a' and coin_no='usd' and sale_way='a' then pay_amt\r\nwhen pay_way='a' and coin_no='usd' and sale_way in('b','d') then -pay_amt else 0 end),\r\n'hkd_2_rmb' = sum(case when pay_way='a' and coin_no='hkd' and sale_way='a' then pay_amt * coin_rate\r\nwhen pay_way='a' and coin_no='hkd' and sale_way in('b','d') then -pay_amt * coin_rate else 0 end),\r\n'usd_2_rmb' = sum(case when pay_way='a' and coin_no='usd' and sale_way='a' then pay_amt * coin_rate\r\nwhen pay_way='a' and coin_no='usd' and sale_way in('b','d') then -pay_amt * coin_rate else 0 end),\r\n'other_rmb' = sum(case when left(pay_way, 1) not in ('a', 'b', 'c', 'd', 'e', 'g', 'j', 'n', '1') and sale_way = 'a' then pay_amt\r\nwhen left(pay_way, 1) not in ('a', 'b', 'c', 'd', 'e', 'g', 'j', 'n', '1') and sale_way = 'b' then -pay_amt else 0 end),\r\n'trade_cash_rmb' = sum(case when pay_way='j' then pay_amt else 0 end),\r\n'nosale_rmb' = sum(case when left(pay_way, 1) = '1' and len(pay_way) = 2 then pay_amt else 0 end),\r\n'giv_rmb' = sum(case when pay_way='g' then pay_amt else 0 end),\r\n'nocash_ret_rmb' = sum(case when sale_way='b' and pay_way<>'a' then pay_amt * coin_rate else 0 end),\r\n'sale_amt' = sum(case when pay_way = 'j' or (left(pay_way, 1) = '1' and len(pay_way) = 2) then 0\r\nwhen flow_id = 1 and sale_way='a' then sale_amt\r\nwhen flow_id = 1 and sale_way in ('b', 'd') then - abs(sale_amt) else 0 end), \r\n'total_bills' = count(distinct a.flow_no)\r\nfrom pos_t_payflow a, \r\npos_cashier_info b,\r\nba_stock_info as branch\r\nwhere ( a.oper_id *= b.cashier_id )\r\nand (a.branch_no=@branch_no)\r\nand ( isnull(a.shift_date, a.oper_date) between @start_date and @end_date )  \r\nand ( branch.branch_no = a.branch_no)\r\nand (left(branch.branch_no,2) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=2)  or left(branch.branch_no,4) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=4)  or not exists(select branch_no from sys_user_ckbranch where oper_id = '1001'))\r\ngroup by convert(char(10), isnull(a.shift_date, a.oper_date), 120),branch.branch_no,branch.branch_name", "BranchNo,StartDate,EndDate", "branch_no,start_date,end_date", "System.String,System.DateTime,System.DateTime", "****,2015-10-31 00:00:00,2015-12-31 23:59:59.998")]
public class W83PosCashierSummaryInfo
{

        ///<summary>
        ///储值卡
        ///</summary>
        [ObjectDoc("SavecardRmb", "decimal", "储值卡", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("savecard_rmb","savecard_rmb","",true,false,false,false)]
        public decimal SavecardRmb {get;set;}
        
        ///<summary>
        ///店号
        ///</summary>
        [ObjectDoc("BranchNo", "string", "店号", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("branch_no","branch_no","",true,false,false,false)]
        public string BranchNo {get;set;}
        
        ///<summary>
        ///店名
        ///</summary>
        [ObjectDoc("BranchName", "string", "店名", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("branch_name","branch_name","",true,false,false,false)]
        public string BranchName {get;set;}
        
        ///<summary>
        ///非交易收入
        ///</summary>
        [ObjectDoc("NosaleRmb", "decimal", "非交易收入", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("nosale_rmb","nosale_rmb","",true,false,false,false)]
        public decimal NosaleRmb {get;set;}
        
        ///<summary>
        ///非现金退货
        ///</summary>
        [ObjectDoc("NocashRetRmb", "decimal", "非现金退货", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("nocash_ret_rmb","nocash_ret_rmb","",true,false,false,false)]
        public decimal NocashRetRmb {get;set;}
        
        ///<summary>
        ///港币
        ///</summary>
        [ObjectDoc("HkdRmb", "decimal", "港币", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("hkd_rmb","hkd_rmb","",true,false,false,false)]
        public decimal HkdRmb {get;set;}
        
        ///<summary>
        ///港币兑人民币
        ///</summary>
        [ObjectDoc("Hkd2Rmb", "decimal", "港币兑人民币", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("hkd_2_rmb","hkd_2_rmb","",true,false,false,false)]
        public decimal Hkd2Rmb {get;set;}
        
        ///<summary>
        ///购物券
        ///</summary>
        [ObjectDoc("TicketRmb", "decimal", "购物券", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("ticket_rmb","ticket_rmb","",true,false,false,false)]
        public decimal TicketRmb {get;set;}
        
        ///<summary>
        ///美元
        ///</summary>
        [ObjectDoc("UsdRmb", "decimal", "美元", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("usd_rmb","usd_rmb","",true,false,false,false)]
        public decimal UsdRmb {get;set;}
        
        ///<summary>
        ///美元兑人民币
        ///</summary>
        [ObjectDoc("Usd2Rmb", "decimal", "美元兑人民币", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("usd_2_rmb","usd_2_rmb","",true,false,false,false)]
        public decimal Usd2Rmb {get;set;}
        
        ///<summary>
        ///其它付款方式
        ///</summary>
        [ObjectDoc("OtherRmb", "decimal", "其它付款方式", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("other_rmb","other_rmb","",true,false,false,false)]
        public decimal OtherRmb {get;set;}
        
        ///<summary>
        ///实际销售金额
        ///</summary>
        [ObjectDoc("SaleAmt", "decimal", "实际销售金额", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("sale_amt","sale_amt","",true,false,false,false)]
        public decimal SaleAmt {get;set;}
        
        ///<summary>
        ///收银笔数
        ///</summary>
        [ObjectDoc("TotalBills", "int", "收银笔数", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("total_bills","total_bills","",true,false,false,false)]
        public int TotalBills {get;set;}
        
        ///<summary>
        ///收支现金
        ///</summary>
        [ObjectDoc("TradeCashRmb", "decimal", "收支现金", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("trade_cash_rmb","trade_cash_rmb","",true,false,false,false)]
        public decimal TradeCashRmb {get;set;}
        
        ///<summary>
        ///外卡
        ///</summary>
        [ObjectDoc("DsfRmb", "decimal", "外卡", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("dsf_rmb","dsf_rmb","",true,false,false,false)]
        public decimal DsfRmb {get;set;}
        
        ///<summary>
        ///现金退货
        ///</summary>
        [ObjectDoc("RetRmb", "decimal", "现金退货", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("ret_rmb","ret_rmb","",true,false,false,false)]
        public decimal RetRmb {get;set;}
        
        ///<summary>
        ///现金销售
        ///</summary>
        [ObjectDoc("SaleRmb", "decimal", "现金销售", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("sale_rmb","sale_rmb","",true,false,false,false)]
        public decimal SaleRmb {get;set;}
        
        ///<summary>
        ///销售时间
        ///</summary>
        [ObjectDoc("OperDate", "string", "销售时间", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("oper_date","oper_date","",true,false,false,false)]
        public string OperDate {get;set;}
        
        ///<summary>
        ///银行卡
        ///</summary>
        [ObjectDoc("BankcardRmb", "decimal", "银行卡", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("bankcard_rmb","bankcard_rmb","",true,false,false,false)]
        public decimal BankcardRmb {get;set;}
        
        ///<summary>
        ///赠送
        ///</summary>
        [ObjectDoc("GivRmb", "decimal", "赠送", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("giv_rmb","giv_rmb","",true,false,false,false)]
        public decimal GivRmb {get;set;}
        
        ///<summary>
        ///支票
        ///</summary>
        [ObjectDoc("CheckRmb", "decimal", "支票", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("check_rmb","check_rmb","",true,false,false,false)]
        public decimal CheckRmb {get;set;}
}
///<summary>
///W83CustItemSaleSummaryInfo
///</summary>
[ObjectDoc("W83CustItemSaleSummaryInfo", "class", "按商品销售汇总报表（只允许查询）", "Blue", ObjectDocActions.INDISPENSABLE, "",typeof(W83CustItemSaleSummaryInfo))]
[Sql("select ic.item_no ,bi.item_subno ,bi.item_name ,   \r\nsale_qty = sum(case when ic.trans_no = 'i' and ic.sale_price <> 0 then ic.real_qty else 0 end),\r\nsale_amt = sum(case when ic.trans_no = 'i' and ic.sale_price <> 0 then ic.sheet_amt else 0 end),\r\ngive_qty = sum(case when ic.trans_no = 'h' then ic.real_qty  when ic.trans_no = 'i' and ic.sale_price = 0 then ic.real_qty else 0 end),\r\ngive_amt = sum(case when ic.trans_no = 'h' then ic.sheet_amt when ic.trans_no = 'i' and ic.sale_price = 0 then ic.real_qty * current_salepx else 0 end),\r\nrtn_qty  = sum(case ic.trans_no when 'd' then ic.real_qty else 0 end),\r\nrtn_amt  = sum(case ic.trans_no when 'd' then ic.sheet_amt else 0 end),\r\nsalepx_amt = sum((case ic.trans_no when 'd' then -1  else 1 end) * ic.real_qty * isnull(ic.current_salepx,0)),\r\ncost_amt = sum((case ic.trans_no when 'd' then -1  else 1 end) * ic.real_qty * isnull(ic.current_costpx,0)),\r\nsalepx_noamt = sum((case ic.trans_no when 'd' then -1  else 1 end) * ic.real_qty * isnull(ic.current_salepx,0) /(1+bi.sale_tax)),\r\nc_costpx_amt = sum((case ic.trans_no when 'd' then -1  else 1 end) * ic.real_qty * isnull(ic.current_costpx,0) /(1+bi.sale_tax)),\r\nbi.unit_no ,bi.item_size,bi.item_subname ,bi.product_area ,bi.other1 ,bi.other2 ,bi.other3 ,bi.in_stock_unit ,bi.in_stock_factor\r\nfrom wh_inout_flow as ic,   \r\nitem as bi,\r\nba_cust_info as cust, ba_stock_info branch \r\nwhere ( ic.item_no = bi.item_no ) and ic.branch_no = branch.branch_no and \r\n( ic.trans_no = 'i' or ic.trans_no = 'h' or ic.trans_no = 'd') and\r\nic.oper_date between @start_date and @end_date  \r\nand (@class_no='****' or bi.class_no=@class_no)\r\nand (@counter_no='****' or bi.counter_no=@counter_no) \r\nand (@depart_no='****' or bi.depart_no=@depart_no) \r\nand (@sup_no='****' or bi.sup_no=@sup_no)\r\nand (@item_no='****' or (bi.item_no like '%'+@item_no+'%' or bi.item_subno like '%'+@item_no+'%'))\r\nand (@branch_no='****' or branch.branch_no=@branch_no) and \r\n( ic.supcust_no = cust.cust_no)\r\nand (left(branch.branch_no,2) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=2)  or left(branch.branch_no,4) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=4)  or not exists(select branch_no from sys_user_ckbranch where oper_id = '1001')) and (left(bi.class_no,2) in (select class_no from sys_user_ckcls where oper_id = '1001')  or left(bi.class_no,4) in (select class_no from sys_user_ckcls where oper_id = '1001')  or not exists(select class_no from sys_user_ckcls where oper_id = '1001'))\r\ngroup by ic.item_no ,bi.item_subno ,bi.item_name ,bi.unit_no ,bi.item_size,bi.item_subname ,bi.product_area ,bi.other1 ,bi.other2 ,bi.other3 ,bi.in_stock_unit ,bi.in_stock_factor\r\n", "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ItemNo,ClassNo", "sup_no,branch_no,start_date,end_date,counter_no,depart_no,item_no,class_no", "System.String,System.String,System.DateTime,System.DateTime,System.String,System.String,System.String,System.String", "****,****,2015-10-31,2015-12-31,****,****,****,****")]
public class W83CustItemSaleSummaryInfo
{
        
        ///<summary>
        ///备注
        ///</summary>
        [ObjectDoc("Other3", "string", "备注", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("other3","other3","",true,false,false,false)]
        public string Other3 {get;set;}
        
        ///<summary>
        ///公司名称
        ///</summary>
        [ObjectDoc("Other1", "string", "公司名称", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("other1","other1","",true,false,false,false)]
        public string Other1 {get;set;}
        
        ///<summary>
        ///货号
        ///</summary>
        [ObjectDoc("ItemNo", "string", "货号", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("item_no","item_no","",true,false,false,false)]
        public string ItemNo {get;set;}
        
        ///<summary>
        ///商品名称
        ///</summary>
        [ObjectDoc("ItemName", "string", "商品名称", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("item_name","item_name","",true,false,false,false)]
        public string ItemName {get;set;}
        
        ///<summary>
        ///商品条码
        ///</summary>
        [ObjectDoc("ItemSubno", "string", "商品条码", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("item_subno","item_subno","",true,false,false,false)]
        public string ItemSubno {get;set;}
        
        ///<summary>
        ///售价金额
        ///</summary>
        [ObjectDoc("SalepxAmt", "decimal", "售价金额", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("salepx_amt","salepx_amt","",true,false,false,false)]
        public decimal SalepxAmt {get;set;}
        
        ///<summary>
        ///统计时间
        ///</summary>
        [ObjectDoc("Other2", "string", "统计时间", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("other2","other2","",true,false,false,false)]
        public string Other2 {get;set;}
        
        ///<summary>
        ///退货金额
        ///</summary>
        [ObjectDoc("RtnAmt", "decimal", "退货金额", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("rtn_amt","rtn_amt","",true,false,false,false)]
        public decimal RtnAmt {get;set;}
        
        ///<summary>
        ///退货数量
        ///</summary>
        [ObjectDoc("RtnQty", "decimal", "退货数量", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("rtn_qty","rtn_qty","",true,false,false,false)]
        public decimal RtnQty {get;set;}
        
        ///<summary>
        ///未税成本金额
        ///</summary>
        [ObjectDoc("CCostpxAmt", "decimal", "未税成本金额", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("c_costpx_amt","c_costpx_amt","",true,false,false,false)]
        public decimal CCostpxAmt {get;set;}
        
        ///<summary>
        ///未税售价金额
        ///</summary>
        [ObjectDoc("SalepxNoamt", "decimal", "未税售价金额", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("salepx_noamt","salepx_noamt","",true,false,false,false)]
        public decimal SalepxNoamt {get;set;}
        
        ///<summary>
        ///销售成本
        ///</summary>
        [ObjectDoc("CostAmt", "decimal", "销售成本", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("cost_amt","cost_amt","",true,false,false,false)]
        public decimal CostAmt {get;set;}
        
        ///<summary>
        ///销售金额
        ///</summary>
        [ObjectDoc("SaleAmt", "decimal", "销售金额", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("sale_amt","sale_amt","",true,false,false,false)]
        public decimal SaleAmt {get;set;}
        
        ///<summary>
        ///销售数量
        ///</summary>
        [ObjectDoc("SaleQty", "decimal", "销售数量", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("sale_qty","sale_qty","",true,false,false,false)]
        public decimal SaleQty {get;set;}
        
        ///<summary>
        ///赠送金额
        ///</summary>
        [ObjectDoc("GiveAmt", "decimal", "赠送金额", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("give_amt","give_amt","",true,false,false,false)]
        public decimal GiveAmt {get;set;}
        
        ///<summary>
        ///赠送数量
        ///</summary>
        [ObjectDoc("GiveQty", "decimal", "赠送数量", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("give_qty","give_qty","",true,false,false,false)]
        public decimal GiveQty {get;set;}
}
///<summary>
///W83SupInOutSummaryInfo
///</summary>
[ObjectDoc("W83SupInOutSummaryInfo", "class", "按仓库采购汇总报表（只允许查询）", "Blue", ObjectDocActions.INDISPENSABLE, "",typeof(W83SupInOutSummaryInfo))]
[Sql("select wh_inout_master.branch_no as branch_no,branch.branch_name as branch_name,wh_inout_detail.sheet_no as sheet_no,\t\t\r\nsum((case when wh_inout_master.trans_no ='a' then sub_amt when wh_inout_master.trans_no ='f' then 0 - sub_amt end) ) as inpx_amt,   \r\nsum((case when wh_inout_master.trans_no in('a','e') then wh_inout_detail.in_qty else 0 - wh_inout_detail.in_qty end) * wh_inout_detail.current_salepx) as salepx_amt,\r\nconvert(datetime, convert(char(10),wh_inout_master.work_date, 111)) as oper_date, \r\nwh_inout_master.oper_id as oper_id\t\r\nfrom wh_inout_master,   \r\nwh_inout_detail,\r\nba_stock_info as branch,\r\nitem bi,\r\nba_sup_info as sup\r\nwhere \r\nwh_inout_master.work_date between @start_date and @end_date  \r\nand (@class_no='****' or bi.class_no=@class_no)\r\nand (@counter_no='****' or bi.counter_no=@counter_no) \r\nand (@depart_no='****' or bi.depart_no=@depart_no) \r\nand (@sup_no='****' or bi.sup_no=@sup_no)\r\nand (@item_no='****' or (bi.item_no like '%'+@item_no+'%' or bi.item_subno like '%'+@item_no+'%'))\r\nand (@branch_no='****' or branch.branch_no=@branch_no) and \r\n( wh_inout_master.sheet_no = wh_inout_detail.sheet_no ) and  \r\n( wh_inout_master.trans_no in( 'a','e','f') ) and  \r\n( wh_inout_master.approve_flag = '1' ) and  \r\n( wh_inout_master.branch_no = branch.branch_no ) and  \r\n( wh_inout_detail.item_no = bi.item_no) and\r\n( wh_inout_master.supcust_no *= sup.sup_no)\r\nand (left(branch.branch_no,2) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=2)  or left(branch.branch_no,4) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=4)  or not exists(select branch_no from sys_user_ckbranch where oper_id = '1001')) and (left(bi.class_no,2) in (select class_no from sys_user_ckcls where oper_id = '1001')  or left(bi.class_no,4) in (select class_no from sys_user_ckcls where oper_id = '1001')  or not exists(select class_no from sys_user_ckcls where oper_id = '1001'))\r\ngroup by wh_inout_master.branch_no,\r\nbranch.branch_name,\r\nwh_inout_master.work_date,   \r\nwh_inout_detail.sheet_no,\t\r\nwh_inout_master.oper_id", "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ItemNo,ClassNo", "sup_no,branch_no,start_date,end_date,counter_no,depart_no,item_no,class_no", "System.String,System.String,System.DateTime,System.DateTime,System.String,System.String,System.String,System.String", "****,****,2015-10-31,2015-12-31,****,****,****,****")]
public class W83SupInOutSummaryInfo
{
        
        ///<summary>
        ///仓库
        ///</summary>
        [ObjectDoc("BranchNo", "string", "仓库", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("branch_no","branch_no","",true,false,false,false)]
        public string BranchNo {get;set;}
        
        ///<summary>
        ///仓库名称
        ///</summary>
        [ObjectDoc("BranchName", "string", "仓库名称", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("branch_name","branch_name","",true,false,false,false)]
        public string BranchName {get;set;}
        
        ///<summary>
        ///操作日期
        ///</summary>
        [ObjectDoc("OperDate", "DateTime", "操作日期", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("oper_date","oper_date","",true,false,false,false)]
        public DateTime OperDate {get;set;}
        
        ///<summary>
        ///操作员
        ///</summary>
        [ObjectDoc("OperId", "string", "操作员", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("oper_id","oper_id","",true,false,false,false)]
        public string OperId {get;set;}
        
        ///<summary>
        ///单据编号
        ///</summary>
        [ObjectDoc("SheetNo", "string", "单据编号", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("sheet_no","sheet_no","",true,false,false,false)]
        public string SheetNo {get;set;}
        
        ///<summary>
        ///单据金额
        ///</summary>
        [ObjectDoc("InpxAmt", "decimal", "单据金额", "Black", ObjectDocActions.INDISPENSABLE, "",typeof(string))]
        [DefaultCustom("inpx_amt","inpx_amt","",true,false,false,false)]
        public decimal InpxAmt {get;set;}
}
}
