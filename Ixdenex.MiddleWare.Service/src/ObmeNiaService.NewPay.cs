/*
 * Exposes JSON-over-POST service operations for barcode payments and for coupon queries and
 * write-offs, each routing its request to a provider helper according to a type string. NewPay
 * validates the scanned barcode, then takes one of three routes: the Alipay or WeChat helpers, a
 * letters-only provider service that returns its result directly, or a channel chosen by the
 * "PayChannel" system option. Results from the Alipay, WeChat and channel routes come back as a
 * W82OrderResult and are copied into a TigerPayResult at the end. NewBestPaySubmitOrderAndPay runs
 * a chain of licence and node checks before any barcode handling and turns exceptions into a
 * failed result. The two coupon operations upper-case the type and dispatch to the MSYH, LSPAY or
 * JHCP service.
 */
using System;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text.RegularExpressions;
using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service.BLL;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.Service
{
    public partial class ObmeNiaService
    {
        #region 微信&支付宝&翼支付统一接口

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TigerPayResult NewPay(String type, String sheet_no, String subject, Decimal amount, String user_barcode, String branch_no, String cashier_no, String terminal_id, String item_str, String extra)
        {
            // The registration check runs only when type is not purely ASCII letters, such as "2"
            // or an empty string; letter-only types like "ALIPAY" skip it. type must be non-null,
            // because Regex.IsMatch throws on null input.
            if (!Regex.IsMatch(type, "^[A-Za-z]+$"))
            {
                var registerCode = CheckRegister.Instance.RegisterCode;
                // A null register code passes this check; only a non-null code that fails
                // validation is rejected. The number in the message is a fixed literal.
                if (registerCode != null && !CheckRegister.IsValidRegisterCode(registerCode))
                {
                    TigerPayResult registerError = new TigerPayResult();
                    registerError.State = PayResultState.Fail;
                    registerError.Desc = String.Format("注册码错误[{0}]，请重新插入加密锁进行解锁!", 7);
                    return registerError;
                }
            }

            // These headers are set only after the registration check, so that early failure is
            // returned without them.
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";

            if (user_barcode == null || user_barcode.Trim() == String.Empty)
            {
                TigerPayResult barcodeError = new TigerPayResult();
                barcodeError.State = PayResultState.Fail;
                barcodeError.Desc = "Parameter is wrong! type=ALIPAY,user_barcode is barcode string from alipay or WXPAY";
                return barcodeError;
            }
            // A barcode with any character outside 0-9 and A-Z/a-z, such as raw QR content, is
            // passed to GetPayBarcode for conversion to a short payment code. Purely alphanumeric
            // codes are used as scanned.
            if (!Regex.IsMatch(user_barcode, "^[0-9A-Za-z]+$"))
            {
                String originalBarcode = user_barcode;
                user_barcode = PublicTool.GetPayBarcode(user_barcode);
                if (user_barcode == null || user_barcode.Trim() == String.Empty)
                {
                    // The unconverted input is logged so that unrecognised codes can be traced,
                    // and the cashier gets a message asking for the short code.
                    LogHelper.WriteLog("付款码转换", String.Format("付款码无法识别:{0}", originalBarcode));
                    TigerPayResult convertError = new TigerPayResult();
                    convertError.State = PayResultState.Fail;
                    convertError.Desc = "二维码错误：请用短的二维码（若错误请开启微信秒到）";
                    return convertError;
                }
            }

            W82OrderResult orderResult;
            // The comparison is ordinal and case-sensitive. For example, "wxpay" does not match
            // "WXPAY"; being letters-only, it falls to the branch below and needs a barcode with
            // the "JH" prefix.
            if (String.Equals(type, "ALIPAY"))
            {
                if (!String.IsNullOrEmpty(item_str))
                    item_str = PublicTool.ConvertAlipayItems(item_str);
                // The Alipay helper receives cashier_no before branch_no. The WeChat helper below
                // takes no cashier argument.
                orderResult = Ixdenex.MiddleWare.Service.BLL.Alipay.SubmitOrderAndPayHelper.Alipay2SubmitOrderAndPay(sheet_no, subject, amount, user_barcode, cashier_no, branch_no, terminal_id, item_str, false);
            }
            else if (String.Equals(type, "WXPAY"))
            {
                if (!String.IsNullOrEmpty(item_str))
                    item_str = PublicTool.ConvertWechatItems(item_str);
                orderResult = Ixdenex.MiddleWare.Service.BLL.Wechat.SubmitOrderAndPayHelper.Wechat1SubmitOrderAndPay(sheet_no, subject, amount, user_barcode, branch_no, terminal_id, item_str, false);
            }
            else if (Regex.IsMatch(type, "^[A-Za-z]+$"))
            {
                if (!String.IsNullOrEmpty(item_str))
                    item_str = PublicTool.ConvertOrderItems(item_str);
                // A provider can be chosen either by its type or by a fixed barcode value, so a
                // client may send a generic type together with the sentinel barcode.
                if (String.Equals(type, "MSYH") || user_barcode == "MSYH_BARCODE")
                    return MsyhPayService.Pay(sheet_no, amount, user_barcode, cashier_no, branch_no, terminal_id, item_str, extra);
                if (String.Equals(type, "LSPAY") || user_barcode == "LSPAY_BARCODE")
                    return LeShuaPayService.Pay(sheet_no, amount, user_barcode, cashier_no, branch_no, terminal_id, item_str, extra);
                if (String.Equals(type, "JHCP"))
                    return JhcpPayService.Pay(sheet_no, amount, user_barcode, cashier_no, branch_no, terminal_id, item_str, extra);
                // A type that matches no provider is accepted only when the barcode prefix is
                // "JH". In that case it is routed to the JHCP service, the same as type "JHCP".
                if (user_barcode == null || PublicTool.GetBarcodePrefix(user_barcode) != "JH")
                {
                    TigerPayResult parameterError = new TigerPayResult();
                    parameterError.State = PayResultState.Fail;
                    parameterError.Desc = "Parameter is wrong! please check input barcode is correct";
                    return parameterError;
                }
                return JhcpPayService.Pay(sheet_no, amount, user_barcode, cashier_no, branch_no, terminal_id, item_str, extra);
            }
            else
            {
                if (!String.IsNullOrEmpty(item_str))
                    item_str = PublicTool.ConvertChannelItems(item_str);
                // Types that are not letters-only pick their route from the "PayChannel" option,
                // which defaults to "1" when unset. Values 1 to 3 call this class's channel
                // methods, and 4 calls the LeShua helper with a trailing argument of 1.
                String payChannel = GlobalHelper._Global.GetSysOptionValue("PayChannel", "1");
                if (payChannel == "1")
                    orderResult = Channel1SubmitOrderAndPay(sheet_no, subject, amount, user_barcode, cashier_no, branch_no, terminal_id, item_str);
                else if (payChannel == "2")
                    orderResult = Channel2SubmitOrderAndPay(sheet_no, subject, amount, user_barcode, cashier_no, branch_no, terminal_id, item_str);
                else if (payChannel == "3")
                    orderResult = Channel3SubmitOrderAndPay(sheet_no, subject, amount, user_barcode, cashier_no, branch_no, terminal_id, item_str);
                else if (payChannel == "4")
                    orderResult = Ixdenex.MiddleWare.Service.BLL.LeShua.SubmitOrderAndPayHelper.Pay(sheet_no, subject, amount, user_barcode, cashier_no, branch_no, terminal_id, item_str, 1);
                else
                {
                    // An option value outside "1" to "4" fails the payment without contacting any
                    // provider.
                    TigerPayResult channelError = new TigerPayResult();
                    channelError.State = PayResultState.Fail;
                    channelError.Desc = "支付通道设置错误!";
                    return channelError;
                }
            }

            TigerPayResult payResult = new TigerPayResult();
            // The helper's integer State is cast directly to PayResultState, so the two numbering
            // schemes must agree. Remark is always blank on this path.
            payResult.State = (PayResultState)orderResult.State;
            payResult.Desc = orderResult.Desc;
            payResult.BuyerLogonID = orderResult.BuyerLogonID;
            payResult.Code = orderResult.Code;
            payResult.ExtendParams = orderResult.ExtendParams;
            payResult.TradeNO = orderResult.TradeNO;
            payResult.Remark = "";
            return payResult;
        }

        #endregion

        /// <summary>
        /// 付款码支付交易统一下单
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="subject"></param>
        /// <param name="amount"></param>
        /// <param name="attachAmount"></param>
        /// <param name="user_barcode"></param>
        /// <param name="cashierNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="terminalID"></param>
        /// <param name="itemString"></param>
        /// <returns></returns>

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Ixdenex.Alipay.Trade.W82OrderResult NewBestPaySubmitOrderAndPay(String sheetNo, String subject, decimal amount, decimal attachAmount, String user_barcode, String cashierNo, String branchNo, String terminalID, String itemString)
        {
            // The guards run in a fixed order, and the first one that fails decides the message.
            // The upgrade, dongle, node and register-code failures use State 99; the later
            // parameter failures use -1.
            W82OrderResult result = new W82OrderResult();
            if (GlobalHelper.MustUpGrade)
            {
                result.State = 99;
                result.Desc = "请开启中间件";
                return result;
            }
            // UserRights and StopRights are cast to bool. A null value would throw here rather
            // than count as false.
            if (!(bool)CheckRegister.UserRights)
            {
                result.State = 99;
                result.Desc = "加密狗未解锁";
                return result;
            }
            if ((bool)GlobalHelper.StopRights)
            {
                result.State = 99;
                result.Desc = "节点被注销";
                return result;
            }
            var registerCode = CheckRegister.Instance.RegisterCode;
            if (registerCode != null && !CheckRegister.IsValidRegisterCode(registerCode))
            {
                result.State = 99;
                result.Desc = String.Format("注册码错误[{0}]，请重新插入加密锁进行解锁!", 7);
                return result;
            }
            String registCode = String.Empty;

            // ApplyUsersMiddleWare fills registCode with its message through the ref argument, and
            // that text becomes Desc when the terminal is refused. terminalID must be non-null
            // because Trim is called on it.
            if (!CheckRegister.ApplyUsersMiddleWare(branchNo, terminalID.ToString().Trim(), ref registCode))
            {
                result.State = -1;
                result.Desc = registCode;
                return result;
            }
            if (String.IsNullOrEmpty(user_barcode))
            {
                result.State = -1;
                result.Desc = "请扫用户付款码";
                return result;
            }
            // Unlike NewPay, this method decides whether to convert by length alone. A barcode of
            // 26 or more characters is converted; 25 or fewer is used as-is, whatever its
            // characters.
            if (user_barcode.Length > 25)
            {
                String originalBarcode = user_barcode;
                user_barcode = PublicTool.GetPayBarcode(user_barcode);
                if (user_barcode == null || user_barcode.Trim() == String.Empty)
                {
                    LogHelper.WriteLog("付款码转换", String.Format("付款码无法识别:{0}", originalBarcode));
                    result.State = -1;
                    result.Desc = "二维码错误：请用短的二维码（若错误请开启微信秒到）";
                    return result;
                }
            }

            try
            {
                // Exceptions from the order submission are caught and returned as State -1, with
                // the full exception text, including the stack trace, in Desc.
                return MiddleWareBase.SubmitBastPayOrder(sheetNo, subject, amount, attachAmount, user_barcode, cashierNo, branchNo, terminalID, itemString);
            }
            catch (Exception error)
            {
                return new W82OrderResult() { State = -1, Desc = error.ToString() };
            }

        }

        #region 优惠券管理
        /// <summary>
        /// 优惠券缴费查询
        /// </summary>
        /// <param name="type"></param>
        /// <param name="branch_no"></param>
        /// <param name="sheet_no"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TigerPayResult CouponPayQuery(String type, String branch_no, String sheet_no)
        {
            // The same object serves both the null-type error and the unknown-type error. A
            // matched type returns the provider's own result instead.
            var errorinfo = new TigerPayResult();

            if (String.IsNullOrEmpty(type))
            {
                errorinfo.State = PayResultState.Fail;
                errorinfo.Desc = "Parameter is wrong! type is null";
                return errorinfo;
            }

            // Upper-casing makes matching case-insensitive here, unlike NewPay. For example,
            // "lspay" queries the LeShua service.
            type = type.ToUpper();
            if (type == "MSYH")
            {
                return MsyhPayService.QueryOrder(branch_no, sheet_no);
            }
            else if (type == "LSPAY")
            {
                return LeShuaPayService.QueryOrder(branch_no, sheet_no);
            }
            else if (type == "JHCP")
            {
                return JhcpPayService.QueryOrder(branch_no, sheet_no);
            }
            else
            {
                // The message reports the upper-cased type, not the value the caller sent.
                errorinfo.State = PayResultState.Fail;
                errorinfo.Desc = String.Format("Parameter is wrong! type[{0}]", type);
            }

            return errorinfo;
        }
        /// <summary>
        /// 优惠券核销
        /// </summary>
        /// <param name="type"></param>
        /// <param name="branch_no"></param>
        /// <param name="sheet_no"></param>
        /// <param name="coupons"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CouponCancelResponse CouponCancelVerify(String type, String branch_no, String sheet_no, String[] coupons)
        {
            if (String.IsNullOrEmpty(type))
            {
                return CouponCancelResponse.CreateFaild("Parameter is wrong! type is null");
            }
            // A null coupons array is rejected, but an empty array is passed through to the
            // provider.
            if (coupons == null)
            {
                return CouponCancelResponse.CreateFaild("Parameter coupons is NULL!");
            }
            // The request is built before dispatch and carries the upper-cased type, so every
            // provider receives the same normalised fields.
            var request = new CouponCancelRequest();
            request.type = type.ToUpper();
            request.branch_no = branch_no;
            request.sheet_no = sheet_no;
            request.coupons = coupons;

            type = type.ToUpper();
            if (type == "MSYH")
            {
                return MsyhPayService.CouponCancelVerify(request);
            }
            else if (type == "LSPAY")
            {
                return LeShuaPayService.CouponCancelVerify(request);
            }
            else if (type == "JHCP")
            {
                return JhcpPayService.CouponCancelVerify(request);
            }

            // Reached only when the upper-cased type matches none of the three providers.
            return CouponCancelResponse.CreateFaild(string.Format("Parameter is wrong! type[{0}]", type));

        }
        #endregion
    }
}
