/*
 * Builds a mobile deep link that opens an OAuth app-authorization page, carrying store identifiers
 * in its state, and can render that link as a QR bitmap. Both public builders strip a
 * three-character prefix from the serial, put serial, branch and shop ids into a hand-built JSON
 * text, Base64 it, wrap it with the callback URL and app id in a serialized object, percent-escape
 * that, and append it as state. The QR builder repeats these steps and hands the finished URL to
 * GenerateQRCode. The two static fields are set once in the static constructor and read by both
 * builders.
 */
using System;
using System.Drawing;
using System.Text;
using Newtonsoft.Json;
using QRCoder;

namespace Ixdenex.MiddleWare.Business
{
    public static class AliCouponBizHelper
    {
        /// <summary>
        /// Inserted twice: as app_id in the outer URL and as isvAppId inside the state object.
        /// </summary>
        private static string _isvAppId;
        /// <summary>
        /// Sent only as redirectUri inside the state object; the outer URL carries its own fixed
        /// redirect_uri.
        /// </summary>
        private static string _authCallbackUrl;

        static AliCouponBizHelper()
        {
            _isvAppId = "YOUR_ALIPAY_ISV_APP_ID";
            _authCallbackUrl = "http://coupon.example:8089/NoticeDataApi/SuperCouponIndex.html";
        }

        /// <summary>
        /// 生成神券授权url
        /// </summary>
        /// <param name="serialNo">门店机器码</param>
        /// <param name="branchNo">门店编码</param>
        /// <param name="aliShopId">支付宝门店ID</param>
        /// <returns></returns>
        public static string GetGodCouponAuthUrl(string serialNo, string branchNo, string aliShopId)
        {
            //入参校验
            if (string.IsNullOrEmpty(serialNo))
            {
                return string.Empty;
            }
            // Keeps Substring(3) below from throwing; a serial of exactly three characters passes
            // and becomes empty.
            if (serialNo.Length < 3)
            {
                return string.Empty;
            }

            //去掉前缀
            serialNo = serialNo.Substring(3);
            string[] rightsArray = new string[]
            {
                "auth_base",
            };
            // Example: serialNo "ABC123" becomes "123" and is stored under serial_no before the
            // JSON bytes are Base64-encoded.
            var byteMessage = Encoding.UTF8.GetBytes($"{{\"redirect\":\"redirect.html\",\"serial_no\":\"{serialNo}\",\"branchNo\":\"{branchNo}\",\"aliShopId\":\"{aliShopId}\"}}");
            var base64encryMsg = Convert.ToBase64String(byteMessage);
            // Json.NET keeps the anonymous property names as written, so the Base64 text ends up
            // at agentOpParam.state.
            var encryMsg = JsonConvert.SerializeObject(new { platformCode = "O", taskType = "INTERFACE_AUTH", agentOpParam = new { redirectUri = _authCallbackUrl, appTypes = rightsArray, isvAppId = _isvAppId, state = base64encryMsg } });
            // Percent-encodes the whole JSON so it stays one value after the already-escaped
            // "state%3D" in the nested url parameter.
            var escapeMsg = Uri.EscapeDataString(encryMsg);

            // The page URL is percent-encoded as the url parameter, so its own redirect_uri is
            // escaped twice (%253A).
            return $"alipays://platformapi/startapp?appId=20000067&forceLogout=1&url=https%3A%2F%2Fopenauth.alipay.com%2Foauth2%2FpublicAppAuthorize.htm%3Fapp_id%3D{_isvAppId}%26redirect_uri%3Dhttps%253A%252F%252Fnotice.example%252Fvip%252Fnotice%252F%26scope%3Dauth_base%26state%3D{escapeMsg}";
        }

        /// <summary>
        /// 生成神券授权URL的二维码图
        /// </summary>
        /// <param name="serialNo">门店机器码</param>
        /// <param name="branchNo">门店编码</param>
        /// <param name="aliShopId">支付宝门店ID</param>
        /// <returns></returns>
        public static Bitmap GetGodCouponAuthQrCode(string serialNo, string branchNo, string aliShopId)
        {
            //入参校验
            if (string.IsNullOrEmpty(serialNo))
            {
                return null;
            }
            if (serialNo.Length < 3)
            {
                return null;
            }
            
            //去掉前缀
            serialNo = serialNo.Substring(3);
            string[] rightsArray = new string[]
            {
                "auth_base",
            };
            var byteMessage = Encoding.UTF8.GetBytes($"{{\"redirect\":\"redirect.html\",\"serial_no\":\"{serialNo}\",\"branchNo\":\"{branchNo}\",\"aliShopId\":\"{aliShopId}\"}}");
            var base64encryMsg = Convert.ToBase64String(byteMessage);
            var encryMsg = JsonConvert.SerializeObject(new { platformCode = "O", taskType = "INTERFACE_AUTH", agentOpParam = new { redirectUri = _authCallbackUrl, appTypes = rightsArray, isvAppId = _isvAppId, state = base64encryMsg } });
            var escapeMsg = Uri.EscapeDataString(encryMsg);

            string url = $"alipays://platformapi/startapp?appId=20000067&forceLogout=1&url=https%3A%2F%2Fopenauth.alipay.com%2Foauth2%2FpublicAppAuthorize.htm%3Fapp_id%3D{_isvAppId}%26redirect_uri%3Dhttps%253A%252F%252Fnotice.example%252Fvip%252Fnotice%252F%26scope%3Dauth_base%26state%3D{escapeMsg}";

            // One pixel per module instead of the default 20, so each QR module is a single pixel.
            return GenerateQRCode(url, 1);
        }

        /// <summary>
        /// 生成二维码
        /// </summary>
        /// <param name="content">内容</param>
        /// <param name="pixelsPerModule">密度(20)</param>
        /// <returns></returns>
        public static Bitmap GenerateQRCode(string content, int pixelsPerModule = 20)
        {
            // Generator and data are disposed here; the returned Bitmap belongs to the caller, who
            // must dispose it. ECC level L trades error correction for the most capacity.
            using (QRCodeGenerator qrGenerator = new QRCodeGenerator())
            using (QRCodeData qrCodeData = qrGenerator.CreateQrCode(content, QRCodeGenerator.ECCLevel.L))
            using (QRCode qrCode = new QRCode(qrCodeData))
            {
                return qrCode.GetGraphic(pixelsPerModule);
            }
        }
    }
}
