/*
 * Exposes a POST endpoint that reads name/value pairs from the request body through
 * ParseQueryString and routes the call by the "action" field, and for some actions by "scenen", to
 * a handler whose JSON string becomes the response. Most handlers receive a subset of the same
 * eight fields, so one body shape serves every action. GetAccessToken is handled inline: it
 * decodes a code, exchanges it for an open id and user id, and looks up a member in the database.
 * An unknown action, or a known action whose scene matches no branch, falls through to DoAction
 * with all eight fields.
 */
using Newtonsoft.Json;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;
using System.Web.Services.Protocols;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using Ixdenex.MiddleWare.Service.BLL.Wechat;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.Service
{
    public partial class ObmeNiaService
    {
        #region 医院

        /// <summary>
        /// The raw Stream parameter makes WCF hand over the body unparsed, so the declared JSON
        /// request format is not used to bind arguments; parsing happens in ParseQueryString.
        /// </summary>
        [OperationContract, MethodImpl(MethodImplOptions.NoInlining), WebInvoke(UriTemplate = "TigerActionBackJson", Method = "POST", RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json)]
        public string TigerActionBackJson(Stream stream)
        {
            // Added before any branch, so every response carries this header, including error and
            // fallback responses.
            WebOperationContext.Current.OutgoingResponse.Headers.Add("HEADER_NAME", "HEADER_VALUE");
            var nv = ParseQueryString(stream);
            // Fields start as empty strings, so a key missing from the body reaches the handlers
            // as "" rather than null.
            string action = "";
            string scenen = "";
            string auth_code = "";
            string method = "";
            string userUrl = "";
            string open_id = "";
            string return_url = "";
            string appkey = "";

            // Each field is copied only when the parsed key list contains that exact key name.
            if (nv.AllKeys.Contains("action"))
                action = nv["action"];
            if (nv.AllKeys.Contains("scenen"))
                scenen = nv["scenen"];
            if (nv.AllKeys.Contains("auth_code"))
                auth_code = nv["auth_code"];
            if (nv.AllKeys.Contains("method"))
                method = nv["method"];
            // The body key is "user_url", but the value is stored as userUrl and passed on under
            // that name.
            if (nv.AllKeys.Contains("user_url"))
                userUrl = nv["user_url"];
            if (nv.AllKeys.Contains("open_id"))
                open_id = nv["open_id"];
            if (nv.AllKeys.Contains("return_url"))
                return_url = nv["return_url"];
            if (nv.AllKeys.Contains("appkey"))
                appkey = nv["appkey"];

            switch (action)
            {
                case "ApiUrl":
                    // An ApiUrl request whose scene matches none of these four values reaches the
                    // break and then DoAction.
                    if (scenen == "SCENE_LIST")
                    {
                        return FDGetApiUrlList();
                    }
                    if (scenen == "SCENE_URL")
                    {
                        return FDGetApiUrl(auth_code, method, userUrl);
                    }
                    if (scenen == "SCENE_QUERY")
                    {
                        // auth_code packs eight '^'-separated fields: for "k^1^2^3^4^5^6^x", key
                        // is "k", arg1 to arg6 are 1 to 6, and extra is "x". Fields after the
                        // eighth are ignored. A non-numeric value in positions 1 to 6 makes
                        // Convert.ToInt32 throw, and nothing here catches it.
                        string[] parts = auth_code.Split(new char[] { '^' });
                        if (parts.Length < 8)
                        {
                            return Ixdenex.Global.JsonTools.ObjectToJson(new { success = false, msg = "INVALID_PARAMETER" });
                        }
                        string key = parts[0];
                        int arg1 = Convert.ToInt32(parts[1]);
                        int arg2 = Convert.ToInt32(parts[2]);
                        int arg3 = Convert.ToInt32(parts[3]);
                        int arg4 = Convert.ToInt32(parts[4]);
                        int arg5 = Convert.ToInt32(parts[5]);
                        int arg6 = Convert.ToInt32(parts[6]);
                        string extra = parts[7];
                        return FDApiQuery(key, arg1, arg2, arg3, arg4, arg5, arg6, extra);
                    }
                    // Uses the same eight-field layout and parsing as SCENE_QUERY, but calls the
                    // detail query.
                    if (scenen == "SCENE_QUERY_DETAIL")
                    {
                        string[] parts = auth_code.Split(new char[] { '^' });
                        if (parts.Length < 8)
                        {
                            return Ixdenex.Global.JsonTools.ObjectToJson(new { success = false, msg = "INVALID_PARAMETER" });
                        }
                        string key = parts[0];
                        int arg1 = Convert.ToInt32(parts[1]);
                        int arg2 = Convert.ToInt32(parts[2]);
                        int arg3 = Convert.ToInt32(parts[3]);
                        int arg4 = Convert.ToInt32(parts[4]);
                        int arg5 = Convert.ToInt32(parts[5]);
                        int arg6 = Convert.ToInt32(parts[6]);
                        string extra = parts[7];
                        return FDApiQueryDetail(key, arg1, arg2, arg3, arg4, arg5, arg6, extra);
                    }
                    break;
                case "CheckConfig":
                    return FDCheckConfig(scenen, auth_code);
                case "CreateMenus":
                    return FDCreateMenus(scenen, auth_code, method, userUrl, open_id, return_url, appkey);
                case "DelMenus":
                    // FDDelMenus has no result to check, so success is reported whenever it
                    // returns without throwing.
                    FDDelMenus(scenen, auth_code, method);
                    return JsonConvert.SerializeObject(new { success = true, msg = "DELETE_SUCCESS" });
                case "GetAccessToken":
                    {
                        string openId = "";
                        string userId = "";
                        // The code to exchange is read from the "method" field, not from
                        // "auth_code".
                        string code = method;
                        // The undecoded value is kept so the log entry shows what the caller
                        // actually sent.
                        string rawCode = code;
                        code = DecodeAuthCode(code);
                        // Rejects a decoded value that is null, empty or whitespace only, before
                        // any exchange is attempted.
                        if (code == null || code.Trim() == string.Empty)
                        {
                            GlobalHelper.Logger.SaveLog("LOG_TITLE", "LOG_EMPTY_CODE" + rawCode);
                            return JsonConvert.SerializeObject(new { success = false, message = "EMPTY_AUTH_CODE" });
                        }
                        // On success, openId and userId are filled through the ref arguments;
                        // auth_code and method are also passed to the exchange.
                        W82RetMsg ret = SubmitOrderAndPayHelper.AuthCodeToOpenid("AUTH_SCENE", code, auth_code, method, ref openId, ref userId);
                        if (!ret.State)
                        {
                            // On failure, the returned message object is serialized as-is instead
                            // of the anonymous success/msg shape.
                            return JsonConvert.SerializeObject(ret);
                        }
                        // The member lookup is parameterized by both identifiers produced by the
                        // exchange.
                        object data = Ixdenex.Global.SQLHelper.ExecuteScalar(GlobalHelper._Global.GetConnectionString(), "QUERY_MEMBER_BY_OPENID",
                            new SqlParameter[] { new SqlParameter("@UserId", userId), new SqlParameter("@OpenId", openId) });
                        if (data == null)
                        {
                            // A missing member still returns success true, and openid and userid
                            // are returned in place of member data.
                            return JsonConvert.SerializeObject(new { success = true, msg = "MEMBER_NOT_FOUND", data = "", openid = openId, userid = userId });
                        }
                        // Unlike the not-found response, this one carries only the scalar result
                        // and omits openid and userid.
                        return JsonConvert.SerializeObject(new { success = true, msg = "SUCCESS", data = data });
                    }
                case "GetConfig":
                    return FDGetConfig(auth_code, open_id, userUrl, return_url);
                case "GetConfigByToken":
                    return FDGetConfigByToken(scenen, auth_code, method, userUrl, open_id, return_url, appkey);
                case "GetJsApi16AuthUrl":
                    return FDGetJsApi16AuthUrl(scenen, auth_code, method, userUrl);
                case "GetJsApiSign":
                    return FDGetJsApiSign(scenen, auth_code);
                case "GetMenus":
                    return FDGetMenus(scenen, auth_code);
                case "GetOpenID":
                    return FDGetOpenIdByCode(scenen, auth_code);
                case "GetSetMeal":
                    return GetSetMeal(scenen, auth_code, method, userUrl, open_id, return_url);
                case "GetUserInfo":
                    return FDGetWeChatUserInfo(scenen, auth_code);
                case "LoginByWeChat":
                    // Each scene passes a different set of fields: login uses auth_code and
                    // appkey, bind uses method, user_url, open_id, return_url and appkey, and
                    // unbind uses user_url and appkey.
                    if (scenen == "SCENE_LOGIN")
                    {
                        return FDLoginByWeChat(auth_code, appkey);
                    }
                    if (scenen == "SCENE_BIND")
                    {
                        return FDBindWeChatUser(method, userUrl, open_id, return_url, appkey);
                    }
                    if (scenen == "SCENE_UNBIND")
                    {
                        return FDUnbindWeChatUser(userUrl, appkey);
                    }
                    break;
            }
            // This is reached for unmatched actions and for scene branches that break. The two
            // trailing arguments are passed as null.
            return DoAction(action, scenen, auth_code, method, userUrl, open_id, return_url, appkey, null, null);
        }
        #endregion
    }
}
