/*
 * Exposes two web operations on the partial service class. The POST query reads named fields from
 * the request body and maps pay_code to a pay type. For the 银联 and 其他 types it also maps
 * pay_channel, and for channel 6 a system option, to one of several order-query helpers, each
 * gated by flags on PayConfigHelper.Current. The helper's result or an error goes back as JSON,
 * but only the final path is deflate-compressed, while rejection branches return plain JSON
 * directly. The GET operation compares guid with a fixed key string and returns an item URL
 * wrapped in a W82NewRetMsg.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using ObmeNia.Service;
using System.IO;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.Alipay.Trade;
using System.ServiceModel;
using System.ServiceModel.Web;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL.Wechat;
using Ixdenex.Global;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// 配置服务倾听的并发量
    /// 前者为服务器的最大调用个数
    /// 中者为并发量
    /// 后者为该服务处理请求的并发量
    /// </summary>
    public partial class ObmeNiaService
    {
        /// <summary>
        /// 用于手机端扫描后查询订单状态
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ObmeNiaQuery", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public string ObmeNiaQuery(Stream stream)
        {
            // Set by either the try or the catch block; both end in the single deflate call at the
            // bottom, which early returns bypass.
            string result = "";

            try
            {
                var postValues = ParseQueryString(stream);

                string pay_code = postValues["pay_code"];
                string payChannel = postValues["pay_channel"];
                string selfPosNo = postValues["selfPosNo"];
                string guid = postValues["guid"];
                string remark = "";

                // A remark is decrypted only when it is longer than 60 characters and has no
                // comma; for example, 80 characters without a comma goes through
                // DESEncrypt.Decrypt, while 80 characters with a comma, or any 40-character
                // remark, is kept as sent.
                if (postValues.AllKeys.Contains("remark"))
                {
                    remark = postValues["remark"];

                    if (remark.Length > 60 && !remark.Contains(","))
                    {
                        remark = DESEncrypt.Decrypt(remark);
                    }
                }

                string uuid = postValues["uuid"];
                string bussinessNo = postValues["bussinessNo"];

                // Aggregate mode needs the exact text "1"; a value such as "true" leaves it false.
                bool isAggregate = postValues["aggregate"] == "1";
                bool isQueryOnly = false;

                if (postValues.AllKeys.Contains("queryonly"))
                {
                    // Convert.ToBoolean accepts "true" or "false" in any case; text such as "1"
                    // throws FormatException, which the catch below turns into the generic failure
                    // reply.
                    isQueryOnly = Convert.ToBoolean(postValues["queryonly"]);
                }

                // Added before the pay_code check, so the early rejection replies below also carry
                // this header.
                WebOperationContext.Current.OutgoingResponse.Headers.Add("X-App-Query", "1");

                //第三方支付结果
                W82QueryResult w82result = default(W82QueryResult);

                SelfPosType posType = SelfPosType.其他;

                // Mapping is "0" to 其他, "1" to 微信, "2" to 支付宝, "3" to 银联; any other code,
                // including a missing one, is rejected.
                if (pay_code == "0")
                {
                    posType = SelfPosType.其他;
                }
                else if (pay_code == "2")
                {
                    posType = SelfPosType.支付宝;
                }
                else if (pay_code == "1")
                {
                    posType = SelfPosType.微信;
                }
                else if (pay_code == "3")
                {
                    posType = SelfPosType.银联;
                }
                else
                {
                    return GenericHelper.ToJson(new { State = false, messageConst = "未知的支付类型!" });
                }

                var payConfig = PayConfigHelper.Current;

                // 微信 and 支付宝 ignore pay_channel; 银联 and 其他 share one branch that is chosen
                // entirely by pay_channel.
                switch (posType)
                {
                    case SelfPosType.微信:
                        // Here OfficialPay must convert to true, whereas the shared branch below
                        // also treats a null OfficialPay as enabled.
                        if (!payConfig.OfficialPay.ToBool())
                        {
                            return GenericHelper.ToJson(new { State = false, messageConst = "微信支付未开启!" });
                        }
                        // Queries by business number and uuid with the query-only flag fixed to
                        // false, whatever the request sent.
                        w82result = BLL.Wechat.SubmitOrderAndPayHelper.Wechat1QueryOrder(bussinessNo, uuid, false);
                        break;
                    case SelfPosType.支付宝:
                        if (!payConfig.OfficialPay.ToBool())
                        {
                            return GenericHelper.ToJson(new { State = false, messageConst = "AliPay Error" });
                        }
                        w82result = BLL.Alipay.SubmitOrderAndPayHelper.QueryOrder(uuid);
                        break;
                    case SelfPosType.银联:
                    case SelfPosType.其他:
                        if (payChannel == "1")
                        {
                            // The aggregate query runs only when the configuration enables
                            // aggregate and the request asked for it; the literal "APP" and an
                            // empty last argument are passed, and the result is converted with
                            // ToW82QueryResult.
                            if (payConfig.EnableAggregate & isAggregate)
                            {
                                w82result = payConfig.QueryOrder(false, selfPosNo, guid, "APP", uuid, bussinessNo, remark, "").ToW82QueryResult();
                            }
                            else if (payConfig.OfficialPay == null || payConfig.OfficialPay.ToBool())
                            {
                                w82result = BLL.Wechat.SubmitOrderAndPayHelper.Wechat1QueryOrder(selfPosNo, bussinessNo, uuid, isQueryOnly);
                            }
                            else
                            {
                                // Not an early return: the outer reply still reports State true
                                // and "查询成功", with this State 0 result carried in Data.
                                W82QueryResult tempw82 = new W82QueryResult();
                                tempw82.State = 0;
                                tempw82.Desc = string.Format("此通道未开启({0})!", 7);
                                w82result = tempw82;
                            }
                        }
                        else if (payChannel == "4")
                        {
                            if (payConfig.OfficialPay == null || payConfig.OfficialPay.ToBool())
                            {
                                // Same helper as channel 1, but query-only is forced to true
                                // rather than taken from the request.
                                w82result = BLL.Wechat.SubmitOrderAndPayHelper.Wechat1QueryOrder(selfPosNo, bussinessNo, uuid, true);
                            }
                            else
                            {
                                return GenericHelper.ToJson(new { State = false, messageConst = "此通道未开启!" });
                            }
                        }
                        else if (payChannel == "5")
                        {
                            if (payConfig.OfficialPay == null || payConfig.OfficialPay.ToBool())
                            {
                                w82result = BLL.Alipay.SubmitOrderAndPayHelper.QueryOrder(uuid);
                            }
                            else
                            {
                                return GenericHelper.ToJson(new { State = false, messageConst = "此通道未开启!" });
                            }
                        }
                        else if (payChannel == "2")
                        {
                            // Without aggregate, channel 2 goes to the 支付宝 helper with no
                            // OfficialPay check.
                            if (payConfig.EnableAggregate & isAggregate)
                            {
                                w82result = payConfig.QueryOrder(false, selfPosNo, guid, "APP", uuid, bussinessNo, remark, "").ToW82QueryResult();
                            }
                            else
                            {
                                w82result = BLL.Alipay.SubmitOrderAndPayHelper.QueryOrder(selfPosNo, uuid);
                            }
                        }
                        else if (payChannel == "6")
                        {
                            // Channel 6 picks its provider from a system option read on every
                            // request, defaulting to an empty string.
                            string no_num = GlobalHelper._Global.GetSysOptionValue("notfound_click_num", "");

                            if (no_num == "1")
                            {
                                if (payConfig.EnableAggregate & isAggregate)
                                {
                                    w82result = payConfig.QueryOrder(false, selfPosNo, guid, "APP", uuid, bussinessNo, remark, "").ToW82QueryResult();
                                }
                                else if (payConfig.OfficialPay == null || payConfig.OfficialPay.ToBool())
                                {
                                    // The order id is formed by prefixing "APP" to uuid, so uuid
                                    // "123" is queried as "APP123".
                                    w82result = BLL.LeShua.SubmitOrderAndPayHelper.Query(selfPosNo, bussinessNo, "APP" + uuid, 1);
                                }
                                else
                                {
                                    W82QueryResult tempw82 = new W82QueryResult();
                                    tempw82.State = 0;
                                    tempw82.Desc = string.Format("此通道未开启({0})!", 7);
                                    w82result = tempw82;
                                }
                            }
                            else if (no_num == "2")
                            {
                                if (payConfig.OfficialPay.ToBool())
                                {
                                    // bussinessNo is passed as both the second and fourth
                                    // argument.
                                    w82result = WeiXinPayService.QueryWXOrder(uuid, bussinessNo, remark, bussinessNo);
                                }
                                else
                                {
                                    return GenericHelper.ToJson(new { State = false, messageConst = "微信通道未开启!" });
                                }
                            }
                            else
                            {
                                // The option value is appended to the message, so the empty
                                // default ends the message right after the colon.
                                return GenericHelper.ToJson(new { State = false, messageConst = "不支持的支付平台:" + no_num });
                            }
                        }
                        else
                        {
                            return GenericHelper.ToJson(new { State = false, messageConst = "此方式支付无法轮询!" });
                        }
                        break;
                    default:
                        break;
                }

                // Success uses ToJsonWithTarget, while the early rejections above use ToJson.
                result = GenericHelper.ToJsonWithTarget(new { State = true, messageConst = "查询成功", Data = w82result });
            }
            catch (Exception ex)
            {
                // The full exception text is logged, while the caller only gets a generic
                // not-found message.
                Ixdenex.MiddleWare.Business.LogService.Logger.WriteErrorLog("手机APP扫描查询时出错", "错误信息:" + ex.ToString());

                result = GenericHelper.ToJsonWithTarget(new { State = false, messageConst = "未能找到信息" });
            }

            return Common.GetDeflateString(result);
        }

        [WebInvoke(Method = "GET", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [OperationContract]
        public virtual W82NewRetMsg GetItemPlu(string guid, string itemNo)
        {
            W82NewRetMsg result = default(W82NewRetMsg), newMsg = default(W82NewRetMsg);

            try
            {
                // string.Equals is an ordinal comparison, so the guid must match exactly including
                // case, and a null guid fails.
                if (!string.Equals(guid, "YOUR_AUTH_KEY"))
                {
                    newMsg = new W82NewRetMsg
                    {
                        State = false,

                        Message = "auth error!"
                    };
                    result = newMsg;
                }
                else
                {
                    newMsg = new W82NewRetMsg(); ;

                    newMsg.State = true;

                    newMsg.Message = "success!";

                    // The URL comes from Common.GetItemPluUrl for this item number, with 1 as its
                    // second argument.
                    newMsg.RetValue = Common.GetItemPluUrl(itemNo, 1);

                    result = newMsg;
                }

            }
            catch (Exception ex)
            {
                newMsg = new W82NewRetMsg();

                newMsg.State = false;

                // The message is built from the caught exception by GetGSArrayMsg, so callers see
                // exception details instead of a fixed text.
                newMsg.Message = (ex).GetGSArrayMsg();

                result = newMsg;
            }

            return result;
        }
    }
}
