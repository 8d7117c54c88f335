/*
 * Adds extra cashier switches and start times to the cloud pay settings. It also overrides
 * EnableMiddlewarePay: when fallback is disabled and the extra settings are loaded, it always
 * allows middleware pay while cloud pay is off. While cloud pay is on, it allows it only within
 * seven days of OpenTime. In every other case the base class decides.
 */
using System;
using Dapper;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.Business.CloudPay
{
    public class ExtraCloudPayArgs : CloudPayArgs
    {
        public bool ExtraLoaded;

        /// <summary>
        /// 扩展收银
        /// </summary>
        public bool ExtraCloudOpen1 { get; set; }
        /// <summary>
        /// 扩展收银备份
        /// </summary>
        public bool ExtraCloudOpen2 { get; set; }

        /// <summary>
        /// 扩展收银开始时间1
        /// </summary>
        public Nullable<DateTime> ExtraOpenTime1 { get; set; }

        /// <summary>
        /// 扩展收银开始时间2
        /// </summary>
        public Nullable<DateTime> ExtraOpenTime2 { get; set; }


        public bool StopMiddlewarePayForNewCus2 { get; set; }


        public bool DisableFallback { get; set; }


        //超过7天强制云收银
        public override bool EnableMiddlewarePay
        {
            get
            {
                // The seven-day rule needs both DisableFallback and ExtraLoaded to be true;
                // otherwise the base rule applies.
                if (DisableFallback)
                {
                    if (ExtraLoaded)
                    {
                        if (Enabled)
                        {
                            var now = DateTime.Now;
                            TimeSpan span = now.Subtract(OpenTime);
                            // The bound is inclusive: opened 7.0 days ago returns true, 7.5 days
                            // ago returns false.
                            return span.TotalDays <= 7;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                return base.EnableMiddlewarePay;
            }
        }
    }

}
