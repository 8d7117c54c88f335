/*
 * Sends a plain text message, a voice message or a message with a send time through
 * Sms.QF.QFSms2Service. Each method passes the same two gates in order. First
 * CheckRegister.ApplyUsersMiddleWare must accept the branch and terminal. Then the shared
 * SendSmsHelper.smsSender must hold an account and a password. The step that ends the call fills
 * State and Msg in one returned W82RetMsg.
 */
using System;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.SmsService
{
    class QF2Service
    {
        public static W82RetMsg SendSms(object branchNo, object terminalNo, object mobileNo, object sms)
        {
            W82RetMsg retMsg = new W82RetMsg();
            // Casting object to string throws InvalidCastException for a non-string argument,
            // while null passes through as null.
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

            Sms.QF.QFSms2Service helper = new Ixdenex.MiddleWare.Service.Sms.QF.QFSms2Service();

            // The empty third argument fills the slot that SendSmsOfDate uses for its combined
            // date and time, so this call passes no time.
            retMsg.State = helper.SendMessage((string)mobileNo, (string)sms,"", ref retMsg.Msg);

            return retMsg;
        }


        public static W82RetMsg SendVoiceSms(object branchNo, object terminalNo, object mobileNo, object sms)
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

            Sms.QF.QFSms2Service helper = new Ixdenex.MiddleWare.Service.Sms.QF.QFSms2Service();

            // Voice sending takes no time argument, only number and text.
            retMsg.State = helper.SendVoiceMessage((string)mobileNo, (string)sms, ref retMsg.Msg);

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

            Sms.QF.QFSms2Service helper = new Ixdenex.MiddleWare.Service.Sms.QF.QFSms2Service();

            // The date is trimmed and joined to time by one space: date "D  " and time "T" give "D
            // T". A null date throws NullReferenceException from ToString, but a null time just
            // adds nothing.
            retMsg.State = helper.SendMessage((string)mobileNo, (string)sms, date.ToString().Trim() + " " + time,ref retMsg.Msg);
            return retMsg;

        }
    }
}
