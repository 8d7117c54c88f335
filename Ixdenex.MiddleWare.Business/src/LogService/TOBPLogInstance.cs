/*
 * Writes log entries as framed text blocks to daily files in the JZ_Business folder, with a
 * separate file for each platform id given at construction.
 */
using System;
using System.IO;

namespace Ixdenex.MiddleWare.Business.LogService
{
    class TOBPLogInstance : LoggerInstance<log>
    {
        static string directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"JZ_Business\");

        public TOBPLogInstance(string platformId)
        {
            this.PlatformId = platformId;
        }

        public string PlatformId { get; private set; }
        protected override string GetAbsluteFileName(DateTime date)
        {
            // For platform id P7 the name is P7_TOBPLog., then the date, then .txt; a null id
            // concatenates as empty, leaving the name to start with _TOBPLog.
            return Path.Combine(directory, this.PlatformId + @"_TOBPLog." + date.ToString(@"yyyy-MM-dd") + ".txt");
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
