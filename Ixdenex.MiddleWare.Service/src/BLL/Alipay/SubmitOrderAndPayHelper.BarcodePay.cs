/*
 * Runs one barcode or face payment through the Alipay face-to-face flow and maps the outcome to a
 * W82OrderResult. Alipay2SubmitOrderAndPay cleans the subject and item text, selects a payment
 * account string from PayShops, builds a "#_*#"-delimited request string, and hands it with the
 * branch to Pay. It then maps transport failures and the AlipayTradePayResponse code to a State
 * value. Every exit, including early returns and exceptions, goes through the finally block, which
 * writes one pay log with the timing and the accumulated sbLog text.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixdenex.Global;
using Tiger.NewHandler;
using Aop.Api.Util;
using Ixdenex.TOBPService.Client;
using Ixdenex.Open.Abstract;
using Aop.Api.Response;
using Ixdenex.Alipay.Trade;
using Aop.Api.Domain;

namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    /// <summary>
    /// 支付宝条码支付，当面付
    /// </summary>
    partial class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// 当面付 条码支付
        /// </summary>
        /// <param name="sheetNo">组合键：SheetNo：BranchNo：CashierNo：ClientNo 单号+服务商【注意 此服务商是支付方给的】+收银员【注意 此服务商是支付方给的】+门店【注意 此服务商是支付方给的】</param>
        /// <param name="subject">交易主题</param>
        /// <param name="amount">消费总金额</param>
        /// <param name="userBarcode">访客(User)的条码，访客(User)通过条码完成支付</param>
        /// <param name="cashierNo">收银员号码</param>
        /// <param name="branchNo">门店号码</param>
        /// <param name="terminalID">终端ID</param>
        /// <param name="itemString">商品种类</param>
        /// <param name="isfacePay">是否人脸支付</param>
        public static W82OrderResult Alipay2SubmitOrderAndPay(object sheetNo, object subject, decimal amount, object userBarcode, object cashierNo, object branchNo, object terminalID, object itemString, bool isfacePay = false)
        {
            // sbLog collects the request, error logs and response across all branches; the finally
            // block writes it out even when the method returns early.
            StringBuilder sbLog;
            DateTime dtStart;
            W82OrderResult ret;

            sbLog = new StringBuilder();
            dtStart = DateTime.Now;
            ret = new W82OrderResult();
            try
            {
                if (subject.IsNullOrEmpty())
                {
                    subject = 1164582.ToTranslate("交易。");
                }
                // Carriage returns and line feeds are stripped so the subject stays on one line
                // inside the delimited request text.
                subject = subject.ToString().Replace("\r", "");
                subject = subject.ToString().Replace("\n", "");
                // When the service is not running, the method returns State -1 before any request
                // is built. The finally block still logs this exit.
                if (!isRun)
                {
                    ret.State = -1;
                    ret.Desc = isRunErrMessage.ToString();
                    return ret;
                }
                if (!itemString.IsNullOrEmpty())
                {
                    // Full-width brackets and line breaks are removed from the goods text before
                    // it is embedded in the request string.
                    itemString = itemString.ToString().Replace("【", "");
                    itemString = itemString.ToString().Replace("】", "");
                    itemString = itemString.ToString().Replace("\r", "");
                    itemString = itemString.ToString().Replace("\n", "");
                }
                string _str = "";
                // An account string is looked up only when _AlipayType matches "1". Otherwise _str
                // stays empty and branchNo is passed through unchanged.
                if (Config._AlipayType.IsInC("1"))
                {
                    if (PayShops.Count == 0)
                    {
                        return new W82OrderResult
                        {
                            State = 0,
                            Desc = 1274298.ToTranslate("未配置支付账套ID，请联系服务商处理！")
                        };
                    }

                    // In main-branch mode, the "阿里云" entry is preferred and otherwise the first
                    // PayShops entry is taken. branchNo is overwritten with the chosen key, so Pay
                    // receives that key rather than the caller's branch.
                    if (Config._UserMainBranch)
                    {
                        if (PayShops.ContainsKey("阿里云"))
                        {
                            _str = PayShops["阿里云"];
                            branchNo = "阿里云";
                        }
                        else
                        {
                            branchNo = PayShops.First().Key;
                            _str = PayShops.First().Value;
                        }
                    }
                    else
                    {
                        // Per-branch mode needs an exact PayShops key for the caller's branchNo. A
                        // missing key returns State 0 with a message naming the branch.
                        if (PayShops.ContainsKey(branchNo.ToString()))
                        {
                            _str = PayShops[branchNo.ToString()];
                        }
                        else
                        {
                            ret.State = 0;
                            ret.Desc = 1274432.ToTranslate("门店") + StringHelper.ConvertToStr(branchNo) + 1274452.ToTranslate("未配置支付账套ID，请联系服务商处理！");
                            return ret;
                        }
                    }
                }
                StringBuilder sb = new StringBuilder();
                sb.Append(1269446.ToTranslate("{0}#_*#支付宝条码支付",sheetNo));
                if (Config.Third_id)
                {
                    sb.Append(1274616.ToTranslate("#_*#商户编号4位数字加8位门店编号加收银员编号"));
                }
                string payType = 1273542.ToTranslate("条码");
                if (isfacePay)
                {
                    payType = 1273512.ToTranslate("人脸");
                    sb.Append(1273584.ToTranslate("#_*#自动识别FACE_PAY"));

                }
                sb.Append(1273562.ToTranslate("{0}#_*#PAYTYPE:{1}",sheetNo, payType));
                sb.Append(1273660.ToTranslate("{0}#_*#auth_code:{1}",sheetNo, userBarcode));
                // TransAmt and SubAmt both receive the same amount value.
                sb.Append(1273690.ToTranslate("{0}#_*#TransAmt:{1},SubAmt:{2}",sheetNo, amount, amount));
                sb.Append(1273780.ToTranslate("{0}#_*#TransDesc:{1}",sheetNo, subject));
                #region 分期支付
                string ratio = "";
                // A cashier value such as "1001^3期" is split into cashierNo "1001" and ratio "3期".
                // A null cashierNo makes ToString throw, and the catch block then returns State 0.
                if (cashierNo.ToString().Contains("^"))
                {
                    ratio = cashierNo.ToString().Split('^')[1];
                    cashierNo = cashierNo.ToString().Split('^')[0];
                }
                // _str, the account string chosen above, is appended directly after the ratio in
                // this segment.
                sb.Append(1273834.ToTranslate("#_*#后台账户:{0}#_*#收银机：{1}#_*#POS终端{2}#_*#门店{3}#_*#特殊支付{4}{5}#_*#",cashierNo,cashierNo,terminalID,branchNo, ratio,_str));
                // Goods detail is sent only when item text exists and BPCashierSale is off.
                if (!itemString.IsNullOrEmpty() && !Config.BPCashierSale)
                {
                    sb.Append(1273984.ToTranslate("{0}#_*#GoodsDetail:{1}#_*#",sheetNo, itemString));
                }

                // A ratio of "3期", "6期" or "12期" selects the matching Config seller percentage.
                // Any other non-empty ratio is still sent, but with percentage 0.
                if (!ratio.IsNullOrEmpty())
                {
                    decimal ratioVule = 0;
                    if (ratio.Equals("3期"))
                    {
                        ratioVule = Config.hb_fq_three_ratio;
                    }
                    if (ratio.Equals("6期"))
                    {
                        ratioVule = Config.hb_fq_six_ratio;
                    }
                    if (ratio.Equals("12期"))
                    {
                        ratioVule = Config.hb_fq_twelve_ratio;
                    }
                    sb.Append(1274686.ToTranslate("#_*#extend_params:SYS_SERVICE_PROVIDER_ID={1}#_*#"));
                    sb.Append(1274782.ToTranslate("{0}#_*#SYS_SERVICE_PROVIDER_ID:{1}#_*#hb_fq_num:{2}#_*#hb_fq_seller_percent:{3}#_*#CC_Enabled_Flag:1",sheetNo, Config.Ali_pid, ratio, ratioVule));
                }
                else
                {
                    sb.Append(1275002.ToTranslate("#_*#extend_params:SYS_SERVICE_PROVIDER_ID={1}#_*#"));
                }
                #endregion
                // dtStart is reset here, so the logged duration for a request that gets this far
                // measures only the call to Pay and the handling of its response. Earlier exits
                // are timed from the start of the method.
                dtStart = DateTime.Now;
                // TS is the current time plus 15 minutes in yyyyMMddHHmmss form; for example, a
                // call at 10:00:00 on a given day sends 10:15:00 of that day.
                DateTime dtlongtime = dtStart.AddMinutes(15);

                string longtimeStart = dtlongtime.ToString("yyyyMMddHHmmss");
                sb.Append(1274148.ToTranslate("{0}#_*#TS:{1}#_*#{0}#_*#GPS:22.548144,114.079254", sheetNo, longtimeStart));

                sbLog.Append(1275392.ToTranslate("构建参数："));
                sbLog.Append(sb.ToString());

                // Pay returns both the HTTP-level response and the parsed trade result. The HTTP
                // status is checked first, and the result is read only when the status is Ok.
                var resp = Pay(sb.ToString(), branchNo);
                var response = resp.HttpResp;
                if (response.ErrorLogs != null)
                {
                    foreach (var l in response.ErrorLogs)
                    {
                        sbLog.Append(l);
                    }
                }
                // Unknow and Accepted statuses return State 0 with a payment-error message. Every
                // other non-Ok status returns State 2.
                if (response.Status != PayHttpStatus.Ok)
                {
                    sbLog.Append(1275406.ToTranslate("返回：{0},{1}", (response.Status == PayHttpStatus.Unknow || response.Status == PayHttpStatus.Accepted) ? 1275428.ToTranslate("异常") : 1275420.ToTranslate("错误"), response.Exception));
                    if (response.Status == PayHttpStatus.Unknow || response.Status == PayHttpStatus.Accepted)
                    {
                        return new W82OrderResult
                        {
                            State = 0,
                            Desc = 1275436.ToTranslate("支付处理出错，出错原因：{0}", response.Exception)
                        };
                    }
                    return new W82OrderResult
                    {
                        State = 2,
                        Desc = 1042724.ToTranslate("处理出错，出错原因：{0}", response.Exception)
                    };
                }

                AlipayTradePayResponse result = resp.Result;
                sbLog.Append(1275468.ToTranslate("返回："));
                sbLog.Append(JsonConvert.SerializeObject(result));
                // A null result after an Ok transport returns State -1 with Code "-1".
                if (result != null)
                {
                    // When IsSuccess holds, the result becomes State 0, and Desc takes
                    // NotifyResult rather than Msg. A NotifyResult containing "网络重拨中" is
                    // additionally recorded together with the request string.
                    if (result.IsSuccess())
                    {
                        StringBuilder sbReq = new StringBuilder();
                        if (!result.NotifyResult.IsNullOrEmpty() && result.NotifyResult.Contains("网络重拨中"))
                        {
                            sbLog.RecordLog(1275480.ToTranslate("网络异常: {0} {1}", sb.ToString(), result.NotifyResult));
                        }
                        sbReq.Append(1269446.ToTranslate("{0}#_*#{1}",sheetNo, sbLog));
                        ret.State = 0;
                        ret.Code = result.Code;
                        ret.Desc = result.NotifyResult;
                        ret.TradeNO = result.OutTradeNo;
                        // BuyerLogonID is built as the IfNullOrEmpty fallback of the id, then the
                        // raw id in parentheses. It is cut to 40 characters; for example, a
                        // 30-character id gives 62 characters, of which only the first 40 are
                        // kept.
                        ret.BuyerLogonID = result.BuyerLogonId.IfNullOrEmpty("B") + "(" + result.BuyerLogonId + ")";
                        if (ret.BuyerLogonID.Length > 40)
                        {
                            ret.BuyerLogonID = ret.BuyerLogonID.Substring(0, 40);
                        }
                    }
                    else
                    {
                        // Response codes that are not treated as successful are mapped as follows:
                        // "10000" gives State 1, "10003" gives State 2, and any other code gives
                        // State 4. Fund bills are serialized into ExtendParams only for "10000"
                        // and "10003".
                        string code = result.Code;
                        if (!(code == "10000"))
                        {
                            if (code == "10003")
                            {
                                ret.State = 2;
                                ret.Code = result.Code;
                                ret.Desc = result.Msg;
                                ret.TradeNO = result.OutTradeNo;
                                ret.BuyerLogonID = result.BuyerLogonId.IfNullOrEmpty("B") + "(" + result.BuyerLogonId + ")";
                                if (ret.BuyerLogonID.Length > 40)
                                {
                                    ret.BuyerLogonID = ret.BuyerLogonID.Substring(0, 40);
                                }
                                if (result.FundBillList != null && result.FundBillList.Count > 0)
                                {
                                    ret.ExtendParams = JsonConvert.SerializeObject(result.FundBillList);
                                }
                            }
                            else
                            {
                                ret.State = 4;
                                ret.Code = result.Code;
                                ret.Desc = result.Msg;
                                ret.TradeNO = result.OutTradeNo;
                                ret.BuyerLogonID = result.BuyerLogonId.IfNullOrEmpty("B") + "(" + result.BuyerLogonId + ")";
                                if (ret.BuyerLogonID.Length > 40)
                                {
                                    ret.BuyerLogonID = ret.BuyerLogonID.Substring(0, 40);
                                }
                            }
                        }
                        else
                        {
                            ret.State = 1;
                            ret.Code = result.Code;
                            ret.Desc = result.Msg;
                            ret.TradeNO = result.OutTradeNo;
                            ret.BuyerLogonID = result.BuyerLogonId.IfNullOrEmpty("B") + "(" + result.BuyerLogonId + ")";
                            if (ret.BuyerLogonID.Length > 40)
                            {
                                ret.BuyerLogonID = ret.BuyerLogonID.Substring(0, 40);
                            }
                            if (result.FundBillList != null && result.FundBillList.Count > 0)
                            {
                                ret.ExtendParams = JsonConvert.SerializeObject(result.FundBillList);
                            }
                        }
                    }
                    return ret;
                }
                return new W82OrderResult
                {
                    Code = "-1",
                    State = -1,
                    Desc = 1270270.ToTranslate("系统ERROR")
                };
            }
            catch (Exception ex)
            {
                // Any exception yields State 0 with the exception text in Desc.
                ret = new W82OrderResult
                {
                    Desc = 1275496.ToTranslate("系统异常，出错原因：{0}", ex),
                    State = 0
                };
                // The match on the exception text is case-insensitive because it is lowercased
                // first. When "content-type" appears, Desc switches to the network-redial message.
                // Otherwise the exception is written to the error log under "Output".
                if (ex.ToString().ToLower().IndexOf("content-type") >= 0)
                {
                    ret.Desc = 1136520.ToTranslate("网络重拨中，请稍后再试！{0}", 1275238.ToTranslate("，出错原因：{0}",ex));
                }
                else
                {
                    Ixdenex.MiddleWare.Business.LogService.Logger.WriteErrorLog("Output", 1136520.ToTranslate("网络重拨中，请稍后再试！{0}", ex));
                }
                sbLog.Append(1275518.ToTranslate("； 相关异常："));
                sbLog.Append(ex.ToString());
                return ret;
            }
            finally
            {
                DateTime dtEnd = DateTime.Now;
                // Logs the sheet number, start and end times to the millisecond, the elapsed
                // milliseconds and sbLog. Because this sits in finally, it runs for every return
                // path, including the catch block.
                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog(1275528.ToTranslate("支付宝返回,{0},{1},{2},{3}", sheetNo, dtStart.ToString("yyyy-MM-dd HH:mm:ss.fff"), dtEnd.ToString("yyyy-MM-dd HH:mm:ss.fff"), (int)(dtEnd - dtStart).TotalMilliseconds), sbLog.ToString());
            }
        }
    }
}
