using System;
using System.Collections.Specialized;
using System.IO;
using System.ServiceModel.Web;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// The small helpers the REST requests of ObmeNiaService (and AppService.svc.cs) call on their own
    /// class: reading a request body
    /// (form or JSON), writing a reply (JSON text or stream) and logging.
    /// </summary>
    public partial class ObmeNiaService
    {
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

        private static string BuildLogText(string a, string b, string c)
        {
            return string.Join(" ", a, b, c).Trim();
        }

        private static void WriteActionLog(string text, string key)
        {
            GlobalHelper.Logger.SaveLog("Action", key + " " + text);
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
}
