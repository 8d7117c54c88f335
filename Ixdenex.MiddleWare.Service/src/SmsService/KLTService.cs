/*
 * Sends a text message, either now or at a given date and time, through
 * Sms.KLT.KLTShortMessageHelper. Before sending, CheckRegister.ApplyUsersMiddleWare must accept
 * the branch and terminal, and the shared SendSmsHelper.smsSender must hold both an account and a
 * password. The step that ends the call fills State and Msg in one W82RetMsg.
 */
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.SmsService
{
    class KLTService
    {
        public static W82RetMsg SendSms(object branchNo, object terminalNo, object mobileNo, object sms)
        {
            W82RetMsg retMsg = new W82RetMsg();
            // Each object argument is cast to string, so a non-string value throws
            // InvalidCastException instead of returning a failed result. Msg goes by ref so the
            // check's reason reaches the caller.
            retMsg.State = CheckRegister.ApplyUsersMiddleWare((string)branchNo, (string)terminalNo, ref retMsg.Msg);
            if (!retMsg.State)
                return retMsg;

            // Read from shared static settings on every call, so the helper is never created while
            // either value is null or empty.
            if (string.IsNullOrEmpty(SendSmsHelper.smsSender.SenderAccount) ||
                string.IsNullOrEmpty(SendSmsHelper.smsSender.SenderPassWord))
            {
                retMsg.State = false;
                retMsg.Msg = "请先设置卡联通账号密码!";
                return retMsg;
            }

            Sms.KLT.KLTShortMessageHelper helper = new Ixdenex.MiddleWare.Service.Sms.KLT.KLTShortMessageHelper();

            // The helper's return value becomes State, and it writes its own text into Msg.
            retMsg.State = helper.SendMessage((string)mobileNo, (string)sms, ref retMsg.Msg);

            return retMsg;
        }

        public static W82RetMsg SendSmsOfDate(object branchNo, object terminalNo, object mobileNo, object date, object time, object sms)
        {
            W82RetMsg retMsg = new W82RetMsg();
            retMsg.State = CheckRegister.ApplyUsersMiddleWare((string)branchNo, (string)terminalNo, ref retMsg.Msg);
            if (!retMsg.State)
                return retMsg;

            if (string.IsNullOrEmpty(SendSmsHelper.smsSender.SenderAccount) ||
                string.IsNullOrEmpty(SendSmsHelper.smsSender.SenderPassWord))
            {
                retMsg.State = false;
                retMsg.Msg = "请先设置卡联通账号密码!";
                return retMsg;
            }

            Sms.KLT.KLTShortMessageHelper helper = new Ixdenex.MiddleWare.Service.Sms.KLT.KLTShortMessageHelper();

            // The helper takes date and time after sms, which is not the order this method
            // receives them in.
            retMsg.State = helper.SendMessageOfDate((string)mobileNo, (string)sms, (string)date, (string)time, ref retMsg.Msg);

            return retMsg;
        }
    }
}
