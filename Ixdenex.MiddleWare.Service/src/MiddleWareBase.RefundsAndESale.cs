namespace Ixdenex.MiddleWare.Service
{
    using System.Data.Common;
    using System.Web.Services;
    using System.ServiceModel;
    using System.Net.Mail;
    using Ixdenex.MiddleWare.Service;
    using Ixdenex.MiddleWare.Service.BLL;
    using ObmeNia.Service;
    using Tiger.NewHandler;
    using Ixdenex.MiddleWare.Models;
    using Ixdenex.Alipay.Trade;
    using Ixdenex.Alipay;

    public partial class MiddleWareBase : IMiddleWare
    {

        #region 修改

        /// <summary>
        /// Refunds a whole order in one call: the same amount is passed for both of the helper's
        /// two trailing decimal parameters, so a partial refund cannot be asked for through this
        /// method. Unlike the OK and ZY entry points, it skips the user-rights gate.
        /// </summary>
        public virtual W82RefundResult Wechat1RefundOrder(string trandNo, string sheetNo, decimal amount)
        {
            W82RefundResult result = new W82RefundResult();

            if (!JudgeServiceAvailability())
            {
                result = new Alipay.Trade.W82RefundResult();
                result.State = 99;
                result.Desc = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                return result;
            }

            // On this path State is not set, so it keeps whatever value a freshly constructed
            // W82RefundResult holds, whereas the availability gate above sets 99; callers telling
            // the two apart must read Desc.
            if (GlobalHelper.MustUpGrade)
            {
                result.Desc = GlobalHelper.MustUpGradeMsg;//必须升级
                return result;
            }

            return BLL.Wechat.SubmitOrderAndPayHelper.Wechat1RefundOrder(trandNo, sheetNo, amount, amount);

        }

        /// <summary>
        /// Partial-refund variant that logs the attempt and, if the gateway leaves the refund
        /// pending, follows up with a status query. sheetAmount is the paid order's amount and
        /// refundAmount the part to return, and both are passed through unchanged.
        /// </summary>
        public virtual W82RefundResult Wechat1RefundOrder2(string alypayTradeNo, string tigerPaySheetNo, string tigerRefundSheetNo, decimal sheetAmount, decimal refundAmount)
        {
            W82RefundResult result = new W82RefundResult();

            if (!JudgeServiceAvailability())
            {
                result = new Alipay.Trade.W82RefundResult();
                result.State = 99;
                result.Desc = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                return result;
            }

            if (GlobalHelper.MustUpGrade)
            {
                result.Desc = GlobalHelper.MustUpGradeMsg;//必须升级
                return result;
            }

            // The first-log call comes before the gateway call so that an attempt is recorded even
            // if the helper throws; its returned string is kept only to be handed back to
            // WriteRepeatRefundLog below.
            string millisecond = WriteRefundFirstLog(tigerRefundSheetNo, tigerPaySheetNo, "", alypayTradeNo, sheetAmount, refundAmount, "");

            result = BLL.Wechat.SubmitOrderAndPayHelper.Wechat1RefundOrder(alypayTradeNo, tigerPaySheetNo, tigerRefundSheetNo, sheetAmount, refundAmount);
            // Only the "in process" state falls through to the follow-up query; any other state,
            // success or failure, is returned as the helper produced it, and on that path no
            // repeat log is written.
            if (result.State != EnumHelper.EnumRefundProcess)  //不为处理中，成功和失败都退出
                return result;

            // The follow-up is keyed by tigerRefundSheetNo alone, with an empty second argument,
            // and its result fully replaces the refund result, so the caller sees the queried
            // state rather than the pending one.
            result = Helper.Wechat1OrderQuery(tigerRefundSheetNo,"" );

            // Pairs this entry with the first log through the shared millisecond string and
            // records the state obtained from the query.
            WriteRepeatRefundLog(tigerRefundSheetNo, result.State, millisecond,"");

            return result;
        }

        /// <summary>
        /// Gated like the refund methods (availability, then upgrade, with no user-rights check),
        /// then all four identifiers are forwarded in the same order to the helper's refund query.
        /// </summary>
        public virtual W82QueryResult Wechat1QueryRefundOrder(string wechatRefundTrandNo,   string wechatTrandNo, string tigerPaySheetNO, string tigerRefundSheetNo)
        {
            W82QueryResult result = new W82QueryResult();

            if (!JudgeServiceAvailability())
            {
                result = new Alipay.Trade.W82QueryResult();
                result.State = 99;
                result.Desc = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                return result;
            }

            if (GlobalHelper.MustUpGrade)
            {
                result.Desc = GlobalHelper.MustUpGradeMsg;//必须升级
                return result;
            }

            return BLL.Wechat.SubmitOrderAndPayHelper.Wechat1QueryRefundOrder(wechatRefundTrandNo, wechatTrandNo, tigerPaySheetNO, tigerRefundSheetNo);
        }

        /// <summary>
        /// Gate order matters here: a terminal whose user rights match CheckRegister.UserRights is
        /// rejected before registration is tried, and registration is tried before the upgrade flag
        /// is read. terminalID must be non-null because ToString is called on it before any result
        /// is built.
        /// </summary>
        public virtual W82OrderResult OKSubmitOrderAndPay(string sheetNo, string subject, decimal amount, string userBarcode, string branchNo, string terminalID, string[] otherParameters)
        {
            string applyUserMsg = string.Empty;
            W82OrderResult result = new W82OrderResult();

            if (!JudgeServiceAvailability())
            {
                result = new Alipay.Trade.W82OrderResult();
                result.State = 99;
                result.Desc = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                return result;
            }

            // Holding these rights always ends the call here. Which message comes back depends
            // only on the StopRights test below, and both branches set State 99.
            if (HasUserRights(CheckRegister.UserRights))
            {
                // Without StopRights the existing result object is reused and only Desc and State
                // are changed. With StopRights a new object replaces it and carries the
                // service-not-available text instead.
                if (!HasUserRights(GlobalHelper.StopRights))
                {
                    result.Desc = GlobalHelper.GetValueFromKey("OnlyYiYong");//"只允许使用支付宝或微信付款";
                    result.State = 99;
                }
                else
                {
                    result = new Alipay.Trade.W82OrderResult();
                    result.State = 99;
                    result.Desc = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                }

                return result;
            }

            // ApplyUsersMiddleWare writes its explanation into applyUserMsg through the ref
            // parameter, and on failure that text becomes Desc unchanged, with State 99.
            if (!CheckRegister.ApplyUsersMiddleWare(branchNo, terminalID.ToString(), ref applyUserMsg))
            {
                result = new Alipay.Trade.W82OrderResult();
                result.State = 99;
                result.Desc = applyUserMsg;
                return result;
            }

            if (GlobalHelper.MustUpGrade)
            {
                result.Desc = GlobalHelper.MustUpGradeMsg;//必须升级
                return result;
            }

            // Reached only after all four gates pass; every argument, including the
            // otherParameters array, is forwarded as received.
            return SubmitOkPayOrder(sheetNo, subject, amount, userBarcode, branchNo, terminalID, otherParameters);
        }

        /// <summary>
        /// Same gates as OKSubmitOrderAndPay except terminal registration, which this query does
        /// not check, so an unregistered terminal can still query a sheet it could not have
        /// submitted through this class.
        /// </summary>
        public virtual W82QueryResult OKQueryOrder(string sheetNo, string trandNo)
        {
            W82QueryResult result = new W82QueryResult();

            if (!JudgeServiceAvailability())
            {
                result = new Alipay.Trade.W82QueryResult();
                result.State = 99;
                result.Desc = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                return result;
            }

            if (HasUserRights(CheckRegister.UserRights))
            {
                if (!HasUserRights(GlobalHelper.StopRights))
                {
                    result.Desc = GlobalHelper.GetValueFromKey("OnlyYiYong");//"只允许使用支付宝或微信付款";
                    result.State = 99;
                }
                else
                {
                    result = new Alipay.Trade.W82QueryResult();
                    result.State = 99;
                    result.Desc = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                }
                return result;
            }

            if (GlobalHelper.MustUpGrade)
            {
                result.Desc = GlobalHelper.MustUpGradeMsg;//必须升级
                return result;
            }

            // Passes sheetNo and trandNo in the order received; the gates read neither value.
            return QueryOkPaySheetState(sheetNo, trandNo);
        }
        #endregion

        #region 正元支付宝，微信接口
        /// <summary>
        /// Login returns its own result type, so failure is shown as State false with Message, not
        /// as a numeric code. The gates run in the same order as in the OK methods before
        /// ESaleLogin is called with the five terminal and verification strings.
        /// </summary>
        public virtual QUALEVEXLoginUser ZYLoginIn(string branchNo, string terminalNo, string verData, string shopData, string timeData)
        {
            QUALEVEXLoginUser result = new QUALEVEXLoginUser();

            if (!JudgeServiceAvailability())
            {
                result = new QUALEVEXLoginUser();
                result.State = false;
                result.Message = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                return result;
            }

            if (HasUserRights(CheckRegister.UserRights))
            {
                if (!HasUserRights(GlobalHelper.StopRights))
                {
                    result.State = false;
                    result.Message = GlobalHelper.GetValueFromKey("OnlyYiYong");//"只允许使用支付宝或微信付款";
                }
                else
                {
                    result = new QUALEVEXLoginUser();
                    result.State = false;
                    result.Message = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                }
                return result;
            }

            // Unlike the W82 result paths, here State is explicitly set to false, so every gate
            // failure in the ZY methods reads the same way to a caller checking State.
            if (GlobalHelper.MustUpGrade)
            {
                result.State = false;
                result.Message = GlobalHelper.MustUpGradeMsg;//必须升级
                return result;
            }

            return ESaleLogin(branchNo, terminalNo, verData, shopData, timeData);

        }

        /// <summary>
        /// Mirrors ZYLoginIn, with W82RetMsg.Msg in place of Message; nothing links the two calls
        /// inside this class, so any logged-in session a logout relies on is tracked in
        /// ESaleLogout, not here.
        /// </summary>
        public virtual W82RetMsg ZYLoginOut(string branchNo, string terminalNo, string verData, string shopData, string timeData)
        {
            W82RetMsg result = new W82RetMsg();

            if (!JudgeServiceAvailability())
            {
                result = new W82RetMsg();
                result.State = false;
                result.Msg = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                return result;
            }

            if (HasUserRights(CheckRegister.UserRights))
            {
                if (!HasUserRights(GlobalHelper.StopRights))
                {
                    result.State = false;
                    result.Msg = GlobalHelper.GetValueFromKey("OnlyYiYong");//"只允许使用支付宝或微信付款";
                }
                else
                {
                    result = new W82RetMsg();
                    result.State = false;
                    result.Msg = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                }
                return result;
            }

            if (GlobalHelper.MustUpGrade)
            {
                result.State = false;
                result.Msg = GlobalHelper.MustUpGradeMsg;//必须升级
                return result;
            }

            return ESaleLogout(branchNo, terminalNo, verData, shopData, timeData);
        }

        /// <summary>
        /// Takes the five terminal strings plus six data strings, which are forwarded in the same
        /// order to ESaleSubmitTrade once the gates pass; none are parsed or validated here.
        /// </summary>
        public virtual W82RetMsg ZYSubmitTrade(string branchNo, string terminalNo, string verData, string shopData, string timeData
     , string userData, string cardData, string proofData, string addressData, string cartData, string serviceData)
        {
            W82RetMsg result = new W82RetMsg();

            if (!JudgeServiceAvailability())
            {
                result = new W82RetMsg();
                result.State = false;
                result.Msg = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                return result;
            }

            if (HasUserRights(CheckRegister.UserRights))
            {
                if (!HasUserRights(GlobalHelper.StopRights))
                {
                    result.State = false;
                    result.Msg = GlobalHelper.GetValueFromKey("OnlyYiYong");//"只允许使用支付宝或微信付款";
                }
                else
                {
                    result = new W82RetMsg();
                    result.State = false;
                    result.Msg = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                }
                return result;
            }

            if (GlobalHelper.MustUpGrade)
            {
                result.State = false;
                result.Msg = GlobalHelper.MustUpGradeMsg;//必须升级
                return result;
            }
            return ESaleSubmitTrade(branchNo, terminalNo, verData, shopData, timeData
, userData, cardData, proofData, addressData, cartData, serviceData);
        }

        /// <summary>
        /// Has the same signature and gates as ZYSubmitTrade, but delegates to ESaleRegisterUser;
        /// keep the eleven arguments in the same positions when changing either method, since they
        /// are passed by position.
        /// </summary>
        public virtual W82RetMsg ZYRegeditUser(string branchNo, string terminalNo, string verData, string shopData, string timeData
            , string userData, string cardData, string proofData, string addressData, string cartData, string serviceData)
        {
            W82RetMsg result = new W82RetMsg();

            if (!JudgeServiceAvailability())
            {
                result = new W82RetMsg();
                result.State = false;
                result.Msg = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                return result;
            }

            if (HasUserRights(CheckRegister.UserRights))
            {
                if (!HasUserRights(GlobalHelper.StopRights))
                {
                    result.State = false;
                    result.Msg = GlobalHelper.GetValueFromKey("OnlyYiYong");//"只允许使用支付宝或微信付款";
                }
                else
                {
                    result = new W82RetMsg();
                    result.State = false;
                    result.Msg = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                }
                return result;
            }

            if (GlobalHelper.MustUpGrade)
            {
                result.State = false;
                result.Msg = GlobalHelper.MustUpGradeMsg;//必须升级
                return result;
            }

            return ESaleRegisterUser(branchNo, terminalNo, verData, shopData, timeData, userData, cardData, proofData, addressData, cartData, serviceData);
        }

        /// <summary>
        /// Forwards a smaller set, the five terminal strings plus userData, cardData and
        /// addressData, to ESaleGetUserInfo; proof, cart and service data are not accepted.
        /// </summary>
        public virtual W82RetMsg ZYGetEUserInfo(string branchNo, string terminalNo, string verData, string shopData, string timeData, string userData, string cardData, string addressData)
        {
            W82RetMsg result = new W82RetMsg();

            if (!JudgeServiceAvailability())
            {
                result = new W82RetMsg();
                result.State = false;
                result.Msg = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                return result;
            }

            if (HasUserRights(CheckRegister.UserRights))
            {
                if (!HasUserRights(GlobalHelper.StopRights))
                {
                    result.State = false;
                    result.Msg = GlobalHelper.GetValueFromKey("OnlyYiYong");//"只允许使用支付宝或微信付款";
                }
                else
                {
                    result = new W82RetMsg();
                    result.State = false;
                    result.Msg = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                }
                return result;
            }

            if (GlobalHelper.MustUpGrade)
            {
                result.State = false;
                result.Msg = GlobalHelper.MustUpGradeMsg;//必须升级
                return result;
            }
            return ESaleGetUserInfo(branchNo, terminalNo, verData, shopData, timeData, userData, cardData, addressData);
        }

        /// <summary>
        /// Gated the same way as the other ZY methods; only userData goes beyond the terminal
        /// strings, and it reaches ESaleResetCustomerPassword unchanged.
        /// </summary>
        public virtual W82RetMsg ZYResCustomerPwd(string branchNo, string terminalNo, string verData, string shopData, string timeData, string userData)
        {
            W82RetMsg result = new W82RetMsg();

            if (!JudgeServiceAvailability())
            {
                result = new W82RetMsg();
                result.State = false;
                result.Msg = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                return result;
            }

            if (HasUserRights(CheckRegister.UserRights))
            {
                if (!HasUserRights(GlobalHelper.StopRights))
                {
                    result.State = false;
                    result.Msg = GlobalHelper.GetValueFromKey("OnlyYiYong");//"只允许使用支付宝或微信付款";
                }
                else
                {
                    result = new W82RetMsg();
                    result.State = false;
                    result.Msg = GlobalHelper.ServiceNotAvailable;//"服务暂未开放";
                }
                return result;
            }

            if (GlobalHelper.MustUpGrade)
            {
                result.State = false;
                result.Msg = GlobalHelper.MustUpGradeMsg;//必须升级
                return result;
            }

            return ESaleResetCustomerPassword(branchNo, terminalNo, verData, shopData, timeData, userData);
        }
        #endregion
    }
}
