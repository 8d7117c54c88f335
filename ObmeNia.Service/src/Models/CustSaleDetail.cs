/*
 * Data models for a customer sales report. A result holds per-customer rows and a separate totals
 * object. Customer and sheet rows both inherit the same nullable amount fields from
 * CustSaleSumData, so every level carries its own figures, and each customer nests its sheets in
 * Detail. CustSaleItemDetail is a separate flat item-level row with non-nullable values.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace ObmeNia.Service.Models {
    public class CustSaleDetailResult {
    
        /// <summary>
        /// Each customer entry nests its sales sheets in Detail, so the data is two levels deep
        /// below this list.
        /// </summary>
        public List<CustSaleDetail> List { get; set; }

        /// <summary>
        /// Uses the base amount type directly, so the totals row carries no customer or sheet
        /// identifiers.
        /// </summary>
        public CustSaleSumData Total { get; set; }
    }

    /// <summary>
    /// 客户销售明细数据模型
    /// </summary>
    public class CustSaleSumData
    {
        /// <summary>
        /// 数量
        /// </summary>
        public decimal? sale_qty { get; set; }
        /// <summary>
        /// 销售金额
        /// </summary>
        public decimal? sale_amt { get; set; }
        /// <summary>
        /// 未税金额
        /// </summary>
        public decimal? no_tax_amt { get; set; }
        /// <summary>
        /// 销售成本
        /// </summary>
        public decimal? salepx_amt { get; set; }

        /// <summary>
        /// Like the other amounts it is nullable, so an absent value stays null instead of reading
        /// as zero.
        /// </summary>
        public decimal? tax_amt { get; set; }
        /// <summary>
        /// 毛利
        /// </summary>
        public decimal? gross_profit_includ_tax { get; set; }
        /// <summary>
        /// 换算库存量
        /// </summary>
        public decimal? in_stock_factor_qty { get; set; }

    }

    /// <summary>
    /// 客户销售明细，首层数据
    /// </summary>
    public class CustSaleDetail : CustSaleSumData
    {
        /// <summary>
        /// 客户编码
        /// </summary>
        public string cust_no { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string cust_name { get; set; }
        /// <summary>
        /// 销售单
        /// </summary>
        public List<CustSaleDetailSheet> Detail { get; set; }
    }

    /// <summary>
    /// 客户销售明细，销售单数据
    /// </summary>
    public class CustSaleDetailSheet : CustSaleSumData
    {
        /// <summary>
        /// 客户编码
        /// </summary>
        public string cust_no { get; set; }
        /// <summary>
        /// 销售单号
        /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        /// 销售日期
        /// </summary>
        public string oper_date { get; set; }
    }

    /// <summary>
    /// Not part of the nested hierarchy and not derived from CustSaleSumData, so it repeats
    /// customer and sheet fields on every row.
    /// </summary>
    public class CustSaleItemDetail
    {
        public int flow_id { get; set; }
        public string cust_no { get; set; }
        public string cust_name { get; set; }
        public string item_no { get; set; }
        public string item_name { get; set; }
        public string item_subno { get; set; }
        public string sheet_no { get; set; }
        /// <summary>
        /// DateTime here, unlike the string oper_date on sheet rows; an unset value is
        /// DateTime.MinValue.
        /// </summary>
        public DateTime work_date { get; set; }
        /// <summary>
        /// Non-nullable, so a missing quantity or amount reads as 0 rather than null.
        /// </summary>
        public decimal sale_qty { get; set; }
        public decimal sale_price { get; set; }
        public decimal sale_amt { get; set; }
        public decimal salepx_amt { get; set; }
        public string item_size { get; set; }
        public string cust_tel { get; set; }
        public string sale_man { get; set; }
        public string other1 { get; set; }
        public string other2 { get; set; }
        public string other3 { get; set; }
        public string driver_no { get; set; }
        public string region_name { get; set; }
        public string branch_no { get; set; }
        public string big_class_name { get; set; }
        public string mid_class_name { get; set; }
        public string min_class_name { get; set; }

    }

}
