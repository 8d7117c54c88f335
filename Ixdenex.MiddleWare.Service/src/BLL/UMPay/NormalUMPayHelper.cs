/*
 * Sends pay, query and refund requests to a payment gateway over HTTP POST and turns its replies
 * into W82 result objects. Each public request method fills a dictionary of parameters from its
 * arguments and Config._UMPaySettingInfo, then adds a signature: GetSignStr joins the values,
 * NormalSignUtil.HmacSign hashes that string, and HmacSign runs again with DataKey. GetParmStr
 * then builds the body, which is posted to MainUrl. The reply is URL-decoded, split into key/value
 * pairs, and its return code is mapped to a W82OrderResultState. Failed transport, a missing
 * return-code field and caught exceptions all come back as State -1 with a description rather than
 * as a thrown exception.
 */
namespace Ixdenex.MiddleWare.Service.BLL.UMPay
{
    using Ixdenex.Alipay.Trade;
    using Ixdenex.Global;
    using Ixdenex.MiddleWare.Business;
    using Ixdenex.MiddleWare.Service.BLL;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Web;
    using System.Xml;
    using Ixdenex.MiddleWare.Models.OpenToolInfo;

    public class NormalUMPayHelper
    {
        /// <summary>
        /// Appends every value in the dictionary's enumeration order, with no keys and no
        /// separators. For example, values "A", 1250 and "B" give "A1250B". An empty dictionary
        /// gives "". Because order matters, moving an Add call in a request method changes the
        /// string that gets signed.
        /// </summary>
        private static string GetSignStr(Dictionary<string, object> parms)
        {
            string signStr = "";
            foreach (KeyValuePair<string, object> item in parms)
            {
                signStr = string.Concat(signStr, item.Value);
            }
            return signStr;
        }

        /// <summary>
        /// Builds the request body by appending each entry as key, joiner and value. The check adds
        /// a separator before every entry except the first.
        /// </summary>
        private static string GetParmStr(Dictionary<string, object> parms)
        {
            string parmStr = "";
            foreach (KeyValuePair<string, object> item in parms)
            {
                if (parmStr != "")
                {
                    parmStr += "";
                }
                parmStr = string.Concat(new object[] { parmStr, item.Key, "", item.Value });
            }
            return parmStr;
        }

        public static W82OrderResult SubmitOrderAndPay(
            string sheetNo,
            string subject,
            decimal amount,
            decimal attachAmount,
            string userBarcode,
            string cashierNo,
            string branchNo,
            string terminalID,
            string itemString
        )
        {
            try
            {
                DateTime now = DateTime.Now;
                Dictionary<string, object> parms = new Dictionary<string, object>();
                string charset;
                // Picks the charset parameter by comparing the configured Encoding with UTF-8 and
                // with one other named encoding. Any other encoding falls through to the last
                // branch.
                if (Config._UMPaySettingInfo.Encoding == Encoding.UTF8)
                {
                    charset = "";
                }
                else if (Config._UMPaySettingInfo.Encoding == Encoding.GetEncoding(""))
                {
                    charset = "";
                }
                else
                {
                    charset = "";
                }
                parms.Add("", charset);
                parms.Add("", "");
                parms.Add("", Config._UMPaySettingInfo.MerchantId);
                parms.Add("", sheetNo);
                parms.Add("", "");
                parms.Add("", Config._UMPaySettingInfo.SubmitOrderPayCode);
                parms.Add("", "");
                parms.Add("", "");
                parms.Add("", "");
                // Converts the amount to an integer count of hundredths, so 12.34 becomes 1234.
                // Convert.ToInt32 rounds half to even, so 12.345 gives 1234.5 and then 1234. An
                // amount beyond the Int32 range throws OverflowException, which the catch turns
                // into State -1.
                parms.Add("", Convert.ToInt32(amount * 100m));
                parms.Add("", "");
                parms.Add("", now.ToString(""));
                parms.Add("", sheetNo);
                parms.Add("", "");
                parms.Add("", "");
                parms.Add("", itemString);
                parms.Add("", "");
                parms.Add("", "");
                parms.Add("", userBarcode);
                parms.Add("", "");
                parms.Add("", "");
                parms.Add("", "");
                parms.Add("", "");
                parms.Add("", cashierNo);
                // The signature covers only the entries added before this line. It is then stored
                // through the indexer, so its own value is not part of the signed string.
                parms[""] = NormalSignUtil.HmacSign(NormalSignUtil.HmacSign(GetSignStr(parms)), Config._UMPaySettingInfo.DataKey);

                string response = "";
                string error = "";
                // PostWebRequest returns false when the request fails and puts the reason in
                // error, which becomes the Desc of a State -1 result.
                if (!HttpHelper.PostWebRequest(Config._UMPaySettingInfo.MainUrl, GetParmStr(parms), Config._UMPaySettingInfo.Encoding, ref error, ref response, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    W82OrderResult failed = new W82OrderResult();
                    failed.State = -1;
                    failed.Desc = error;
                    return failed;
                }

                // Decodes the whole reply and then splits it, so "a=1&b=2" becomes {a: 1, b: 2}.
                // Only the text between the first and second '=' is kept as the value. A pair with
                // no '=' throws IndexOutOfRangeException, and a repeated key makes Add throw
                // ArgumentException. The catch below turns both into State -1.
                response = HttpUtility.UrlDecode(response);
                string[] pairs = response.Split(new char[] { '&' });
                Dictionary<string, string> values = new Dictionary<string, string>();
                for (int i = 0; i < pairs.Length; i++)
                {
                    string pair = pairs[i];
                    values.Add(pair.Split(new char[] { '=' })[0], pair.Split(new char[] { '=' })[1]);
                }

                // Without the return-code field there is no way to decide the outcome, so the raw
                // decoded reply is returned as Desc with State -1.
                if (!values.ContainsKey(""))
                {
                    W82OrderResult invalid = new W82OrderResult();
                    invalid.State = -1;
                    invalid.Desc = "" + response;
                    return invalid;
                }

                // Desc defaults to the whole decoded reply and is replaced by the trimmed message
                // field when the reply contains one.
                string message = response;
                if (values.ContainsKey(""))
                {
                    message = values[""].Trim();
                }
                string retCode = values[""];
                W82OrderResultState state;
                // One code means Success, two codes mean the payment is still in progress
                // (Paying), and every other code is Fail. The enum value is stored in State as an
                // int.
                if (retCode == "")
                {
                    state = W82OrderResultState.Success;
                }
                else if (retCode == "" || retCode == "")
                {
                    state = W82OrderResultState.Paying;
                }
                else
                {
                    state = W82OrderResultState.Fail;
                }

                W82OrderResult result = new W82OrderResult();
                result.State = (int)state;
                result.Desc = message;
                return result;
            }
            catch (Exception ex)
            {
                // Logs the full exception to the database and also returns its text as Desc, so
                // callers see State -1 instead of an exception.
                GlobalHelper.WriterErrorLogToDataBase("", "" + ex.ToString());
                W82OrderResult result = new W82OrderResult();
                result.State = -1;
                result.Desc = ex.ToString();
                return result;
            }
        }

        /// <summary>
        /// Runs nodeName as an XPath query on node and returns the inner XML of the first match.
        /// When nothing matches (NullReferenceException) or a cast fails, it returns the exception
        /// text, which callers cannot tell apart from real node content.
        /// </summary>
        private static string GetXmlNodeValue(object nodeName, object node)
        {
            try
            {
                return ((XmlNode)node).SelectSingleNode((string)nodeName).InnerXml;
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

        /// <summary>
        /// Follows the same sign, post and parse steps as SubmitOrderAndPay but sends fewer fields
        /// and no charset. The signature is added with Add after the other entries.
        /// </summary>
        public static W82QueryResult QueryOrder(string sheetNo)
        {
            try
            {
                DateTime now = DateTime.Now;
                Dictionary<string, object> parms = new Dictionary<string, object>();
                parms.Add("", Config._UMPaySettingInfo.MerchantId);
                parms.Add("", now.ToString(""));
                parms.Add("", "");
                parms.Add("", Config._UMPaySettingInfo.QueryOrderCode);
                parms.Add("", "");
                parms.Add("", sheetNo);
                parms.Add("", "");
                // The signature is computed from the six entries already added, so it does not
                // cover itself.
                parms.Add("", NormalSignUtil.HmacSign(NormalSignUtil.HmacSign(GetSignStr(parms)), Config._UMPaySettingInfo.DataKey));

                string response = "";
                string error = "";
                if (!HttpHelper.PostWebRequest(Config._UMPaySettingInfo.MainUrl, GetParmStr(parms), Config._UMPaySettingInfo.Encoding, ref error, ref response, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    W82QueryResult failed = new W82QueryResult();
                    failed.State = -1;
                    failed.Desc = error;
                    return failed;
                }

                response = HttpUtility.UrlDecode(response);
                string[] pairs = response.Split(new char[] { '&' });
                Dictionary<string, string> values = new Dictionary<string, string>();
                for (int i = 0; i < pairs.Length; i++)
                {
                    string pair = pairs[i];
                    // Splits pairs the same way as SubmitOrderAndPay: a pair without '=' or a
                    // repeated key throws and ends up as State -1.
                    values.Add(pair.Split(new char[] { '=' })[0], pair.Split(new char[] { '=' })[1]);
                }

                if (!values.ContainsKey(""))
                {
                    W82QueryResult invalid = new W82QueryResult();
                    invalid.State = -1;
                    invalid.Desc = "" + response;
                    return invalid;
                }

                string message = response;
                if (values.ContainsKey(""))
                {
                    message = values[""].Trim();
                }
                string retCode = values[""];
                // Query results reuse the order-state enum. Here only one code counts as Paying,
                // where SubmitOrderAndPay accepts two.
                W82OrderResultState state;
                if (retCode == "")
                {
                    state = W82OrderResultState.Success;
                }
                else if (retCode == "")
                {
                    state = W82OrderResultState.Paying;
                }
                else
                {
                    state = W82OrderResultState.Fail;
                }

                W82QueryResult result = new W82QueryResult();
                result.State = (int)state;
                result.Desc = message;
                return result;
            }
            catch (Exception ex)
            {
                // Logs the exception and returns its text with State -1, so the query never throws
                // to its caller.
                GlobalHelper.WriterErrorLogToDataBase("", "" + ex.ToString());
                W82QueryResult result = new W82QueryResult();
                result.State = -1;
                result.Desc = ex.ToString();
                return result;
            }
        }

        /// <summary>
        /// Requests a refund of orderAmount for sheetNo, sent in hundredths: 5.00 becomes 500. It
        /// signs, posts and parses the reply like the other requests, but the outcome can only be
        /// Success or Fail.
        /// </summary>
        public static W82RefundResult RefundOrder(string sheetNo, decimal orderAmount)
        {
            try
            {
                DateTime now = DateTime.Now;
                Dictionary<string, object> parms = new Dictionary<string, object>();
                parms.Add("", Config._UMPaySettingInfo.MerchantId);
                parms.Add("", now.ToString(""));
                parms.Add("", "");
                parms.Add("", Config._UMPaySettingInfo.RefundOrderCode);
                parms.Add("", "");
                parms.Add("", sheetNo);
                // Like the pay amount, this uses Convert.ToInt32 on amount × 100. Half-hundredths
                // round to even, and values beyond the Int32 range throw and are caught as State
                // -1.
                parms.Add("", Convert.ToInt32(orderAmount * 100m));
                parms.Add("", "");
                parms.Add("", NormalSignUtil.HmacSign(NormalSignUtil.HmacSign(GetSignStr(parms)), Config._UMPaySettingInfo.DataKey));

                string response = "";
                string error = "";
                if (!HttpHelper.PostWebRequest(Config._UMPaySettingInfo.MainUrl, GetParmStr(parms), Config._UMPaySettingInfo.Encoding, ref error, ref response, GlobalHelper._Global._MiddleWareArgs.HttpsTls))
                {
                    W82RefundResult failed = new W82RefundResult();
                    failed.State = -1;
                    failed.Desc = error;
                    return failed;
                }

                response = HttpUtility.UrlDecode(response);
                string[] pairs = response.Split(new char[] { '&' });
                Dictionary<string, string> values = new Dictionary<string, string>();
                for (int i = 0; i < pairs.Length; i++)
                {
                    string pair = pairs[i];
                    values.Add(pair.Split(new char[] { '=' })[0], pair.Split(new char[] { '=' })[1]);
                }

                if (!values.ContainsKey(""))
                {
                    W82RefundResult invalid = new W82RefundResult();
                    invalid.State = -1;
                    invalid.Desc = "" + response;
                    return invalid;
                }

                string message = response;
                if (values.ContainsKey(""))
                {
                    message = values[""].Trim();
                }
                string retCode = values[""];
                W82OrderResultState state;
                // A refund has no in-progress state: any code other than the success code is
                // reported as Fail.
                if (retCode == "")
                {
                    state = W82OrderResultState.Success;
                }
                else
                {
                    state = W82OrderResultState.Fail;
                }

                W82RefundResult result = new W82RefundResult();
                result.State = (int)state;
                result.Desc = message;
                return result;
            }
            catch (Exception ex)
            {
                // Logs the exception to the database and returns its text as Desc with State -1.
                GlobalHelper.WriterErrorLogToDataBase("", "" + ex.ToString());
                W82RefundResult result = new W82RefundResult();
                result.State = -1;
                result.Desc = ex.ToString();
                return result;
            }
        }

        /// <summary>
        /// Sends no request and ignores its arguments, always returning State -1 with a fixed
        /// description.
        /// </summary>
        public static W82RefundResult ReverseOrder(string sheetNo, decimal orderAmount)
        {
            W82RefundResult result = new W82RefundResult();
            result.State = -1;
            result.Desc = "";
            return result;
        }

        /// <summary>
        /// Ignores orderDate and contacts no server, always returning State -1 with a fixed
        /// description.
        /// </summary>
        public static W82RefundResult UMPayGetOrderDetail(string orderDate)
        {
            W82RefundResult result = new W82RefundResult();
            result.State = -1;
            result.Desc = "";
            return result;
        }
    }
}
