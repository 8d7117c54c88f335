using System.Web;
using System.ServiceModel;

using System.Web.Services;
using System.Web.Services.Protocols;
using Ixdenex.MiddleWare.Models;
using System.Data.SqlClient;
using ObmeNia.Service;
using Ixdenex.TOBPService.Client;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Service.Sms;

namespace Ixdenex.MiddleWare.Service.SmsService
{
    /// <summary>
    /// A new instance serves each call and calls may run at once. The class holds no state of its
    /// own and reads the platform from the static sender.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    [ServiceThrottling(99999, 99999, 99999)]
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [SoapRpcService(RoutingStyle = SoapServiceRoutingStyle.SoapAction)]
    class SmsSendService : MiddleWareBase
    {
        public override W82RetMsg SendSms(string branchNo, string terminalNo, string mobileNo, string sms)
        {
            W82RetMsg retMsg = new W82RetMsg();

            // Read once per request, so a change to the setting applies to the next call.
            SmsTerrace terrace = SendSmsHelper.smsSender.SmsTerrace;

            if (terrace == SmsTerrace.KLT)
            {
                return KLTService.SendSms(branchNo,terminalNo,mobileNo,sms);
            }
            else if (terrace == SmsTerrace.QF)
            {
                // The voice flag is checked only for the QF platform; the KLT path ignores it.
                if (SendSmsHelper.smsSender.IsSendVoiceMessage) //发送语音短信
                {
                    return QF2Service.SendVoiceSms(branchNo, terminalNo, mobileNo, sms);
                }

                return QF2Service.SendSms(branchNo, terminalNo, mobileNo, sms);
            }

            // Any platform other than KLT and QF ends here with a fixed failure message, and
            // retMsg is used only on this path.
            retMsg.State = false;
            retMsg.Msg = "分享会系统，请使用维护-系统设置-短信配置，切换至其他平台。";
            return retMsg;

        }

        public override W82RetMsg SendSmsOfDate(string branchNo, string terminalNo, string mobileNo, string date, string time, string sms)
        {
            

            W82RetMsg retMsg = new W82RetMsg();

            SmsTerrace terrace = SendSmsHelper.smsSender.SmsTerrace;

            if (terrace == SmsTerrace.KLT)
            {
                return KLTService.SendSmsOfDate(branchNo, terminalNo, mobileNo, date, time, sms);
            }
            else if (terrace == SmsTerrace.QF)
            {
                // There is no voice branch for sends with a time, so QF messages sent this way go
                // through QF2Service.SendSmsOfDate as text whatever IsSendVoiceMessage holds.
                return QF2Service.SendSmsOfDate(branchNo, terminalNo, mobileNo, date, time, sms);
            }

            retMsg.State = false;
            retMsg.Msg = "分享会系统，请使用维护-系统设置-短信配置，切换至其他平台。";
            return retMsg;
        }
    }
}
