/*
 * Places a QR-code (precreate) payment order with Alipay for a point-of-sale sheet and starts
 * Alipay smile-pay (face) initialisation. Alipay2SubmitPartialOrder picks the payment shop for the
 * branch and builds the request body as concatenated text fragments. It adds optional instalment
 * settings and an expiry date, then sends the body through createRetailTradePrecreateResponse and
 * turns the returned QR code into an image. The static fields are shared by both methods, and the
 * methods only read them, so they need to be set before either is called. Failures come back as
 * result objects rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixdenex.Alipay.Trade;
using Ixdenex.Global;

using Aop.Api;
using Aop.Api.Request;
using Aop.Api.Response;

namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    /// <summary>
    /// 下单并支付
    /// </summary>
    partial class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// Gateway client used directly by GetAlipaySmileInit; the precreate path goes through
        /// createRetailTradePrecreateResponse instead.
        /// </summary>
        static IAopClient client = null;
        /// <summary>
        /// While false, Alipay2SubmitPartialOrder refuses every order and returns isRunErrMessage
        /// as the description.
        /// </summary>
        static bool isRun = true;
        static object isRunErrMessage = null;
        /// <summary>
        /// Maps branch numbers to Alipay shop ids; it is consulted only when the configured Alipay
        /// type matches.
        /// </summary>
        static Dictionary<string, string> PayShops = null;


        /**
         * 阿里pos 走自己的接口下单，并产生预支付码针对阿里pos 机具
        */

        public static W82PartialOrderResult Alipay2SubmitPartialOrder(object sheetNo, object subject, decimal amount, object cashierNo, object branchNo, object terminalID, object itemString)
        {
            // Created before the try so the early returns and the success path share one object;
            // the catch replaces it.
            W82PartialOrderResult result = new W82PartialOrderResult();
            try
            {
                string shop_id = "";
                StringBuilder sb;

                AlipayTradePrecreateResponse response;

                // An empty subject falls back to a default text, and a fixed prefix is then
                // stripped from whatever subject remains.
                if (string.IsNullOrEmpty((string)subject))
                {
                    subject = "服饰消费";
                }
                subject = ((string)subject).Replace("brivinix-", "");

                if (!string.IsNullOrEmpty((string)itemString))
                {
                    itemString = ((string)itemString)
                        .Replace((string)DecryptString(140788), "")
                        .Replace((string)DecryptString(1273180), "")
                        .Replace((string)DecryptString(1273188), "")
                        .Replace((string)DecryptString(1273196), "")
                        .Replace((string)DecryptString(1273204), "")
                        .Replace((string)DecryptString(1273212), "")
                        .Replace((string)DecryptString(1273220), "")
                        .Replace((string)DecryptString(1273228), "")
                        .Replace((string)DecryptString(1273236), "")
                        .Replace((string)DecryptString(1273244), "")
                        .Replace((string)DecryptString(1273252), "")
                        .Replace((string)DecryptString(1273260), "")
                        .Replace((string)DecryptString(1273268), "")
                        .Replace((string)DecryptString(1273276), "")
                        .Replace((string)DecryptString(1273284), "")
                        .Replace((string)DecryptString(1273292), "")
                        .Replace((string)DecryptString(1273302), "")
                        .Replace((string)DecryptString(1273310), "")
                        .Replace((string)DecryptString(1273318), "")
                        .Replace((string)DecryptString(1273326), (string)DecryptString(1273362));
                }

                // This sets the failure state and returns before the order is placed.
                if (!isRun)
                {
                    result.State = 0;
                    result.Desc = (string)isRunErrMessage;
                    return result;
                }

                // For any other Alipay type the shop lookup is skipped, so shop_id stays an empty
                // string and branchNo is sent unchanged.
                if (string.Equals(Config._AlipayType, (string)DecryptString(25976)))
                {
                    // An empty shop map fails the order here, before any branch rule is applied.
                    if (PayShops.Count == 0)
                    {
                        W82PartialOrderResult noShopResult = new W82PartialOrderResult();
                        noShopResult.State = 0;
                        noShopResult.Desc = (string)DecryptString(1274298);
                        return noShopResult;
                    }

                    //主店下单
                    if (Config._UserMainBranch)
                    {
                        // In main-branch mode a fixed branch key replaces the caller's branchNo.
                        // If that key has no shop, the map's first enumerated entry supplies both
                        // the branch and the shop id.
                        string mainBranch = (string)DecryptString(34716);
                        if (PayShops.ContainsKey(mainBranch))
                        {
                            shop_id = PayShops[mainBranch];
                            branchNo = mainBranch;
                        }
                        else
                        {
                            //取比较靠前的门店
                            var firstShop = PayShops.First();
                            branchNo = firstShop.Key;
                            shop_id = firstShop.Value;
                        }
                    }
                    else
                    {
                        // Otherwise the caller's branch must have its own shop id. A missing
                        // branch fails the order, and the description names that branch.
                        if (PayShops.ContainsKey((string)branchNo))
                        {
                            //更换支付宝门店
                            shop_id = PayShops[(string)branchNo];
                        }
                        else
                        {
                            result.State = 0;
                            result.Desc = $"支付宝错误：网点号：{branchNo}无支付宝号";
                            return result;
                        }
                    }
                }

                sb = new StringBuilder();
                // The body is assembled in order from fragments, and each Append adds the next
                // part, so fragment order matters.
                sb.Append(string.Concat(DecryptString(1269446), sheetNo, DecryptString(1170068)));

                if (Config.Third_id)
                {
                    sb.Append(DecryptString(1274616));
                }

                // The same amount is written into two places in the body.
                sb.Append(string.Concat(new object[] { DecryptString(1273690), amount, DecryptString(1273726), amount, DecryptString(1170068) }));
                sb.Append(string.Concat(DecryptString(1273780), subject, DecryptString(1273806)));

                //设置支持期数
                string hb_fq_num = "";

                // When the marker is present, cashierNo is split on '^', taking parts 0 and 1. For
                // a value such as "C01^6" that passes the check, the instalment count becomes "6"
                // and the cashier number "C01".
                if (((string)cashierNo).Contains((string)DecryptString(31248)))
                {
                    hb_fq_num = ((string)cashierNo).Split('^')[1];
                    cashierNo = ((string)cashierNo).Split('^')[0];
                }

                // Cashier, branch, terminal and shop id are written after any branch substitution
                // made above, so the main-branch choice reaches the request.
                sb.Append(string.Concat(new string[] { (string)DecryptString(1273834), (string)cashierNo, (string)DecryptString(1273868), (string)branchNo, (string)DecryptString(1273900), (string)terminalID, (string)DecryptString(1273938), shop_id, (string)DecryptString(1170068) }));

                if (string.IsNullOrEmpty(hb_fq_num))
                {
                    // Without an instalment count a single fixed fragment is added. Otherwise the
                    // count and a seller ratio are appended.
                    sb.Append(DecryptString(1275002));
                }
                else
                {
                    decimal hb_fq_percent_value = 0;

                    // The ratio comes from one of three configured values according to the count.
                    // A count matching none of the three leaves the ratio at 0.
                    if (hb_fq_num == (string)DecryptString(34594))
                    {
                        hb_fq_percent_value = Config.hb_fq_three_ratio;
                    }
                    if (hb_fq_num == (string)DecryptString(146382))
                    {
                        hb_fq_percent_value = Config.hb_fq_six_ratio;
                    }
                    if (hb_fq_num == (string)DecryptString(30912))
                    {
                        hb_fq_percent_value = Config.hb_fq_twelve_ratio;
                    }

                    sb.Append(DecryptString(1274686));
                    sb.Append(string.Concat(new object[] { DecryptString(1274782), hb_fq_num, DecryptString(1274846), hb_fq_percent_value, DecryptString(1274902) }));
                }

                DateTime expire_time = DateTime.Now;


                // The expiry is one hour from now, but only its yyyyMMdd date is sent. At 23:30
                // the added hour therefore rolls the date to the next day.
                expire_time = expire_time.AddHours(1);

                string yyyymmdd = expire_time.ToString("yyyyMMdd");

                sb.Append(string.Concat(DecryptString(1274148), yyyymmdd, DecryptString(1269484)));


                // branchNo is passed as possibly replaced by the main-branch rule, not as the
                // caller supplied it.
                response = (AlipayTradePrecreateResponse)createRetailTradePrecreateResponse(sb.ToString(), branchNo);

                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog(string.Concat(DecryptString(1242226), sheetNo, DecryptString(1275132)), response.Body);

                if (null == response)
                    return result;

                // An empty top-level code is treated as failure, and the sub code and sub message
                // are reported.
                if (string.IsNullOrWhiteSpace(response.Code))
                {
                    result.State = 0;
                    result.Code = response.SubCode;
                    result.Desc = response.SubMsg;
                    return result;
                }

                string flag = response.Code;

                //
                //如果返回成功，则开始产生二维码图片返回
                //
                if ("10000" == flag)
                {
                    result.Desc = (string)DecryptString(1275198);

                    result.State = 1;


                    result.TradeNO = response.OutTradeNo;

                    result.Qrcode = response.QrCode;

                    // Create2BarCode writes its own description and picture stream through ref. If
                    // rendering fails, the order still exists but the state is set to 0.
                    if (!Ixdenex.Global.BarCodeHelper.Create2BarCode(result.Qrcode, ref result.Desc, ref result.PictureStream))
                    {
                        result.State = 0;
                    }
                }
                else
                {
                    // Any other code is a failure, and it reports the top-level code and message
                    // rather than the sub fields.
                    result.State = 0;
                    result.Code = response.Code;
                    result.Desc = response.Msg;
                }
                return result;
            }
            catch (Exception ex)
            {
                // The returned description carries only the exception message, while the full
                // exception text goes to the database error log.
                result = new W82PartialOrderResult() { Desc = string.Concat(DecryptString(1275214), ex.Message), State = 0 };
                // A certificate error text makes the description the value returned by the log
                // writer. It also adds a hint to test and check the terminal certificate.
                if (ex.ToString().Contains("请检查证书"))
                {
                    result.Desc = (string)Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(DecryptString(1136520), "支付宝错误：" + ex.ToString() + ",请进行后台测试后检查终端证书");
                }
                else
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(DecryptString(1136520), "支付宝错误：" + ex.ToString());
                }

                return result;
            }

        }



        /// <summary>
        /// 创建人脸识别初始化
        /// </summary>
        /// <param name="branch_no"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public static object GetAlipaySmileInit(object branch_no, object content)
        {
            // The returned value is an anonymous object with success and message, plus data on
            // success, so callers read it by property name.
            object result = default(object);


            try
            {
                string flag = string.Empty;
                var request = new ZolozAuthenticationCustomerSmilepayInitializeRequest();


                ZolozAuthenticationCustomerSmilepayInitializeResponse response = null;


                // The caller's content is sent unchanged as the business content.
                request.BizContent = (string)content;
                // The shared client executes the request, and the third argument is taken from
                // GetAlipayInfo for the given branch.
                response = ((IAopClient)client).Execute(request, null, (string)GetAlipayInfo(branch_no).branch_no);
                flag = response.Code;
                if (flag == "10000")
                {
                    result = new { success = true, message = "阿里支付宝人脸识别初始化成功", data = response.Body };
                }
                else
                {
                    // On a non-success code the message joins the sub code and sub message with no
                    // separator.
                    result = new { success = false, message = response.SubCode + response.SubMsg };
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged in full, and the caller receives only a generic failure
                // message.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase(DecryptString(1273086), "阿里支付宝人脸识别初始化出错：" + ex.ToString());
                result = new { success = false, message = "阿里支付宝人脸识别初始化出错" };
            }




            return result;
        }
    }
}
