/*
 * Forwards each pay-service operation unchanged over the WCF channel and returns the service's
 * TigerPayResult under the alias IxdenexPayResult; the class keeps no state beyond what ClientBase
 * holds. Query, Refund and RefundQuery name an earlier trade by sheet_no and trade_no, and
 * RefundQuery adds refund_sheet_no and refund_trade_no.
 */
namespace Ixdenex.MiddleWare.UI.PayService
{
    using IxdenexPayResult = Ixdenex.MiddleWare.Service.TigerPayResult;

    /// <summary>
    /// Client of the middleware's pay service contract (PayService); the endpoint is
    /// "BasicHttpBinding_PayService" in App.config, and WCFClient.GetPayServiceClient sets the
    /// binding and address in code.
    /// </summary>
    public class PayServiceClient : System.ServiceModel.ClientBase<PayService>, PayService
    {
        /// <summary>
        /// Uses the one endpoint configured for the PayService contract, and ClientBase throws
        /// InvalidOperationException if there is none or more than one. Changes to Endpoint must
        /// come before the first operation call, because the first use of Channel opens the
        /// factory.
        /// </summary>
        public PayServiceClient()
        {
        }

        public string Test(string c)
        {
            // Each call blocks until the reply arrives. A SOAP fault, a broken connection or a
            // timeout is thrown to the caller, and after a communication failure the client is
            // faulted and later calls on it fail.
            return Channel.Test(c);
        }

        public IxdenexPayResult Pay(string type, string branch_no, string terminal_id, string cashier_no, string subject, string item_str, string sheet_no, decimal amount, string user_barcode, string open_id, int fq_pay, string pay_time, string paramater)
        {
            // amount goes through as a decimal without rounding; user_barcode is the one argument
            // that Pay takes and NativePay does not.
            return Channel.Pay(type, branch_no, terminal_id, cashier_no, subject, item_str, sheet_no, amount, user_barcode, open_id, fq_pay, pay_time, paramater);
        }

        public IxdenexPayResult NativePay(string type, string branch_no, string terminal_id, string cashier_no, string subject, string item_str, string sheet_no, decimal amount, string open_id, int fq_pay, string pay_time, string paramater)
        {
            return Channel.NativePay(type, branch_no, terminal_id, cashier_no, subject, item_str, sheet_no, amount, open_id, fq_pay, pay_time, paramater);
        }

        public IxdenexPayResult Query(string type, string branch_no, string terminal_id, string cashier_no, string sheet_no, string trade_no, string user_barcode, string pay_time, string paramater)
        {
            return Channel.Query(type, branch_no, terminal_id, cashier_no, sheet_no, trade_no, user_barcode, pay_time, paramater);
        }

        public IxdenexPayResult Refund(string type, string branch_no, string terminal_id, string cashier_no, string sheet_no, string trade_no, string refund_sheet_no, decimal amount, decimal refund_amount, string pay_time, string paramater)
        {
            return Channel.Refund(type, branch_no, terminal_id, cashier_no, sheet_no, trade_no, refund_sheet_no, amount, refund_amount, pay_time, paramater);
        }

        public IxdenexPayResult RefundQuery(string type, string branch_no, string terminal_id, string cashier_no, string sheet_no, string trade_no, string refund_sheet_no, string refund_trade_no, string pay_time, string paramater)
        {
            return Channel.RefundQuery(type, branch_no, terminal_id, cashier_no, sheet_no, trade_no, refund_sheet_no, refund_trade_no, pay_time, paramater);
        }
    }
}
