/*
 * Routes WeChat Pay calls from the cashier layer to the business pay classes: barcode and face
 * pay, orders placed without a customer code, queries, cancels, refunds, refund queries,
 * face-device authorization and auth-code-to-openid lookup. Before each call it turns object
 * arguments into strings and decimal amounts into integers by multiplying by 100. Where a code or
 * trade number carries a "?WXPAY…" style marker, it first splits that text into branch, code or
 * trade number, and a face-pay flag. PrintOrder2 runs the receipt path through the one static
 * RecieptPainter: ParseOrder, then Draw, then an upload tied to the payer openid and WeChat trade
 * number. The painter's static constructor measures the fonts once, which fixes the line heights,
 * image width and column counts used by every later drawing.
 */
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.Service.BLL.Wechat
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Ixdenex.MiddleWare.Business;
    using Ixdenex.MiddleWare.Service.CloudPay;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Stateless static helper; the only shared field is the painter below.
    /// </summary>
    internal class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// One shared painter for every PrintOrder2 call; its instance methods read only static
        /// fields set in the static constructor, so the instance carries no per-receipt state.
        /// </summary>
        private static RecieptPainter recieptPainter = new RecieptPainter();
        #region 判断支付类型条码是否为微信
        /// <summary>
        /// 判断支付条码是否为微信支付
        /// </summary>
        public static bool IsFacePay(object userBarcode)
        {
            // userBarcode is cast to string, so a non-string argument throws InvalidCastException
            // and a null throws on Contains. Any one of the four markers makes the code count as
            // marked.
            if (((string)userBarcode).Contains("?WXPAY-"))
                return true;
            if (((string)userBarcode).Contains("?WXPAYFACE-"))
                return true;
            if (((string)userBarcode).Contains("?WX3PAY-"))
                return true;
            if (((string)userBarcode).Contains("?WXPAYFACE"))
                return true;
            return false;
        }
        #endregion
        #region WechatSubmitOrderAndPay
        /// <summary>
        /// 微信付款码付款
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82OrderResult Wechat1SubmitOrderAndPay(object sheetNO, object subject, decimal sheetAmt, object userBarcode, object branchNo, object terminalID, object itemInfo, bool isFaceDriverBarCodePay = false)
        {
            // Call details are logged only while the clock is earlier than the fixed cutoff in
            // this comparison; after it, this method logs nothing.
            if (DateTime.Now < DateTime.Parse("2020-01-01"))
            {
                GlobalHelper.WriterErrorLogToDataBase("Wechat1SubmitOrderAndPay", string.Concat(new object[] { "sheetNO:", sheetNO, ",userBarcode:", userBarcode, ",sheetAmt:", sheetAmt }));
            }
            // Each marked form is split on its own separator: the text before the separator goes
            // in as openid and the text after it as face_code. Text after a second separator is
            // dropped, and a code with no separator throws IndexOutOfRangeException. Amounts go
            // through Convert.ToInt32, which rounds half to even, so 12.345 becomes 1234.5 and
            // then 1234.
            if (((string)userBarcode).Contains("?WXPAY-"))
            {
                return WechatFacePayRun(branchNo, terminalID, sheetNO, subject, Convert.ToInt32(sheetAmt * 100), ((string)userBarcode).Split('^')[1], ((string[])((string)userBarcode).Split('^'))[0], itemInfo);
            }
            // This must be tested before the "?WXPAYFACE" check further down, because that looser
            // marker also matches this form, which would then be split on '@' instead of '*'.
            if (((string)userBarcode).Contains("?WXPAYFACE-"))
            {
                return WechatFacePayRun(branchNo, terminalID, sheetNO, subject, Convert.ToInt32(sheetAmt * 100), ((string)userBarcode).Split('*')[1], ((string[])((string)userBarcode).Split('*'))[0], itemInfo);
            }
            if (((string)userBarcode).Contains("?WX3PAY-"))//手工录入微信支付条码
            {
                return WechatFacePayRun(branchNo, terminalID, sheetNO, subject, Convert.ToInt32(sheetAmt * 100), ((string)userBarcode).Split(',')[1], ((string[])((string)userBarcode).Split(','))[0], itemInfo);
            }
            // Reached only by "?WXPAYFACE" codes that lack the "-" suffix; the '@' separator
            // splits them.
            if (((string)userBarcode).Contains("?WXPAYFACE"))//车驾支付微信条码
            {
                return WechatFacePayRun(branchNo, terminalID, sheetNO, subject, Convert.ToInt32(sheetAmt * 100), ((string)userBarcode).Split('@')[1], ((string[])((string)userBarcode).Split('@'))[0], itemInfo);
            }
            // A code with none of the markers is treated as an ordinary pay code.
            // isFaceDriverBarCodePay reaches the business layer only on this path; the four marked
            // paths ignore it.
            return Ixdenex.MiddleWare.Service.BLL.business.MicroPay.Run((string)branchNo, (string)terminalID, (string)sheetNO, (string)subject, Convert.ToInt32(sheetAmt * 100), (string)userBarcode, (string)itemInfo, isFaceDriverBarCodePay);
        }

        /// <summary>
        /// Funnels every face-pay path into FacePay.Run; total_fee is already scaled by 100 and
        /// each object argument must be a string.
        /// </summary>
        private static Ixdenex.Alipay.Trade.W82OrderResult WechatFacePayRun(object branchNo, object terminalID, object sheetNO, object subject, int total_fee, object face_code, object openid, object itemInfo)
        {
            return Ixdenex.MiddleWare.Service.BLL.Wechat.business.FacePay.Run((string)branchNo, (string)terminalID, (string)sheetNO, (string)subject, total_fee, (string)face_code, (string)openid, (string)itemInfo);
        }
        #endregion
        #region SubmitPartialOrdery
        /// <summary>
        /// Places an order with no customer code through NativePay.Run, using the same ×100 amount
        /// conversion as the barcode path.
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82PartialOrderResult Wechat1SubmitPartialOrdery(object sheetNO, object subject, decimal sheetAmt, object branchNo, object terminalID, object itemInfo)
        {
            return Ixdenex.MiddleWare.Service.BLL.business.NativePay.Run((string)branchNo, (string)terminalID, (string)sheetNO, (string)subject, Convert.ToInt32(sheetAmt * 100), (string)itemInfo);
        }
        #endregion
        #region QueryOrder
        /// <summary>
        /// 微信支付查询
        /// </summary>
        /// <param name="trandNo">交易号</param>
        /// <param name="sheetNo">订单号</param>
        /// <param name="isFacePay">是否是微信人脸识别支付</param>
        public static Ixdenex.Alipay.Trade.W82QueryResult Wechat1QueryOrder(object trandNo, object sheetNo, bool isFacePay = false)
        {
            // Without the marker, branch_no stays empty and the trade number is passed through
            // unchanged with the caller's isFacePay.
            string branch_no = "";
            //得到微信交易号
            if (((string)trandNo).Contains("?WXPAY-"))
            {
                // Example: "S01?WXPAY-^T_99" gives branch_no "S01?WXPAY-" and trade number "T_99".
                // The '_' then forces isFacePay true and leaves the trade number "99".
                branch_no = ((string[])((string)trandNo).Split('^'))[0];
                trandNo = ((string[])((string)trandNo).Split('^'))[1];
                // Only the second '_' segment is kept, so "T_99_X" becomes "99".
                if (System.Linq.Enumerable.Contains<char>((IEnumerable<char>)trandNo, '_'))
                {
                    isFacePay = true;
                    trandNo = ((string)trandNo).Split('_')[1];
                }
            }
            // The query resolves by trade number, with sheetNo passed alongside; isFacePay picks
            // the face-pay query on the business side.
            return Ixdenex.MiddleWare.Service.BLL.business.OrderQuery.Run(branch_no, (string)trandNo, (string)sheetNo, isFacePay);
        }

        /// <summary>
        /// 微信支付查询
        /// </summary>
        /// <param name="trandNo">交易号</param>
        /// <param name="sheetNo">订单号</param>
        /// <param name="isFacePay">是否是微信人脸识别支付</param>
        public static Ixdenex.Alipay.Trade.W82QueryResult Wechat1QueryOrder(object branchNo, object trandNo, object sheetNo, bool isFacePay = false)
        {
            // Overload for callers that already hold a plain branch and trade number; no marker
            // parsing is done.
            return Ixdenex.MiddleWare.Service.BLL.business.OrderQuery.Run((string)branchNo, (string)trandNo, (string)sheetNo, isFacePay);
        }
        #endregion
        #region CancelOrder
        /// <summary>
        /// 微信撤销订单
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82CancelResult Wechat1CancelOrder(object trandNo, object sheetNo, bool isFacePay = false)
        {
            // Same marker and '_' unpacking as Wechat1QueryOrder, so a marked trade number is
            // cancelled as a face-pay order whenever it holds '_'.
            string branch_no = "";
            if (((string)trandNo).Contains("?WXPAY-"))
            {
                branch_no = ((string[])((string)trandNo).Split('^'))[0];
                trandNo = ((string[])((string)trandNo).Split('^'))[1];
                if (System.Linq.Enumerable.Contains<char>((IEnumerable<char>)trandNo, '_'))
                {
                    isFacePay = true;
                    trandNo = ((string)trandNo).Split('_')[1];
                }
            }
            return Ixdenex.MiddleWare.Service.BLL.business.MicroPay.Cancel(branch_no, (string)trandNo, (string)sheetNo, isFacePay);
        }
        #endregion
        #region RefundOrder
        /// <summary>
        /// 微信退款
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82RefundResult Wechat1RefundOrder(object trandNo, object sheetNo, decimal sheetAmount, decimal refundAmount, bool isFacePay = false)
        {
            // Same unpacking as the query; both the original and refund amounts are scaled by 100,
            // e.g. 50.00 and 20.50 become 5000 and 2050.
            string branch_no = "";
            if (((string)trandNo).Contains("?WXPAY-"))
            {
                branch_no = ((string[])((string)trandNo).Split('^'))[0];
                trandNo = ((string[])((string)trandNo).Split('^'))[1];
                if (System.Linq.Enumerable.Contains<char>((IEnumerable<char>)trandNo, '_'))
                {
                    isFacePay = true;
                    trandNo = ((string)trandNo).Split('_')[1];
                }
            }
            // Refund.Run takes the trade number before the sheet number, the reverse of this
            // method's parameter order.
            return Ixdenex.MiddleWare.Service.BLL.business.Refund.Run(branch_no, (string)trandNo, (string)sheetNo, Convert.ToInt32(sheetAmount * 100), Convert.ToInt32(refundAmount * 100), isFacePay);
        }

        /// <summary>
        /// 微信退款
        /// </summary>
        /// <param name="wechatTrandNo">微信交易号</param>
        /// <param name="tigerPaySheetNO">老虎收银系统发起微信支付交易单号</param>
        /// <param name="tigerRefundSheetNo">老虎收银系统发起微信退款交易单号</param>
        public static Ixdenex.Alipay.Trade.W82RefundResult Wechat1RefundOrder(object wechatTrandNo, object tigerPaySheetNO, object tigerRefundSheetNo, decimal sheetAmount, decimal refundAmount, bool isFacePay = false)
        {
            string branch_no = "";
            // Unpacks the WeChat trade number like the other overloads, then passes the result on
            // with the cashier's pay and refund sheet numbers.
            if (((string)wechatTrandNo).Contains("?WXPAY-"))
            {
                branch_no = ((string[])((string)wechatTrandNo).Split('^'))[0];
                wechatTrandNo = ((string[])((string)wechatTrandNo).Split('^'))[1];
                if (System.Linq.Enumerable.Contains<char>((IEnumerable<char>)wechatTrandNo, '_'))
                {
                    isFacePay = true;
                    wechatTrandNo = ((string)wechatTrandNo).Split('_')[1];
                }
            }
            // The four object-typed arguments select the seven-parameter overload, whose order is
            // branch, pay sheet, trade number, refund sheet.
            return Wechat1RefundOrder((object)branch_no, tigerPaySheetNO, wechatTrandNo, tigerRefundSheetNo, sheetAmount, refundAmount, isFacePay);
        }

        /// <summary>
        /// 微信退款
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82RefundResult Wechat1RefundOrder(object branch_no, object sheet_no, object trade_no, object re_sheet_no, decimal amount, decimal refund_amount, bool isFacePay = false)
        {
            // Reorders the arguments for Refund.Run: branch, trade number, pay sheet, refund
            // sheet, then the two scaled amounts.
            return Ixdenex.MiddleWare.Service.BLL.business.Refund.Run((string)branch_no, (string)trade_no, (string)sheet_no, (string)re_sheet_no, Convert.ToInt32(amount * 100), Convert.ToInt32(refund_amount * 100), isFacePay);
        }
        #endregion
        #region QueryRefundOrder
        /// <param name="wechatRefundTrandNo">微信退款单号</param>
        /// <param name="wechatTrandNo">微信交易单号</param>
        /// <param name="tigerPaySheetNO">老虎收银系统发起的微信支付交易单号</param>
        /// <param name="tigerRefundSheetNo">老虎收银系统发起的微信退款交易单号</param>
        public static Ixdenex.Alipay.Trade.W82QueryResult Wechat1QueryRefundOrder(object wechatRefundTrandNo, object wechatTrandNo, object tigerPaySheetNO, object tigerRefundSheetNo, bool isFacePay = false)
        {
            // Only the refund trade number is checked for the marker and split on '^'. The payment
            // trade number gets the '_' face-pay test whether or not a marker was present.
            string branch_no = "";
            //微信退款单号
            if (((string)wechatRefundTrandNo).Contains("?WXPAY-"))
            {
                branch_no = ((string[])((string)wechatRefundTrandNo).Split('^'))[0];
                wechatRefundTrandNo = ((string[])((string)wechatRefundTrandNo).Split('^'))[1];
            }
            //微信交易单号
            if (System.Linq.Enumerable.Contains<char>((IEnumerable<char>)wechatTrandNo, '_'))
            {
                isFacePay = true;
                wechatTrandNo = ((string)wechatTrandNo).Split('_')[1];
            }
            // Forwards in the order branch, pay sheet, trade number, refund sheet, refund trade
            // number.
            return Wechat1QueryRefundOrder((object)branch_no, tigerPaySheetNO, wechatTrandNo, tigerRefundSheetNo, wechatRefundTrandNo, isFacePay);
        }

        public static Ixdenex.Alipay.Trade.W82QueryResult Wechat1QueryRefundOrder(object branch_no, object sheet_no, object trade_no, object re_sheet_no, object refund_trade_no, bool isFacePay = false)
        {
            // RefundQuery.Run expects branch, refund trade number, refund sheet, pay sheet, trade
            // number, in that order.
            return Ixdenex.MiddleWare.Service.BLL.business.RefundQuery.Run((string)branch_no, (string)refund_trade_no, (string)re_sheet_no, (string)sheet_no, (string)trade_no, isFacePay);
        }
        #endregion

        #region 微信人脸识别支付 商户后台直接去凭证（还有少部分商户话用该接口来提交给微信支付信息）

        /// <summary>
        ///  微信人脸识别支付
        ///  sheetNO 订单
        ///  Subject  商品描述，买家微信支付时候看到的
        ///  sheetAmt 订单付款金额
        ///  face_code 是人脸凭证
        ///  openid 是微信用户在公众号appid下的唯一标识（调用sdk获取openid
        /// </summary>
        /// <param name="subject">商品描述，买家微信支付时候看到的</param>
        public static Ixdenex.Alipay.Trade.W82OrderResult WechatFacePay(object sheetNO, object subject, decimal sheetAmt,
            object face_code, object openid, object branchNo, object terminalID, object itemInfo)
        {
            // For callers that already hold the face credential and openid separately, so no
            // marker parsing is needed; the amount is scaled by 100.
            return WechatFacePayRun(branchNo, terminalID, sheetNO, subject, Convert.ToInt32(sheetAmt * 100), face_code, openid, itemInfo);
        }

        /// <summary>
        /// The self-service face pay of the REST service (ObmeNiaService): the pay code the face
        /// device gives is paid as a face-driver barcode pay; the caller's device address is not sent.
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82OrderResult WechatFaceSubmitOrderAndPay(object sheetNO, object subject, decimal sheetAmt, object userBarcode, object terminalIP, object branchNo, object terminalID, object itemInfo)
        {
            // Passes true as the face-driver flag, which takes effect only when userBarcode
            // carries none of the markers; terminalIP is not forwarded.
            return Wechat1SubmitOrderAndPay(sheetNO, subject, sheetAmt, userBarcode, branchNo, terminalID, itemInfo, true);
        }
        #endregion

        #region 微信刷脸支付

        /// <summary>
        /// 刷脸设备认证前置（商家服务器 获取微信认证授权信息）
        /// </summary>
        public static object get_wxpayface_authinfo(object store_id, object store_name, object device_id, object rawdata)
        {
            // Pass-through to FacePay; every argument must be a string or the cast throws.
            return Ixdenex.MiddleWare.Service.BLL.Wechat.business.FacePay.get_wxpayface_authinfo((string)store_id, (string)store_name, (string)device_id, (string)rawdata);
        }
        #endregion
        public static object GetPatameter()
        {
            // App id and merchant id come from the merchant configuration selected by
            // the service provider (ISV) pid, Alipay Config.Ali_pid.
            Ixdenex.MiddleWare.Service.BLL.lib.WechatMchInfo mchInfo = Ixdenex.MiddleWare.Service.BLL.lib.WxPayConfig.GetWechatMch(Ixdenex.MiddleWare.Service.BLL.Alipay.Config.Ali_pid);
            // The anonymous object has no named type, so callers read app_id and mch_id through
            // reflection or serialization.
            return new { app_id = mchInfo.app_id, mch_id = mchInfo.mch_id };
        }

        /// <summary>
        /// 授权码转openid和sub_openid
        /// </summary>
        public static Ixdenex.MiddleWare.Models.W82RetMsg AuthCodeToOpenid(object methodName, object userBarcode, object branchNo, object terminalID, ref string openid, ref string sub_openid)
        {
            // MicroPay writes openid and sub_openid back through the ref parameters. Its argument
            // order places branch and terminal before the barcode.
            return Ixdenex.MiddleWare.Service.BLL.business.MicroPay.AuthCodeToOpenID((string)methodName, (string)branchNo, (string)terminalID, (string)userBarcode, ref openid, ref sub_openid);
        }

        /// <summary>
        /// 打印收据(专用)
        /// </summary>
        public static void PrintOrder2(object title, object payflow, object saleflow, object footer)
        {
            // Each stage (parse, checks, draw, upload) logs its own failure and returns, so no
            // exception reaches the caller and no receipt is uploaded after a failed stage.
            RecieptPainter.ReceiptInfo ri = null;
            try
            {
                ri = recieptPainter.ParseOrder((string)title, (string)payflow, (string)saleflow, (string)footer);
            }
            catch (Exception ex)
            {
                GlobalHelper.WriterErrorLogToDataBase("PrintOrder2", string.Format("ex:{0}", ex));
                return;
            }
            // The upload is tied to a payer, so a receipt whose pay flows gave no other1 value is
            // dropped.
            if (string.IsNullOrEmpty(ri.openid))
            {
                GlobalHelper.WriterErrorLogToDataBase("PrintOrder2", "openid 为空！");
                return;
            }
            if (string.IsNullOrEmpty(ri.wx_trade_no))
            {
                // Here the log's first argument carries the flow and trade numbers instead of a
                // method name.
                GlobalHelper.WriterErrorLogToDataBase(string.Format("ri.flow_no:{0},ri.wx_trade_no:{1}", ri.flow_no, ri.wx_trade_no), string.Format("wx_trade_no 为空！ri.trade_no:{0}", ri.trade_no));
                return;
            }
            byte[] data;
            try
            {
                // Draw returns JPEG bytes, and the image is sized in advance by CalcImage.
                data = recieptPainter.Draw(ri);
            }
            catch (Exception _ex)
            {
                GlobalHelper.WriterErrorLogToDataBase(string.Format("ri.flow_no:{0},ri.wx_trade_no:{1}", ri.flow_no, ri.wx_trade_no), string.Format("{0}", _ex));
                return;
            }
            try
            {
                // sub_mchid is set only when ParseOrder resolved a cloud-pay merchant; in that
                // case the sub-merchant overload of the upload is used.
                if (string.IsNullOrEmpty(ri.sub_mchid))
                {
                    Ixdenex.MiddleWare.Service.BLL.business.MicroPay.UploadShoppingReceipts(ri.branch_no, ri.flow_no, ri.wx_trade_no, ri.openid, data);
                }
                else
                {
                    Ixdenex.MiddleWare.Service.BLL.business.MicroPay.UploadShoppingReceipts(ri.sub_mchid, ri.branch_no, ri.flow_no, ri.wx_trade_no, ri.openid, data);
                }
            }
            catch (Exception ex)
            {
                GlobalHelper.WriterErrorLogToDataBase(string.Format("ri.flow_no:{0},ri.wx_trade_no:{1}", ri.flow_no, ri.wx_trade_no), string.Format("{0}", ex));
            }
        }

        /// <summary>
        /// Turns the cashier's title, footer and JSON pay and sale flows into a ReceiptInfo, then
        /// draws it as a fixed-width text receipt image.
        /// </summary>
        private class RecieptPainter
        {
            /// <summary>
            /// Used when the title text is empty or splits into nothing.
            /// </summary>
            private static readonly string[] DefaultTitles;
            private static readonly string[] DefaultFooters;
            /// <summary>
            /// Title and footer text is split on '^' into separate centered lines.
            /// </summary>
            private static readonly char[] DefaultSplitters;
            private static readonly Font boldFont;
            private static readonly Font font;
            /// <summary>
            /// Set once in the static constructor from measured font sizes; Draw and CalcImage must
            /// use the same values so the drawn lines fit the computed height.
            /// </summary>
            private static float LineHeightNormal;
            private static float LineHeightBold;
            /// <summary>
            /// Column counts are measured in bytes of Encoding.Default by AlignString, so a
            /// character that encodes to several bytes takes several columns.
            /// </summary>
            private static int CharsCountNormal;
            private static int CharsCountBold;
            private static int ImageWidth;
            private static int baseX;
            private static int baseY;
            /// <summary>
            /// Makes the brush-clone failure in Draw get logged only once per process.
            /// </summary>
            private static bool errorReport;

            /// <summary>
            /// Measures a line of 44 dashes in each font on a scratch bitmap. The normal width plus
            /// a 5-pixel margin on each side gives ImageWidth.
            /// </summary>
            static RecieptPainter()
            {
                DefaultTitles = new string[] { "欢迎光临" };
                DefaultFooters = new string[] { "谢谢惠顾，欢迎下次光临" };
                DefaultSplitters = new char[] { '^' };
                boldFont = new Font("宋体", 14f, FontStyle.Bold);
                font = new Font("宋体", 12f);
                CharsCountNormal = 44;
                baseX = 5;
                baseY = 5;
                errorReport = false;
                using (Bitmap bitmap = new Bitmap(1000, 200))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    string line = "".PadLeft(CharsCountNormal, '-');
                    SizeF normalSize = graphics.MeasureString(line, font);
                    LineHeightNormal = normalSize.Height + 2f;
                    ImageWidth = (int)(normalSize.Width + baseX * 2);
                    SizeF boldSize = graphics.MeasureString(line, boldFont);
                    // The bold line height is taken from the normal font's height plus 4, not from
                    // boldSize.
                    LineHeightBold = normalSize.Height + 4f;
                    // Counts how many bold characters fit in the normal line's width. Example: a
                    // 440-pixel normal line and a 528-pixel bold line give a bold character of 12
                    // pixels, so 440 / 12 gives 36 columns.
                    CharsCountBold = (int)(normalSize.Width / (boldSize.Width / CharsCountNormal));
                }
            }

            /// <summary>
            /// A missing property yields "" instead of null. obj must not be null, and a flow entry
            /// that is not a JSON object becomes null through "as" and throws here.
            /// </summary>
            private static string GetStringValue(JObject obj, string property)
            {
                JToken token = obj.GetValue(property);
                if (token != null)
                {
                    return token.ToString();
                }
                return "";
            }

            /// <summary>
            /// Missing or unparsable values become 0; parsing uses the current culture.
            /// </summary>
            private static decimal GetDecimalValue(JObject obj, string property)
            {
                decimal value;
                if (decimal.TryParse(GetStringValue(obj, property), out value))
                {
                    return value;
                }
                return decimal.Zero;
            }

            public ReceiptInfo ParseOrder(string title, string payflow, string saleflow, string footer)
            {
                ReceiptInfo info = new ReceiptInfo();
                // RemoveEmptyEntries turns "^^" into no lines, which the length check replaces
                // with the defaults.
                info.titles = string.IsNullOrEmpty(title) ? DefaultTitles : title.Split(DefaultSplitters, StringSplitOptions.RemoveEmptyEntries);
                if (info.titles.Length == 0)
                {
                    info.titles = DefaultTitles;
                }
                info.footers = string.IsNullOrEmpty(footer) ? DefaultFooters : footer.Split(DefaultSplitters, StringSplitOptions.RemoveEmptyEntries);
                if (info.footers.Length == 0)
                {
                    info.footers = DefaultFooters;
                }
                // Both inputs must be JSON arrays. payflow needs at least one element, because the
                // receipt header comes from the first pay flow.
                JArray payflows = JArray.Parse(payflow);
                JArray saleflows = JArray.Parse(saleflow);
                JObject first = payflows[0] as JObject;
                info.flow_no = GetStringValue(first, "flow_no");
                // The machine number is the first two characters of flow_no; a shorter flow_no
                // throws here.
                info.pos_no = info.flow_no.Substring(0, 2);
                info.branch_no = GetStringValue(first, "branch_no");
                info.oper_date = GetStringValue(first, "oper_date");
                info.sale_amt = GetDecimalValue(first, "sale_amt");
                info.payflows = new Payflow[payflows.Count];
                for (int i = 0; i < payflows.Count; i++)
                {
                    JObject item = payflows[i] as JObject;
                    Payflow pay = new Payflow();
                    pay.pay_amt = GetDecimalValue(item, "pay_amt");
                    pay.card_no = GetStringValue(item, "card_no");
                    pay.sale_way = GetStringValue(item, "sale_way");
                    pay.pay_way_name = GetStringValue(item, "pay_way_name");
                    pay.other1 = GetStringValue(item, "other1");
                    pay.other2 = GetStringValue(item, "other2");
                    // A later pay flow with a non-empty other1 overwrites the openid from an
                    // earlier one.
                    if (!string.IsNullOrEmpty(pay.other1))
                    {
                        info.openid = pay.other1;
                    }
                    if (!string.IsNullOrEmpty(pay.other2))
                    {
                        // The WeChat trade number is derived from other2 by its '_' count. One
                        // part is used whole. Two to four parts give the last part, so "A_B_C"
                        // gives "C". Five or more parts are parsed as a cloud-pay trade number.
                        string[] parts = pay.other2.Split('_');
                        if (parts.Length == 1)
                        {
                            info.wx_trade_no = parts[0];
                        }
                        else if (parts.Length < 5)
                        {
                            info.wx_trade_no = parts.LastOrDefault();
                        }
                        else
                        {
                            Ixdenex.MiddleWare.Business.CloudPay.TradeNoParseResult result = CloudPayHttpUtility.ParseTradeNo(pay.other2);
                            // Only WX or WXP channels with a numeric merchant id that maps to a
                            // merchant string go further; otherwise wx_trade_no and sub_mchid stay
                            // as earlier flows left them.
                            if (result.Succed && (result.ChannelShortId == "WX" || result.ChannelShortId == "WXP"))
                            {
                                string merId = result.MerId;
                                int merchantId;
                                if (!string.IsNullOrEmpty(merId) && int.TryParse(merId, out merchantId))
                                {
                                    string merchant = (string)CloudPayService.Instance.GetMerchantId(merchantId);
                                    if (!string.IsNullOrEmpty(merchant))
                                    {
                                        // A merchant string "123" becomes sub_mchid "123", and
                                        // "WX_456" or "WECHAT_456" becomes "456". Any other prefix
                                        // leaves sub_mchid unset, while wx_trade_no is still taken
                                        // from the parse.
                                        string[] ids = merchant.Split('_');
                                        if (ids.Length == 1)
                                        {
                                            info.sub_mchid = ids[0];
                                        }
                                        else if (ids.Length > 1 && (ids[0] == "WX" || ids[0] == "WECHAT"))
                                        {
                                            info.sub_mchid = ids[1];
                                        }
                                        info.wx_trade_no = result.PlatformTradeNo;
                                    }
                                }
                            }
                        }
                    }
                    info.payflows[i] = pay;
                }
                // An empty sale array is allowed; Draw and CalcImage then skip the whole item
                // section.
                info.saleflows = new Saleflow[saleflows.Count];
                for (int i = 0; i < saleflows.Count; i++)
                {
                    JObject item = saleflows[i] as JObject;
                    Saleflow sale = new Saleflow();
                    sale.item_name = GetStringValue(item, "item_name");
                    sale.item_subno = GetStringValue(item, "item_subno");
                    sale.sale_qty = GetDecimalValue(item, "sale_qty");
                    sale.sale_price = GetDecimalValue(item, "sale_price");
                    sale.source_price = GetDecimalValue(item, "source_price");
                    info.saleflows[i] = sale;
                }
                return info;
            }

            private void DrawText(Graphics g, float x, float y, string text, Brush brush, bool boldFlag = false)
            {
                Font textFont = boldFlag ? boldFont : font;
                g.DrawString(text, textFont, brush, x, y);
            }

            /// <summary>
            /// Draws in the same order that CalcImage sums heights: titles, four header lines, the
            /// optional item section, totals, the payment lines, one blank line, footers, then a
            /// 120×120 QR code of flow_no.
            /// </summary>
            public byte[] Draw(ReceiptInfo order)
            {
                Brush textBrush = Brushes.Black.Clone() as Brush;
                Brush grayBrush = Brushes.Gray.Clone() as Brush;
                // If either clone is not a Brush, the shared system brushes are used instead.
                if (textBrush == null || grayBrush == null)
                {
                    textBrush = Brushes.Black;
                    grayBrush = Brushes.Gray;
                    if (!errorReport)
                    {
                        GlobalHelper.WriterErrorLogToDataBase("RecieptPainter.Draw", "");
                        errorReport = true;
                    }
                }
                using (Image image = CalcImage(order))
                {
                    float x = baseX;
                    float y = baseY;
                    using (Graphics graphics = Graphics.FromImage(image))
                    {
                        graphics.SmoothingMode = SmoothingMode.HighQuality;
                        graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                        graphics.Clear(Color.White);
                        foreach (string title in order.titles)
                        {
                            string line = AlignString(CharsCountBold, title, StringAlignment.Center, ' ');
                            DrawText(graphics, x, y, line, textBrush, true);
                            y += LineHeightBold;
                        }
                        DrawText(graphics, x, y, AlignString(CharsCountNormal, "机号：" + order.pos_no, StringAlignment.Near, ' '), textBrush, false);
                        y += LineHeightNormal;
                        DrawText(graphics, x, y, AlignString(CharsCountNormal, "门店：" + order.branch_no, StringAlignment.Near, ' '), textBrush, false);
                        y += LineHeightNormal;
                        DrawText(graphics, x, y, AlignString(CharsCountNormal, "单号：" + order.flow_no, StringAlignment.Near, ' '), textBrush, false);
                        y += LineHeightNormal;
                        DrawText(graphics, x, y, AlignString(CharsCountNormal, "时间：" + order.oper_date, StringAlignment.Near, ' '), textBrush, false);
                        y += LineHeightNormal;
                        decimal total = 0m;
                        if (order.saleflows.Length != 0)
                        {
                            DrawText(graphics, x, y, AlignString(CharsCountNormal, "".PadLeft(CharsCountNormal, '-'), StringAlignment.Near, ' '), textBrush, false);
                            y += LineHeightNormal;
                            // The column header widths 21+10+6+7 and the item row widths 21+8+6+9
                            // both add up to the 44 normal columns.
                            DrawText(graphics, x, y, AlignString(21, "商品", StringAlignment.Near, ' ') + AlignString(10, "单价", StringAlignment.Near, ' ') + AlignString(6, "数量", StringAlignment.Near, ' ') + AlignString(7, "小计", StringAlignment.Far, ' '), textBrush, false);
                            y += LineHeightNormal;
                            DrawText(graphics, x, y, AlignString(CharsCountNormal, "".PadLeft(CharsCountNormal, '-'), StringAlignment.Near, ' '), textBrush, false);
                            y += LineHeightNormal;
                            foreach (Saleflow sale in order.saleflows)
                            {
                                DrawText(graphics, x, y, AlignString(CharsCountNormal, sale.item_name, StringAlignment.Near, ' '), textBrush, false);
                                y += LineHeightNormal;
                                decimal amount = sale.sale_price * sale.sale_qty;
                                string line = AlignString(21, sale.item_subno, StringAlignment.Near, ' ') + AlignString(8, sale.sale_price.ToString("0.00"), StringAlignment.Far, ' ') + AlignString(6, sale.sale_qty.ToString("0.00"), StringAlignment.Far, ' ') + AlignString(9, amount.ToString("0.00"), StringAlignment.Far, ' ');
                                DrawText(graphics, x, y, line, textBrush, false);
                                y += LineHeightNormal;
                                // The list total uses source_price, while each row's subtotal uses
                                // sale_price. Example: price 8, source price 10, qty 2 gives a row
                                // of 16.00, a gray line with a discount of 4.00, and 20 added to
                                // total.
                                total = total + sale.source_price * sale.sale_qty;
                                if (sale.source_price > sale.sale_price)
                                {
                                    line = AlignString(21, "原价", StringAlignment.Far, ' ') + AlignString(8, sale.source_price.ToString("0.00"), StringAlignment.Far, ' ') + AlignString(6, "优惠", StringAlignment.Far, ' ') + AlignString(9, (sale.source_price * sale.sale_qty - amount).ToString("0.00"), StringAlignment.Far, ' ');
                                    DrawText(graphics, x, y, line, grayBrush, false);
                                    y += LineHeightNormal;
                                }
                            }
                            DrawText(graphics, x, y, AlignString(CharsCountNormal, "".PadLeft(CharsCountNormal, '-'), StringAlignment.Near, ' '), textBrush, false);
                            y += LineHeightNormal;
                        }
                        // 23+21 columns. The discount shown below is total minus sale_amt, e.g.
                        // 20.00 − 16.00 gives 4.00; it can be negative if sale_amt is larger.
                        DrawText(graphics, x, y, AlignString(23, "原价合计：" + total.ToString("0.00"), StringAlignment.Near, ' ') + AlignString(21, "应收：" + order.sale_amt.ToString("0.00"), StringAlignment.Far, ' '), textBrush, false);
                        y += LineHeightNormal;
                        DrawText(graphics, x, y, AlignString(44, "优惠金额：" + (total - order.sale_amt).ToString("0.00"), StringAlignment.Near, ' '), textBrush, false);
                        y += LineHeightNormal;
                        DrawText(graphics, x, y, AlignString(CharsCountNormal, "支付方式：", StringAlignment.Near, ' '), textBrush, false);
                        y += LineHeightNormal;
                        foreach (Payflow pay in order.payflows)
                        {
                            // A pay flow with sale_way "B" is labeled as change, and any other
                            // gets its pay-way name. Lines are right-aligned in 43 columns.
                            DrawText(graphics, x, y, AlignString(43, (pay.sale_way == "B" ? "找零：" : pay.pay_way_name + "：") + pay.pay_amt.ToString("0.00"), StringAlignment.Far, ' '), textBrush, false);
                            y += LineHeightNormal;
                        }
                        y += LineHeightNormal;
                        foreach (string footerLine in order.footers)
                        {
                            string line = AlignString(CharsCountNormal, footerLine, StringAlignment.Center, ' ');
                            DrawText(graphics, x, y, line, textBrush, false);
                            y += LineHeightNormal;
                        }
                        using (Bitmap qrCode = (Bitmap)BarCodeHelper.Create2BarCode(order.flow_no))
                        {
                            // Centers the 120-pixel code horizontally using integer division; y is
                            // already below the last footer line.
                            x += (image.Width - 120) / 2;
                            graphics.DrawImage(qrCode, x, y, 120f, 120f);
                        }
                    }
                    using (MemoryStream stream = new MemoryStream())
                    {
                        // The image is returned as JPEG bytes; the stream and the image are
                        // disposed when the using blocks end.
                        image.Save(stream, ImageFormat.Jpeg);
                        return stream.ToArray();
                    }
                }
            }

            private Image CalcImage(ReceiptInfo order)
            {
                // The starting three normal lines are extra room beyond what Draw advances.
                // Example: one title, two items with one discounted, two payments and one footer
                // give 3+4+3+5+1+6+1 = 23 normal lines, plus 1 bold line and 120 pixels.
                double height = LineHeightNormal * 3f;
                height += order.titles.Length * LineHeightBold;
                height += LineHeightNormal * 4f;
                if (order.saleflows.Length != 0)
                {
                    height += LineHeightNormal * 3f;
                    foreach (Saleflow sale in order.saleflows)
                    {
                        height += LineHeightNormal * (2 + (sale.source_price > sale.sale_price ? 1 : 0));
                    }
                    height += LineHeightNormal;
                }
                height += LineHeightNormal * (4 + order.payflows.Length);
                height += LineHeightNormal * order.footers.Length;
                height += 120d;
                return new Bitmap(ImageWidth, (int)height);
            }

            /// <summary>
            /// Pads or cuts text to totalLen columns, counting bytes in Encoding.Default after
            /// removing CRLF pairs. With a double-byte default code page, "门店：S01" is 9 bytes, so
            /// Near pads it with 35 spaces to 44.
            /// </summary>
            private string AlignString(int totalLen, string text, StringAlignment alignment, char padChar = ' ')
            {
                text = text.Replace("\r\n", "");
                int byteLen = Encoding.Default.GetBytes(text).Length;
                switch (alignment)
                {
                    case StringAlignment.Far:
                        if (byteLen > totalLen)
                        {
                            // Drops as many leading characters as there are extra bytes beyond one
                            // per character. For single-byte text that count is zero, so the text
                            // is returned whole.
                            text = text.Substring(byteLen - text.Length);
                        }
                        else
                        {
                            text = "".PadLeft(totalLen - byteLen, padChar) + text;
                        }
                        break;
                    case StringAlignment.Near:
                        if (byteLen <= totalLen)
                        {
                            text = text + "".PadRight(totalLen - byteLen, padChar);
                        }
                        else
                        {
                            // Keeps totalLen − byteLen + Length characters. Example: 30
                            // double-byte characters (60 bytes) into 44 columns keep 44 − 60 + 30
                            // = 14 characters.
                            text = text.Substring(0, totalLen - byteLen + text.Length);
                        }
                        break;
                    case StringAlignment.Center:
                        if (byteLen < totalLen)
                        {
                            // Only the left side is padded, with half the gap rounded down; the
                            // right side stays short.
                            text = "".PadRight((totalLen - byteLen) / 2, padChar) + text;
                        }
                        else if (byteLen > totalLen)
                        {
                            text = text.Substring(0, Math.Max(0, totalLen - byteLen + text.Length));
                        }
                        break;
                }
                return text;
            }

            /// <summary>
            /// Filled by ParseOrder and read by Draw, CalcImage and PrintOrder2.
            /// </summary>
            public class ReceiptInfo
            {
                public string[] titles { get; set; }
                public string branch_no { get; set; }
                /// <summary>
                /// ParseOrder never sets this; it is only read into a log message in PrintOrder2.
                /// </summary>
                public string trade_no { get; set; }
                public string wx_trade_no { get; set; }
                public string flow_no { get; set; }
                public string pos_no { get; set; }
                public string openid { get; set; }
                public string oper_date { get; set; }
                public decimal sale_amt { get; set; }
                public string[] footers { get; set; }
                public Payflow[] payflows { get; set; }
                public Saleflow[] saleflows { get; set; }
                public string sub_mchid { get; set; }
            }

            /// <summary>
            /// One payment line; other1 and other2 supply the openid and the WeChat trade number.
            /// </summary>
            public class Payflow
            {
                public string sale_way { get; set; }
                public string pay_way_name { get; set; }
                public decimal pay_amt { get; set; }
                public string other2 { get; set; }
                public string other1 { get; set; }
                public string card_no { get; set; }
            }

            /// <summary>
            /// One sale line; a source_price above sale_price adds a gray discount line to the
            /// receipt.
            /// </summary>
            public class Saleflow
            {
                public string item_name { get; set; }
                public string item_subno { get; set; }
                public decimal sale_price { get; set; }
                public decimal source_price { get; set; }
                public decimal sale_qty { get; set; }
            }
        }
    }
}
