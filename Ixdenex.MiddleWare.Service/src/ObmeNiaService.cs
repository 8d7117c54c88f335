/*
 * The core part of ObmeNiaService holds the JSON and Base64 helpers, plus small WCF REST
 * operations for status probes, POS log tasks, forced domain-service runs and reloading payment
 * provider settings. ParseQueryString reads a request stream as a URL-encoded form. GetObject and
 * EditPayParameter both rely on it. The operations answer with fixed code strings or booleans, and
 * they hand the real work to the shared Instance of PosLogManager or DomainServiceManager, or to a
 * provider's LoadData. Every helper here is static, so it does not touch the instance fields.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using System.Web;
using System.Web.Services.Protocols;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Service.BLL;
using Tiger.Utility;


namespace Ixdenex.MiddleWare.Service
{
    public partial class ObmeNiaService
    {
        private static readonly System.Collections.Specialized.NameValueCollection EmptyQueryStrings = default(System.Collections.Specialized.NameValueCollection);

        private System.Collections.Generic.List<string> notPermitRequest = default(System.Collections.Generic.List<string>);

        private static string connectionString = default(string);

        private ObmeNia.Service.ClientService appService = default(ObmeNia.Service.ClientService);

        private System.Collections.Generic.Dictionary<string, System.DateTime> _omcRegisterInfos = default(System.Collections.Generic.Dictionary<string, System.DateTime>);

        private static object obj_lock = default(object);

        private Newtonsoft.Json.JsonSerializerSettings defaultSerializSettgins = default(Newtonsoft.Json.JsonSerializerSettings);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static T JsonToObject<T>(object json)
        {
            // The argument is cast to string, so passing any other non-null type throws
            // InvalidCastException. Parsing goes through JsonTools.JavaJsonToObject, not the
            // JsonConvert call that GetJson uses, so the two helpers do not have to be symmetric.
            return Ixdenex.Global.JsonTools.JavaJsonToObject<T>((string)json);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static NameValueCollection ParseQueryString(object stream)
        {
            // Any failure returns EmptyQueryStrings, which holds its default null, so callers get
            // null rather than an exception. The failure can be a non-Stream argument or a read
            // error.
            try
            {
                // Disposing the reader also closes the request stream, so the body can be read
                // only once per request. For example, the body "a=1&b=2" yields a=1 and b=2.
                using (System.IO.StreamReader reader = new System.IO.StreamReader((System.IO.Stream)stream))
                {
                    return HttpUtility.ParseQueryString(reader.ReadToEnd());
                }
            }
            catch (Exception)
            {
                return EmptyQueryStrings;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ResponseBase64(object text)
        {
            // The text is UTF-8 encoded and then Base64 encoded. For example, "ab" becomes the
            // bytes 0x61 0x62, which encode to "YWI=".
            return Convert.ToBase64String(Encoding.UTF8.GetBytes((string)text));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ResponseBase64FromObject(object obj)
        {
            // The object is serialized to JSON by GetJson first and then encoded the same way as
            // ResponseBase64.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(GetJson(obj)));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [WebInvoke(Method = "GET", UriTemplate = "cntest", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json)]
        [OperationContract]
        public string cntest()
        {
            return "";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [WebInvoke(Method = "GET", UriTemplate = "OpenState", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        public string OpenState()
        {
            // The reply is a fixed prefix joined to the string form of
            // PosLogManager.Instance.State.
            return "37652" + PosLogManager.Instance.State;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        public string ForceRunDomainService(string[] domainsTypes)
        {
            // The array is passed on unchanged. The fixed reply is returned whenever ForceRun
            // completes without throwing.
            DomainServiceManager.Instance.ForceRun(domainsTypes);
            return "32730";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        public ServerCheckResult ServerCheck(string p1, string p2, string p3)
        {
            ServerCheckResult result = default(ServerCheckResult);
            result.p1 = p1;
            result.p2 = p2;
            result.p3 = p3;
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [OperationContract]
        public bool StartPosLogTask(string branchNo, string posno, DateTime date)
        {
            // Returns true whenever StartTask returns, so the result does not report whether the
            // task did anything.
            PosLogManager.Instance.StartTask(branchNo, posno, date);
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        public bool PushPosLog(int logType, string branchNo, string posno, string date, string log)
        {
            DateTime date2;
            // TryParse uses the current culture's date formats. Text it cannot read returns false,
            // and no log is pushed.
            if (!DateTime.TryParse(date, out date2))
            {
                return false;
            }
            PosLogManager.Instance.PushLog(logType, branchNo, posno, date2, log);
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [WebInvoke(Method = "POST", UriTemplate = "EditPayParameter", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        public string EditPayParameter(System.IO.Stream stream)
        {
            // mchid is passed by ref to whichever LoadData runs, but its value is not read
            // afterwards.
            string mchid = "";
            try
            {
                string PayType;
                // Reading the form consumes the request stream. PayType comes from the form field
                // with that fixed name, and a value that matches none of the four compared below
                // falls through to the failure string at the end.
                PayType = ParseQueryString(stream)["32644"];
                if (PayType == "32656")
                {
                    // Each branch reloads one provider's settings and returns "32730" when
                    // LoadData returns true, otherwise "75356".
                    return Ixdenex.MiddleWare.Service.BLL.Alipay.Config.LoadData(ref mchid) ? "32730" : "75356";
                }
                if (PayType == "32700")
                {
                    return Ixdenex.MiddleWare.Service.BLL.lib.WxPayConfig.LoadData(ref mchid) ? "32730" : "75356";
                }
                if (PayType == "32662")
                {
                    return Ixdenex.MiddleWare.Service.BLL.LeShua.Config.LoadData(ref mchid) ? "32730" : "75356";
                }
                if (PayType == "37726")
                {
                    return Ixdenex.MiddleWare.Service.BLL.FuYou.Config.LoadData(ref mchid) ? "32730" : "75356";
                }
            }
            catch (Exception ex)
            {
                // The exception text is logged, and control then falls through to the same failure
                // string as an unmatched PayType.
                LogHelper.WriteLog("enterChargeHTTPHandlerFaiExp", "37774" + ex.ToString());
            }
            return "75356";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [WebInvoke(Method = "POST", UriTemplate = "CheckState", RequestFormat = WebMessageFormat.Json, BodyStyle= WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        public string CheckState(System.IO.Stream stream)
        {
            // The body is never read. The reply is always the Base64 form of the fixed string.
            return ResponseBase64("32730");
        }
    }
}
