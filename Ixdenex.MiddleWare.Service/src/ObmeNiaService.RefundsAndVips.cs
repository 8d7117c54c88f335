/*
 * Partial WCF service class exposing JSON POST endpoints for refund queries, member (VIP) lookup
 * and binding, stored-value balance lookup and item-bag download, plus a small
 * string-to-dictionary helper. Each endpoint reads its request body with GetJsonFromStream, picks
 * fields by EnumHelper.Fields names, and hands them to business helpers such as
 * SubmitOrderAndPayHelper, Jifen, ObmeNiaHandler or AppCommon.Manager. The helper results are
 * serialized with JsonHelper, and most paths pass that string through OperationJSON before
 * returning. Any exception is logged through LogManager and turned into a generic error payload,
 * so callers get JSON rather than a fault.
 */
using NewHandler = Tiger.NewHandler;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using System.Linq;
using System.Xml.Serialization;
using System.ServiceModel.Description;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Timers;
using System.CodeDom.Compiler;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Media;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Business;
using RalriTix.Client.Model;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.Alipay.Trade;
using Tiger.NewHandler;
using Ixdenex.MiddleWare.Models;
using Dapper;
using System.Data.SqlTypes;

namespace Ixdenex.MiddleWare.Service
{
    public partial class ObmeNiaService
    {

        //字符串转成字典
        public static Dictionary<string, string> ToDictionary(string str)
        {
            // Turns text shaped like "\"a\":\"1\",\"b\":\"2\"" into {a=1, b=2}: it splits on
            // commas, then takes the text before and after the first colon of each piece and
            // strips double quotes.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string[] arr = str.Split(',');
            foreach (var r in arr)
            {
                // A piece with no colon makes index [1] on the next line throw
                // IndexOutOfRangeException, and any text after a second colon is dropped.
                string key = r.Split(':')[0].Replace("\"", "");
                string value = r.Split(':')[1].Replace("\"", "");
                // Dictionary.Add throws ArgumentException on a repeated key, so input with
                // duplicate keys fails as a whole.
                dic.Add(key, value);
            }
            return dic;
        }

        //微信APP退款查询
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ObmeNiaRefundQuery", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ObmeNiaRefundQuery(Stream stream)
        {
            // Created up front so that the default case and the sample-platform branch, which only
            // set State and Desc, still have an object to fill.
            W82QueryResult refundQueryResult = new W82QueryResult();
            string ret_status, retinfo;

            string json = "";
            try
            {
                dynamic jsonObject = GetJsonFromStream(stream);

                string appTag = jsonObject[EnumHelper.Fields.app_tag.ToString()];//APP标识
                string billing = jsonObject[EnumHelper.Fields.pay_mode.ToString()];//付款方式
                string posNo = jsonObject[EnumHelper.Fields.pos_no.ToString()];//POS机号码
                string billNo = jsonObject[EnumHelper.Fields.bill_no.ToString()];//商品单号或微信交易凭证号
                string syjh = jsonObject[EnumHelper.Fields.syjh.ToString()];//收银机号
                string refundNo = jsonObject[EnumHelper.Fields.refundNo.ToString()];//退款单号

                string AppendNumber = jsonObject[EnumHelper.Fields.APPEND_NUMBER.ToString()];
                bool IsObmeNia = Convert.ToBoolean(jsonObject[EnumHelper.Fields.IsObmeNia.ToString()]);
                string appId = jsonObject[EnumHelper.Fields.APP_Id.ToString()];
                BLL.Open.API appService = new BLL.Open.API();
                // ToUpper makes the pay-mode match case-insensitive; a missing pay_mode gives null
                // here, and the resulting exception lands in the catch block below.
                switch (billing.ToUpper())
                {
                    case "WECHAT":
                        // WECHAT and WECHATAPP call the same helper and differ only in the final
                        // flag, false here and true in the next case.
                        refundQueryResult = BLL.Wechat.SubmitOrderAndPayHelper.Wechat1QueryRefundOrder(posNo, billNo, refundNo, appTag, AppendNumber, false);

                        break;
                    case "WECHATAPP":
                        refundQueryResult = BLL.Wechat.SubmitOrderAndPayHelper.Wechat1QueryRefundOrder(posNo, billNo, refundNo, appTag, AppendNumber, true);

                        break;
                    case "ALIPAY":
                        // When IsObmeNia is true the Alipay refund query always runs; otherwise
                        // the inn_code system option decides.
                        if (IsObmeNia)
                        {

                            refundQueryResult = Wechat1.aliQueryRefundOrder(posNo, billNo, refundNo, appTag, AppendNumber);
                        }
                        else
                        {
                            // With inn_code "sampleplatform" no refund query is made; State 0 and
                            // the online-service text as Desc mean the caller gets ret_status
                            // "fail" with that text as retinfo.
                            if (GlobalHelper._Global.GetSysOptionValue("inn_code", "") == "sampleplatform")
                            {
                                refundQueryResult.State = 0;
                                refundQueryResult.Desc = appService._App_Service_OnLine(ExtendMethods.GetExtendDict(GlobalHelper._Global, "ALIPAY", "All", "Pay"));

                            }
                            else
                            {
                                refundQueryResult = Wechat1.aliQueryRefundOrder(posNo, billNo, refundNo, appTag, AppendNumber);
                            }

                        }

                        break;
                    default:
                        refundQueryResult.State = 0;
                        refundQueryResult.Desc = "payMode not match";
                        break;
                }


                ret_status = "fail";
                retinfo = "POS订单不存在！";
                // State 1 gives "ok" and State 0 gives "fail", both with Desc as retinfo. Any
                // other state gives "failed" and appends Desc in parentheses, cut to six
                // characters: Desc "Refund pending!" becomes "Refund pending!(Refund...)", while
                // Desc "Err" becomes "Err(Err)".
                if (refundQueryResult.State == 1)
                {
                    ret_status = "ok";
                    retinfo = refundQueryResult.Desc;
                }
                else
                {
                    ret_status = "failed";
                    retinfo = refundQueryResult.Desc;
                    if (refundQueryResult.State == 0)
                    {
                        ret_status = "fail";
                    }
                    else if (refundQueryResult.Desc.Length > 6)
                    {
                        retinfo += ("(" + refundQueryResult.Desc.Substring(0, 6) + "..." + ")");
                    }
                    else
                    {
                        retinfo += ("(" + refundQueryResult.Desc + ")");
                    }
                }
                // The whole query result is echoed back as payInfo next to the status fields.
                json = JsonHelper.JsonHelper.JsonSerializer(new { ret_status = ret_status, retinfo = retinfo, payInfo = refundQueryResult });
            }
            catch (Exception ex)
            {
                LogManager.WriteLog("网页请求错误", ex.ToString());
                json = JsonHelper.JsonHelper.JsonSerializer(new { ret_status = "fail", retinfo = "网页请求错误！" });
            }

            return OperationJSON(json);
        }
        //vip会员账户查询
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ObmeNiaGetVipInfo", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ObmeNiaGetVipInfo(Stream stream)
        {
            string json = "";
            try
            {
                dynamic jsonObject = GetJsonFromStream(stream);

                string membernumber = jsonObject[EnumHelper.Fields.MEBERCODE.ToString()];
                // A value like "123,456" is cut to its first part, "123", before any further
                // checks.
                if (membernumber.Contains(','))
                {
                    membernumber = membernumber.Split(',')[0];
                }

                // Only numbers longer than 18 characters that start with this fixed
                // eight-character prefix are decrypted, and only when a vip_type is configured;
                // all other numbers are used as sent.
                if (membernumber.Length > 18 && (membernumber.Substring(0, 8) == "9527000d"))
                {
                    if (!string.IsNullOrEmpty(OtherUtility.QuaviNixHelper.vip_type))
                    {
                        try
                        {
                            membernumber = Tiger.Vip.PassWordHelper.GetDecrypt(membernumber);
                        }
                        catch (Exception ex)
                        {
                            // A decryption failure returns at once with the exception message, and
                            // this string is not passed through OperationJSON.
                            var json_ex = JsonHelper.JsonHelper.JsonSerializer(new { ret_status = false, retinfo = ex.Message });
                            return json_ex;
                        }
                    }
                }

                // The member's points data is serialized as returned by GetMerberJifen, with no
                // ret_status wrapper added here.
                json = JsonHelper.JsonHelper.JsonSerializer(Ixdenex.MiddleWare.Service.BLL.Jifen.GetMerberJifen(membernumber));

            }
            catch (Exception ex)
            {
                LogManager.WriteLog("网页请求错误", ex.ToString());
                json = JsonHelper.JsonHelper.JsonSerializer(new { ret_status = false, retinfo = "网页请求错误！" });
            }

            return OperationJSON(json);
        }

        //新会员绑定
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ObmeNiaEnableVipInfo", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ObmeNiaEnableVipInfo(Stream stream)
        {
            string json = "";
            try
            {
                dynamic jsonObject = GetJsonFromStream(stream);

                string optype = jsonObject[EnumHelper.Fields.OPRATIONTYPE.ToString()];//操作类型
                string yh = jsonObject[EnumHelper.Fields.YH.ToString()];//银行标识
                string memberinfos = jsonObject[EnumHelper.Fields.BMBM.ToString()];//会员号码 手机号码
                string membernumber = jsonObject[EnumHelper.Fields.MEBERCODE.ToString()];
                var info = "";
                // Operation type "1" creates the member account first and stops with its error
                // text if creation fails; any other type goes straight to binding.
                if (optype == "1")
                {
                    if (!NewHandler.Handler.ObmeNiaHandler.ObmeNiaCreateVipInfo(yh, membernumber, ref info))
                    {
                        return JsonHelper.JsonHelper.JsonSerializer(new { ret_status = false, retinfo = info });
                    }
                }
                Dictionary<string, string> dicparams = new Dictionary<string, string>();
                // memberinfos is expected as "membernumber,mobilenumber", for example
                // "M001,13800000000". An empty part is left out of the parameters, and text
                // without a comma makes strinfo[1] throw, which ends in the generic error reply.
                string[] strinfo = memberinfos.Split(',');
                if (!string.IsNullOrEmpty(strinfo[0]))
                {
                    dicparams.Add("membernumber", strinfo[0]);
                }
                if (!string.IsNullOrEmpty(strinfo[1]))
                {
                    dicparams.Add("mobilenumber", strinfo[1]);
                }
                if (NewHandler.Handler.ObmeNiaHandler.ObmeNiaBindVipInfo(membernumber, dicparams, ref info))
                {
                    // After a successful bind, the points lookup uses the member number from
                    // memberinfos, not the MEBERCODE value passed to the bind call.
                    json = JsonHelper.JsonHelper.JsonSerializer(Ixdenex.MiddleWare.Service.BLL.Jifen.GetMerberJifen(strinfo[0]));
                }
                else
                {
                    json = JsonHelper.JsonHelper.JsonSerializer(new { ret_status = false, retinfo = info });
                }
                // Success and bind-failure replies return here, so the OperationJSON call at the
                // end is reached only after an exception.
                return json;
            }
            catch (Exception ex)
            {
                LogManager.WriteLog("网页请求错误", ex.ToString());
                json = JsonHelper.JsonHelper.JsonSerializer(new { ret_status = false, retinfo = "网页请求错误！" });
            }

            return OperationJSON(json);
        }
        //余额下载
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ObmeNiaGetSaveCardInfo", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ObmeNiaGetSaveCardInfo(Stream stream)
        {
            string json = "";
            try
            {
                dynamic jsonObject = GetJsonFromStream(stream);

                string swdjH = jsonObject[EnumHelper.Fields.MEBERCODE.ToString()];

                // The MEBERCODE field serves as the lookup key for the stored-value card balance.
                json = JsonHelper.JsonHelper.JsonSerializer(Ixdenex.MiddleWare.Service.AppCommon.Manager.GetCardPayInfo(swdjH));
            }
            catch (Exception ex)
            {
                LogManager.WriteLog("网页请求错误", ex.ToString());
                json = JsonHelper.JsonHelper.JsonSerializer(new { ret_status = false, retinfo = "网页请求错误！" });
            }

            return OperationJSON(json);
        }

        //商品资料下载
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ObmeNiaGetItemBags", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ObmeNiaGetItemBags(Stream stream)
        {
            try
            {
                // The request body is never read; every call returns the full item-bag list, and
                // neither path goes through OperationJSON.
                return JsonHelper.JsonHelper.JsonSerializer(Ixdenex.MiddleWare.Service.AppCommon.Manager.GetItemBag());
            }
            catch (Exception ex)
            {
                LogManager.WriteLog("网页请求错误", ex.ToString());
                return JsonHelper.JsonHelper.JsonSerializer(new { ret_status = false, retinfo = "网页请求错误！" });
            }
        }

    }
}
