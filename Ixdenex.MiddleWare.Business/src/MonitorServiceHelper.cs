/*
 * Keeps one shared registry of monitored programs, seeded in the static constructor with
 * process-type entries keyed by executable file name. TryAddMonitor adds an entry under a lock,
 * skipping any key already present. HasProcess checks whether a process with a given executable
 * name is running from this application's base directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Business
{
    public static class MonitorServiceHelper
    {
        private static List<MonitorServiceInfo> services;

        private static Object obj;

        public static List<MonitorServiceInfo> Services { get { return services; } }

        public static MonitorService CreateMonitor()
        {
            return new MonitorService();
        }

        /// <summary>
        /// An entry is added only when no existing entry has the same monitor_key, but the method
        /// returns true either way, so callers cannot tell that a duplicate was skipped.
        /// </summary>
        public static bool TryAddMonitor(MonitorServiceInfo monitorService)
        {
            // The lock makes the duplicate check and the Add one step, so two concurrent calls
            // with the same key cannot both add it.
            lock (obj)
            {
                if (!services.Any(t => t.monitor_key == monitorService.monitor_key))
                {
                    services.Add(monitorService);
                }
            }
            return true;
        }

        /// <summary>
        /// The name must be a string; a failed cast is caught by the outer handler and gives false.
        /// </summary>
        internal static bool HasProcess(object name)
        {
            try
            {
                System.Diagnostics.Process[] p;
                bool s = false;
                int i;

                string procName = (string)name;
                // GetProcessesByName expects the name without its extension, so "SendMail.exe" is
                // searched as "SendMail".
                if (procName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)) procName = procName.Substring(0, procName.Length - 4);
                p = System.Diagnostics.Process.GetProcessesByName(procName);

                if (p.Length == 0) return false;

                for (i = 0; i < p.Length; i++)
                {
                    System.Diagnostics.Process proc = p[i];

                    try
                    {
                        // A process counts only if its executable path contains this application's
                        // base directory, so same-named programs in other folders are ignored.
                        if (proc.MainModule.FileName.Contains(AppDomain.CurrentDomain.BaseDirectory))
                        {
                            s = true;
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        // If any process's MainModule cannot be read, the loop stops and reports
                        // false, even when a later process would match.
                        s = false;
                        break;
                    }
                }

                return s;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// The static constructor sets both fields before any member runs, so lock(obj) never sees
        /// a null.
        /// </summary>
        static MonitorServiceHelper()
        {
            services = new List<MonitorServiceInfo>()
            {
                new MonitorServiceInfo(){name="送货单回单箱码写入",monitor_type=MonitorType.Process,monitor_key="Ixdenex.Client.Morningstar.TestHttp.exe"},
                new MonitorServiceInfo(){name="送货单按单位汇总导出EXCEL",monitor_type=MonitorType.Process,monitor_key="Ixdenex.Client.Morningstar.PlatDataCollect.exe"},
                new MonitorServiceInfo(){name="安达克送货单回单箱码写入导出EXCEL",monitor_type=MonitorType.Process,monitor_key="Ixdenex.Client.Morningstar.PlatDataCollectServiceTMP.exe"},
                new MonitorServiceInfo(){name="发送邮件",monitor_type=MonitorType.Process,monitor_key="SendMail.exe"},
                new MonitorServiceInfo(){monitor_type=MonitorType.Process,monitor_key="IxdenexMID.exe",name="发送短信"},
                new MonitorServiceInfo(){monitor_type=MonitorType.Process,monitor_key="Ixdenex.Client.Morningstar.PlatDataExportNoLoop.exe",name="联达数据导出平台待转送货单"},
                new MonitorServiceInfo(){monitor_type=MonitorType.Process,monitor_key="NoticeToEdi.exe",name="StartToB2B定时发邮件提醒EDI功能"},
            };
            obj = new object();
        }
    }
}
