using System;
using System.Collections.Generic;

namespace ObmeNia.Service.Models
{
    /// <summary>
    /// One returned item line within a customer's Detail list; its sale_qty, sale_amt and
    /// salepx_amt are what the customer totals cover.
    /// </summary>
    public class CustReturnItemDetail
    {
        /// <summary>
        /// 客户编号
        /// </summary>
        public string cust_no { set; get; }

        /// <summary>
        /// 单据日期
        /// </summary>
        public DateTime oper_date { set; get; }

        /// <summary>
        /// 商品编号
        /// </summary>
        public string item_no { set; get; }

        /// <summary>
        /// 规格编号
        /// </summary>
        public string item_subno { set; get; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string item_name { set; get; }

        /// <summary>
        /// 单据号
        /// </summary>
        public string sheet_no { set; get; }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal sale_qty { set; get; }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal sale_price { set; get; }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal sale_amt { set; get; }

        /// <summary>
        /// 进价金额
        /// </summary>
        public decimal salepx_amt { set; get; }

        /// <summary>
        /// 尺寸
        /// </summary>
        public string item_size { get; set; }

        /// <summary>
        /// 档口编号
        /// </summary>
        public string m_other1 { get; set; }

        /// <summary>
        /// 档口负责人
        /// </summary>
        public string d_other1 { get; set; }

        /// <summary>
        /// 销售员名称
        /// </summary>
        public string sale_man { set; get; }
    }
    /// <summary>
    /// Shared quantity and amount fields, used both for each customer's header row and for the
    /// report-wide total, so the same JSON names appear at both levels.
    /// </summary>
    public class CustReturnSumData
    {
        /// <summary>
        /// Non-nullable, so a customer or total with no lines serializes as zero, never null.
        /// </summary>
        public decimal sale_qty { set; get; }
        public decimal sale_amt { set; get; }
        public decimal salepx_amt { set; get; }
    }
    /// <summary>
    /// Result envelope returned to callers: the per-customer rows plus one summary row.
    /// </summary>
    public class CustReturnDetailResult
    {
        /// <summary>
        /// Each entry is one customer; its own totals come from the inherited fields and its lines
        /// from Detail.
        /// </summary>
        public List<CustReturnDetail> List { get; set; }
        /// <summary>
        /// Summary across all customers in List.
        /// </summary>
        public CustReturnSumData Total { get; set; }
    }

    /// <summary>
    /// 客户退货明细
    /// </summary>
    public class CustReturnDetail : CustReturnSumData
    {
        /// <summary>
        /// 客户编号
        /// </summary>
        public string cust_no { set; get; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string cust_name { set; get; }
        /// <summary>
        /// 明细
        /// </summary>
        public List<CustReturnItemDetail> Detail { get; set; }
    }
}
