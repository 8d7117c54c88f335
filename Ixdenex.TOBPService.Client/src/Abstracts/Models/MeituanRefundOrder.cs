/*
 * Refund parsing results: RefundParseResponse reports the outcome status with a message, the
 * refund ids, the database record and the parsed refunds. MeituanRefundOrder holds one refund's
 * amounts, type and status codes, with its refunded item lines in
 * wmAppRetailForOrderPartRefundList, each giving counts, prices and refunded weight.
 */
using System.Collections.Generic;

namespace Ixdenex.TOBPService.Client.Abstracts.Models
{
    /// <summary>
    /// A struct, so assignment copies it; setting a property on a copy leaves the caller's value
    /// unchanged.
    /// </summary>
    public struct RefundParseResponse
    {
        public RefundOrderResponseStatus Status { get; set; }

        public string msg { get; set; }

        public string[] refund_ids { get; set; }

        public TOBPRefundOrder DbOrder { get; set; }

        /// <summary>
        /// List of parsed refunds, separate from the single database record held in DbOrder.
        /// </summary>
        public List<MeituanRefundOrder> ParsedRefundOrders { get; set; }
    }

    public class MeituanRefundOrder
    {
        public long order_id { get; set; }
        public long refund_id { get; set; }
        public int ctime { get; set; }
        public int utime { get; set; }
        public int refund_type { get; set; }
        public int res_type { get; set; }
        public int apply_type { get; set; }
        public decimal money { get; set; }
        public int status { get; set; }
        public int is_return_goods { get; set; }
        public MeituanRefundOrderItem[] wmAppRetailForOrderPartRefundList { get; set; }
    }

    public class MeituanRefundOrderItem
    {
        public string app_spu_code { get; set; }
        public string name { get; set; }
        public string sku_id { get; set; }
        public string item_id { get; set; }
        public string spec { get; set; }
        public decimal count { get; set; }
        public decimal flex_count { get; set; }
        public decimal box_num { get; set; }
        public decimal price { get; set; }
        /// <summary>
        /// Per-unit refund amount; the line's total refund is in total_refund_price.
        /// </summary>
        public decimal refund_price { get; set; }
        ///退款总价 (元)
        public decimal total_refund_price { get; set; }
        /// <summary>
        /// 已退商品重量(须在规定的重量位数内)
        /// </summary>
        public decimal refunded_weight { get; set; }
        /// <summary>
        /// 退款类型：1-整单退，2-部分退
        /// </summary>
        public int part_refund_type { get; set; }
    }
}
