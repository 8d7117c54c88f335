using System;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    /// <summary>
    /// Date checks of the automatic coupon schemes (SendCouponService).
    /// </summary>
    static class CommonClientService
    {
        /// <summary>
        /// True when today's clock has reached the release time ("HH:mm" or "HH:mm:ss").
        /// </summary>
        public static bool IsBeforeNow(string releaseTime)
        {
            TimeSpan time;
            return TimeSpan.TryParse(releaseTime, out time) && DateTime.Today.Add(time) <= DateTime.Now;
        }

        /// <summary>
        /// True when today is the week day, numbered from Monday = 1 to Sunday = 7 (the
        /// numbering the schemes' SQL sets with DATEFIRST 1).
        /// </summary>
        public static bool IsToday(int weekDay)
        {
            return ((int)DateTime.Today.DayOfWeek + 6) % 7 + 1 == weekDay;
        }

        /// <summary>
        /// True when today is that day of the month.
        /// </summary>
        public static bool IsTodayInDay(int monthDay)
        {
            return DateTime.Today.Day == monthDay;
        }
    }
}
