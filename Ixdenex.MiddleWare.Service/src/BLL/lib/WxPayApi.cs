/*
 * Every public call goes through Call, which fills the gateway's fixed fields into the caller's
 * WxPayData, signs it, posts it as XML and parses the XML reply. The caller's object is changed in
 * place. appid, mch_id, sub_mch_id, nonce_str and sign are overwritten on each call, so a reused
 * object is signed again with a fresh nonce. Calls to the /secapi/ paths send the client
 * certificate. Micropay and facepay also carry the client IP.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Ixdenex.MiddleWare.Service.BLL.lib
{
    /// <summary>
    /// Calls of the WeChat Pay v2 gateway as the helpers in business/ and Wechat/business/ make
    /// them. Every
    /// call runs for one branch in service-provider mode: appid/mch_id of WxPayConfig, sub_appid and
    /// sub_mch_id (the face-pay one when asked) of the branch's WechatMchInfo; the host follows
    /// WxPayConfig.NetWork, whose switch DoMainTest is told each call's outcome.
    /// </summary>
    public class WxPayApi
    {
        /// <summary>
        /// Call's last three flags are: use the face-pay sub-merchant, send the client certificate,
        /// and add spbill_create_ip when it is unset.
        /// </summary>
        public static WxPayData Micropay(string branchNo, WxPayData inputObj, int timeOut, bool isFacePay)
        {
            return Call(branchNo, "/pay/micropay", inputObj, timeOut, isFacePay, false, true);
        }

        public static WxPayData Facepay(string branchNo, WxPayData inputObj, int timeOut)
        {
            return Call(branchNo, "/pay/facepay", inputObj, timeOut, true, false, true);
        }

        public static WxPayData OrderQuery(string branchNo, WxPayData inputObj, int timeOut, bool isFacePay)
        {
            return Call(branchNo, "/pay/orderquery", inputObj, timeOut, isFacePay, false, false);
        }

        public static WxPayData Reverse(string branchNo, WxPayData inputObj, int timeOut, bool isFacePay)
        {
            return Call(branchNo, "/secapi/pay/reverse", inputObj, timeOut, isFacePay, true, false);
        }

        public static WxPayData Refund(string branchNo, WxPayData inputObj, int timeOut, bool isFacePay)
        {
            return Call(branchNo, "/secapi/pay/refund", inputObj, timeOut, isFacePay, true, false);
        }

        public static WxPayData RefundQuery(string branchNo, WxPayData inputObj, int timeOut, bool isFacePay)
        {
            return Call(branchNo, "/pay/refundquery", inputObj, timeOut, isFacePay, false, false);
        }

        public static WxPayData UnifiedOrder(string branchNo, WxPayData inputObj, int timeOut)
        {
            // notify_url and spbill_create_ip are filled in only when missing, so values the
            // caller set are kept. Because the IP is handled here, Call is not asked to add it.
            if (!inputObj.IsSet("notify_url"))
            {
                inputObj.SetValue("notify_url", WxPayConfig.NOTIFY_URL);
            }
            if (!inputObj.IsSet("spbill_create_ip"))
            {
                inputObj.SetValue("spbill_create_ip", WxPayConfig.IP);
            }
            return Call(branchNo, "/pay/unifiedorder", inputObj, timeOut, false, false, false);
        }

        public static WxPayData AuthCodeToOpenid(string branchNo, WxPayData inputObj, int timeOut, bool isFacePay)
        {
            return Call(branchNo, "/tools/authcodetoopenid", inputObj, timeOut, isFacePay, false, false);
        }

        /// <summary>Face-pay SDK authorisation of a store's device (the face-pay app host, not the pay gateway).</summary>
        public static WxPayData get_wxpayface_authinfo(string storeId, WxPayData inputObj, int timeOut)
        {
            // now is whole seconds since the Unix epoch. Call still adds appid, mch_id and
            // sub_mch_id. The store id takes the place of the branch number in the WechatMchInfo
            // lookup.
            inputObj.SetValue("now", GenerateTimeStamp());
            inputObj.SetValue("version", "1");
            inputObj.SetValue("sign_type", "MD5");
            // A full URL: Call sends any path starting with "http" as it is, without Host().
            return Call(storeId, "https://payapp.weixin.qq.com/face/get_wxpayface_authinfo", inputObj, timeOut, true, false, false);
        }

        public static string GenerateOutTradeNo()
        {
            // MCHID, then 14 digits of local time (yyyyMMddHHmmss), then three digits from 000 to
            // 998, since Next(999) never returns 999.
            return WxPayConfig.MCHID + DateTime.Now.ToString("yyyyMMddHHmmss") + new Random().Next(999).ToString("000");
        }

        public static string GenerateTimeStamp()
        {
            // Convert.ToInt64 rounds the fractional seconds to the nearest whole second rather
            // than cutting them off.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
        }

        public static string GenerateNonceStr()
        {
            // 32 hex characters with no dashes, new on each call.
            return Guid.NewGuid().ToString("N");
        }

        private static WxPayData Call(string branchNo, string path, WxPayData inputObj, int timeOut, bool isFacePay, bool useCert, bool withClientIp)
        {
            WechatMchInfo mch = WxPayConfig.GetWechatMch(branchNo);
            inputObj.SetValue("appid", WxPayConfig.APPID);
            inputObj.SetValue("mch_id", WxPayConfig.MCHID);
            // When the branch has no app id, sub_appid is left as it is, so a value set earlier on
            // the same object remains.
            if (!string.IsNullOrEmpty(mch.app_id))
            {
                inputObj.SetValue("sub_appid", mch.app_id);
            }
            // The face-pay sub-merchant is used only when it is asked for and configured. For
            // example, isFacePay true with an empty face_mch_id falls back to mch_id.
            inputObj.SetValue("sub_mch_id", isFacePay && !string.IsNullOrEmpty(mch.face_mch_id) ? mch.face_mch_id : mch.mch_id);
            if (withClientIp && !inputObj.IsSet("spbill_create_ip"))
            {
                inputObj.SetValue("spbill_create_ip", WxPayConfig.IP);
            }
            inputObj.SetValue("nonce_str", GenerateNonceStr());
            // Signing must follow every SetValue above, because MakeSign covers all non-empty
            // values present. A field added after this line would not match the sign.
            inputObj.SetValue("sign", inputObj.MakeSign());

            string response;
            try
            {
                // Only a WebException reports a failure to DoMainTest. An XML or signature error
                // raised by FromXml below is not reported there and passes straight to the caller.
                response = Post(inputObj.ToXml(), path.StartsWith("http") ? path : Host() + path, useCert, timeOut);
                WxPayConfig.DoMainTest(true);
            }
            catch (WebException)
            {
                WxPayConfig.DoMainTest(false);
                throw;
            }
            var result = new WxPayData();
            result.FromXml(response);
            return result;
        }

        private static string Host()
        {
            // Any NetWork value other than "HKNET" uses the main host.
            return WxPayConfig.NetWork == "HKNET" ? "https://apihk.mch.weixin.qq.com" : "https://api.mch.weixin.qq.com";
        }

        private static string Post(string xml, string url, bool useCert, int timeOutSeconds)
        {
            X509Certificate2 certificate = null;
            if (useCert)
            {
                // The path is relative to the application's base directory. The certificate is
                // loaded from the file on each certificate call and is not kept.
                string certPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, WxPayConfig.SSLCERT_PATH);
                certificate = new X509Certificate2(certPath, WxPayConfig.SSLCERT_PASSWORD);
            }
            return OkPaySDK.HttpService.Post(xml, url, timeOutSeconds, certificate);
        }
    }
}
