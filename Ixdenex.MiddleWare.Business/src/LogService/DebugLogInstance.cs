/*
 * Stores log entries as framed text blocks in one DebugLog file per day inside the JZ_Business
 * folder under the application's base directory.
 */
using System;
using System.IO;

namespace Ixdenex.MiddleWare.Business.LogService
{
    class DebugLogInstance : LoggerInstance<log>
    {
        static string directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"JZ_Business\");


        protected override string GetAbsluteFileName(DateTime date)
        {
            // TOBP logs use the same folder, and the DebugLog prefix keeps these file names apart
            // from theirs.
            return Path.Combine(directory, @"DebugLog." + date.ToString(@"yyyy-MM-dd") + ".txt");
        }


        protected override string Serialize(log log)
        {
            return string.Format(@"===========[{0}]===========
标题:[{1}]
请求:[{2}]
===================================
", log.date.ToString(@"yyyy-MM-dd HH:mm:ss"), log.title, log.content);
        }
    }
}
