using System;

namespace CylaNex.Model
{
    /// <summary>
    /// 仓库实时库存实体类
    /// </summary>
    [ObjectDoc("W83BranchRealTimeStock", "class", "实时库存信息对象（只允许查询）", "Blue", 22, "", typeof(W83BranchRealTimeStock))]
    [Sql(@"
    declare @retFindReports TABLE 
    (
    item_no varchar(13) ,  
    branch_no varchar(6)  ,  
    stock_qty decimal(18,4),
    primary key(item_no, branch_no)
    )  


    declare @days int, @begin_date datetime
    set @days = 3  /*表示必须3天内日结过，这样能减少计算的数据量*/
    select @begin_date = convert(char(10), dateadd(dd, -@days, (select nowdate from v_nowdate )), 120)


    /*先计算商品*/
    declare @t table
    (
    item_no varchar(13),
    primary key(item_no)
    )

    if @getdate > '2000-01-01'
      insert @t
      select item_no from item 
       where (item_no = @item_no or @item_no = '******')
         and item_no in 
    (select distinct item_no from wh_inout_flow f
      where (f.branch_no = @as_branch or @as_branch = '%')
        and f.oper_date >= @getdate
      union
     select distinct case when item.bind_flag='1' then item.item_son_no else s.item_no end
       from pos_t_saleflow s, item
      where (s.branch_no = @as_branch or @as_branch = '%')
        and s.oper_date >= @getdate
        and s.item_no = item.item_no
    )
    else
      insert @t
      select item_no from item 
       where (item_no = @item_no or @item_no = '******')
    /*
    实时库存数量 = 当前库存数量 + 已日结出库数量 - 本身前台销售数量 - 母商品销售数量 * 因子
    */

    /*先取出库存 + 已日结数量*/
    insert @retFindReports
    select a.item_no, a.branch_no, a.stock_qty + isnull(sum(f.real_qty), 0)
      from wh_stock a, @t t, wh_inout_flow f
     where a.item_no = t.item_no
       and t.item_no *= f.item_no
       and a.branch_no *= f.branch_no
       and f.oper_date >= @begin_date
       and f.trans_no = 'S'
       and (a.branch_no = @as_branch or @as_branch = '%')
     group by a.item_no, a.branch_no, a.stock_qty

    /*取出自己的销售并扣除*/
    update @retFindReports set stock_qty = stock_qty - a.qty
      from 
    (
      select a.item_no, a.branch_no, qty = sum( a.sale_qty + a.giv_qty - a.ret_qty ) 
        from pos_daysum a, @retFindReports z, item b
       where a.item_no = z.item_no
         and a.branch_no = z.branch_no
         and b.bind_flag <> '1' 
         and b.item_no = a.item_no 
         and a.oper_date >= @begin_date
       group by a.item_no, a.branch_no
    ) a, @retFindReports x
     where a.item_no = x.item_no
       and a.branch_no = x.branch_no

    /*取出母商品的销售并扣除*/
    update @retFindReports set stock_qty = stock_qty - a.qty
      from 
    (
     select z.item_no, a.branch_no, qty = sum( ( a.sale_qty + a.giv_qty - a.ret_qty ) * b.item_son_qty ) 
        from pos_daysum a, @retFindReports z, item b
       where z.item_no = b.item_son_no
         and b.bind_flag = '1' 
         and b.item_no = a.item_no 
         and z.branch_no = a.branch_no
         and a.oper_date >= @begin_date
       group by z.item_no, a.branch_no
    ) a, @retFindReports x
     where a.item_no = x.item_no
       and a.branch_no = x.branch_no

    /*取出捆绑单母商品的销售并扣除*/
    update @retFindReports set stock_qty = stock_qty - a.qty
      from 
    (
     select z.item_no, a.branch_no, qty = sum( ( a.sale_qty + a.giv_qty - a.ret_qty ) * d.qty ) 
        from @retFindReports z, wh_bind_detail d, wh_bind_master m, pos_daysum a
       where z.item_no = d.item_no
         and d.sheet_no = m.sheet_no
         and m.bind_flag = 'B'
         and m.approve_flag = '1'
         and m.item_no = a.item_no 
         and z.branch_no = a.branch_no
         and a.oper_date >= @begin_date
       group by z.item_no, a.branch_no
    ) a, @retFindReports x
     where a.item_no = x.item_no
       and a.branch_no = x.branch_no
    select * from @retFindReports", "StartDate,BranchNo,ItemNo", "getdate,as_branch,item_no", "System.DateTime,System.String,System.String", "1999-12-31,00,******")]
    public class W83BranchRealTimeStock
    {
        /// <summary>
        /// item_no char(13) not null
        /// 商品编号 char(13) not null
        /// </summary>
        [ObjectDoc("ItemNo", "string", " 商品编号 char(13) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("item_no", "item_no", "", true, false, false, false)]
        public string ItemNo { get; set; }

        /// <summary>
        /// branch_no char(6) not null
        /// 仓库编号 char(6) not null
        /// </summary>
        [ObjectDoc("BranchNo", "string", " 仓库编号 char(6) not null", "Black", 18, "", typeof(string))]
        [DefaultCustom("branch_no", "branch_no", "", true, false, false, false)]
        public string BranchNo { get; set; }

        /// <summary>
        ///QTY decimal(14,6) null
        /// 仓库编号 decimal(14,6)  null
        ///  库存数量
        /// </summary>
        [ObjectDoc("StockQty", "string", " decimal decimal(14,6) ", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("stock_qty", "stock_qty", "0", true, false, false, false)]
        public Decimal StockQty { get; set; }
    }
}
