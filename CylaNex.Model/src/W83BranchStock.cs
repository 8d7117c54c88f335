using System;

namespace CylaNex.Model
{
    /// <summary>
    /// 仓库库存实体类
    /// </summary>
    [ObjectDoc("W83BranchStock", "class", "仓库库存信息对象", "Blue", 22, "", typeof(W83BranchStock))]
    [DefaultCustom("wh_stock", "wh_stock", null, true, false, false, false)]
    public class W83BranchStock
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
        ///stock_qty decimal(14,6) null
        /// 仓库编号 decimal(14,6)  null
        ///  库存数量
        /// </summary>
        [ObjectDoc("StockQty", "decimal", " 仓库编号 decimal(14,6)  null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("stock_qty", "stock_qty", "0", true, false, false, false)]
        public Decimal StockQty { get; set; }

        /// <summary>
        ///cost_price decimal(14,8) null
        /// 仓库编号 decimal(14,8)  null
        ///  存ls_cost_price*as_tax 计算税进价
        /// </summary>
        [ObjectDoc("CostPrice", "decimal", " 仓库编号 decimal(14,8)  null", "Black", 18, "", typeof(decimal))]
        [DefaultCustom("cost_price", "cost_price", "0", true, false, false, false)]
        public Decimal CostPrice { get; set; }
    }
}
