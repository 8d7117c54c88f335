/*
 * Stores log entries as framed text blocks in one file per day under a CloudPayTrace folder in the
 * application's base directory.
 */
using System;
using System.IO;

namespace Ixdenex.MiddleWare.Business.LogService
{
    class CloudPayTraceLogInstance : LoggerInstance<log>
    {
        static string directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"CloudPayTrace\");


        protected override string GetAbsluteFileName(DateTime date)
        {
            // The date argument alone picks the file, so entries for different days never share a
            // file.
            return Path.Combine(directory, @"CloudPayLog." + date.ToString(@"yyyy-MM-dd") + ".txt");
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
