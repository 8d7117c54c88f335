/*
 * Exposes several POST and GET endpoints on the service, each reading its input from a request
 * body or query parameter, handing it to a business service and returning the result as a string,
 * stream or message object. IxdenexActionBackStr and GetMonitoerData parse a name/value body and
 * dispatch on its cmd value. transfer_http and get_transfer_http_result work as a pair: the first
 * returns a guid at once while a background thread handles the request, and the caller then polls
 * with that guid against the shared GlobalHelper.transfer_http_result table. The CSV, CloudPay and
 * coupon endpoints each wrap one service call.
 */
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Services;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using System.IO;
using System.Collections.Specialized;
using System.Xml.Linq;
using Ixdenex.MiddleWare.Service.BLL;
using Newtonsoft.Json.Linq;
using Ixdenex.MiddleWare.Service.CloudPay;


namespace Ixdenex.MiddleWare.Service
{
    public partial class ObmeNiaService
    {
        /// <summary>
        /// IxdenexAction
        /// </summary>
        /// <param name="stream">参数体JSON, cmd:指令代号，data：数据块</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "IxdenexActionBackStr")]
        public string IxdenexActionBackStr(Stream stream)
        {
            WriteCallLog(GetCallKey(MethodBase.GetCurrentMethod().Name), "", "");
            // The body is parsed into a name/value collection, and every field below starts as an
            // empty string, so a missing key reaches the dispatcher as "" rather than null.
            NameValueCollection json = (NameValueCollection)ParseQueryString(stream);
            string key = "";
            string data = "";
            string adminid = "";
            string adminname = "";
            string customerid = "";
            string customername = "";
            string partnerid = "";
            string partnername = "";

            if (json.AllKeys.Contains("cmd")) { key = (string)json["cmd"]; }
            if (json.AllKeys.Contains("data")) { data = (string)json["data"]; }
            if (json.AllKeys.Contains("adminid")) { adminid = (string)json["adminid"]; }
            if (json.AllKeys.Contains("adminname")) { adminname = (string)json["adminname"]; }
            if (json.AllKeys.Contains("customerid")) { customerid = (string)json["customerid"]; }
            if (json.AllKeys.Contains("customername")) { customername = (string)json["customername"]; }
            if (json.AllKeys.Contains("partnerid")) { partnerid = (string)json["partnerid"]; }
            if (json.AllKeys.Contains("partnername")) { partnername = (string)json["partnername"]; }

            // The action log is written with the cmd value before dispatch, so a call is logged
            // even if the handler later throws.
            WriteActionLog(BuildLogText("", "", ""), key);
            // A cmd such as "saveerr" ends with "err" and goes to FrontErrorAction, which receives
            // only data, adminid and adminname; the customer and partner fields are dropped on
            // this path. An empty cmd does not end with "err" and is passed to IxdenexAction as
            // "".
            if (key.EndsWith("err"))
            {
                return FrontErrorAction(data, adminid, adminname);
            }
            // The last two arguments are passed as null on this path.
            return IxdenexAction(key, data, adminid, adminname, customerid, customername, partnerid, partnername, null, null);
        }


        #region GetMonitoerData  tgcm实时监控
        /// <summary>
        /// ERP实时监控
        /// </summary>
        /// <param name="stream"> keyValue:{cmd:监控标识},[customerid]:{customerid:客户编码},[partnerid]:{partnerid:供应商编码}</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "GetMonitoerData")]
        public W82NewRetMsg GetMonitoerData(Stream stream)
        {
            // Any failure, parsing included, becomes a W82NewRetMsg carrying a message. The log
            // gets the full exception text, while the caller gets only the text from
            // ExceptionHandler.GetExceptionMessage.
            try
            {
                WriteCallLog(GetCallKey(MethodBase.GetCurrentMethod().Name), "", "");
                NameValueCollection json = (NameValueCollection)ParseQueryString(stream);
                string cmd = json.AllKeys.Contains("cmd") ? (string)json["cmd"] : "";
                string customerid = json.AllKeys.Contains("customerid") ? (string)json["customerid"] : "";
                string partnerid = json.AllKeys.Contains("partnerid") ? (string)json["partnerid"] : "";

                return MonitorService.GetMonitorData(cmd, customerid, partnerid);
            }
            catch (Exception ex)
            {
                LogInfoService.WriteException("实时监控", "实时监控错误信息：Message：" + ex.ToString());
                return new W82NewRetMsg { Message = "实时监控错误信息：Message：" + ExceptionHandler.GetExceptionMessage(ex) };
            }
        }
        #endregion

        #region CloudPay接口
        /// <summary>
        /// With WrappedRequest, the JSON body is an object whose url, body and trade_no members are
        /// bound to the parameters of the same name.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest, UriTemplate = "CloudPayTransfer")]
        public Stream CloudPayTransfer(string url, string body, string trade_no)
        {
            WriteCallLog(GetCallKey(MethodBase.GetCurrentMethod().Name), "", "");
            ReChecker(MethodBase.GetCurrentMethod().Name, "");
            object res = ((CloudPayService)CloudPay.CloudPayService.Instance).CloudPayTransfer(url, body, trade_no, "YOUR_CLOUDPAY_UID", false);
            string resp;
            // A string result is sent as it is; any other result is serialized to JSON with the
            // class's shared serializer settings, so the caller always receives UTF-8 text.
            if (res is string)
            {
                resp = res as string;
            }
            else
            {
                resp = JsonConvert.SerializeObject(res, defaultSerializSettgins);
            }
            return new MemoryStream(UTF8Encoding.UTF8.GetBytes(resp));
        }
        #endregion

        #region 提供给EDI系统的接口
        /// <summary>
        /// 通用http内部转发接口endpoint，供EDI调用
        /// </summary>
        /// <param name="stream">{ url:String, method:String, contentType:String, body:String }</param>
        /// <returns>guid</returns>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "transfer_http")]
        public Stream transfer_http(Stream stream)
        {
            WriteCallLog(GetCallKey(MethodBase.GetCurrentMethod().Name), "", "");
            ReChecker(MethodBase.GetCurrentMethod().Name, "transfer_http");
            // The "N" format gives 32 hex digits without hyphens. This guid is returned on both
            // the success and the failure path and is the token for get_transfer_http_result.
            string guid = System.Guid.NewGuid().ToString("N");
            try
            {
                TrasferedRequest req = new TrasferedRequest(guid);
                // The fields are preset to empty strings so that keys absent from the body leave
                // "" instead of null. Only url arrives base64-encoded and is decoded; method,
                // contentType and body are taken raw.
                req.url = "";
                req.method = "";
                req.contentType = "";
                req.body = "";
                NameValueCollection json = (NameValueCollection)ParseQueryString(stream);
                if (json.AllKeys.Contains("url"))
                    req.url = DecodeUtil.DecodeBase64(System.Text.Encoding.UTF8, json["url"]);
                if (json.AllKeys.Contains("method"))
                    req.method = json["method"];
                if (json.AllKeys.Contains("contentType"))
                    req.contentType = json["contentType"];
                if (json.AllKeys.Contains("body"))
                    req.body = json["body"];
                // The thread is started and not joined, so the response returns immediately and
                // the result must be fetched later by polling with the guid.
                Thread thread = new Thread(new ThreadStart(req.RecursiveRequest));
                thread.Start();
            }
            catch (Exception ex)
            {
                LogInfoService.WriteException("transfer_http", "", ex.ToString());
                // On failure before the thread starts, a result with code 2 and the exception text
                // is stored under the guid, so a poll still finds an answer.
                TrasferedRequest failed = new TrasferedRequest(guid);
                failed.code = 2;
                failed.resp = ex.ToString();
                GlobalHelper.transfer_http_result.Add(guid, failed);
            }
            return new MemoryStream(UTF8Encoding.UTF8.GetBytes(guid));
        }

        /// <summary>
        /// 获取外部调用请求的结果
        /// </summary>
        /// <param name="token">{ guid:String, }</param>
        /// <returns>{ code:Int, resp:String }</returns>
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/get_transfer_http_result?token={token}", ResponseFormat = WebMessageFormat.Json)]
        public TrasferResp get_transfer_http_result(String token)
        {
            TrasferResp ret;
            WriteCallLog(GetCallKey(MethodBase.GetCurrentMethod().Name), "", "");
            try
            {
                // Lookup by token: a known token yields its stored code and resp, and an unknown
                // one yields code 3 with no resp.
                if (GlobalHelper.transfer_http_result.ContainsKey(token))
                {
                    TrasferedRequest req = GlobalHelper.transfer_http_result[token];
                    ret = new TrasferResp();
                    ret.code = req.code;
                    ret.resp = req.resp;
                    // The entry is logged only when the current time is later than 03:00 today;
                    // for example, a poll at 02:30 is not logged and one at 10:00 is.
                    if (DateTime.Now.CompareTo(DateTime.Today.AddHours(3)) == 1)
                    {
                        LogInfoService.WriteLog("get_transfer_http_result", "token", JsonConvert.SerializeObject(req));
                    }
                    // The entry is removed once read, so a second poll with the same token gets
                    // code 3.
                    GlobalHelper.transfer_http_result.Remove(token);
                }
                else
                {
                    ret = new TrasferResp();
                    ret.code = 3;
                }
            }
            catch (Exception ex)
            {
                // Any exception during lookup is reported as code 2 with the exception message in
                // resp.
                LogInfoService.WriteException("get_transfer_http_result", "", ex.ToString());
                ret = new TrasferResp();
                ret.code = 2;
                ret.resp = ExceptionHandler.GetExceptionMessage(ex);
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// 下载查询报表(csv调用)
        /// </summary>
        /// <param name="stream">{ cmd: 模板的内容, sql: sql语句内容, method: sql类型}</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "GenerateCsvBySql", Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public Stream GenerateCsvBySql(Stream stream)
        {
            string resp = "";
            string cmd = "";
            // methodK stays 0 when the body has no method key.
            int methodK = 0;
            try
            {
                NameValueCollection json = (NameValueCollection)ParseQueryString(stream);
                if(json.AllKeys.Contains("cmd")){
                   cmd = (string)json["cmd"];
                }
                if(json.AllKeys.Contains("sql")){
                  // The sql field is base64-decoded; despite its name, resp holds the decoded SQL
                  // text, not a response.
                  resp= (string)DecodeUtil.DecodeBase64(System.Text.Encoding.UTF8,json["sql"]);
                }
                if (json.AllKeys.Contains("method"))
                {
                    // A non-numeric method, such as "abc", makes int.Parse throw, and the catch
                    // returns an empty stream.
                    methodK = int.Parse((string)json["method"]);
                }
                // The byte array from ApiServices.GenerateCsvBySql is returned as the response
                // body unchanged.
                return new MemoryStream(ApiServices.GenerateCsvBySql(resp,cmd,methodK));
            }
            catch (Exception ex)
            {
                LogInfoService.WriteException("GenerateCsvBySql", "run", ExceptionHandler.GetExceptionMessage(ex));
                // On any failure the caller gets an empty body rather than an error message, and
                // the reason appears only in the exception log.
                return new MemoryStream(new byte[0]);
            }
        }

        /// <summary>
        /// 查询优惠券的类型
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "get_coupon_types")]
        public Stream get_coupon_types()
        {
            WriteCallLog(GetCallKey(MethodBase.GetCurrentMethod().Name), "", "");
            ReChecker(MethodBase.GetCurrentMethod().Name, "");
            try {
                // On success the service's JSON string is returned unchanged as UTF-8 bytes.
                string strJson = CouponService.GetCouponTypes();
                return new MemoryStream(UTF8Encoding.UTF8.GetBytes(strJson));
            }
            catch (Exception ex) {
                LogInfoService.WriteException("TGWCF", "查询优惠券类型发生异常", ex.ToString());
                // On failure the body becomes {"success":false,"message":...}, so callers can tell
                // an error from a normal coupon-type list by its success flag.
                var content = JsonConvert.SerializeObject(new { success = false, message = ExceptionHandler.GetExceptionMessage(ex) });
                return new MemoryStream(UTF8Encoding.UTF8.GetBytes(content));
            }
        }
    }
}
