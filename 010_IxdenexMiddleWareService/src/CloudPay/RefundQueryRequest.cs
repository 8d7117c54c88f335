using Ixdenex.MiddleWare.Business.CloudPay;

// The refund-result query that CloudPayService.InnerMiddlewareRefundQuery sends to the cloud pay
// server; missing from the first commit beside 007's other cloud pay requests, written from that
// caller on the same base (021 holds a copy on the e-shop base, which lacks branch_serial_no).
namespace Ixdenex.MiddleWare.Service.CloudPay
{
    public class RefundQueryRequest : CloudPayRequestBase
    {
        public string sheet_no { get; set; }
        public string trade_no { get; set; }
        public string refund_sheet_no { get; set; }
        public string refund_trade_no { get; set; }
        public string refund_time { get; set; }
    }
}
