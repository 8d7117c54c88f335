/*
 * Event payload: the monitored service list, an update-kind label and message text.
 */
using System;
using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Business
{
    public class MonitorDataUpdatedEventArgs : EventArgs
    {
        public List<MonitorServiceInfo> Data { get; set; }

        public string UpdateType { get; set; }

        public string Message { get; set; }
    }
}
