/*
 * Takes WeChat Pay payments at the till and uploads shopping receipts, turning each service reply
 * into a result object for the caller. The payment-code, reversal and code-to-openid calls go
 * through WxPayApi and are mapped to State codes such as 1, 4, 0 or -1 (or true/false). Error text
 * comes from the return value of GlobalHelper.WriterErrorLogToDataBase, so each logged failure
 * also becomes the message shown. The receipt upload builds its own signed multipart HTTP request.
 * It uses a certificate serial number and an RSA private key that are read lazily from the
 * merchant .p12 file and cached in static fields shared by all calls.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.IO;
using Ixdenex.MiddleWare.Service.BLL.lib;
using Ixdenex.MiddleWare.Business.LogService;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;
using Ixdenex.Alipay.Trade;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Pkcs;
using System.Runtime.CompilerServices;
using Org.BouncyCastle.Crypto;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Service.BLL.Wechat;

namespace Ixdenex.MiddleWare.Service.BLL.business
{
    /// <summary>
    /// 微信支付：微信小程序相关
    /// </summary>
    public class MicroPay
    {
        /// <summary>
        ///  微信支付V3接口 微信支付公钥ID
        /// </summary>
        private static readonly string _wechat_public_key_ID_apiv3 = "PUB_KEY_ID_YOUR_WECHATPAY_PUBLIC_KEY_ID";

        /// <summary>
        /// Certificate serial number cache: null or empty until GetSerialNo first succeeds, then
        /// reused by every later call in the process.
        /// </summary>
        private static string serialNo;

        /// <summary>
        /// Private key cache: null until GetPrivateKey first loads it from the .p12 file, then
        /// returned as is on later calls.
        /// </summary>
        private static AsymmetricKeyParameter private_key = null;

        /// <summary>
        /// 缴费
        /// </summary>
        /// <param name="sheetNO">单号</param>
        /// <param name="body">商品描述</param>
        /// <param name="total_fee">总金额：此值需要乘以100</param>
        /// <param name="auth_code">付款码</param>
        /// <param name="itemInfo">商品详细</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82OrderResult Run(string branchNo, string terminalID, string sheetNO, string body, int total_fee, string auth_code, string itemInfo, bool isFaceDriverBarCodePay = false)
        {
            // Starts with default values; each return path below sets State before the result
            // leaves the method.
            W82OrderResult ret = new W82OrderResult();
            try
            {
                //统一下单
                WxPayData data = new WxPayData();
                data.SetValue("auth_code", auth_code);
                data.SetValue("body", body);

                // Item details are sent only when the caller supplies them and
                // WxPayConfig.NoUploadItem is false; otherwise the request has no
                // payer_goods_detail field.
                if (!string.IsNullOrEmpty(itemInfo) && !WxPayConfig.NoUploadItem)
                {
                    // The limit applies to the raw input before repair, so a 5501-character string
                    // returns State -1 without ever calling the payment service.
                    if (itemInfo.Length > 5500)
                    {
                        ret.State = -1;
                        ret.Code = "FAIL";
                        ret.Desc = "商品详细信息过长，请减少商品后重试";
                        return ret;
                    }
                    data.SetValue("payer_goods_detail", WechatItemJsonRepair.Repair(itemInfo));
                }

                // detail is always sent as an empty JSON object, whether or not item details were
                // added.
                data.SetValue("detail", "{}");
                // Device info is a plain concatenation, e.g. branch "001" and terminal "02" give
                // "00102".
                data.SetValue("device_info", branchNo + terminalID);
                // Amount is in fen per the parameter note, e.g. 12.50 becomes 1250.
                data.SetValue("total_fee", total_fee);
                data.SetValue("out_trade_no", sheetNO);

                DateTime startTime = DateTime.Now;
                WxPayData result = WxPayApi.Micropay(branchNo, data, 30, isFaceDriverBarCodePay);
                // Logging happens before any check on the reply, so failed and pending payments
                // are logged with both the request and the reply.
                Logger.WritePayLog("微信付款码支付,开始时间：" + startTime.ToString("yyyy-MM-dd HH:mm:ss.fff")
                    + ",结束时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")
                    + ",单号：" + sheetNO
                    + ",请求参数：" + data.ToUrl()
                    + ",返回结果：", result.ToUrl());

                // A missing or FAIL return_code ends the call with State -1; Code repeats the
                // return_code value, and Desc is the text returned by the database error log.
                if (!result.IsSet("return_code") || result.GetValue("return_code").ToString() == "FAIL")
                {
                    ret.State = -1;
                    ret.Code = result.GetValue("return_code").ToString();
                    ret.Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("注释有误", string.Format("MicroPay.Run,支付失败,auth_code={0},单号={1},返回：{2}", auth_code, sheetNO, result.ToPrintStr()));
                    return ret;
                }

                // Signature checking runs only after return_code is known not to be FAIL; anything
                // it throws lands in the catch below as State -1.
                result.CheckSign();

                // Only the case where both return_code and result_code are SUCCESS counts as paid
                // (State 1).
                if (result.GetValue("return_code").ToString() == "SUCCESS" && result.GetValue("result_code").ToString() == "SUCCESS")
                {
                    //支付成功
                    ret.State = 1;
                    ret.Desc = "支付成功" + (result.GetValue("promotion_detail") == null ? "" : "，优惠信息：" + result.GetValue("promotion_detail").ToString());
                    ret.Code = result.GetValue("return_code").ToString();
                    ret.TradeNO = result.GetValue("transaction_id").ToString();
                    // openid may be absent from the reply, in which case BuyerLogonID is an empty
                    // string rather than null.
                    ret.BuyerLogonID = result.GetValue("openid") == null ? "" : result.GetValue("openid").ToString();

                    // Both fees stay 0 when the field is absent or fails to parse, because
                    // TryParse writes 0 on failure.
                    decimal cash_fee = 0;
                    if (result.GetValue("cash_fee") != null)
                        decimal.TryParse(result.GetValue("cash_fee").ToString(), out cash_fee);

                    decimal coupon_fee = 0;
                    if (result.GetValue("coupon_fee") != null)
                        decimal.TryParse(result.GetValue("coupon_fee").ToString(), out coupon_fee);

                    // Converts fen to yuan, e.g. cash_fee "1250" and coupon_fee "100" give
                    // {"cash_fee":12.5,"coupon_fee":1}.
                    ret.ExtendParams = "{\"cash_fee\":" + ((float)cash_fee / 100f).ToString()
                        + ",\"coupon_fee\":" + ((float)coupon_fee / 100f).ToString() + "}";
                    return ret;
                }

                // A business failure with no err_code is treated as an unknown outcome (State 4)
                // and shows return_msg.
                if (result.GetValue("err_code") == null)
                {
                    ret.State = 4;
                    ret.Desc = "交易失败：" + (result.GetValue("return_msg") == null ? "" : result.GetValue("return_msg"));
                    return ret;
                }

                // SYSTEMERROR and USERPAYING yield State 4, which tells the till to query the
                // order later. AUTH_CODE_INVALID is a definite failure (-1). Any other code is
                // State 4, with Code set to err_code and the reply logged.
                switch (result.GetValue("err_code").ToString())
                {
                    case "SYSTEMERROR":
                        ret.Desc = "接口返回错误，请点查询来系统查询订单";
                        ret.State = 4;
                        break;
                    case "USERPAYING":
                        ret.Desc = "用户支付中，请点查询来系统查询用户是否交易成功";
                        ret.State = 4;
                        break;
                    case "AUTH_CODE_INVALID":
                        ret.Desc = "支付失败，请重试";
                        ret.State = -1;
                        break;
                    default:
                        ret.State = 4;
                        ret.Code = result.GetValue("err_code").ToString();
                        ret.Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("注释有误", "MicroPay.Run,返回：" + result.ToPrintStr());
                        break;
                }
                // err_code_des is appended after every branch of the switch; when it is absent,
                // the concatenation adds nothing.
                ret.Desc += result.GetValue("err_code_des");
            }
            catch (Exception e)
            {
                // Any exception here, including one from reading a missing reply field, ends as
                // State -1 with the logged message.
                ret.Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("注释有误", "MicroPay.Run,异常信息：" + e.Message);
                ret.State = -1;
            }
            return ret;
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="branchNo">机构编号</param>
        /// <param name="transaction_id">微信订单号</param>
        /// <param name="out_trade_no">商户订单号</param>
        /// <param name="isFacePay">是否是刷脸支付</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82CancelResult Cancel(string branchNo, string transaction_id, string out_trade_no, bool isFacePay = false)
        {
            W82CancelResult ret = new W82CancelResult();

            try
            {
                // At least one identifier is required; with both empty the reversal is never sent.
                if (string.IsNullOrEmpty(transaction_id) && string.IsNullOrEmpty(out_trade_no))
                {
                    ret.State = -1;
                    ret.Desc = "微信订单号和商户订单号不能同时为空";
                    return ret;
                }

                WxPayData data = new WxPayData();
                // transaction_id takes priority; out_trade_no is sent only when transaction_id is
                // empty.
                if (!string.IsNullOrEmpty(transaction_id))
                    data.SetValue("transaction_id", transaction_id);//微信订单号
                else
                    data.SetValue("out_trade_no", out_trade_no);//商户传入内部订单号
                ////调用【撤销交易】接口
                WxPayData result = WxPayApi.Reverse(branchNo, data, 30, isFacePay);

                // State 1 only when both return_code and result_code are SUCCESS.
                if (result.GetValue("return_code").ToString() == "SUCCESS" && result.GetValue("result_code").ToString() == "SUCCESS")
                {
                    ret.State = 1;
                    ret.Desc = "撤销成功";
                }
                else if (result.GetValue("err_code") != null)
                {
                    // err_code is checked before return_code FAIL, so any reply carrying err_code
                    // gives State 0 with "code:description".
                    ret.State = 0;
                    ret.Desc = result.GetValue("err_code") + ":" + result.GetValue("err_code_des");
                }
                else if (result.GetValue("return_code").ToString() == "FAIL")
                {
                    // return_code FAIL without err_code: State 0, with err_code_des (or an empty
                    // string) followed by return_msg.
                    ret.State = 0;
                    ret.Desc = (result.GetValue("err_code_des") == null ? "" : result.GetValue("err_code_des")) + result.GetValue("return_msg").ToString();
                }
                else
                {
                    // Anything else is reported as State 4 with return_msg.
                    ret.State = 4;
                    ret.Desc = "交易失败：" + (result.GetValue("return_msg") == null ? "" : result.GetValue("return_msg"));
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including one from reading an absent return_code, give State -1.
                ret.State = -1;
                ret.Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("注释有误", "MicroPay.Cancel,异常信息：" + ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// 付款码换取唯一用户身份
        /// </summary>
        /// <param name="methodName">接口</param>
        /// <param name="branchNo">机构编号</param>
        /// <param name="terminalID">设备编号</param>
        /// <param name="auth_code"></param>
        /// <param name="openid"></param>
        /// <param name="sub_openid"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static W82RetMsg AuthCodeToOpenID(string methodName, string branchNo, string terminalID, string auth_code, ref string openid, ref string sub_openid)
        {
            W82RetMsg ret_msg = new W82RetMsg();
            try
            {
                WxPayData data = new WxPayData();
                data.SetValue("auth_code", auth_code);

                // Same request, status check and signature check pattern as Run, but only
                // auth_code is sent.
                WxPayData result = WxPayApi.AuthCodeToOpenid(branchNo, data, 30, false);
                // A missing or FAIL return_code returns false, with the logged message that
                // includes methodName and auth_code.
                if (!result.IsSet("return_code") || result.GetValue("return_code").ToString() == "FAIL")
                {
                    ret_msg.State = false;
                    ret_msg.Msg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("小程序登录凭证换取唯一用户身份", string.Format("{0}鉴权失败,auth_code={1},返回：{2}", methodName, auth_code, result.ToPrintStr()));
                    return ret_msg;
                }

                result.CheckSign();

                if (result.GetValue("return_code").ToString() == "SUCCESS" && result.GetValue("result_code").ToString() == "SUCCESS")
                {
                    // The ref outputs are written only on success; on every other path the
                    // caller's openid and sub_openid keep their previous values.
                    sub_openid = result.GetValue("sub_openid") == null ? "" : result.GetValue("sub_openid").ToString();
                    openid = result.GetValue("openid") == null ? "" : result.GetValue("openid").ToString();

                    ret_msg = new W82RetMsg();
                    ret_msg.State = true;
                    ret_msg.Msg = "成功";
                }
                else if (result.GetValue("err_code") == null)
                {
                    ret_msg = new W82RetMsg();
                    ret_msg.State = false;
                    // A business failure without err_code gives the return_code followed by
                    // return_msg, if present.
                    ret_msg.Msg = result.GetValue("return_code").ToString() + (result.GetValue("return_msg") == null ? "" : result.GetValue("return_msg"));
                }
                else
                {
                    // USERPAYING and AUTH_CODE_INVALID get fixed messages; any other code is
                    // logged with the full reply.
                    switch (result.GetValue("err_code").ToString())
                    {
                        case "USERPAYING":
                            ret_msg = new W82RetMsg();
                            ret_msg.State = false;
                            ret_msg.Msg = "用户支付中，请稍后重试";
                            break;
                        case "AUTH_CODE_INVALID":
                            ret_msg = new W82RetMsg();
                            ret_msg.State = false;
                            ret_msg.Msg = "鉴权失败,auth_code=" + auth_code;
                            break;
                        default:
                            ret_msg = new W82RetMsg();
                            ret_msg.State = false;
                            ret_msg.Msg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("小程序登录凭证换取唯一用户身份", "返回：" + result.ToPrintStr());
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions give State false with the logged message.
                ret_msg = new W82RetMsg();
                ret_msg.State = false;
                ret_msg.Msg = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("小程序登录凭证换取唯一用户身份", "AuthCodeToOpenID,异常信息：" + ex.Message);
            }
            return ret_msg;
        }


        /// <summary>
        /// 微信支付V3接口  获取证书序列号
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetSerialNo()
        {
            try
            {
                // Loads once from BaseDirectory + MCHID + "_zsjs.p12", using MCHID as the
                // password; later calls return the cached value without touching the file.
                if (string.IsNullOrEmpty(serialNo))
                { serialNo = new X509Certificate2(AppDomain.CurrentDomain.BaseDirectory + WxPayConfig.MCHID + @"_zsjs.p12", WxPayConfig.MCHID, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet).SerialNumber; }
                return serialNo;
            }
            catch
            {
                // Any load failure is replaced by this message naming the file; the original
                // exception is not carried along.
                throw new Exception("/cert/" + WxPayConfig.MCHID + @"_zsjs.p12证书文件有误！详情请进入微信商户平台，按照验证工具操作步骤获取证书序列号!");
            }
        }


        /// <summary>
        /// 从cert证书文件中读取出私钥数据
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static AsymmetricKeyParameter GetPrivateKey()
        {
            try
            {
                if (private_key == null)
                {
                    // Reads the same .p12 file as GetSerialNo through BouncyCastle, with the
                    // merchant ID characters as the password.
                    Pkcs12Store pk12 = new Pkcs12Store(new MemoryStream(System.IO.File.ReadAllBytes(AppDomain.CurrentDomain.BaseDirectory + WxPayConfig.MCHID + @"_zsjs.p12")), WxPayConfig.MCHID.ToCharArray());
                    string keyAlias = null;
                    // All aliases are scanned and the last key entry found is the one used.
                    foreach (string alias in pk12.Aliases)
                    {
                        if (pk12.IsKeyEntry(alias))
                        {
                            keyAlias = alias;
                        }
                    }
                    // Only the key part of the entry is cached, not its certificate chain.
                    private_key = pk12.GetKey(keyAlias).Key;

                }
                return private_key;
            }

            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// 微信支付V3接口 上传小票到微信支付接口
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="sheet_no"></param>
        /// <param name="out_trade_no"></param>
        /// <param name="open_id"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object UploadShoppingReceipts(string branch_no, string sheet_no, string out_trade_no, string open_id, byte[] content)
        {
            // Passing null makes the full overload look up the sub-merchant number from the
            // branch.
            return UploadShoppingReceipts(null, branch_no, sheet_no, out_trade_no, open_id, content);
        }

        /// <summary>
        /// 微信支付V3接口 上传小票到微信支付接口
        /// </summary>
        /// <param name="sub_mchid"></param>
        /// <param name="branch_no"></param>
        /// <param name="sheet_no"></param>
        /// <param name="out_trade_no"></param>
        /// <param name="open_id"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object UploadShoppingReceipts(string sub_mchid, string branch_no, string sheet_no, string out_trade_no, string open_id, byte[] content)
        {
            try
            {
                // When no sub-merchant is given it is taken from the branch config; a branch with
                // no config returns state false instead of throwing.
                if (string.IsNullOrEmpty(sub_mchid))
                {
                    if (!WxPayConfig.CheckWechatMch(branch_no))
                    {
                        return new { state = false, msg = "商户号获取失败" };
                    }
                    sub_mchid = WxPayConfig.GetWechatMch(branch_no).mch_id;
                }

                // This object is the signed meta part. sha256 ties the image bytes to it, and the
                // timestamp is local time with a fixed +08:00 suffix whatever the machine's time
                // zone.
                var requestBodyVal = new
                {
                    out_trade_no,
                    mchid = WxPayConfig.MCHID,
                    sub_mchid = sub_mchid,
                    store_no = sheet_no,
                    buyer_id = open_id,
                    sha256 = MD5Helper.GetSHA256HashFromByte(content),
                    timestamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss+08:00")
                };
                MemoryStream stream = new MemoryStream();

                //创建请求对象
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create("https://api.mch.weixin.qq.com/v3/merchant-service/user-shopping-receipts/shopping");

                // The multipart boundary is "A" plus the current tick count, e.g.
                // "A638400000000000000".
                string noncestr = "A" + DateTime.Now.Ticks;

                //构建请求
                Request.Accept = "application/json";
                Request.Method = "POST";
                Request.Timeout = 60000;
                Request.UserAgent = "mmp-wxa-order-shopping-server";
                Request.ContentType = "multipart/form-data;boundary=" + noncestr;

                string method = Request.Method.ToString();
                // The signature covers this meta JSON, not the image bytes. The part sent at 420
                // comes from the same serializer call on the same object, so the signed text and
                // the sent meta match.
                string meta = JsonTools.JavaObjectToJson(requestBodyVal);
                string pathAndQuery = Request.RequestUri.PathAndQuery;
                // Whole Unix seconds in UTC, e.g. 1700000000 for a request made at that instant.
                long timestamp = Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
                // A GUID nonce for the signature, separate from the multipart boundary.
                string nonce_str = Guid.NewGuid().ToString();
                // Method, path, timestamp, nonce and meta, each followed by a newline; any change
                // to one of these values or their order invalidates the signature.
                string signStr = string.Format("{0}\n{1}\n{2}\n{3}\n{4}\n", method, pathAndQuery, timestamp, nonce_str, meta);
                // Signs the UTF-8 bytes with SHA256-RSA using the cached private key and
                // Base64-encodes the result.
                string sign = Convert.ToBase64String(MD5Helper.SignSha256WithRsa(GetPrivateKey(), Encoding.UTF8.GetBytes(signStr)));
                // The serial number must belong to the same .p12 file whose key produced the
                // signature.
                string Authorization = string.Format("mchid=\"{0}\",nonce_str=\"{1}\",timestamp=\"{2}\",serial_no=\"{3}\",signature=\"{4}\"", WxPayConfig.MCHID, nonce_str, timestamp, GetSerialNo(),
                    sign);
                string authorizationHeader = string.Format("WECHATPAY2-SHA256-RSA2048 {0}", Authorization);

                Request.Headers.Add("Authorization", authorizationHeader);
                // Carries the configured WeChat Pay public key ID alongside the signature.
                Request.Headers.Add("Wechatpay-Serial", _wechat_public_key_ID_apiv3);
                //获取证书并加载
                X509Certificate certificate = new X509Certificate(AppDomain.CurrentDomain.BaseDirectory + WxPayConfig.MCHID + @"_zsjs.p12", WxPayConfig.MCHID);
                Request.ClientCertificates.Add(certificate);

                // Each boundary starts with CRLF, so the body opens with a blank line before the
                // first boundary.
                byte[] boundaryBytes = Encoding.UTF8.GetBytes("\r\n--" + noncestr + "\r\n");
                string metaFormat = "Content-Disposition: form-data; name=\"{0}\"\r\nContent-Type: application/json\r\n\r\n{1}";
                string fileFormat = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
                stream.Write(boundaryBytes, 0, boundaryBytes.Length);

                // First part: the meta JSON, named "meta", with type application/json.
                string part1 = string.Format(metaFormat, "meta", JsonTools.JavaObjectToJson(requestBodyVal));
                byte[] requestBody1 = Encoding.UTF8.GetBytes(part1);
                stream.Write(requestBody1, 0, requestBody1.Length);

                // The file name comes from the sheet number and the part is always labelled
                // image/jpeg, whatever the bytes actually are.
                string fileName = sheet_no + ".jpg";
                stream.Write(boundaryBytes, 0, boundaryBytes.Length);

                string part2 = string.Format(fileFormat, "file", fileName, "image/jpeg");
                byte[] requestBody2 = Encoding.UTF8.GetBytes(part2);
                stream.Write(requestBody2, 0, requestBody2.Length);
                // The raw image bytes follow the part headers with no extra encoding.
                stream.Write(content, 0, content.Length);

                // The closing boundary ends with "--", which marks the end of the multipart body.
                byte[] requestBody = Encoding.UTF8.GetBytes("\r\n--" + noncestr + "--\r\n");
                stream.Write(requestBody, 0, requestBody.Length);


                // The stream is rewound before its contents are copied into the array that is
                // sent.
                stream.Position = 0;
                byte[] requestData = new byte[stream.Length];
                stream.Read(requestData, 0, requestData.Length);
                stream.Close();


                // The whole body is written in one piece after all the headers are set.
                Stream write = Request.GetRequestStream();
                write.Write(requestData, 0, requestData.Length);
                write.Close();


                //发送请求

                HttpWebResponse response = (HttpWebResponse)Request.GetResponse();
                string jsonString;
                // The whole reply is read as UTF-8 text before it is parsed.
                using (var sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.GetEncoding("UTF-8")))
                {
                    jsonString = sr.ReadToEnd();
                }
                response.Close();
                Request.Abort();

                var resultDic = JsonTools.JavaJsonToObject<Dictionary<string, object>>(jsonString);
                // A reply that has a "code" key and contains the text "message" is an error and is
                // thrown as an exception. Any other reply body is a success.
                if (resultDic.ContainsKey("code") && jsonString.Contains("message"))
                {
                    // The "code" value is re-serialized and parsed as a string dictionary to pull
                    // out "message"; a signature error gets its own exception text.
                    string message = JsonTools.JavaJsonToObject<Dictionary<string, string>>(JsonTools.JavaObjectToJson(resultDic["code"]))["message"];
                    if (message == "签名错误")
                    {
                        throw new Exception("微信签名错误:" + jsonString);
                    }
                    throw new Exception("微信支付V3接口上传小票异常：" + jsonString);
                }

                // Success is an anonymous object whose state is true, the same shape as the
                // branch-config failure.
                return new { state = true, msg = "调用成功" };

            }
            catch (System.Net.WebException e)
            {
                string jsonString;
                // Error HTTP statuses arrive here; their reply body becomes the exception message.
                HttpWebResponse response = (HttpWebResponse)e.Response;
                using (var sr = new StreamReader(response.GetResponseStream()))
                {
                    jsonString = sr.ReadToEnd();
                }
                // This exception is thrown from inside a catch, so the general catch below does
                // not see it and it reaches the caller without being logged to the database.
                throw new Exception(jsonString);
            }
            catch (Exception ex)
            {
                // Every other failure, including the signature-error exceptions above, is logged
                // to the database and then rethrown.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("调用微信支付v3接口上传小票失败:", ex.ToString());
                throw ex;
            }
        }
    }
}
