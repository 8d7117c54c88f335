/*
 * One monitored entry: display name, monitor kind, lookup key and running-state text.
 */
namespace Ixdenex.MiddleWare.Business
{
    public class MonitorServiceInfo
    {
        public string name { get; set; }

        public MonitorType monitor_type { get; set; }

        public string monitor_key { get; set; }

        public string run_state { get; set; }
    }
}
