/*
 * Shapes for JingDong order and refund handling. An order detail response wraps a JdOrderInfo with
 * a numeric result code. The parse result structs pair a success flag and message with the parsed
 * data: the order plus the SPU and SKU codes that caused errors, or the refund status, refund ids,
 * the stored TOBPRefundOrder and the list of parsed refund orders. Each refund order carries its
 * own array of refunded item lines.
 */
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;

namespace Ixdenex.TOBPService.Client.Abstracts.Models
{
    public class JingDongOrderDetailResponse
    {
        public int result_code { get; set; }
        public JdOrderInfo success_map { get; set; }
    }
    public struct JdOrderParseResult
    {
        public bool Succed { get; set; }
        public JdOrderInfo JingDongOrder { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// The SPU and SKU codes are kept in separate arrays, while TOBPOrder stores them as single
        /// strings in err_spus and err_skus.
        /// </summary>
        public string[] ErrorSpus { get; set; }
        public string[] ErrorSkus { get; set; }
    }
    public struct JdRefundParseResponse
    {
        public RefundOrderResponseStatus Status { get; set; }
        public string msg { get; set; }
        public string[] refund_ids { get; set; }
        public TOBPRefundOrder DbOrder { get; set; }
        /// <summary>
        /// This is a growable List, while refund_ids is a fixed array.
        /// </summary>
        public System.Collections.Generic.List<JingDongRefundOrder> ParsedRefundOrders { get; set; }
    }
    public class JingDongRefundOrder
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
        /// <summary>
        /// The item lines for one refund order, one per refunded product line, each with its own
        /// count, price and refund amounts.
        /// </summary>
        public JingDongRefundOrderItem[] wmAppRetailForOrderPartRefundList { get; set; }
    }
    public class JingDongRefundOrderItem
    {
        public string app_spu_code { get; set; }
        public string name { get; set; }
        public string sku_id { get; set; }
        public string item_id { get; set; }
        public string spec { get; set; }
        /// <summary>
        /// Quantities are decimal rather than int, which leaves room for fractional or weighed
        /// amounts alongside refunded_weight.
        /// </summary>
        public decimal count { get; set; }
        public decimal flex_count { get; set; }
        public decimal box_num { get; set; }
        public decimal price { get; set; }
        public decimal refund_price { get; set; }
        public decimal total_refund_price { get; set; }
        public decimal refunded_weight { get; set; }
        public int part_refund_type { get; set; }
    }
}
