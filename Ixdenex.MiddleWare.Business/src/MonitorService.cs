using System;
using System.Timers;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// Every ten seconds marks each process-type entry as started or closed and notifies listeners.
    /// </summary>
    public class MonitorService
    {
        private static object obj;
        private Timer _timer;
        public event EventHandler<MonitorDataUpdatedEventArgs> DataUpdated;

        static MonitorService()
        {
            obj = new object();
        }

        public MonitorService()
        {
            _timer = new Timer();
            _timer.Interval = 10000; //10s
            _timer.Elapsed += _timer_Elapsed;
            _timer.Enabled = true;
        }

        /// <summary>
        /// The ERP's real-time monitoring data for a monitor identifier (cmd), a customer and a
        /// supplier. Its body is not part of this source and its callers don't show the queries it
        /// runs, so it fails naming itself (ObmeNiaService.GetMonitoerData catches and logs it).
        /// </summary>
        public static W82NewRetMsg GetMonitorData(string cmd, string customerid, string partnerid)
        {
            throw new NotSupportedException("MonitorService.GetMonitorData");
        }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The lock is static, so all instances share it and timer ticks never update the list
            // concurrently, even across instances.
            lock (obj)
            {
                //更新监听状态
                foreach (MonitorServiceInfo info in MonitorServiceHelper.Services)
                {
                    // Entries of other monitor types are left with their existing run_state.
                    if (info.monitor_type != MonitorType.Process)
                    {
                        continue;
                    }

                    info.run_state = MonitorServiceHelper.HasProcess(info.monitor_key) ? "已启动" : "已关闭";
                }

                if (DataUpdated != null)
                {
                    // The sender is null, and listeners get the shared list itself.
                    DataUpdated(null, new MonitorDataUpdatedEventArgs() { Data = MonitorServiceHelper.Services });
                }
            }
        }
    }
}
