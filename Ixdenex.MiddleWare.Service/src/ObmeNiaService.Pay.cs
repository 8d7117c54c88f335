/*
 * Handles a POST payment request from a self-service terminal and returns a JSON result. The
 * request body is read into key/value pairs and the shop ID is checked against the Shops table. A
 * scanned payment code, if present, sets the channel, pay type and server type by its prefix. The
 * terminal registration is checked, and the order items are converted to the unit format of that
 * channel. The call is then sent to a card, free, CloudPay, Wechat, Alipay, LeShua or aggregate
 * payment helper, chosen by terminal type and pay type. Early failures return raw `ok=false` JSON,
 * while the success and exception paths pass through `ResponseFormatter.Format`.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Web;
using Newtonsoft.Json;
using Ixdenex.Alipay.Trade;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.CloudPay;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;
using Tiger.NewHandler.Handler;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.Service
{
    public partial class ObmeNiaService 
    {
        #region ObmeNia
        /// <summary>
        /// ObmeNiaPay
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "ObmeNiaPay")]
        [OperationContract]
        public virtual string ObmeNiaPay(System.IO.Stream stream)
        {
            // The CORS header is added before any validation, so every response carries it,
            // including the early error returns.
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");

            string results = "";
            try
            {
                // Every later field is read from this collection. A missing key gives null rather
                // than throwing, so most fields can be null further down.
                NameValueCollection collection = ParseQueryString(stream);
                string selfPosType = collection["SelfPosType"];
                string payType = collection["PayType"];
                string fCode = collection["FCode"];
                string assistCode = collection["AssistCode"];
                string orderNo = collection["OrderNo"];
                string orderName = collection["OrderName"];
                string payCode = collection["PayCode"];
                // A pay code is decrypted only when it is longer than 60 characters and does not
                // start with "1". Shorter or "1"-prefixed codes are used as sent.
                if (payCode != null && payCode.Length > 60 && payCode.StartsWith("1") == false) { payCode = OrderEncrypt.Decrypt(payCode); }
                string orderInfo = collection["OrderInfo"];
                // Only the exact value "1" turns splitting on. A missing key, "true" or any other
                // text leaves it false.
                bool needSplit = collection["NeedSplit"] == "1" ? true : false;
                string merchantShopId = fCode;
                string merchantUserId = assistCode;

                bool isPreCreate = false;
                if (collection.AllKeys.Contains("IsPreCreate"))
                {
                    // `Convert.ToBoolean` accepts only "True" or "False", in any letter case.
                    // Other text throws, and the outer catch turns that into the generic
                    // payment-exception reply.
                    isPreCreate = Convert.ToBoolean(collection["IsPreCreate"]);
                }

                string openid = "";
                string cardNo = "";
                decimal cardAmt = 0.0m;
                // FCode is treated as the shop ID. A missing row (null) or an empty Coded value
                // rejects the request before any registration or payment work is done.
                object ObjTempCoded = Ixdenex.Global.SQLHelper.ExecuteScalar(GlobalHelper._Global.GetConnectionString(), "SELECT Coded FROM dbo.Shops WHERE ID = @ShopID", new SqlParameter("@ShopID", fCode));
                if (ObjTempCoded == null || ObjTempCoded.ToString() == "")
                {
                    return JsonConvert.SerializeObject(new { ok = false, msg = "门店编码 " + fCode + " 错误" });
                }
                // The presence of the OpenID key alone decides whether CardNo and CardAmt are
                // read. A malformed CardAmt throws and is caught by the outer handler.
                if (collection.AllKeys.Contains("OpenID"))
                {
                    openid = Convert.ToString(collection["OpenID"]);
                    cardNo = Convert.ToString(collection["CardNo"]);
                    cardAmt = Convert.ToDecimal(Convert.ToString(collection["CardAmt"]));
                }
                // When present, MerchantUserId replaces both the shop and the user identity used
                // in the registration check below. FCode and AssistCode are still what the payment
                // helpers receive.
                if (collection.AllKeys.Contains("MerchantUserId"))
                {
                    merchantShopId = collection["MerchantUserId"];
                    merchantUserId = collection["MerchantUserId"];
                }
                string terminalIP = "";
                // The amount is rounded to two decimals before use. For example, "10.456" becomes
                // 10.46.
                decimal appPayAmt = Math.Round(Convert.ToDecimal(collection["PayAmt"]), 2);
                // Only the four exact strings are accepted, and anything else returns "selfPosType
                // error". The TelroVo default is therefore always overwritten or abandoned.
                SelfPosType tigerPayType = SelfPosType.TelroVo;
                if (selfPosType == "TelroVo")
                {
                    tigerPayType = SelfPosType.TelroVo;
                }
                else if (selfPosType == "Alipay")
                {
                    tigerPayType = SelfPosType.AliPay;
                }
                else if (selfPosType == "Wechat")
                {
                    tigerPayType = SelfPosType.WeChat;
                }
                else if (selfPosType == "TigerPad")
                {
                    tigerPayType = SelfPosType.TigerPad;
                }
                else
                {
                    return JsonConvert.SerializeObject(new { ok = false, msg = "selfPosType error" });
                }
                // These defaults apply when no pay code was sent, as for card or free payments.
                // With payChannel left at "Ali", item prices stay in two-decimal form.
                string payServerType = "Hac";
                string payChannel = "Ali";
                if (!string.IsNullOrEmpty(payCode))
                {//被扫
                    // Codes shorter than 12 characters are rejected unless they are one of the two
                    // keywords. Those keywords fall through to the default case and leave the
                    // request's PayType unchanged.
                    if (payCode.Length < 12 && payCode != "MemberCard" && payCode != "NoPayment")
                    {
                        return JsonConvert.SerializeObject(new { ok = false, msg = "付款码位数错误 " + payCode });
                    }
                    // The first two characters pick the channel. For example, "134567890123456789"
                    // starts with "13", giving channel Wx, pay type Wechat and server type WXPAY.
                    var prefixCode = payCode.Substring(0, 2);
                    switch (prefixCode)
                    {
                        case "29":
                        case "28":
                        case "27":
                        case "26":
                        case "25":
                        case "30":
                            payChannel = "Ali";
                            payType = "Alipay";
                            payServerType = "ALIPAY";
                            break;
                        case "10":
                        case "11":
                        case "12":
                        case "13":
                        case "14":
                        case "15":
                            payChannel = "Wx";
                            payType = "Wechat";
                            payServerType = "WXPAY";
                            break;
                        case "88":
                            payChannel = "Bp";
                            payType = "AggregatePay";
                            payServerType = "AGGPAY";
                            break;
                        default:
                            // Face codes carry a text prefix instead of a numeric one. Any other
                            // code that is not a keyword is rejected here with the same length
                            // message.
                            if (payCode.StartsWith("wxface:"))
                            {
                                payChannel = "Wx";
                                payType = "WechatFace";
                                payServerType = "WXFACE";
                                payCode = payCode.Replace("wxface:", "");
                                // After the prefix is stripped, the text before the first comma
                                // becomes the terminal IP and the text after it becomes the pay
                                // code. For example, "wxface:host,code" gives terminalIP "host"
                                // and payCode "code".
                                terminalIP = payCode.Split(new char[] { ',' })[0];
                                payCode = payCode.Split(new char[] { ',' })[1];
                            }
                            else if (payCode.StartsWith("aliface:"))
                            {
                                payChannel = "Ali";
                                payType = "AlipayFace";
                                payServerType = "ALIFACE";
                                // An Alipay face code keeps everything after the prefix as the pay
                                // code and sets no terminal IP.
                                payCode = payCode.Replace("aliface:", "");
                            }
                            else if (payCode != "MemberCard" && payCode != "NoPayment")
                            {
                                return JsonConvert.SerializeObject(new { ok = false, msg = "付款码位数错误 " + payCode });
                            }
                            break;
                    }
                }
                // When the Alipay AppId or Wechat MchId option is empty, plain Alipay or Wechat is
                // redirected to aggregate payment. The face pay types are not affected by this
                // check, and payChannel keeps its earlier value.
                if ((payType == "Alipay" && string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("Alipay.AppId", "")))
                    || (payType == "Wechat" && string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("Wechat.MchId", ""))))
                {
                    payType = "AggregatePay";
                    payServerType = "AGGPAY";
                }
                // Every branch of the dispatch below either assigns this or returns early, so it
                // is set by the time the response is built.
                W82OrderResult payResult = default(W82OrderResult);
                // 检查扫码器注册信息
                if (collection.AllKeys.Contains("RegisterCode"))
                {
                    // When a RegisterCode key is present, the request is refused only if its value
                    // is empty and a serial is configured. Any non-empty code passes this check
                    // without further validation.
                    if (string.IsNullOrEmpty(Convert.ToString(collection["RegisterCode"])) && !string.IsNullOrEmpty(CheckSelfPosRegister.Serial))
                    {
                        return JsonConvert.SerializeObject(new { ok = false, msg = "注册码不能为空" });
                    }
                }
                else
                {
                    // When RegisterCode is absent, the terminal type and merchant identity must
                    // pass ApplyUsersMiddleWare, and its message is returned on refusal.
                    string applyMsg = "";
                    if (!CheckSelfPosRegister.ApplyUsersMiddleWare(tigerPayType, merchantShopId, merchantUserId, ref applyMsg))
                    {
                        return JsonConvert.SerializeObject(new { ok = false, msg = applyMsg });
                    }
                }
                var models = new List<object>();
                // Null or empty OrderInfo that yields no items leaves `models` empty, so the
                // helpers receive "[]".
                var itemList = JsonToObject<List<ItemInfo>>(orderInfo);
                if (itemList != null && itemList.Count > 0)
                {
                    foreach (var ip in itemList)
                    {
                        if (payChannel == "Ali")
                        {
                            models.Add(new
                            {
                                ItemName = ip.ItemName,
                                ItemSortId = ip.ItemSortId,
                                ItemPrice = Math.Round(ip.ItemPrice, 2),
                                ItemCount = Math.Round(ip.ItemCount, 2)
                            });
                        }
                        else if (payChannel == "Wx")
                        {
                            // Wechat items are sent in hundredths. Both price and count are
                            // multiplied by 100 and rounded to whole numbers, so a price of 12.3
                            // becomes 1230 and a count of 2 becomes 200.
                            models.Add(new
                            {
                                ItemName = ip.ItemName,
                                ItemSortId = ip.ItemSortId,
                                ItemPrice = Math.Round(ip.ItemPrice * 100, 0),
                                ItemCount = Math.Round(ip.ItemCount * 100, 0)
                            });
                        }
                        else if (payChannel == "Bp")
                        {
                            // Aggregate items use the same ×100 scaling as Wechat but are
                            // serialized as strings, for example "1230".
                            models.Add(new
                            {
                                ItemName = ip.ItemName,
                                ItemSortId = ip.ItemSortId,
                                ItemPrice = Math.Round(ip.ItemPrice * 100, 0).ToString(),
                                ItemCount = Math.Round(ip.ItemCount * 100, 0).ToString()
                            });
                        }
                    }
                }
                // TelroVo and TigerPad terminals branch further on payType. The AliPay and WeChat
                // terminal types ignore payType and go straight to one helper.
                switch (tigerPayType)
                {
                    case SelfPosType.TelroVo:
                    case SelfPosType.TigerPad:
                        switch (payType)
                        {
                            case "CardPay":
                                {
                                    payServerType = "CARD";
                                    string cardMsg = "";
                                    DateTime now = DateTime.Now;
                                    // The card handler receives cardAmt by value and also by ref,
                                    // so it can replace the amount. The updated cardAmt is what
                                    // the final response reports.
                                    if (!ObmeNiaHandler.TigerSelfPosCardPay(openid, now.ToString("yyyy-MM-dd HH:mm:ss"), orderNo, fCode, appPayAmt, cardAmt, cardNo, ref cardMsg, ref cardAmt))
                                    {
                                        // Card failure is recorded as State -1 rather than
                                        // returned. The response still says ok=true, with the
                                        // failure inside `result`.
                                        payResult = new W82OrderResult { State = -1, Desc = cardMsg };
                                        break;
                                    }
                                    payResult = new W82OrderResult { State = 1, Desc = cardMsg, BuyerLogonID = openid };
                                    break;
                                }
                            case "FreePay":
                                payServerType = "FREE";
                                payResult = new W82OrderResult { State = 1, Desc = "无需支付", BuyerLogonID = "" };
                                break;
                            case "Wechat":
                                // When the cloud pay client is open and the request asked for
                                // splitting, the payment goes through CloudPay. Otherwise a
                                // present but invalid authority gives State 0 with code 7. A null
                                // authority skips that check and falls through to the direct
                                // helper.
                                if (CloudPayClient.Current.IsOpen && needSplit)
                                {
                                    payResult = CloudPayClient.Current.Pay(false, fCode, assistCode, "bar_code", orderName, JsonConvert.SerializeObject(models), orderNo, appPayAmt, payCode);
                                    break;
                                }
                                if (CloudPayClient.Current.Authority != null && !CloudPayClient.Current.Authority.IsValid)
                                {
                                    payResult = new W82OrderResult { State = 0, Desc = string.Format("支付通道未授权({0})", 7) };
                                    break;
                                }
                                // The Wechat helper is the only one that receives the request's
                                // IsPreCreate flag.
                                payResult = BLL.Wechat.SubmitOrderAndPayHelper.Wechat1SubmitOrderAndPay(orderNo, orderName, appPayAmt, payCode, fCode, assistCode, JsonConvert.SerializeObject(models), isPreCreate);
                                break;
                            case "Alipay":
                                if (CloudPayClient.Current.IsOpen && needSplit)
                                {
                                    payResult = CloudPayClient.Current.Pay(false, fCode, assistCode, "bar_code", orderName, JsonConvert.SerializeObject(models), orderNo, appPayAmt, payCode);
                                    break;
                                }
                                if (CloudPayClient.Current.Authority != null && !CloudPayClient.Current.Authority.IsValid)
                                {
                                    payResult = new W82OrderResult { State = 0, Desc = string.Format("支付通道未授权({0})", 7) };
                                    break;
                                }
                                // The final argument is false for barcode Alipay. The AlipayFace
                                // case and the AliPay terminal type pass true.
                                payResult = BLL.Alipay.SubmitOrderAndPayHelper.Alipay2SubmitOrderAndPay(orderNo, orderName, appPayAmt, payCode, "bar_code", fCode, assistCode, JsonConvert.SerializeObject(models), false);
                                break;
                            case "WechatFace":
                                if (CloudPayClient.Current.IsOpen && needSplit)
                                {
                                    string buyerId = string.Empty;
                                    // Face payments through CloudPay also need a non-empty
                                    // BuyerID. A missing or blank one gives State 0 without
                                    // contacting the payment service.
                                    if (!collection.AllKeys.Contains("BuyerID"))
                                    {
                                        payResult = new W82OrderResult { State = 0, Desc = "无法获取到买家信息" };
                                        break;
                                    }
                                    buyerId = Convert.ToString(collection["BuyerID"]);
                                    if (string.IsNullOrEmpty(buyerId))
                                    {
                                        payResult = new W82OrderResult { State = 0, Desc = "买家信息为空" };
                                        break;
                                    }
                                    payResult = CloudPayClient.Current.FacePay(FacePayType.Wechat, fCode, assistCode, "bar_code", orderName, JsonConvert.SerializeObject(models), orderNo, appPayAmt, payCode, terminalIP, buyerId);
                                    // The raw face-pay result is logged under the face type's name
                                    // only on the CloudPay path.
                                    LogHelper.WriteLog("WechatFace", JsonConvert.SerializeObject(payResult));
                                    break;
                                }
                                if (CloudPayClient.Current.Authority != null && !CloudPayClient.Current.Authority.IsValid)
                                {
                                    payResult = new W82OrderResult { State = 0, Desc = string.Format("支付通道未授权({0})", 7) };
                                    break;
                                }
                                payResult = BLL.Wechat.SubmitOrderAndPayHelper.WechatFaceSubmitOrderAndPay(orderNo, orderName, appPayAmt, payCode, terminalIP, fCode, assistCode, JsonConvert.SerializeObject(models));
                                break;
                            case "AlipayFace":
                                if (CloudPayClient.Current.IsOpen && needSplit)
                                {
                                    string buyerId = string.Empty;
                                    if (!collection.AllKeys.Contains("BuyerID"))
                                    {
                                        payResult = new W82OrderResult { State = 0, Desc = "无法获取到买家信息" };
                                        break;
                                    }
                                    buyerId = Convert.ToString(collection["BuyerID"]);
                                    if (string.IsNullOrEmpty(buyerId))
                                    {
                                        payResult = new W82OrderResult { State = 0, Desc = "买家信息为空" };
                                        break;
                                    }
                                    payResult = CloudPayClient.Current.FacePay(FacePayType.Alipay, fCode, assistCode, "bar_code", orderName, JsonConvert.SerializeObject(models), orderNo, appPayAmt, payCode, terminalIP, buyerId);
                                    LogHelper.WriteLog("AlipayFace", JsonConvert.SerializeObject(payResult));
                                    break;
                                }
                                if (CloudPayClient.Current.Authority != null && !CloudPayClient.Current.Authority.IsValid)
                                {
                                    payResult = new W82OrderResult { State = 0, Desc = string.Format("支付通道未授权({0})", 7) };
                                    break;
                                }
                                payResult = BLL.Alipay.SubmitOrderAndPayHelper.Alipay2SubmitOrderAndPay(orderNo, orderName, appPayAmt, payCode, "bar_code", fCode, assistCode, JsonConvert.SerializeObject(models), true);
                                break;
                            case "AggregatePay":
                                {
                                    // The aggregate route depends on the "AggregatePay.Channel"
                                    // option, which defaults to "None". Any value other than
                                    // "LeShua" or "Direct" is rejected, with the channel name
                                    // added to the message.
                                    string channel = GlobalHelper._Global.GetSysOptionValue("AggregatePay.Channel", "None");
                                    if (channel == "LeShua")
                                    {
                                        if (CloudPayClient.Current.IsOpen && needSplit)
                                        {
                                            payResult = CloudPayClient.Current.Pay(false, fCode, assistCode, "bar_code", orderName, JsonConvert.SerializeObject(models), orderNo, appPayAmt, payCode);
                                            break;
                                        }
                                        if (CloudPayClient.Current.Authority != null && !CloudPayClient.Current.Authority.IsValid)
                                        {
                                            payResult = new W82OrderResult { State = 0, Desc = string.Format("支付通道未授权({0})", 7) };
                                            break;
                                        }
                                        // LeShua orders are submitted with "LS" in front of the
                                        // order number. For example, order "A100" is sent as
                                        // "LSA100".
                                        payResult = BLL.LeShua.SubmitOrderAndPayHelper.Pay("LS" + orderNo, orderName, appPayAmt, payCode, "bar_code", fCode, assistCode, JsonConvert.SerializeObject(models), 1);
                                        break;
                                    }
                                    if (channel == "Direct")
                                    {
                                        // Unlike the CloudPay branches above, the Direct channel
                                        // checks the authority directly, and an invalid one ends
                                        // the request instead of recording State 0.
                                        if (!CloudPayClient.Current.Authority.IsValid)
                                        {
                                            return JsonConvert.SerializeObject(new { ok = false, msg = "支付通道未授权" });
                                        }
                                        payResult = AggregatePayHelper.SubmitOrderAndPay(orderNo, orderName, appPayAmt, payCode, "bar_code", fCode, assistCode, JsonConvert.SerializeObject(models));
                                        break;
                                    }
                                    return JsonConvert.SerializeObject(new { ok = false, msg = "不支持的支付方式：" + channel });
                                }
                            default:
                                // Any other payType, including the request's own value when it was
                                // left unchanged by a keyword pay code, ends here with an empty
                                // method name in the message.
                                return JsonConvert.SerializeObject(new { ok = false, msg = "不支持的支付方式：" });
                        }
                        // The inner `break` statements only leave the payType switch, so this one
                        // is still needed to leave the terminal-type switch.
                        break;
                    case SelfPosType.AliPay:
                        // The AliPay and WeChat terminal types require a valid authority before
                        // any call and return an error instead of recording State 0.
                        if (!CloudPayClient.Current.Authority.IsValid)
                        {
                            return JsonConvert.SerializeObject(new { ok = false, msg = "支付宝通道未授权" });
                        }
                        payResult = BLL.Alipay.SubmitOrderAndPayHelper.Alipay2SubmitOrderAndPay(orderNo, orderName, appPayAmt, payCode, "bar_code", fCode, assistCode, JsonConvert.SerializeObject(models), true);
                        break;
                    case SelfPosType.WeChat:
                        if (!CloudPayClient.Current.Authority.IsValid)
                        {
                            return JsonConvert.SerializeObject(new { ok = false, msg = "微信通道未授权" });
                        }
                        payResult = BLL.Wechat.SubmitOrderAndPayHelper.Wechat1SubmitOrderAndPay(orderNo, orderName, appPayAmt, payCode, fCode, assistCode, JsonConvert.SerializeObject(models), false);
                        break;
                    default:
                        return JsonConvert.SerializeObject(new { ok = false, msg = "selfPosType error" });
                }
                // ok=true means only that a helper was reached. Callers must check `result.State`
                // and `Desc` for the real outcome, and should read payType and payServerType as
                // resolved above rather than as sent.
                results = JsonConvert.SerializeObject(new
                {
                    ok = true,
                    msg = "success",
                    result = payResult,
                    payType = payType,
                    payServerType = payServerType,
                    cardAmt = cardAmt
                });
            }
            catch (Exception ex)
            {
                // The full exception text is sent to the WeChatWarn report, while the client only
                // receives the generic "支付异常" message.
                Report.WeChat.WeChatWarn("ObmeNiaPay", "支付异常：" + ex.ToString());
                results = JsonConvert.SerializeObject(new { ok = false, msg = "支付异常" });
            }
            // Only the success path and the exception path reach this formatter. The earlier
            // validation returns send their JSON unformatted.
            return ResponseFormatter.Format(results);
        }
        #endregion
    }
}
