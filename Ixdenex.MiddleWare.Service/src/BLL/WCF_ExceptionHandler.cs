/*
 * WCF error handler that turns an exception's target method name and message into one text, writes
 * it to the database log and the debug log, and sends it back as a fault. Both `ProvideFault` and
 * `HandleError` build the same text and call both logs, so every handled exception goes through
 * both paths.
 */
using System;
using System.ServiceModel.Channels;
using Message = System.ServiceModel.Channels.Message;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel;
using System.Web;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.LogService;
namespace Ixdenex.MiddleWare.Service.BLL
{
    public class WCF_ExceptionHandler : IErrorHandler
    {
        #region IErrorHandler Members

        /// <summary>
        /// Logging errors are swallowed here. Returning true tells WCF the error is handled, so it
        /// does not abort the session or instance context.
        /// </summary>
        public bool HandleError(Exception ex)
        {
            try
            {
                string strInfo = string.Format("方法名称:{0}", ex.TargetSite.Name) + "\r\n错误信息：" + ex.Message + "\r\n堆栈信息\r\n";
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("WCF_ExceptionHandler", strInfo);
                DoLogError(ex);
            }catch
            {
            }
            return true;
        }
        /// <summary>
        /// The parameter is typed as object, so the format call uses `ToString()`, which includes
        /// the exception type, message and stack trace.
        /// </summary>
        private static void DoLogError(object ex)
        {
            try
            {
                Logger.WriteDebugLog("WCF_ExceptionHandler.DoLogError", string.Format("系统错误信息:{0}", ex));
            }catch
            {
            }
        }
        public void ProvideFault(Exception ex, MessageVersion version, ref System.ServiceModel.Channels.Message msg)
        {
            string strInfo = string.Format("方法名称:{0}", ex.TargetSite.Name) + "\r\n错误信息：" + ex.Message + "\r\n堆栈信息\r\n";
            // An untyped fault whose reason is `strInfo`, so the client receives that text rather
            // than the original exception.
            FaultException faultExp = new FaultException(strInfo);
            DoLogError(ex);
            Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("WCF_ExceptionHandler", strInfo);
            MessageFault faultMsg = faultExp.CreateMessageFault();
            // The outgoing reply is replaced through the `ref` parameter, using the fault's
            // action.
            msg = Message.CreateMessage(version, faultMsg, faultExp.Action);
        }
        #endregion
    }
}
