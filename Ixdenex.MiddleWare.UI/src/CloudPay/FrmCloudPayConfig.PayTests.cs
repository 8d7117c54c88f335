/*
 * Test handlers that drive a cloud payment service through four buttons: pay, query payment,
 * refund and query refund. Each handler copies text box values and the form's tenantId and
 * branch_serialno into a request object, wraps its JSON in a QueryLogKeyValue with an operation
 * name, serializes that envelope again and posts it to transferUrl through Gateway.WebApiRequest.
 * The outcome of every call, reply or exception text, goes to WritePayLog tagged Err or Info.
 * Replies then prefill the next step's inputs, so pay, query, refund and refund query can be run
 * in that order without retyping numbers.
 */
using Newtonsoft.Json;
using System;
using System.Windows.Forms;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.UI.CloudPay
{
    public partial class FrmCloudPayConfig : FrmNewBase
    {
        /// <summary>
        /// InitializeComponent must run first because every handler below reads and writes the
        /// controls it creates.
        /// </summary>
        public FrmCloudPayConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Looks up a payment and, on a Success status, prepares the refund section from it.
        /// </summary>
        private void btnPayQuery_Click(object sender, EventArgs e)
        {
            this.lblPayQueryError.Text = "";
            Business.CloudPay.QueryRequest request = new Business.CloudPay.QueryRequest()
            {
                tenant_id = this.tenantId,
                branch_serial_no = this.branch_serialno,
                deviceNo =  this.cbxBranch.Text,
                cashier_no = this.txtCashier.Text,
                terminal_id = this.txtPosNo.Text,
                trade_no = this.txtTradeNo.Text,
                sheet_no = this.txtSheetNoForQuery.Text,
                pay_time = this.txtPayTime.Text,
                user_barcode = this.txtBarcodeForQuery.Text,
                IsCloudPay = true
            };
            // The envelope holds the operation name, the request as JSON and the trade number;
            // because the envelope is serialized again at the call, the request reaches the server
            // as a JSON string nested inside JSON.
            QueryLogKeyValue<string, string, string> current = new QueryLogKeyValue<string, string, string>("fundsettle_trade_query", Newtonsoft.Json.JsonConvert.SerializeObject(request), this.txtTradeNo.Text);
            string result = null;
            bool IsError = false;
            try
            {
                result = Gateway.WebApiRequest(transferUrl, Newtonsoft.Json.JsonConvert.SerializeObject(current), "post");

            }
            catch (Exception ex)
            {
                // An exception becomes the result text and sets the flag, so it is written to the
                // log and the reply parsing below is skipped.
                result = "调用Web API时出错:" + ex.ToString();
                IsError = true;
            }

            WritePayLog("云缴支付查询：" + (IsError ? "Err" : "Info") + ":" + result);
            if (!IsError)
            {
                // Parsing happens only when the call itself did not throw.
                var resultObject = JsonConvert.DeserializeObject<Business.CloudPay.TigerCloudPayResult>(result);
                if (resultObject.status == Business.CloudPay.CloudPayResultState.Success)
                {
                    this.txtTradeNoForRefund.Text = "";
                    // The refund sheet number is taken from the pay section's sheet box, not the
                    // query box.
                    this.txtSheetNoForRefund.Text = this.txtSheetNo.Text;
                    string tradeNo = (string)resultObject.data;
                    // When data is null or empty the typed query trade number is used, so the
                    // refund section always gets a trade number after a successful query.
                    if (string.IsNullOrEmpty(tradeNo))
                    {
                        tradeNo = this.txtTradeNo.Text;
                    }
                    this.txtTradeNoForRefund.Text = tradeNo;
                    // Refund time defaults to now as a 14-digit yyyyMMddHHmmss stamp, the same
                    // format given to pay time after a payment.
                    this.txtRefundTime.Text = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                    // Both the refund amount and the original-payment amount start as the paid
                    // amount, which sets up a full refund.
                    this.txtRefundAmount.Text = this.txtAmount.Text;
                    this.txtAmountForRefund.Text = this.txtAmount.Text;
                }
            }
            
        }

        /// <summary>
        /// Sends and logs a refund query only; no field on the form is updated from the reply.
        /// </summary>
        private void btnRefundQuery_Click(object sender, EventArgs e)
        {
            this.lblRefundQueryError.Text = "";
            Business.CloudPay.RefundQueryRequest request = new Business.CloudPay.RefundQueryRequest()
            {
                tenant_id = this.tenantId,
                branch_serial_no = this.branch_serialno,
                deviceNo = this.cbxBranch.Text,
                cashier_no = this.txtCashier.Text,
                terminal_id = this.txtPosNo.Text,
                refund_trade_no = this.txtRefundTradeNo.Text,
                refund_sheet_no = this.txtRefundSheetNoForQuery.Text,
                sheet_no = this.txtSheetNoForRefundQuery.Text,
                trade_no = this.txtTradeNoForRefundQuery.Text,
                refund_time = this.txtRefundTimeForQuery.Text,
                IsCloudPay = true
            };
            // The third envelope value comes from the refund section's trade number box rather
            // than from the refund-query trade number box.
            QueryLogKeyValue<string, string, string> current = new QueryLogKeyValue<string, string, string>("fundsettle_refund_query", Newtonsoft.Json.JsonConvert.SerializeObject(request), this.txtTradeNoForRefund.Text);
            string result = null;
            bool IsError = false;
            try
            {
                result = Gateway.WebApiRequest(transferUrl, Newtonsoft.Json.JsonConvert.SerializeObject(current), "post");

            }
            catch (Exception ex)
            {
                result = "调用Web API时出错:" + ex.ToString();
                IsError = true;
            }

            WritePayLog("云缴退款查询：" + (IsError ? "Err" : "Info") + ":" + result);
        }

        private void btnPay_Click(object sender, EventArgs e)
        {
            this.lblPayError.Text = "";
            decimal amount;
            // TryParse uses the current culture; on failure the error label is set and no request
            // is sent.
            if (!decimal.TryParse(this.txtAmount.Text, out amount))
            {
                this.lblPayError.Text = "请输入数字金额";
                return;

            }

            // The barcode is the only other required input; the remaining fields may be blank.
            if (string.IsNullOrEmpty(this.txtBarcode.Text))
            {
                this.lblPayError.Text = "请输入付款条码";
                return;
            }

            Business.CloudPay.PayRequest request = new Business.CloudPay.PayRequest()
            {
                tenant_id = this.tenantId,
                branch_serial_no= this.branch_serialno,
                deviceNo = this.cbxBranch.Text,
                cashier_no = this.txtCashier.Text,
                terminal_id=this.txtPosNo.Text,
                amount=amount,
                user_barcode=this.txtBarcode.Text,
                subject=this.txtSubject.Text,
                pay_time=this.txtPayTime.Text,
                sheet_no=this.txtSheetNo.Text,
                payimg="",
                IsCloudPay = true
            };

            // No trade number exists before payment, so the envelope's third value is empty.
            QueryLogKeyValue<string, string, string> current = new QueryLogKeyValue<string, string, string>("fundsettle_trade_pay", Newtonsoft.Json.JsonConvert.SerializeObject(request), "");
            string result = null;
            bool IsError = false;
            try
            {
                result = Gateway.WebApiRequest(transferUrl, Newtonsoft.Json.JsonConvert.SerializeObject(current), "post");

            }
            catch (Exception ex)
            {
                result = "调用Web API时出错:" + ex.ToString();
                IsError = true;
            }

            WritePayLog("云缴支付付款：" + (IsError ? "Err" : "Info") + ":" + result);
            if (!IsError)
            {
                // The query fields are prefilled whatever the reply status is; only a non-empty
                // data value replaces the trade number box.
                var resultObject = JsonConvert.DeserializeObject<Business.CloudPay.TigerCloudPayResult>(result);
                this.txtSheetNoForQuery.Text = this.txtSheetNo.Text;
                if (!string.IsNullOrEmpty((string)resultObject.data))
                {
                    this.txtTradeNo.Text =(string) resultObject.data;
                }
                this.txtBarcodeForQuery.Text = this.txtBarcode.Text;
                // Pay time is stamped after the call, so the query sees the time this form sent
                // it, not the time typed before paying.
                this.txtPayTime.Text = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                // The refund sheet number is the sale sheet number with an R prefix, so S1001
                // becomes RS1001.
                this.txtRefundSheetNo.Text = "R" + this.txtSheetNoForQuery.Text;
            }
        }


        private void btnRefund_Click(object sender, EventArgs e)
        {
            lblRefundError.Text = "";
            decimal amount;
            // Both amounts must parse before anything is sent; each failure writes its own message
            // to the refund error label.
            if (!decimal.TryParse(this.txtAmountForRefund.Text, out amount))
            {
                this.lblRefundError.Text = "请输入原支付数字金额";
                return;
            }

            decimal refundAmount;
            if (!decimal.TryParse(this.txtRefundAmount.Text, out refundAmount))
            {
                this.lblRefundError.Text = "请输入数字金额";
                return;

            }

            // The parsed original-payment amount goes into refund_amount and the parsed refund
            // amount into refund_sheet_amount.
            Business.CloudPay.RefundRequest request = new Business.CloudPay.RefundRequest()
            {
                tenant_id=this.tenantId,
                branch_serial_no =this.branch_serialno,
                deviceNo = this.cbxBranch.Text,
                cashier_no = this.txtCashier.Text,
                terminal_id = this.txtPosNo.Text,
                refund_sheet_no = this.txtRefundSheetNo.Text,
                refund_time=this.txtRefundTime.Text,
                sheet_no=this.txtSheetNoForRefund.Text,
                trade_no=this.txtTradeNoForRefund.Text,
                refund_amount=amount,
                refund_sheet_amount=refundAmount,
                IsCloudPay = true
            };
            QueryLogKeyValue<string, string, string> current = new QueryLogKeyValue<string, string, string>("fundsettle_trade_refund", Newtonsoft.Json.JsonConvert.SerializeObject(request), this.txtTradeNoForRefund.Text);
            string result = null;
            bool IsError = false;
            try
            {
                result = Gateway.WebApiRequest(transferUrl, JsonConvert.SerializeObject(current), "post");
            }
            catch (Exception ex)
            {
                result = "调用Web API时出错:" + ex.ToString();
                IsError = true;
            }

            WritePayLog("云缴支付退款：" + (IsError ? "Err" : "Info") + ":" + result);
            // After a failed call the refund-query fields keep their previous values.
            if (IsError)
            {
                return;
            }

            // These copies happen before the reply is parsed, so the refund query gets the sheet
            // and trade numbers even when the status is not Success.
            this.txtSheetNoForRefundQuery.Text = this.txtSheetNoForRefund.Text;
            this.txtTradeNoForRefundQuery.Text = this.txtTradeNoForRefund.Text;
            this.txtRefundSheetNoForQuery.Text = this.txtRefundSheetNo.Text;
            var resultObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Business.CloudPay.TigerCloudPayResult>(result);

            // The refund trade number box is replaced only on Success with non-empty data; the
            // refund time below is copied regardless.
            if (resultObject.status == Business.CloudPay.CloudPayResultState.Success && !string.IsNullOrEmpty((string)resultObject.data))
            {
                this.txtRefundTradeNo.Text = (string)resultObject.data;
            }
            this.txtRefundTimeForQuery.Text = this.txtRefundTime.Text;
        }

        /// <summary>
        /// Releases the designer's component container when disposing explicitly, then lets the
        /// base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
