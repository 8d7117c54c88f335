/*
 * Builds signed request bodies to a payment service for paying, querying, refunding and reversing
 * an order, posts them over HTTP and turns the parsed replies into W82 result objects that carry a
 * numeric State and a Desc text. The static constructor reads merchant ids, keys, endpoint URLs
 * and the text encoding from system options once, and every method shares that settings object.
 * Each public method appends fields to a StringBuilder, computes an uppercase MD5 over a separate
 * signing string that ends with the data key, and appends that hash to the body before posting.
 * Payment and refund bodies also carry a split-of-funds string built by GetLedgerDetail from a
 * configured list of shares. Every method catches its own exceptions, logs them to the database
 * and returns a failure value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Ixdenex.Alipay.Trade;

using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Tiger.NewHandler;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.BLL.BastPay
{
    public class Bast1PayHelper
    {
        /// <summary>
        /// Null until the static constructor finishes, and it stays null if any option read or the
        /// encoding lookup throws. In that case later calls fail inside their try blocks and return
        /// State -1 with the exception text, and GetLedgerDetail returns an empty string.
        /// </summary>
        private static BestPaySettingInfo _BastPaySettingInfo;

        /// <summary>
        /// Fills a local object and assigns the field only at the end, so a failure partway never
        /// leaves a half-filled settings object visible to the other methods.
        /// </summary>
        static Bast1PayHelper()
        {
            try
            {
                BestPaySettingInfo setting = new BestPaySettingInfo();
                setting.MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("str1260794", "");
                setting.BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("str1260830", "");
                setting.MerchantId = GlobalHelper._Global.GetSysOptionValue("str1260866", "");
                setting.Key = GlobalHelper._Global.GetSysOptionValue("str1262252", "");
                setting.DataKey = GlobalHelper._Global.GetSysOptionValue("str1262274", "");
                setting.SubmitOrderPayUrl = GlobalHelper._Global.GetSysOptionValue("str1262306", "");
                setting.QueryOrderUrl = GlobalHelper._Global.GetSysOptionValue("str1262342", "");
                setting.RefundOrderUrl = GlobalHelper._Global.GetSysOptionValue("str1262376", "");
                setting.ReverseOrderUrl = GlobalHelper._Global.GetSysOptionValue("str1262412", "");
                setting.Channel = GlobalHelper._Global.GetSysOptionValue("str1262440", "");
                setting.BusiType = GlobalHelper._Global.GetSysOptionValue("str1262470", "");
                setting.SubMerchantId = GlobalHelper._Global.GetSysOptionValue("str1262502", "");
                // Encoding.GetEncoding throws for a name the runtime does not know; that lands in
                // the catch below and leaves the settings unset. The same encoding sends request
                // bodies and turns signing strings into bytes for MD5.
                setting.Encoding = Encoding.GetEncoding(GlobalHelper._Global.GetSysOptionValue("str1260978", "str1164210"));
                setting.LedgerDetail = GlobalHelper._Global.GetSysOptionValue("str1261010", "");
                _BastPaySettingInfo = setting;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("str1261050", "str1261072" + ex.ToString());
            }
        }

        /// <summary>
        /// Sends one payment for amount plus attachAmount, identified by sheetNo and the customer's
        /// barcode. Returns State 2, 1, 0 or 4 from the reply's transaction status, and 0 when the
        /// service reports failure. It returns -1 for a passed expiry date, transport failure,
        /// unparsable reply, missing result or any exception.
        /// </summary>
        public static W82OrderResult SubmitOrderAndPay(string sheetNo, string subject, decimal amount, decimal attachAmount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString)
        {
            W82OrderResult result;
            try
            {
                // When either key is present in the shared Func_date dictionary, its value is read
                // as a date and the call is refused once the current time passes it. With both
                // keys present, First takes whichever the dictionary enumerates first.
                if (GlobalHandler.Func_date.ContainsKey("str28814") || GlobalHandler.Func_date.ContainsKey("str1261114"))
                {
                    KeyValuePair<string, string> expireItem = GlobalHandler.Func_date.Where(kv => kv.Key == "str28814" || kv.Key == "str1261114").First();
                    // DateTime.Parse throws on a value it cannot read, and the outer catch turns
                    // that into State -1 with the exception text.
                    if (DateTime.Now > DateTime.Parse(expireItem.Value))
                    {
                        result = new W82OrderResult();
                        result.State = -1;
                        result.Desc = "str1151614";
                        return result;
                    }
                }

                string timeStamp = DateTime.Now.ToString("str1046708");
                // Amounts go out as whole cents. Convert.ToInt32 on a decimal rounds to the
                // nearest integer with ties to even: 10.50 plus 0.25 gives 1075, while a total of
                // 0.125 gives 12.5, which rounds to 12. A value beyond the int range throws
                // OverflowException and yields State -1.
                int totalFee = Convert.ToInt32((amount + attachAmount) * 100);

                StringBuilder data = new StringBuilder();
                data.Append("str1169426" + _BastPaySettingInfo.MerchantId);
                data.Append("str1262536" + _BastPaySettingInfo.SubMerchantId);
                data.Append("str1262570" + userBarcode);
                data.Append("str1169452" + sheetNo);
                data.Append("str1262592" + sheetNo);
                data.Append("str1262620" + _BastPaySettingInfo.Channel);
                data.Append("str1262642" + _BastPaySettingInfo.BusiType);
                data.Append("str1262666" + timeStamp);
                data.Append("str1262692" + totalFee);
                data.Append("str1262716" + Convert.ToInt32(amount * 100));
                data.Append("str1262744" + Convert.ToInt32(attachAmount * 100));
                data.Append("str1262770" + itemString);
                data.Append("str1169022" + branchNo);
                data.Append("str1262794");
                // The ledger split is computed from the total in cents rather than the decimal
                // amount, so the shares are in cents too.
                data.Append("str1262816" + GetLedgerDetail(totalFee));
                data.Append("str1262848");

                // The signature source is a fixed-order concatenation of labels and values,
                // separate from the body. MerchantId is trimmed here but appended untrimmed to the
                // body above. totalFee is an int, so the array is object-typed.
                string signSource = string.Concat(new object[]
                {
                    "str1262882", _BastPaySettingInfo.MerchantId.Trim(),
                    "str1262908", sheetNo,
                    "str1262930", sheetNo,
                    "str1262958", timeStamp,
                    "str1262984", userBarcode,
                    "str1263006", totalFee,
                    "str1263030", _BastPaySettingInfo.DataKey
                });
                // The bytes of the signing string in the configured encoding are hashed and the
                // hash is uppercased. The data key only enters the hash and never appears in the
                // body.
                data.Append("str1262868" + MD5Helper.GetMD5HashFromByte(_BastPaySettingInfo.Encoding.GetBytes(signSource)).ToUpper());

                string response = "";
                string errorMessage = "";
                // PostWebRequest reports success through its return value and fills response or
                // errorMessage by reference. The TLS option comes from the shared middleware
                // arguments.
                if (HttpHelper.PostWebRequest(_BastPaySettingInfo.SubmitOrderPayUrl, data.ToString(), _BastPaySettingInfo.Encoding, ref errorMessage, ref response, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    // If parsing yields null, control falls through to the State -1 result below,
                    // whose Desc is then errorMessage, which may still be empty.
                    BestPayResultInfo payResult = JsonTools.JavaJsonToObject<BestPayResultInfo>(response);
                    if (payResult != null)
                    {
                        result = new W82OrderResult();
                        if (!payResult.success)
                        {
                            result.State = 0;
                            result.Desc = payResult.errorCode + "str36770" + payResult.errorMsg;
                            return result;
                        }
                        // A reply that reports success but has no order result counts as an error,
                        // and Desc uses the service's message when it has one.
                        if (payResult.result == null)
                        {
                            result.State = -1;
                            result.Desc = string.IsNullOrEmpty(payResult.errorMsg) ? "str1261520" : payResult.errorMsg;
                            return result;
                        }

                        BestPayResultOrderInfo order = payResult.result;
                        string transStatus = order.transStatus;
                        // The transaction status is compared with three fixed values in order.
                        // Anything else, including null, maps to State 4.
                        if (transStatus == "str58684")
                        {
                            result.State = 2;
                            // Desc falls back to fixed text only when respCode is empty and
                            // otherwise uses respDesc, so a code without a description can leave
                            // Desc empty or null.
                            result.Desc = string.IsNullOrEmpty(order.respCode) ? "str1261594" : order.respDesc;
                        }
                        else if (transStatus == "str58756")
                        {
                            result.State = 1;
                            result.Desc = order.respCode + "str1261628" + order.respDesc;
                        }
                        else if (transStatus == "str1262170")
                        {
                            result.State = 0;
                            result.Desc = order.respCode + "str1261660" + order.respDesc;
                        }
                        else
                        {
                            result.State = 4;
                            result.Desc = order.respCode + "str1261692" + order.respDesc;
                        }
                        return result;
                    }
                }

                // Reached when the post fails or the reply parses to null.
                result = new W82OrderResult();
                result.State = -1;
                result.Desc = errorMessage;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("str1260684", "str1261756" + ex.ToString());
                result = new W82OrderResult();
                result.State = -1;
                // Desc carries the full ToString of the exception, stack trace included.
                result.Desc = ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Looks up an order by sheetNo, which fills both order-number fields as in payment. The
        /// same statuses map to different States than in SubmitOrderAndPay: the third status gives
        /// 3 instead of 0, a fourth status gives 5, and an unknown status gives -1 instead of 4.
        /// </summary>
        public static W82QueryResult QueryOrder(string sheetNo)
        {
            W82QueryResult result;
            try
            {
                // The timestamp format string differs from the one SubmitOrderAndPay uses.
                string timeStamp = DateTime.Now.ToString("str160206");

                StringBuilder data = new StringBuilder();
                data.Append("str1169426" + _BastPaySettingInfo.MerchantId);
                data.Append("str1169452" + sheetNo);
                data.Append("str1262592" + sheetNo);
                data.Append("str1262666" + timeStamp);

                // Uses the same signing layout as payment without the barcode and amount. Every
                // part is a string, so a string array suffices.
                string signSource = string.Concat(new string[]
                {
                    "str1262882", _BastPaySettingInfo.MerchantId.Trim(),
                    "str1262908", sheetNo,
                    "str1262930", sheetNo,
                    "str1262958", timeStamp,
                    "str1263030", _BastPaySettingInfo.DataKey
                });
                data.Append("str1262868" + MD5Helper.GetMD5HashFromByte(_BastPaySettingInfo.Encoding.GetBytes(signSource)).ToUpper());

                string response = "";
                string errorMessage = "";
                if (HttpHelper.PostWebRequest(_BastPaySettingInfo.QueryOrderUrl, data.ToString(), _BastPaySettingInfo.Encoding, ref errorMessage, ref response, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    BestPayResultInfo queryResult = JsonTools.JavaJsonToObject<BestPayResultInfo>(response);
                    if (queryResult != null)
                    {
                        result = new W82QueryResult();
                        if (!queryResult.success)
                        {
                            result.State = 0;
                            result.Desc = queryResult.errorCode + "str36770" + queryResult.errorMsg;
                            return result;
                        }
                        if (queryResult.result == null)
                        {
                            result.State = -1;
                            result.Desc = string.IsNullOrEmpty(queryResult.errorMsg) ? "str1261852" : queryResult.errorMsg;
                            return result;
                        }

                        // Unlike payment, each Desc comes from the top-level errorMsg with a
                        // per-status fallback, not from the order's respCode or respDesc.
                        string transStatus = queryResult.result.transStatus;
                        if (transStatus == "str58684")
                        {
                            result.State = 2;
                            result.Desc = string.IsNullOrEmpty(queryResult.errorMsg) ? "str1261594" : queryResult.errorMsg;
                        }
                        else if (transStatus == "str58756")
                        {
                            result.State = 1;
                            result.Desc = string.IsNullOrEmpty(queryResult.errorMsg) ? "str1164792" : queryResult.errorMsg;
                        }
                        else if (transStatus == "str1262170")
                        {
                            result.State = 3;
                            result.Desc = string.IsNullOrEmpty(queryResult.errorMsg) ? "str1262182" : queryResult.errorMsg;
                        }
                        else if (transStatus == "str1262176")
                        {
                            result.State = 5;
                            result.Desc = string.IsNullOrEmpty(queryResult.errorMsg) ? "str1262198" : queryResult.errorMsg;
                        }
                        else
                        {
                            result.State = -1;
                            result.Desc = "str1261890";
                        }
                        return result;
                    }
                }

                result = new W82QueryResult();
                result.State = -1;
                result.Desc = errorMessage;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("str1260684", "str1261952" + ex.ToString());
                result = new W82QueryResult();
                result.State = -1;
                result.Desc = ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Refunds orderAmount of order sheetNo. State is 1 when the reply's success flag is true
        /// and 0 otherwise, without looking at the order-level result. -1 covers transport, parse
        /// and exception failures.
        /// </summary>
        public static W82RefundResult RefundOrder(string sheetNo, decimal orderAmount)
        {
            W82RefundResult result;
            try
            {
                // The refund number is a fresh Guid with a fixed substring removed, so each call,
                // including a retry of the same refund, sends a different number.
                string refundNo = Guid.NewGuid().ToString().Replace("str20158", "");
                string refundDate = DateTime.Now.ToString("str160206");
                // Uses the same cent conversion as payment, so 25.30 becomes 2530.
                int refundFee = Convert.ToInt32(orderAmount * 100);

                StringBuilder data = new StringBuilder();
                data.Append("str1169426" + _BastPaySettingInfo.MerchantId);
                data.Append("str1262536" + _BastPaySettingInfo.SubMerchantId);
                // Unlike payment and query, the Key setting goes into both the body and the
                // signature.
                data.Append("str1263044" + _BastPaySettingInfo.Key);
                data.Append("str1263074" + sheetNo);
                data.Append("str1263102" + sheetNo);
                data.Append("str1263136" + refundNo);
                data.Append("str1263166" + refundDate);
                data.Append("str1263200" + refundFee);
                data.Append("str1262816" + GetLedgerDetail(refundFee));
                data.Append("str1262620" + _BastPaySettingInfo.Channel);

                // The signature covers the ledger string, recomputed from the same fee so it
                // matches the one in the body. MerchantId is not trimmed here, unlike in payment
                // and query.
                string signSource = string.Concat(new object[]
                {
                    "str1262882", _BastPaySettingInfo.MerchantId,
                    "str1263224", _BastPaySettingInfo.Key,
                    "str1263254", sheetNo,
                    "str1263282", sheetNo,
                    "str1263316", refundNo,
                    "str1263346", refundDate,
                    "str1263380", refundFee,
                    "str1263404", GetLedgerDetail(refundFee),
                    "str1263030", _BastPaySettingInfo.DataKey
                });
                data.Append("str1262868" + MD5Helper.GetMD5HashFromByte(_BastPaySettingInfo.Encoding.GetBytes(signSource)).ToUpper());

                string response = "";
                string errorMessage = "";
                if (HttpHelper.PostWebRequest(_BastPaySettingInfo.RefundOrderUrl, data.ToString(), _BastPaySettingInfo.Encoding, ref errorMessage, ref response, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    BestPayResultInfo refundResult = JsonTools.JavaJsonToObject<BestPayResultInfo>(response);
                    if (refundResult != null)
                    {
                        result = new W82RefundResult();
                        result.State = refundResult.success ? 1 : 0;
                        // Desc is built from errorCode and errorMsg even on success, so a
                        // successful refund can yield a Desc that is only the separator text.
                        result.Desc = refundResult.errorCode + "str36770" + refundResult.errorMsg;
                        return result;
                    }
                }

                result = new W82RefundResult();
                result.State = -1;
                result.Desc = errorMessage;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("str1260684", "str1262100" + ex.ToString());
                result = new W82RefundResult();
                result.State = -1;
                result.Desc = ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Builds the same body as RefundOrder and posts it to ReverseOrderUrl. The signing string
        /// leaves out the ledger detail, and the label before the data key differs.
        /// </summary>
        public static W82RefundResult ReverseOrder(string sheetNo, decimal orderAmount)
        {
            W82RefundResult result;
            try
            {
                string refundNo = Guid.NewGuid().ToString().Replace("str20158", "");
                string refundDate = DateTime.Now.ToString("str160206");
                int refundFee = Convert.ToInt32(orderAmount * 100);

                StringBuilder data = new StringBuilder();
                data.Append("str1169426" + _BastPaySettingInfo.MerchantId);
                data.Append("str1262536" + _BastPaySettingInfo.SubMerchantId);
                data.Append("str1263044" + _BastPaySettingInfo.Key);
                data.Append("str1263074" + sheetNo);
                data.Append("str1263102" + sheetNo);
                data.Append("str1263136" + refundNo);
                data.Append("str1263166" + refundDate);
                data.Append("str1263200" + refundFee);
                data.Append("str1262816" + GetLedgerDetail(refundFee));
                data.Append("str1262620" + _BastPaySettingInfo.Channel);

                string signSource = string.Concat(new object[]
                {
                    "str1262882", _BastPaySettingInfo.MerchantId,
                    "str1263224", _BastPaySettingInfo.Key,
                    "str1263254", sheetNo,
                    "str1263282", sheetNo,
                    "str1263316", refundNo,
                    "str1263346", refundDate,
                    "str1263380", refundFee,
                    "str1263436", _BastPaySettingInfo.DataKey
                });
                data.Append("str1262868" + MD5Helper.GetMD5HashFromByte(_BastPaySettingInfo.Encoding.GetBytes(signSource)).ToUpper());

                string response = "";
                string errorMessage = "";
                if (HttpHelper.PostWebRequest(_BastPaySettingInfo.ReverseOrderUrl, data.ToString(), _BastPaySettingInfo.Encoding, ref errorMessage, ref response, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    BestPayResultInfo reverseResult = JsonTools.JavaJsonToObject<BestPayResultInfo>(response);
                    if (reverseResult != null)
                    {
                        result = new W82RefundResult();
                        // As with refunds, only the top-level success flag decides between State 1
                        // and 0.
                        result.State = reverseResult.success ? 1 : 0;
                        result.Desc = reverseResult.errorCode + "str36770" + reverseResult.errorMsg;
                        return result;
                    }
                }

                result = new W82RefundResult();
                result.State = -1;
                result.Desc = errorMessage;
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("str1260684", "str1263478" + ex.ToString());
                result = new W82RefundResult();
                result.State = -1;
                result.Desc = ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Turns the LedgerDetail setting, a '|'-separated list of name:percent pairs, into name
        /// and amount pairs for the given amount in cents, joined with fixed separators. Returns an
        /// empty string when the setting is empty or any entry is malformed.
        /// </summary>
        private static string GetLedgerDetail(decimal amount)
        {
            string ledger;
            try
            {
                StringBuilder builder = new StringBuilder();
                // With no ledger configured, the body gets an empty field, and for refunds the
                // signing string gets an empty part.
                if (string.IsNullOrEmpty(_BastPaySettingInfo.LedgerDetail))
                {
                    return "";
                }

                // An empty entry, such as one left by a trailing '|', has no second part. Reading
                // parts[1] then throws, and the whole result becomes empty, not just that entry.
                string[] items = _BastPaySettingInfo.LedgerDetail.Split(new char[] { '|' });
                for (int i = 0; i < items.Length; i++)
                {
                    string[] parts = items[i].Split(new char[] { ':' });
                    // Each share is the percent times the amount divided by 100, computed in
                    // decimal: "A:60|B:40" with 1075 gives 645 and 430. Percentages are not
                    // checked to sum to 100, and 33 percent of 1001 gives 330.33, a fractional
                    // cent value.
                    decimal share = (decimal)int.Parse(parts[1]) * amount / 100;
                    // Only entries after the first get the leading separator, so the result never
                    // starts with one.
                    if (builder.Length != 0)
                    {
                        builder.Append("str1262212" + parts[0] + "str36770" + share);
                    }
                    else
                    {
                        builder.Append(parts[0] + "str36770" + share);
                    }
                }
                ledger = builder.ToString();
            }
            catch (Exception ex)
            {
                // Logs the error and returns an empty string, so a bad setting sends requests with
                // an empty ledger field instead of failing the payment.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("str1260684", "str1262218" + ex.ToString());
                ledger = "";
            }
            return ledger;
        }
    }
}
