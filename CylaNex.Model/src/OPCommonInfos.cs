/*
 * Defines three read-only report row types, each carrying a Sql attribute with a query and five
 * aligned lists: the query text, then comma-separated parameter property names, SQL parameter
 * names, parameter types and default values, matched by position. Each property's DefaultCustom
 * attribute names a column alias from that query's select list, so renaming an alias in the SQL
 * without updating the attribute leaves the property without a matching column. The two summaries
 * read daily totals from pos_daysum joined to the item, branch, supplier and class tables. The
 * detail report reads individual receipt lines from pos_t_saleflow. Item attributes such as
 * prices, supplier and class come from the item row as it is when the query runs, not from the
 * sale date.
 */
using System;

namespace CylaNex.Model
{
    #region 基础资料

    // Sums pos_daysum rows per item and item attributes over the date range. Every text filter
    // uses '****' as "no filter": when a parameter equals it, that condition is true for all rows,
    // so the defaults return everything between the two dates. dsct_amt is list value of
    // sold-minus-returned-plus-given quantity less sale_amt plus ret_amt, forced to 0 when
    // sale_price is 0. Example: sold 10, returned 1, given 1 at price 5, sale_amt 40, ret_amt 5:
    // (10-1+1)*5 - 40 + 5 = 15. The item_no filter is a substring match on either item_no or
    // item_subno, so one parameter searches both codes.
    [ObjectDoc("W83PosItemSummaryInfo", "class", "商品汇总报表（只允许查询）", "Blue", 22, "", typeof(W83PosItemSummaryInfo))]
    [Sql(@"select s.item_no,bi.item_name,   
sum(s.sale_qty) as sale_qty,   
sum(s.sale_amt) as sale_amt,   
sum(s.sale_price * s.sale_qty) as 'sale_source_amt' ,
sum(s.ret_qty) as return_qty,   
sum(s.ret_amt) as return_amt,   
sum(s.sale_price * s.ret_qty) as 'ret_source_amt' ,
sum(s.giv_qty) as giv_qty,   
sum(s.giv_amt) as giv_amt, 
sum(s.sale_price * s.giv_qty) as 'giv_source_amt' ,
sum(case when s.sale_price = 0 then 0 else (s.sale_qty - s.ret_qty + s.giv_qty) * s.sale_price - s.sale_amt + ret_amt end ) as dsct_amt, 
sum((s.sale_qty - s.ret_qty + s.giv_qty) * s.sale_price  ) as source_amt, 
sum(s.normal_sale_amt) as 'normal_sale_amt' ,
sum(s.spec_sale_amt) as 'spec_sale_amt' ,
bi.item_subno,bi.class_no,
big_class_no = class.class_no, 
big_class_name = class.class_name,
item_size = bi.item_size,
unit_no = bi.unit_no,
in_price = bi.in_price,
sale_price = bi.sale_price, 
sale_tax = bi.sale_tax,
sup_no = bi.sup_no,
sup_name = sup.sup_name, 
cls2_no = left(bi.class_no, 4),
cls3_no = left(bi.class_no, 6),
cls4_no = left(bi.class_no, 8),
cls5_no = left(bi.class_no, 10),
cls2_name =  cls2.class_name,
cls3_name =  cls3.class_name,
cls4_name =  cls4.class_name,
cls5_name =  cls5.class_name,bi.depart_no
from 
pos_daysum s
inner join ba_stock_info branch on s.branch_no = branch.branch_no
inner join item bi on s.item_no = bi.item_no
left join ba_sup_info sup on bi.sup_no = sup.sup_no 
left join ba_cls_info class on left(bi.class_no, 2) = class.class_no and len(rtrim(class.class_no)) = 2 
left join ba_cls_info cls2 on left(bi.class_no, 4) = cls2.class_no and len(rtrim(cls2.class_no)) = 4
left join ba_cls_info cls3 on left(bi.class_no, 6) = cls3.class_no and len(rtrim(cls3.class_no)) = 6
left join ba_cls_info cls4 on left(bi.class_no, 8) = cls4.class_no and len(rtrim(cls4.class_no)) = 8
left join ba_cls_info cls5 on left(bi.class_no, 10) = cls5.class_no and len(rtrim(cls5.class_no)) = 10
where s.oper_date between @start_date and @end_date  
and (@class_no='****' or bi.class_no=@class_no)
and (@counter_no='****' or bi.counter_no=@counter_no) 
and (@depart_no='****' or bi.depart_no=@depart_no) 
and (@sup_no='****' or bi.sup_no=@sup_no)
and (@branch_no='****' or s.branch_no=@branch_no)
and (@item_no='****' or (bi.item_no like '%'+@item_no+'%' or bi.item_subno like '%'+@item_no+'%'))
and (left(branch.branch_no,2) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=2)  or left(branch.branch_no,4) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=4) 
 or not exists(select branch_no from sys_user_ckbranch where oper_id = '1001')) and (left(bi.class_no,2) in (select class_no from sys_user_ckcls where oper_id = '1001')  or left(bi.class_no,4) in (select class_no from sys_user_ckcls where oper_id = '1001') 
or not exists(select class_no from sys_user_ckcls where oper_id = '1001'))
 group by s.item_no,bi.item_name,bi.item_subno,bi.class_no,class.class_no,class.class_name,bi.item_size,bi.unit_no,bi.in_price,bi.sale_price, bi.sale_tax,bi.sup_no,sup.sup_name,
left(bi.class_no, 4),left(bi.class_no, 6),left(bi.class_no, 8),left(bi.class_no, 10),cls2.class_name,cls3.class_name,cls4.class_name,cls5.class_name,bi.depart_no", "SupNo,BranchNo,ItemNo,StartDate,EndDate,CounterNo,DepartNo,ClassNo", "sup_no,branch_no,item_no,start_date,end_date,counter_no,depart_no,class_no", "System.String,System.String,System.String,System.DateTime,System.DateTime,System.String,System.String,System.String", "****,****,****,2015-10-31,2015-12-31,****,****,****")]
    public class W83PosItemSummaryInfo
    {
        // The item's department code from the item table. It is also the column the @depart_no
        // filter compares against, so a filtered run shows only that value here.
        [ObjectDoc("DepartNo", "string", "部门", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("depart_no", "depart_no", "", true, false, false, false)]
        public string DepartNo { get; set; }
        
        // The unit code from the item row. It is part of the group by, but every item column comes
        // from one item row per item_no, so grouping on it never splits an item into several rows.
        [ObjectDoc("UnitNo", "string", "单位", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("unit_no", "unit_no", "", true, false, false, false)]
        public string UnitNo { get; set; }
        
        // Taken from the item table at query time, so it shows the current purchase price even for
        // past dates.
        [ObjectDoc("InPrice", "decimal", "当前进价", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("in_price", "in_price", "", true, false, false, false)]
        public decimal InPrice { get; set; }
        
        // The item's current price, bi.sale_price, not the per-day s.sale_price that the source
        // amounts multiply by. If the price changed during the range, this shows the new price
        // while SaleSourceAmt still uses each day's own price.
        [ObjectDoc("SalePrice", "decimal", "当前售价", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("sale_price", "sale_price", "", true, false, false, false)]
        public decimal SalePrice { get; set; }
        
        // The supplier code from the item row, compared by the @sup_no filter. The default '****'
        // disables that filter.
        [ObjectDoc("SupNo", "string", "供应商", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("sup_no", "sup_no", "", true, false, false, false)]
        public string SupNo { get; set; }
        
        // Filled through a left join on sup_no, so an item whose supplier has no row in
        // ba_sup_info still appears, with a null name.
        [ObjectDoc("SupName", "string", "供应商名称", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("sup_name", "sup_name", "", true, false, false, false)]
        public string SupName { get; set; }
        
        // The group key taken from the daysum rows. The inner join to item drops daysum rows whose
        // item_no has no item row, so they are left out of every total.
        [ObjectDoc("ItemNo", "string", "货号", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("item_no", "item_no", "", true, false, false, false)]
        public string ItemNo { get; set; }
        
        // The item's full class code. The @class_no filter is an exact match on this value, not a
        // prefix, so filtering by a parent class code matches only items stored with exactly that
        // code.
        [ObjectDoc("ClassNo", "string", "类别", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("class_no", "class_no", "", true, false, false, false)]
        public string ClassNo { get; set; }
        
        // Value computed by the dsct_amt expression in the class query. A zero sale_price always
        // gives 0 here.
        [ObjectDoc("DsctAmt", "decimal", "让利金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("dsct_amt", "dsct_amt", "", true, false, false, false)]
        public decimal DsctAmt { get; set; }
        
        // The item's size text from the item row, included in the group by like the other item
        // columns.
        [ObjectDoc("ItemSize", "string", "商品规格", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("item_size", "item_size", "", true, false, false, false)]
        public string ItemSize { get; set; }
        
        // The current item name. Because it comes from the item table at query time, the report
        // shows today's name for past sales.
        [ObjectDoc("ItemName", "string", "商品名称", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("item_name", "item_name", "", true, false, false, false)]
        public string ItemName { get; set; }
        
        // The second item code. The @item_no parameter is matched as a substring against this and
        // item_no, so searching "123" also finds an item whose item_subno is "A1234".
        [ObjectDoc("ItemSubno", "string", "商品条码", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("item_subno", "item_subno", "", true, false, false, false)]
        public string ItemSubno { get; set; }
        
        // The tax rate stored on the item, returned as it is and not applied to any amount in this
        // query.
        [ObjectDoc("SaleTax", "decimal", "税率", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("sale_tax", "sale_tax", "", true, false, false, false)]
        public decimal SaleTax { get; set; }
        
        // Sum of spec_sale_amt across the matching daysum rows, passed through without further
        // calculation.
        [ObjectDoc("SpecSaleAmt", "decimal", "特价金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("spec_sale_amt", "spec_sale_amt", "", true, false, false, false)]
        public decimal SpecSaleAmt { get; set; }
        
        // Mapped from the alias return_amt, which is the sum of s.ret_amt. The class summary
        // exposes the same sum under the alias ret_amt, so the two types are not interchangeable
        // by column name.
        [ObjectDoc("ReturnAmt", "decimal", "退货金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("return_amt", "return_amt", "", true, false, false, false)]
        public decimal ReturnAmt { get; set; }
        
        // Sum of s.ret_qty under the alias return_qty. It enters DsctAmt and SourceAmt with a
        // minus sign.
        [ObjectDoc("ReturnQty", "decimal", "退货数量", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("return_qty", "return_qty", "", true, false, false, false)]
        public decimal ReturnQty { get; set; }
        
        // Sum of the amounts actually recorded for sales. The gap between SaleSourceAmt and this
        // value is part of DsctAmt, for example a list value of 50 against 40 recorded adds 10.
        [ObjectDoc("SaleAmt", "decimal", "销售金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("sale_amt", "sale_amt", "", true, false, false, false)]
        public decimal SaleAmt { get; set; }
        
        // Sum of s.sale_qty. Given-away quantity is kept separately in GivQty and is not included
        // here.
        [ObjectDoc("SaleQty", "decimal", "销售数量", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("sale_qty", "sale_qty", "", true, false, false, false)]
        public decimal SaleQty { get; set; }
        
        // Each daysum row's (sale - return + given) quantity times that row's price, summed. It
        // equals SaleSourceAmt - RetSourceAmt + GivSourceAmt, for example 50 - 5 + 5 = 50 for sold
        // 10, returned 1 and given 1 at price 5.
        [ObjectDoc("SourceAmt", "decimal", "原价合计金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("source_amt", "source_amt", "", true, false, false, false)]
        public decimal SourceAmt { get; set; }
        
        // Returned quantity times the daily price, multiplied per row before summing. Two days
        // with 1 returned at 5 and 2 at 4 give 13, not 3 times an averaged price.
        [ObjectDoc("RetSourceAmt", "decimal", "原价退货金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("ret_source_amt", "ret_source_amt", "", true, false, false, false)]
        public decimal RetSourceAmt { get; set; }
        
        // Sold quantity times each day's s.sale_price, summed row by row. Sales on different days
        // at different prices are therefore weighted correctly, for example 2 at 5 plus 3 at 4
        // gives 22.
        [ObjectDoc("SaleSourceAmt", "decimal", "原价销售金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("sale_source_amt", "sale_source_amt", "", true, false, false, false)]
        public decimal SaleSourceAmt { get; set; }
        
        // Given quantity valued at the daily sale price. This value is counted in SourceAmt even
        // though GivAmt may be much lower.
        [ObjectDoc("GivSourceAmt", "decimal", "原价赠送金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("giv_source_amt", "giv_source_amt", "", true, false, false, false)]
        public decimal GivSourceAmt { get; set; }
        
        // Sum of the amounts recorded for given-away units, as stored in pos_daysum.
        [ObjectDoc("GivAmt", "decimal", "赠送金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("giv_amt", "giv_amt", "", true, false, false, false)]
        public decimal GivAmt { get; set; }
        
        // Sum of given quantity. It is added, not subtracted, in the net quantity used by DsctAmt
        // and SourceAmt.
        [ObjectDoc("GivQty", "decimal", "赠送数量", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("giv_qty", "giv_qty", "", true, false, false, false)]
        public decimal GivQty { get; set; }
        
        // Sum of normal_sale_amt as stored, reported beside SpecSaleAmt without being combined
        // with it in the query.
        [ObjectDoc("NormalSaleAmt", "decimal", "正价金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("normal_sale_amt", "normal_sale_amt", "", true, false, false, false)]
        public decimal NormalSaleAmt { get; set; }
    }

    /// <summary>
    /// One row per sale line of receipts with sale_way 'A', newest first. The payflow join keeps
    /// only flow_id = 1, so each receipt contributes a single vip_no and its lines are not repeated
    /// once per payment row. For items with bind_flag '1', price is divided and quantity multiplied
    /// by item_son_qty, so the report shows child units. Example: a bundle of 6 sold twice at 30
    /// gives sale_price 5 and sale_qty 12, while sale_amt stays 60. A null or zero item_son_qty
    /// falls back to 1 on the price, which avoids division by zero.
    /// </summary>
    [ObjectDoc("W83PosItemDetailInfo", "class", "销售明细报表（只允许查询）", "Blue", 22, "", typeof(W83PosItemDetailInfo))]
    [Sql(@"select s.flow_no,
            s.branch_no,
            p.vip_no,
            s.item_no,
            sale_price = convert(decimal(16,4),s.sale_price/case when bi.bind_flag='1' and isnull(bi.item_son_qty,1)<> 0 then isnull(bi.item_son_qty,1) else 1 end),
            sale_qty = convert(decimal(16,4),s.sale_qty* case when bi.bind_flag='1' then bi.item_son_qty else 1 end),
            s.sale_amt,
            s.oper_date 
            from pos_t_saleflow s
            inner join pos_t_payflow p on s.flow_no= p.flow_no and p.flow_id = 1
            inner join item bi with(nolock) on bi.item_no = s.item_no 
            where s.sale_way = 'A' and convert(varchar(10),s.oper_date,120) between @start_date and @end_date order by s.oper_date desc,s.branch_no,p.vip_no,s.item_no ", "StartDate,EndDate", "start_date,end_date", "System.DateTime,System.DateTime", "2025-05-01,2025-06-30")]
    public class W83PosItemDetailInfo
    {
        /// <summary>
        /// Receipt number, also the key joining each line to its payment rows. Lines are chosen by
        /// the date part of oper_date, converted with style 120 to a ten-character yyyy-mm-dd
        /// string and compared to both parameters with between. The range is therefore inclusive on
        /// whole days.
        /// </summary>
        [ObjectDoc("FlowNo", "string", "小票号", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("flow_no", "flow_no", "", true, false, false, false)]
        public string FlowNo { get; set; }
        
        /// <summary>
        /// The store code from the sale line. It is the second sort key, after oper_date
        /// descending, so lines with the same timestamp are grouped by store.
        /// </summary>
        [ObjectDoc("BranchNo", "string", "门店编号", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("branch_no", "branch_no", "", true, false, false, false)]
        public string BranchNo { get; set; }
        
        /// <summary>
        /// Taken from the payment row with flow_id = 1. Because that join is inner, a receipt with
        /// no such payment row contributes no lines at all.
        /// </summary>
        [ObjectDoc("VipNo", "string", "会员卡号", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("vip_no", "vip_no", "", true, false, false, false)]
        public string VipNo { get; set; }
        
        /// <summary>
        /// The sale line's item code. The inner join to item, read with nolock, drops lines whose
        /// item no longer exists. It is the last sort key, after store and member number.
        /// </summary>
        [ObjectDoc("ItemNo", "string", "货号", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("item_no", "item_no", "", true, false, false, false)]
        public string ItemNo { get; set; }
        
        /// <summary>
        /// The result is converted to decimal(16,4), so dividing a bundle price gives four
        /// decimals. For example, 10 over a child quantity of 3 gives 3.3333.
        /// </summary>
        [ObjectDoc("SalePrice", "decimal", "售价", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("sale_price", "sale_price", "", true, false, false, false)]
        public decimal SalePrice { get; set; }
        
        /// <summary>
        /// For bundle items the line quantity is multiplied by item_son_qty without the isnull
        /// fallback used for the price. A bundle item with a null item_son_qty therefore yields a
        /// null quantity instead of the original one.
        /// </summary>
        [ObjectDoc("SaleQty", "decimal", "销售数量", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("sale_qty", "sale_qty", "", true, false, false, false)]
        public decimal SaleQty { get; set; }
        
        /// <summary>
        /// The line amount is returned unconverted, so for bundles SalePrice times SaleQty may
        /// differ from it by rounding. An example is 3.3333 × 3 = 9.9999 against an amount of 10.
        /// </summary>
        [ObjectDoc("SaleAmt", "decimal", "销售金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("sale_amt", "sale_amt", "", true, false, false, false)]
        public decimal SaleAmt { get; set; }
        
        /// <summary>
        /// The column is DateTime in SQL and described as DateTime, but the property is a string,
        /// so the binder has to convert the value. Changing the type here changes how the date is
        /// formatted and sorted.
        /// </summary>
        [ObjectDoc("SaleDate", "DateTime", "销售日期", "Black", 18, "", typeof(System.DateTime))]
        [DefaultCustom("oper_date", "oper_date", "", true, false, false, false)]
        public string SaleDate { get; set; }
    }

    // Sums pos_daysum per class_no and uses the same '****' filters and operator-'1001' branch and
    // class restrictions as the item summary, but without the item_no filter. Unlike the item
    // summary, the class joins here have no length check.
    [ObjectDoc("W83PosClassSummaryInfo", "class", "类别汇总报表（只允许查询）", "Blue", 22, "", typeof(W83PosClassSummaryInfo))]
    [Sql(@"select  bi.class_no,ba_cls_info.class_name,   
	sale_qty = sum(s.sale_qty),   
	sale_amt = sum(s.sale_amt),   
	ret_qty = sum(s.ret_qty),   
	ret_amt = sum(s.ret_amt),   
	giv_qty = sum(s.giv_qty),   
	giv_amt = sum(s.giv_amt),
	source_giv_amt = sum(s.giv_qty * s.sale_price),
	big_cls = left(bi.class_no,2),
	mid_cls = left(bi.class_no+'****',4),
	small_cls = left(bi.class_no+'******',6),
	big_cls_name = big_cls.class_name,
	mid_cls_name = mid_cls.class_name,
	small_cls_name = small_cls.class_name,
	in_amt = sum(bi.in_price *(s.sale_qty - s.ret_qty + s.giv_qty)),
	sum((s.sale_qty - s.ret_qty + s.giv_qty) * s.sale_price  ) as source_amt, 
	profit_amt = sum(s.sale_amt - s.ret_amt - bi.in_price *(s.sale_qty - s.ret_qty + s.giv_qty))
from pos_daysum s
inner join ba_stock_info branch on s.branch_no = branch.branch_no 
inner join item bi on s.item_no = bi.item_no
left join ba_cls_info on bi.class_no = ba_cls_info.class_no
left join ba_cls_info big_cls on left(bi.class_no,2) = big_cls.class_no 
left join ba_cls_info mid_cls on left(bi.class_no, 4) = mid_cls.class_no
left join ba_cls_info small_cls on left(bi.class_no, 6) = small_cls.class_no
where  s.oper_date between @start_date and @end_date  
and (@class_no='****' or bi.class_no=@class_no)
and (@counter_no='****' or bi.counter_no=@counter_no) 
and (@depart_no='****' or bi.depart_no=@depart_no) 
and (@sup_no='****' or bi.sup_no=@sup_no)
and (@branch_no='****' or s.branch_no=@branch_no)
and (left(branch.branch_no,2) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=2)  or left(branch.branch_no,4) in (select branch_no from sys_user_ckbranch where oper_id = '1001' and len(branch_no)=4)  
or not exists(select branch_no from sys_user_ckbranch where oper_id = '1001')) and (left(bi.class_no,2) in (select class_no from sys_user_ckcls where oper_id = '1001')  or left(bi.class_no,4) in (select class_no from sys_user_ckcls where oper_id = '1001')  
or not exists(select class_no from sys_user_ckcls where oper_id = '1001'))
group by bi.class_no,ba_cls_info.class_name,left(bi.class_no,2),left(bi.class_no+'****',4),left(bi.class_no+'******',6),big_cls.class_name,mid_cls.class_name, small_cls.class_name", "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ClassNo", "sup_no,branch_no,start_date,end_date,counter_no,depart_no,class_no", "System.String,System.String,System.DateTime,System.DateTime,System.String,System.String,System.String", "****,****,2015-10-31,2015-12-31,****,****,****")]
    public class W83PosClassSummaryInfo
    {
        // The first two characters of the item's class code, also used as the group key for the
        // top level.
        [ObjectDoc("BigCls", "string", "大类", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("big_cls", "big_cls", "", true, false, false, false)]
        public string BigCls { get; set; }

        // Looked up by the two-character prefix. Because this join has no length check, it matches
        // any class row whose code equals that prefix.
        [ObjectDoc("BigClsName", "string", "大类名称", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("big_cls_name", "big_cls_name", "", true, false, false, false)]
        public string BigClsName { get; set; }
        
        // The item's current in_price times net quantity (sold - returned + given), summed. For
        // example, in_price 3 with 10 sold, 1 returned and 1 given gives 30.
        [ObjectDoc("InAmt", "decimal", "进价金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("in_amt", "in_amt", "", true, false, false, false)]
        public decimal InAmt { get; set; }
        
        // The item's full class code and the first group key. Every item with exactly this code is
        // added into one row.
        [ObjectDoc("ClassNo", "string", "类别", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("class_no", "class_no", "", true, false, false, false)]
        public string ClassNo { get; set; }
        
        // Name from the ba_cls_info row whose code equals the full class code. It is null when no
        // such row exists, and the row still appears because the join is left.
        [ObjectDoc("ClassName", "string", "类别名称", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("class_name", "class_name", "", true, false, false, false)]
        public string ClassName { get; set; }
        
        // Recorded sales minus returns minus the current cost of net quantity, so given units add
        // cost but no revenue. For example, sale_amt 40, ret_amt 5 and cost 30 give 5.
        [ObjectDoc("ProfitAmt", "decimal", "毛利", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("profit_amt", "profit_amt", "", true, false, false, false)]
        public decimal ProfitAmt { get; set; }
        
        // Sum of s.ret_amt under the alias ret_amt, where the item summary uses return_amt for the
        // same sum.
        [ObjectDoc("RetAmt", "decimal", "退货金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("ret_amt", "ret_amt", "", true, false, false, false)]
        public decimal RetAmt { get; set; }
        
        // Sum of s.ret_qty. It is subtracted in InAmt, SourceAmt and ProfitAmt.
        [ObjectDoc("RetQty", "decimal", "退货数量", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("ret_qty", "ret_qty", "", true, false, false, false)]
        public decimal RetQty { get; set; }
        
        // Sum of recorded sale amounts for the class. It is the revenue side of ProfitAmt.
        [ObjectDoc("SaleAmt", "decimal", "销售金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("sale_amt", "sale_amt", "", true, false, false, false)]
        public decimal SaleAmt { get; set; }
        
        // Sum of sold quantity for all items in the class, excluding given units.
        [ObjectDoc("SaleQty", "decimal", "销售数量", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("sale_qty", "sale_qty", "", true, false, false, false)]
        public decimal SaleQty { get; set; }
        
        // Net quantity times each day's price, the same expression as SourceAmt in the item
        // summary. Both reports agree for the same filters.
        [ObjectDoc("SourceAmt", "decimal", "原价金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("source_amt", "source_amt", "", true, false, false, false)]
        public decimal SourceAmt { get; set; }
        
        // Given quantity times the daily s.sale_price, summed per row. It is a list value, unlike
        // GivAmt.
        [ObjectDoc("SourceGivAmt", "decimal", "原价赠送金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("source_giv_amt", "source_giv_amt", "", true, false, false, false)]
        public decimal SourceGivAmt { get; set; }
        
        // Sum of the stored amounts for given-away units in this class.
        [ObjectDoc("GivAmt", "decimal", "赠送金额", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("giv_amt", "giv_amt", "", true, false, false, false)]
        public decimal GivAmt { get; set; }
        
        // Sum of given quantity. It is added into the net quantity that drives InAmt and therefore
        // lowers ProfitAmt.
        [ObjectDoc("GivQty", "decimal", "赠送数量", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("giv_qty", "giv_qty", "", true, false, false, false)]
        public decimal GivQty { get; set; }
        
        // The class code is padded with four asterisks before taking four characters. A
        // two-character code such as "01" therefore yields "01**", while longer codes yield their
        // first four characters.
        [ObjectDoc("MidCls", "string", "中类", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("mid_cls", "mid_cls", "", true, false, false, false)]
        public string MidCls { get; set; }

        // Name found by joining the unpadded first four characters of the class code. For a
        // two-character class code that join looks up the two-character code itself.
        [ObjectDoc("MidClsName", "string", "中类名称", "Black", 18, "", typeof(System.String))]
        [DefaultCustom("mid_cls_name", "mid_cls_name", "", true, false, false, false)]
        public string MidClsName { get; set; }
    }
    
    #endregion
}
