using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Web;
using Ixdenex.MiddleWare.Models;
using Newtonsoft.Json;

// The classes the REST requests of ObmeNiaService (src/ObmeNiaService*.cs, AppService.svc.cs) call.
// Store logic whose body is not part of this source and whose callers don't show what it does
// fails with NotSupportedException naming itself (the requests catch and log it); the response
// ciphers of the app protocol are not part of it either, so they fail the same way; outside
// clouds and sign-in services answer the callers' own failure reply.
namespace Ixdenex.MiddleWare.Service
{
    /// <summary>The caller of the app requests (user-centre, statistics-centre and staff calls).</summary>
    public class AndroidInfo
    {
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string TM_CODE { get; set; }
    }

    /// <summary>The app's business requests (parcels, accounts) and the item requests of the POS/app.</summary>
    public class ObmeNiaBLL
    {
        /// <summary>The name of the BT web service the POSWEB and MALLAPP requests are forwarded to.</summary>
        public const string SRV_BTWeb = "SRV_BTWeb";

        private readonly AndroidInfo appInfo;

        public ObmeNiaBLL(AndroidInfo appInfo)
        {
            this.appInfo = appInfo;
        }

        public object AndroidAccountMessage(string parameter) { throw new NotSupportedException("ObmeNiaBLL.AndroidAccountMessage"); }
        public object BangDingBaoGuoState(string json) { throw new NotSupportedException("ObmeNiaBLL.BangDingBaoGuoState"); }
        public object BangDingBaoGuoSureFunc(string json) { throw new NotSupportedException("ObmeNiaBLL.BangDingBaoGuoSureFunc"); }
        public object BindExpressQueryPacToUser(string parameter) { throw new NotSupportedException("ObmeNiaBLL.BindExpressQueryPacToUser"); }
        public object CheckBaoGuoMessage(string parameter) { throw new NotSupportedException("ObmeNiaBLL.CheckBaoGuoMessage"); }

        /// <summary>
        /// The fields of an item request: a JSON object body, or a form body ("a=1&amp;b=2");
        /// null for an empty body.
        /// </summary>
        public static NameValueCollection GetItemByStream(Stream stream)
        {
            string text;
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                text = reader.ReadToEnd();
            if (string.IsNullOrWhiteSpace(text))
                return null;
            text = text.Trim();
            if (!text.StartsWith("{"))
                return HttpUtility.ParseQueryString(text);
            var fields = new NameValueCollection();
            foreach (var p in Newtonsoft.Json.Linq.JObject.Parse(text).Properties())
                fields[p.Name] = p.Value.Type == Newtonsoft.Json.Linq.JTokenType.String ? (string)p.Value : p.Value.ToString(Formatting.None);
            return fields;
        }

        public static string CallMobileForItemInfoApp1(SelfPosType type, string storeId, string itemNo) { throw new NotSupportedException("ObmeNiaBLL.CallMobileForItemInfoApp1"); }
        public static string ItemInfoTOPS(string operation, SelfPosType type, string machId, string vipNo, string itemNo) { throw new NotSupportedException("ObmeNiaBLL.ItemInfoTOPS"); }
        public static string GetItemPrice(SelfPosType type, string storeId, string itemNo, string memberNo, string buyNumber) { throw new NotSupportedException("ObmeNiaBLL.GetItemPrice"); }
        public static string GetItemPricePOS(SelfPosType type, string machId, string itemNo, string memberNo) { throw new NotSupportedException("ObmeNiaBLL.GetItemPricePOS"); }

        // The BT web (cloud) forwards: a stand-in, not rebuilt; the caller gets its failure reply.
        public static string CallMobileForLcalSale(string service, SelfPosType type, string json, string userNo, string password, string operation, string extra)
        {
            return JsonConvert.SerializeObject(new { result = false, info = service + ": not available" });
        }

        public static string CallMobileSale(string service, SelfPosType type, string json, string civilid, string cloudUserId)
        {
            return JsonConvert.SerializeObject(new { result = false, info = service + ": not available" });
        }
    }

    /// <summary>The statistics centre's account requests.</summary>
    public class S2AccountHandler
    {
        public S2AccountHandler(AndroidInfo appInfo) { }
        public object IxdenexAccountCenterCategory(string parameter) { throw new NotSupportedException("S2AccountHandler.IxdenexAccountCenterCategory"); }
    }

    /// <summary>The activity requests (address check).</summary>
    public class HuoDongBusiness
    {
        public HuoDongBusiness(AndroidInfo appInfo) { }
        public object VerificationForAddress(string parameter) { throw new NotSupportedException("HuoDongBusiness.VerificationForAddress"); }
    }

    /// <summary>The van drivers' delivery requests.</summary>
    public class VanDeliveryHandler
    {
        public VanDeliveryHandler(object appInfo) { }
        public object ValidateVerifyCode(NameValueCollection columns, string visionName) { throw new NotSupportedException("VanDeliveryHandler.ValidateVerifyCode"); }
    }

    /// <summary>The shop's images for the app.</summary>
    public class ShopMerchant
    {
        public Bitmap GetShopImgCH(string appcode, string shopCode) { throw new NotSupportedException("ShopMerchant.GetShopImgCH"); }
    }

    public static class ShopMerchantImageHelper
    {
        /// <summary>A picture as PNG, in base64 (the "base64" field of the reply).</summary>
        public static string BitmapToBytes(Bitmap bitmap)
        {
            using (var ms = new MemoryStream())
            {
                bitmap.Save(ms, ImageFormat.Png);
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }

    /// <summary>The app protocol's ciphers (replies and codes); not part of this source.</summary>
    public static class Unique
    {
        public static string EncryptString(string text) { throw new NotSupportedException("Unique.EncryptString"); }
    }

    public static class EncryptHelper
    {
        public static byte[] AesBackByteStr(object reply) { throw new NotSupportedException("EncryptHelper.AesBackByteStr"); }
    }

    public static class DESEncrypt
    {
        public static string Decrypt(string text) { throw new NotSupportedException("DESEncrypt.Decrypt"); }
    }

    public static class OrderEncrypt
    {
        public static string Decrypt(string text) { throw new NotSupportedException("OrderEncrypt.Decrypt"); }
    }

    /// <summary>The pay-code and item-list conversions of NewPay.</summary>
    public static class PublicTool
    {
        /// <summary>The two-letter channel prefix of a pay code ("JH" for JHCP codes).</summary>
        public static string GetBarcodePrefix(string barcode)
        {
            return barcode.Length < 2 ? barcode : barcode.Substring(0, 2);
        }

        public static string GetPayBarcode(string code) { throw new NotSupportedException("PublicTool.GetPayBarcode"); }
        public static string ConvertAlipayItems(string items) { throw new NotSupportedException("PublicTool.ConvertAlipayItems"); }
        public static string ConvertWechatItems(string items) { throw new NotSupportedException("PublicTool.ConvertWechatItems"); }
        public static string ConvertOrderItems(string items) { throw new NotSupportedException("PublicTool.ConvertOrderItems"); }
        public static string ConvertChannelItems(string items) { throw new NotSupportedException("PublicTool.ConvertChannelItems"); }
    }

    /// <summary>The shared helpers of the app scan requests.</summary>
    public static class Common
    {
        /// <summary>A reply text deflated, in base64.</summary>
        public static string GetDeflateString(string text)
        {
            using (var ms = new MemoryStream())
            {
                using (var deflate = new DeflateStream(ms, CompressionMode.Compress))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
                    deflate.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string GetItemPluUrl(string itemNo, int kind) { throw new NotSupportedException("Common.GetItemPluUrl"); }

        /// <summary>
        /// The "category" names of IxdenexActionBackByte. Their texts are not part of this source:
        /// the ones whose comments give a php request number take it, the others their own name.
        /// </summary>
        public static class Int32Helper
        {
            public const string VanDriverValidateVerifyCode = "VanDriverValidateVerifyCode";
            public const string P_QueryBaoGuoStateRequest = "P_QueryBaoGuoStateRequest";
            public const string ExpressSureFunc = "ExpressSureFunc";
            public const string BindExpressQueryPacToUser = "BindExpressQueryPacToUser";
            public const string Tg_CheckBaoGuo_QueryInfo = "Tg_CheckBaoGuo_QueryInfo";
            public const string BangdingYoukeApplyAtShow = "1101";
            public const string MaintainYoukeAddressAtShow = "1104";
            public const string MasterRecognitionForAddress = "1114";
            public const string VerificationForAddress = "1105";
        }
    }

    /// <summary>The historical price of an item for a return.</summary>
    public static class PriceHandler
    {
        public static bool ReGetItemPrice(string itemNo, string storeId, string returnDate, out object table) { throw new NotSupportedException("PriceHandler.ReGetItemPrice"); }
    }

    /// <summary>
    /// The cloud user check of the MALLAPP requests (WWS service): a stand-in that always refuses.
    /// </summary>
    public static class GlobalUserHelper
    {
        public static bool CheckWWSService(SelfPosType type, string civilid, string cloudUserId) { return false; }
    }

    /// <summary>The app scan query's pay settings (store options).</summary>
    public class PayConfigHelper
    {
        public static PayConfigHelper Current { get { return new PayConfigHelper(); } }

        /// <summary>The official (direct) pay channels: option "OfficialPay", "1" when open.</summary>
        public string OfficialPay { get { return GlobalHelper._Global.GetSysOptionValue("OfficialPay", null); } }

        /// <summary>The aggregate (cloud) pay: option "EnableAggregate", "1" when open.</summary>
        public bool EnableAggregate { get { return GlobalHelper._Global.GetSysOptionValue("EnableAggregate", "0") == "1"; } }

        /// <summary>The aggregate pay cloud's order query (stand-in): never paid.</summary>
        public TigerPayResult QueryOrder(bool isRefund, string selfPosNo, string guid, string source, string uuid, string bussinessNo, string remark, string extra)
        {
            return new TigerPayResult { State = PayResultState.Fail, Desc = "aggregate pay cloud not available" };
        }
    }

    public static class PayConfigExtensions
    {
        /// <summary>An option's text as a switch: "1" or "true" is on.</summary>
        public static bool ToBool(this string value)
        {
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>The REST refund query's extension settings (one platform only).</summary>
    public static class ExtendMethods
    {
        public static object GetExtendDict(Ixdenex.MiddleWare.Business.GlobalHelper global, string payType, string scope, string kind) { throw new NotSupportedException("ExtendMethods.GetExtendDict"); }
    }

    /// <summary>The OMC's register records of the computers.</summary>
    public static class TigerDACCall
    {
        public static void DeleteComputerRegisterRecord(string connectionString, string identity) { throw new NotSupportedException("TigerDACCall.DeleteComputerRegisterRecord"); }
    }

    /// <summary>The app's login-free sign-in checks: a sign-in service stand-in that always refuses.</summary>
    public static class VerifyTool
    {
        public static readonly MiddleWareConfig iMiddleWareConfig = new MiddleWareConfig();

        public class MiddleWareConfig
        {
            public TigerResult TempVerifysign(TempVerifysignEntity entity) { return Refused(); }
            public TigerResult VerifySession(VerifySession session) { return Refused(); }

            private static TigerResult Refused()
            {
                return new TigerResult { RtnCode = -1, RtnFlag = false, RtnMsg = "Verification failed." };
            }
        }
    }

    /// <summary>The app login's record (database kind, name and user), kept in the service log.</summary>
    public class DataThread
    {
        public void AppSaveData(string value)
        {
            GlobalHelper.Logger.SaveLog("AppLogin", value);
        }
    }

    public static class CommonService
    {
        public static string GetDatabaseInfo(Ixdenex.MiddleWare.Business.GlobalHelper global) { throw new NotSupportedException("CommonService.GetDatabaseInfo"); }
    }

    public static class CouponService
    {
        public static string GetCouponTypes() { throw new NotSupportedException("CouponService.GetCouponTypes"); }
    }

    public static class ApiServices
    {
        public static byte[] GenerateCsvBySql(string sql, string cmd, int method) { throw new NotSupportedException("ApiServices.GenerateCsvBySql"); }
    }

    public static class SheetHandler
    {
        public static string SheetEdit(string sheetDataXml, string clientVersion, string deviceNo, string operId, string notifyId, string clientType, bool isModify, string sheetNo) { throw new NotSupportedException("SheetHandler.SheetEdit"); }
        public static string SheetApprove(string packid, string operid, bool isapprove, string refusereason) { throw new NotSupportedException("SheetHandler.SheetApprove"); }
    }

    /// <summary>The item rows of a self-pos order ("OrderInfo").</summary>
    public class ItemInfo
    {
        public string ItemName { get; set; }
        public string ItemSortId { get; set; }
        public decimal ItemPrice { get; set; }
        public decimal ItemCount { get; set; }
    }

    /// <summary>The coupon-redeem request's fields (DZQUsedzqCalc).</summary>
    public class DZQUsedzqCalcParam
    {
        public string branchNo { get; set; }
        public string dzqNo { get; set; }

        /// <summary>
        /// The follow-up of a redeem, run on its own thread; its body (the store's own update) is
        /// not part of this source. It must not throw on that thread, so it logs that it did nothing.
        /// </summary>
        public void DzqUsedzqCalcUpdateExphandler()
        {
            Ixdenex.MiddleWare.Business.LogService.Logger.WriteErrorLog("DZQUsedzqCalc", "DzqUsedzqCalcUpdateExphandler not supported: " + branchNo + "," + dzqNo);
        }
    }

    /// <summary>The Shanxi medical-care middleware's readiness, on SXMMInterface (the requests call SXMMInterface itself).</summary>
    public class SxMiddleWareApp
    {
        private static Ixdenex.MiddleWare.Business.TigerV61.SXMMInterface Api
        {
            get { return Ixdenex.MiddleWare.Business.TigerV61.SXMMInterface.Instance; }
        }

        /// <summary>Ready when its settings are loaded and the branch is registered.</summary>
        public bool TestSxMiddleWareApp(string branchNo)
        {
            return Api.Init && Api.CheckRegistion(branchNo);
        }

    }

    /// <summary>
    /// Stand-in for the aggregate pay cloud's direct channel, which is not part of this source and
    /// is not rebuilt: never paid.
    /// </summary>
    public static class AggregatePayHelper
    {
        public static Ixdenex.Alipay.Trade.W82OrderResult SubmitOrderAndPay(string orderNo, string orderName, decimal amount, string payCode, string codeType, string fCode, string assistCode, string items)
        {
            return new Ixdenex.Alipay.Trade.W82OrderResult { State = -1, Desc = "AggregatePayHelper: pay cloud not available" };
        }
    }
}

namespace Ixdenex.MiddleWare.Service.AppCommon
{
    /// <summary>The app's card-pay and item-bag requests.</summary>
    public static class Manager
    {
        public static object GetCardPayInfo(string memberCode) { throw new NotSupportedException("AppCommon.Manager.GetCardPayInfo"); }
        public static object GetItemBag() { throw new NotSupportedException("AppCommon.Manager.GetItemBag"); }
    }
}

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>The members' points.</summary>
    public static class Jifen
    {
        public static object GetMerberJifen(string memberNumber) { throw new NotSupportedException("BLL.Jifen.GetMerberJifen"); }
    }
}

namespace Ixdenex.MiddleWare.Service.BLL.Open
{
    /// <summary>The open platform's online check (the refund query of one platform).</summary>
    public class API
    {
        public string _App_Service_OnLine(object extend) { throw new NotSupportedException("BLL.Open.API._App_Service_OnLine"); }
    }
}
