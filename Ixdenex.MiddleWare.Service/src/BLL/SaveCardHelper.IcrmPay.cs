/*
 * Charges a stored-value card through a remote ICRM service using three POSTs to the same
 * endpoint, in order: get a token, look up the card, then submit the payment. Connection settings
 * come from a five-line text file in the application base directory. Each step runs only if the
 * previous one succeeded. Every outcome, including a thrown exception, is returned as a W82RetMsg
 * with State and Msg. EscapeJsonValue escapes each string field spliced into the hand-built JSON
 * bodies.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// 各IService类公用方法
    /// </summary>
    public partial class SaveCardHelper
    {
        #region ICRM端方法

        #region 储值卡收银（储值卡支付）
        /// <summary>
        /// On success State is true and Msg holds the remaining balance as text. On failure Msg
        /// holds a reason or the raw service response.
        /// </summary>
        public static W82RetMsg ICRMSavePay(string cardId, string payDate, string voucherNo, string cashierNo, decimal payAmt, string pwd)
        {
            string icrmUrl = "";
            string resUrl = "http://203.0.113.10:7730/JT.Interface/SaveCardApi/SaveCardPay";
            string json = "";
            string pOST_jsons = "";
            string token = "";
            string storeCode = "", shopName = "", shopCode = "";
            W82RetMsg wMsg = new W82RetMsg();
            try
            {
                // The file is read line by line in a fixed order: URL, TOKEN, STORECODE, SHOPNAME,
                // SHOPCODE. The URL line is used as appId and TOKEN as the signing secret.
                string filename = AppDomain.CurrentDomain.BaseDirectory + "icrmapikey.txt";
                if (!System.IO.File.Exists(filename))
                {
                    wMsg.State = false;
                    wMsg.Msg = "ICRM接口配置文件不存在";
                    return wMsg;
                }
                System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                System.IO.StreamReader sr = new System.IO.StreamReader(fs, System.Text.Encoding.Default);
                icrmUrl = sr.ReadLine();
                // Replace strips every occurrence of the key text, not just a leading prefix. A
                // line without the key is used as it stands.
                if (!string.IsNullOrEmpty(icrmUrl) && icrmUrl.Contains("URL=")) icrmUrl = icrmUrl.Replace("URL=", "");
                token = sr.ReadLine();
                if (!string.IsNullOrEmpty(token) && token.Contains("TOKEN=")) token = token.Replace("TOKEN=", "");
                storeCode = sr.ReadLine();
                if (!string.IsNullOrEmpty(storeCode) && storeCode.Contains("STORECODE=")) storeCode = storeCode.Replace("STORECODE=", "");
                shopName = sr.ReadLine();
                if (!string.IsNullOrEmpty(shopName) && shopName.Contains("SHOPNAME=")) shopName = shopName.Replace("SHOPNAME=", "");
                shopCode = sr.ReadLine();
                if (!string.IsNullOrEmpty(shopCode) && shopCode.Contains("SHOPCODE=")) shopCode = shopCode.Replace("SHOPCODE=", "");

                sr.Close();
                sr.Dispose();
                fs.Close();
                fs.Dispose();
                // The sign is Base64 of UTF-8(appId + Base64(UTF-8(token))). For example, appId
                // "a" and token "t" give Base64("adA==") = "YWRBPT0=".
                string sign = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(icrmUrl + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(token))));
                string postJsonsGetToken = "{\"action\":\"GetToken\",\"method\":\"GetToken\",\"appId\":\"" + EscapeJsonValue(icrmUrl) + "\",\"sign\":\"" + sign + "\"}";
                json = "";
                pOST_jsons = "";

                // The response body comes back through the ref json argument. The TLS choice comes
                // from the global middleware arguments.
                Ixdenex.Global.HttpHelper.PostWebRequests(resUrl, postJsonsGetToken, System.Text.Encoding.UTF8, ref pOST_jsons, ref json, Ixdenex.MiddleWare.Business.GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                ICRMGetTokenResult tokenResult = Ixdenex.Global.JsonTools.JavaJsonToObject<ICRMGetTokenResult>(json);
                // Code "0" means a token was issued. That token is reused for both later calls.
                if (tokenResult.code != "0")
                {
                    wMsg.State = false;
                    wMsg.Msg = "ICRM获取令牌失败：" + tokenResult.msg;
                }
                else
                {
                    postJsonsGetToken = "{\"action\":\"FetchSaveCard\",\"method\":\"FetchSaveCard\",\"appId\":\"" + EscapeJsonValue(icrmUrl) + "\",\"token\":\"" + EscapeJsonValue(tokenResult.token) + "\",\"storeCode\":\"" + EscapeJsonValue(storeCode) +
                        "\",\"svCardNo\":\"" + EscapeJsonValue(cardId) + "\"}";
                    json = "";

                    Ixdenex.Global.HttpHelper.PostWebRequests(resUrl, postJsonsGetToken, System.Text.Encoding.UTF8, ref pOST_jsons, ref json, Ixdenex.MiddleWare.Business.GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                    // The response must contain the text "HC" before it is parsed. Otherwise the
                    // raw response is returned as the error.
                    if (!json.Contains("HC"))
                    {
                        wMsg.State = false;
                        wMsg.Msg = "ICRM接口返回错误：" + json;
                    }
                    else
                    {
                        ICRMGetTokenResult r = Ixdenex.Global.JsonTools.JavaJsonToObject<ICRMGetTokenResult>(json);
                        // The card counts as found only when the code is "0" and memberList has at
                        // least one entry. Only the first entry is used afterwards.
                        if (r.code != "0" || r.memberList == null || r.memberList.Count == 0)
                        {
                            wMsg.State = false;
                            wMsg.Msg = "ICRM： 找不到储值卡账户";
                        }
                        else
                        {
                            // The password is sent as Base64 of its UTF-8 bytes. payAmt is written
                            // unquoted, as a JSON number.
                            postJsonsGetToken = "{\"action\":\"SavingCardPay\",\"method\":\"SavingCardPay\",\"appId\":\"" + EscapeJsonValue(icrmUrl) + "\",\"token\":\"" + EscapeJsonValue(tokenResult.token) + "\",\"storeCode\":\"" + EscapeJsonValue(storeCode) +
                                "\",\"shopCode\":\"" + EscapeJsonValue(shopCode) + "\",\"shopName\":\"" + EscapeJsonValue(shopName) + "\",\"payDate\":\"" + EscapeJsonValue(payDate) + "\",\"svCardNo\":\"" + EscapeJsonValue(cardId) +
                                "\",\"pwd\":\"" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(pwd)) + "\",\"payAmt\":" + payAmt + ",\"voucherNo\":\"" + EscapeJsonValue(voucherNo) + "\",\"cashierNo\":\"" + EscapeJsonValue(cashierNo) + "\"}";
                            json = "";

                            Ixdenex.Global.HttpHelper.PostWebRequests(resUrl, postJsonsGetToken, System.Text.Encoding.UTF8, ref pOST_jsons, ref json, Ixdenex.MiddleWare.Business.GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                            // The || short-circuits, so the body is parsed only when it contains
                            // "Result". A parsed Result below 1 counts as failure.
                            if (!json.Contains("Result") || Ixdenex.Global.JsonTools.JavaJsonToObject<ICRMPayResult>(json).Result < 1)
                            {
                                wMsg.State = false;
                                wMsg.Msg = "ICRM接口返回错误：" + json;
                            }
                            else
                            {
                                wMsg.State = true;
                                // The balance is computed locally from the looked-up Amount, not
                                // read from the payment response. For example, Amount 100.50 with
                                // payAmt 30 gives Msg "70.50".
                                wMsg.Msg = (r.memberList[0].Amount - payAmt) + "";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A fresh object discards any partial state set before the exception.
                wMsg = new W82RetMsg();
                wMsg.State = false;
                wMsg.Msg = "远程调用ICRM储值卡收银接口错误：" + ex.Message;
            }

            return wMsg;
        }

        /// <summary>
        /// JavaScriptStringEncode escapes quotes, backslashes and control characters without adding
        /// surrounding quotes, so callers supply the quotes.
        /// </summary>
        private static string EscapeJsonValue(string value)
        {
            return System.Web.HttpUtility.JavaScriptStringEncode(value);
        }
        #endregion

        #endregion
    }
}
