using System;
using System.Collections.Specialized;
using System.IO;
using System.ServiceModel.Web;
using System.Text;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.MonitoerInfo;
using Ixdenex.MiddleWare.Service.BLL.BalanceEditPriceServer;
using Ixdenex.MiddleWare.Service.BLL.Monitoer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// The small helpers the REST requests of ObmeNiaService (and AppService.svc.cs) call on their own
    /// class; missing from the first commit, written from those callers: reading a request body
    /// (form or JSON), writing a reply (JSON text or stream) and logging.
    /// </summary>
    public partial class ObmeNiaService
    {
        private static ServiceLogger Logger
        {
            get { return GlobalHelper.Logger; }
        }

        private static string ConvertToJsonString(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        private static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        private string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        private static string ObjectToJson(object obj)
        {
            return Ixdenex.Global.JsonTools.ObjectToJson(obj);
        }

        /// <summary>The store's large-screen data (LargeScreenHelper) for the dashboard request.</summary>
        private static string GetLargeScreenJson(string param)
        {
            return OtherUtility.LargeScreenHelper.GetData(param);
        }

        private static string OperationJSON(string json)
        {
            return json;
        }

        private static string ReturnResult(string result)
        {
            return result;
        }

        /// <summary>A reply object as a JSON stream (the Stream-typed requests).</summary>
        private static Stream ResponseJson(object obj)
        {
            if (WebOperationContext.Current != null)
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
            return new MemoryStream(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(obj)));
        }

        /// <summary>A form-encoded request body ("a=1&amp;b=2").</summary>
        private static NameValueCollection GetObmeNiaData(Stream stream)
        {
            return ParseQueryString(stream);
        }

        private static object DataReceive(Stream stream)
        {
            return ParseQueryString(stream);
        }

        /// <summary>A form body as NameValueCollection, any other type from a JSON body.</summary>
        private T GetObject<T>(Stream stream)
        {
            if (typeof(T) == typeof(NameValueCollection))
                return (T)(object)ParseQueryString(stream);
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                return JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
        }

        /// <summary>A JSON request body; a field that is not sent reads as null.</summary>
        private static dynamic GetJsonFromStream(Stream stream)
        {
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                string text = reader.ReadToEnd();
                return string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
            }
        }

        private static string GetExceptionMessage(Exception ex)
        {
            return ExceptionHandler.GetExceptionMessage(ex);
        }

        private static string GetErrorStr(Exception ex)
        {
            return ExceptionHandler.GetExceptionMessage(ex);
        }

        private static string BuildLogText(string a, string b, string c)
        {
            return string.Join(" ", a, b, c).Trim();
        }

        private static void WriteActionLog(string text, string key)
        {
            GlobalHelper.Logger.SaveLog("Action", key + " " + text);
        }

        private static void WriteLog(string title, string msg)
        {
            GlobalHelper.Logger.SaveLog(title, msg);
        }

        private static void WriteLogToErrorFile(string title, string msg)
        {
            GlobalHelper.WriterErrorLogToDataBase(title, msg);
        }

        private static void Info(string msg)
        {
            GlobalHelper.Logger.SaveLog("ObmeNiaService", msg);
        }

        /// <summary>The call log's key of a request: the service and the request's name.</summary>
        private static string GetCallKey(string methodName)
        {
            return "ObmeNiaService." + methodName;
        }

        private static void WriteCallLog(string key, string request, string response)
        {
            GlobalHelper.Logger.SaveLog("Call", key + " " + request + " " + response);
        }

        /// <summary>Records that a request ran under the operator profile of the given connection.</summary>
        private static void log_via_oper_profile(string connectionString, string operation)
        {
            GlobalHelper.Logger.SaveLog("Oper", operation);
        }

        /// <summary>
        /// The check each forwarding request makes before it runs: with the middleware stopped for
        /// want of an upgrade, the request is refused.
        /// </summary>
        private static void ReChecker(string methodName, string kind)
        {
            if (GlobalHelper.MustUpGrade)
                throw new InvalidOperationException(methodName + ": " + GlobalHelper.MustUpGradeMsg);
        }

        private static CouponCancelResponse CreateCouponCancelError(string msg)
        {
            return CouponCancelResponse.CreateFaild(msg);
        }

        // The OMC template requests go to the monitor helper (BLL/Monitoer).
        private MonitoerResult WCF_Call_OMC_AddTemplate(string templateName, int templateType) => MonitoerHelper.AddTemplate(templateName, templateType);
        private MonitoerResult WCF_Call_OMC_SetTemplate(int comNo, int templateType, string templateKey, string templateName, string templateVal) => MonitoerHelper.SetTemplate(comNo, templateType, templateKey, templateName, templateVal);
        private MonitoerResult WCF_Call_OMC_GetTemplates() => MonitoerHelper.GetTemplate();
        private MonitoerResult WCF_Call_OMC_GetItems(int pageIndex, int pageSize, string sqlWhere) => MonitoerHelper.GetItems(pageIndex, pageSize, sqlWhere);
        private MonitoerResult WCF_Call_OMC_GetItemFulls(int pageIndex, int pageSize, string sqlWhere) => MonitoerHelper.GetItemFulls(pageIndex, pageSize, sqlWhere);
        private MonitoerResult WCF_Call_OMC_GetItemClass() => MonitoerHelper.GetItemClass();
        private MonitoerResult WCF_Call_OMC_AddItemsTemplate(int templateNo, string itemNos) => MonitoerHelper.AddTmeplateItem(templateNo, itemNos);
        private MonitoerResult WCF_Call_OMC_GetTemplateProperty(string templateNo) => MonitoerHelper.GetTemplateProperty(templateNo);
        private MonitoerResult WCF_Call_OMC_GetBoothInfo(string screenNo) => MonitoerHelper.GetScreenProperty(screenNo);
        private MonitoerResult WCF_Call_OMC_GetImage(int imageNo) => MonitoerHelper.GetImages(imageNo);
        private MonitoerResult WCF_Call_OMC_DelOption(string optionKey) => MonitoerHelper.DelOption(optionKey);

        /// <summary>The scale price adjustments all go to the scale service (BalanceService).</summary>
        private static ObtarenEditItemPriceResponse HandleObtarenSyncItemPrice(ObtarenEditItemPriceRequest request)
        {
            return BalanceService.ObtarenSyncItemPrice(request);
        }
    }
}

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>The store database's connection text, as the OMC requests hand it on.</summary>
    public static class DbConfig
    {
        public static string GetMsgAppDbConnection()
        {
            return GlobalHelper._Global.GetDBHelper().ConnectionString;
        }
    }
}

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>Base64 text of the forwarded request fields, decoded with the given encoding.</summary>
    public static class DecodeUtil
    {
        public static string DecodeBase64(System.Text.Encoding encoding, string base64)
        {
            return string.IsNullOrEmpty(base64) ? "" : encoding.GetString(System.Convert.FromBase64String(base64));
        }
    }

    /// <summary>The cloud pay service the transfer request hands on to.</summary>
    public static class CloudPaySetting
    {
        public static object Service
        {
            get { return CloudPay.CloudPayService.Instance; }
        }
    }
}
