/*
 * Adapts ITOBPClientLogger to the shared TOBP log, writing every entry under the "Jingdong"
 * channel with the caller's title.
 */
using Ixdenex.MiddleWare.Business.LogService;
using Ixdenex.TOBPService.Client.Abstracts;
using System;

namespace Ixdenex.MiddleWare.Service.TOBPClient
{
    /// <summary>
    /// 京东同步日志
    /// </summary>
    class JingDongLogger : ITOBPClientLogger
    {
        public void Error(string title, Exception ex)
        {
            // Appending an empty string turns the exception into its ToString text, or into an
            // empty string when ex is null.
            Logger.WriteTOBPLog("Jingdong", title, ex + "");
        }

        public void Error(string title, string msg)
        {
            Logger.WriteTOBPLog("Jingdong", title, msg);
        }

        public void Info(string title, string msg)
        {
            Logger.WriteTOBPLog("Jingdong", title, msg);
        }
    }
}
