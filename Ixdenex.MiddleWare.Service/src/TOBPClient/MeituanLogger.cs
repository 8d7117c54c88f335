/*
 * Adapts ITOBPClientLogger to the shared TOBP log, writing every entry under the "Meituan" channel
 * with the caller's title.
 */
using Ixdenex.MiddleWare.Business.LogService;
using Ixdenex.TOBPService.Client.Abstracts;
using System;

namespace Ixdenex.MiddleWare.Service.TOBPClient
{
    /// <summary>
    /// 美团同步日志
    /// </summary>
    class MeituanLogger : ITOBPClientLogger
    {
        public void Error(string title, Exception ex)
        {
            // Appending an empty string turns the exception into its ToString text, or into an
            // empty string when ex is null.
            Logger.WriteTOBPLog("Meituan", title, ex + "");
        }

        public void Error(string title, string msg)
        {
            Logger.WriteTOBPLog("Meituan", title, msg);
        }

        public void Info(string title, string msg)
        {
            Logger.WriteTOBPLog("Meituan", title, msg);
        }
    }
}
