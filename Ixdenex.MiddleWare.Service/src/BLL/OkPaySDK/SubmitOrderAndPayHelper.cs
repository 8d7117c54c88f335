/*
 * Builds a barcode payment request from a sale's sheet number, amount, customer code and store
 * data, sends it through MicroPay.Pay and returns that result unchanged, while QuerySheetState
 * passes lookups straight to MicroPay.Query. Before any request is built, a date stored in
 * GlobalHandler.Func_date under a cashier key can end the call early.
 */
using System.Linq;
using Ixdenex.Alipay.Trade;
using Tiger.NewHandler;

namespace Ixdenex.MiddleWare.Service.BLL.OkPaySDK
{
    public class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// 提交订单并付款
        /// </summary>
        /// <param name="sheetNO">单据号</param>
        /// <param name="subject">标题 (必填)</param>
        /// <param name="sheetAmt">单据实收金额 (必填)</param>
        /// <param name="userBarcode">顾客付款条码 (必填)</param>
        /// <param name="branchNo">门店编号 (必填)</param>
        /// <param name="terminalID">终端号 (必填)</param>
        /// <param name="otherParameters">
        /// string[0] 商品名称及商品描述
        /// string[1] 商品描述 (参数个数大于2时)
        /// string[2] 终端号 (参数个数大于3时)
        /// </param>
        /// <returns></returns>
        public static W82OrderResult SubmitOrderAndPay(string sheetNO, string subject, decimal sheetAmt, string userBarcode, string branchNo, string terminalID, string[]
            otherParameters)
        {
            if (GlobalHandler.Func_date.ContainsKey("CashierIP") || GlobalHandler.Func_date.ContainsKey("CashierMAC"))
            {
                // First takes the value of whichever matching entry enumerates first;
                // DateTime.Parse throws if that value is not a readable date, and once the date
                // has passed the method returns State -1 without paying.
                string expireDate = GlobalHandler.Func_date.First(kv => kv.Key == "CashierIP" || kv.Key == "CashierMAC").Value;
                if (System.DateTime.Now > System.DateTime.Parse(expireDate))
                {
                    W82OrderResult result = new W82OrderResult() { State = -1, Desc = "参数不完整" };

                    return result;
                }
            }

            ParameterPay payParameter = new ParameterPay();
            payParameter.cashierNo = branchNo;
            // With no branch number, the sheet number's first two characters are used, so it then
            // needs at least two characters; with neither value, "test" is used.
            if (string.IsNullOrEmpty(payParameter.cashierNo) && !string.IsNullOrEmpty(sheetNO))
                payParameter.cashierNo = sheetNO.Substring(0, 2);

            if (string.IsNullOrEmpty(payParameter.cashierNo))
                payParameter.cashierNo = "test";

            //客户端IP
            payParameter.clientIP = payParameter.getip();

            //客户端MAC
            payParameter.clientMac = payParameter.getmac();

            payParameter.currency = "156";
            payParameter.mercClientNo = terminalID;
            payParameter.orderTime = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            payParameter.payCode = userBarcode;
            // The amount is sent in hundredths as an integer string, so 12.34 becomes "1234";
            // Convert.ToInt32 rounds halves to even, so 0.125 gives 12.
            payParameter.totalAmount = System.Convert.ToString(System.Convert.ToInt32(sheetAmt * 100));
            payParameter.requestId = sheetNO;
            payParameter.productDesc = subject;
            payParameter.productName = subject;
            payParameter.productId = "0";
            payParameter.validNum = "60";
            payParameter.validUnit = "00";

            // One or two entries set name and description from [0]; three entries also take the
            // description from [1]; four or more also replace the terminal with [2].
            if (otherParameters != null && otherParameters.Length > 0)
            {
                payParameter.productDesc = otherParameters[0];
                payParameter.productName = otherParameters[0];
            }

            if (otherParameters != null && otherParameters.Length > 2)
                payParameter.productDesc = otherParameters[1];

            if (otherParameters != null && otherParameters.Length > 3)
                payParameter.mercClientNo = otherParameters[2];

            W82OrderResult orderPayResult = MicroPay.Pay(payParameter);
            return orderPayResult;
        }

        public static W82QueryResult QuerySheetState(string sheetNo, string tradeNo)
        {
            return MicroPay.Query(sheetNo, tradeNo);
        }
    }
}
