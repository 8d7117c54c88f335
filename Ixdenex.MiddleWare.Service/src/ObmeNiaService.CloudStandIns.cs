using System;
using System.Collections.Specialized;
using System.IO;
using Ixdenex.Alipay.Trade;
using Ixdenex.MiddleWare.Service.BLL;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// Members the REST requests of ObmeNiaService call on their own class. Three kinds: readers of
    /// a request body; the WeChat menu/JS-API, hospital and pay-channel clouds, which are not rebuilt
    /// (stand-ins that answer the callers' own failure reply, never success); and store logic whose
    /// body is not part of this source and whose callers don't show what it does, which fails with
    /// NotSupportedException naming itself (the callers catch and log it).
    /// </summary>
    public partial class ObmeNiaService
    {
        /// <summary>The Shanxi medical-care middleware (SXMM requests), on SXMMInterface.</summary>
        private static readonly SxMiddleWareApp _sxMiddleWareApp = new SxMiddleWareApp();

        /// <summary>A form-encoded request body (its text is read as JSON by the caller).</summary>
        private static object GetDataFromParams(Stream stream)
        {
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        // The WeChat menu/JS-API and login cloud (the FD* requests): a stand-in, not rebuilt.
        private static string WeChatCloudUnavailable(string name)
        {
            return JsonConvert.SerializeObject(new { success = false, msg = name + ": WeChat cloud not available" });
        }

        /// <summary>The WeChat auth code decoder (cloud stand-in): "" so the caller refuses the code.</summary>
        private static string DecodeAuthCode(string code) { return ""; }
        private static string FDGetApiUrlList() { return WeChatCloudUnavailable("FDGetApiUrlList"); }
        private static string FDGetApiUrl(string authCode, string method, string userUrl) { return WeChatCloudUnavailable("FDGetApiUrl"); }
        private static string FDApiQuery(string key, int arg1, int arg2, int arg3, int arg4, int arg5, int arg6, string extra) { return WeChatCloudUnavailable("FDApiQuery"); }
        private static string FDApiQueryDetail(string key, int arg1, int arg2, int arg3, int arg4, int arg5, int arg6, string extra) { return WeChatCloudUnavailable("FDApiQueryDetail"); }
        private static string FDCheckConfig(string scenen, string authCode) { return WeChatCloudUnavailable("FDCheckConfig"); }
        private static string FDCreateMenus(string scenen, string authCode, string method, string userUrl, string openId, string returnUrl, string appkey) { return WeChatCloudUnavailable("FDCreateMenus"); }
        private static void FDDelMenus(string scenen, string authCode, string method) { throw new NotSupportedException("FDDelMenus: WeChat cloud not available"); }
        private static string FDGetConfig(string authCode, string openId, string userUrl, string returnUrl) { return WeChatCloudUnavailable("FDGetConfig"); }
        private static string FDGetConfigByToken(string scenen, string authCode, string method, string userUrl, string openId, string returnUrl, string appkey) { return WeChatCloudUnavailable("FDGetConfigByToken"); }
        private static string FDGetJsApi16AuthUrl(string scenen, string authCode, string method, string userUrl) { return WeChatCloudUnavailable("FDGetJsApi16AuthUrl"); }
        private static string FDGetJsApiSign(string scenen, string authCode) { return WeChatCloudUnavailable("FDGetJsApiSign"); }
        private static string FDGetMenus(string scenen, string authCode) { return WeChatCloudUnavailable("FDGetMenus"); }
        private static string FDGetOpenIdByCode(string scenen, string authCode) { return WeChatCloudUnavailable("FDGetOpenIdByCode"); }
        private static string GetSetMeal(string scenen, string authCode, string method, string userUrl, string openId, string returnUrl) { return WeChatCloudUnavailable("GetSetMeal"); }
        private static string FDGetWeChatUserInfo(string scenen, string authCode) { return WeChatCloudUnavailable("FDGetWeChatUserInfo"); }
        private static string FDLoginByWeChat(string authCode, string appkey) { return WeChatCloudUnavailable("FDLoginByWeChat"); }
        private static string FDBindWeChatUser(string method, string userUrl, string openId, string returnUrl, string appkey) { return WeChatCloudUnavailable("FDBindWeChatUser"); }
        private static string FDUnbindWeChatUser(string userUrl, string appkey) { return WeChatCloudUnavailable("FDUnbindWeChatUser"); }
        private static string DoAction(string action, string scenen, string authCode, string method, string userUrl, string openId, string returnUrl, string appkey, object arg1, object arg2) { return WeChatCloudUnavailable("DoAction"); }

        // The pay channels 1 to 3 of PayChannel (cloud stand-ins): not paid.
        private static W82OrderResult PayChannelUnavailable(string name)
        {
            return new W82OrderResult { State = -1, Desc = name + ": pay channel not available" };
        }

        private static W82OrderResult Channel1SubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string cashierNo, string branchNo, string terminalId, string itemStr) { return PayChannelUnavailable("Channel1SubmitOrderAndPay"); }
        private static W82OrderResult Channel2SubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string cashierNo, string branchNo, string terminalId, string itemStr) { return PayChannelUnavailable("Channel2SubmitOrderAndPay"); }
        private static W82OrderResult Channel3SubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string cashierNo, string branchNo, string terminalId, string itemStr) { return PayChannelUnavailable("Channel3SubmitOrderAndPay"); }

        /// <summary>The encrypted reply of the item requests; its cipher is not part of this source.</summary>
        private static string CipherText(object reply) { throw new NotSupportedException("ObmeNiaService.CipherText"); }

        // Store logic whose body is not part of this source.
        private static object BackYoukeApply(NameValueCollection columns) { throw new NotSupportedException("ObmeNiaService.BackYoukeApply"); }
        private static object BackYoukeChangeAddress(NameValueCollection columns) { throw new NotSupportedException("ObmeNiaService.BackYoukeChangeAddress"); }
        private static object MasterRecognitionForAddress(NameValueCollection columns) { throw new NotSupportedException("ObmeNiaService.MasterRecognitionForAddress"); }
        private static string BackNull(string csign, string timestamp) { throw new NotSupportedException("ObmeNiaService.BackNull"); }
        private static object SaveVipSaleData(string body) { throw new NotSupportedException("ObmeNiaService.SaveVipSaleData"); }
        private static string FrontErrorAction(string data, string adminid, string adminname) { throw new NotSupportedException("ObmeNiaService.FrontErrorAction"); }
        private static string IxdenexAction(string key, string data, string adminid, string adminname, string customerid, string customername, string partnerid, string partnername, object arg1, object arg2) { throw new NotSupportedException("ObmeNiaService.IxdenexAction"); }
        private static object GetOrderDetails(string orderToken) { throw new NotSupportedException("ObmeNiaService.GetOrderDetails"); }
        private static object GetHelpOrderDetails(string orderToken) { throw new NotSupportedException("ObmeNiaService.GetHelpOrderDetails"); }
        private static object ReportEdit(string dflt, string sheetType, string sheetData, string userCode, string pass, string ip, string mac, bool specialRequire, string inputData) { throw new NotSupportedException("ObmeNiaService.ReportEdit"); }
        private static object ReportEditApprove(string sheetType, string inputData, bool specialRequire, string userCode) { throw new NotSupportedException("ObmeNiaService.ReportEditApprove"); }
        private static object ReportQueryAPP(string sheetType, int pageSize, string inputData, string inputType, string key, string dflt) { throw new NotSupportedException("ObmeNiaService.ReportQueryAPP"); }
    }
}
