/*
 * Carries one price calculation request: branch, bill status, VIP number and type, a key value,
 * the current item lines, and one separate line to delete. Each Item holds one line's prices, spec
 * type, fresh and weight flags, and quantity.
 */
using System.Collections.Generic;

namespace TelroVo.Service.Models
{
    /// <summary>
    /// 商品价格计算请求体
    /// 套筒计算-由前端承担、服务端计算-由后端承担、服务端计算-由前端承担
    /// </summary>
    public class CalcPriceRequest
    {
        public string BranchNo { get; set; }
        public string BillStatus { get; set; }
        public string VipNo { get; set; }
        public string VipType { get; set; }
        public string KeyValue { get; set; }
        public List<Item> Items { get; set; }
        /// <summary>
        /// A single Item kept apart from Items, so a request can name the line being removed.
        /// </summary>
        public Item DeleteItem { get; set; }

    }
    /// <summary>
    /// CalcPriceResponse also uses this type for its added, edited and deleted lines.
    /// </summary>
    public class Item
    {
        public string  Id { get; set; }
        public string  ItemNo { get; set; }
        public string  ItemSubNo { get; set; }
        public string  ItemName { get; set; }
        public decimal  SourcePrice { get; set; }
        public string  SourceItemSubNo { get; set; }
        public decimal RealPrice { get; set; }
        public string  SpecType { get; set; }
        public decimal  RealAmount { get; set; }
        public decimal  VipPrice { get; set; }
        public int  FreshItem { get; set; }
        public bool  WeightType { get; set; }
        public decimal Qty { get; set; }
    }
}
